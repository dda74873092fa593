/*
 * Loads the game's settings from the LoadXML text resource into static fields. The loading happens
 * once, in the static constructor, the first time a static field is read. Reading a const such as
 * MENU_page does not run it, because C# compiles consts into the caller. The four page names serve
 * as the XML element names, and MenuPage also passes MENU_page to runActions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Settings read on first use from Resources/LoadXML.xml: whether the services run at all, their
/// ids, the links, the AdMob pacing and the list of actions that each page runs.
/// </summary>
public class LoadXML {
	public const string MENU_page = "Menu";
	public const string INGAME_page = "InGame";
	public const string LEVELCOMPLETE_page = "LevelComplete";
	public const string LEVELFAIL_page = "LevelFail";
	public const string ACTION_Admob = "Admob";
	public const string ACTION_Chart = "Chartboost";
	public const string ACTION_Rate = "Rate";
	public const string ACTION_Promo = "Promo";

	public static bool ForMobile;
	public static string ADMOB_ID;
	public static string CHARTBOOST_ID;
	public static string CHARTBOOST_ID2;
	public static string imgLinkTo;
	public static string moreGamesLink;
	public static string exitLink;
	public static float AdmobTimer;
	public static int AdmobMaxReq;
	public static List<string> MENUfs;
	public static List<string> INGAMEfs;
	public static List<string> LEVELCOMPLETEfs;
	public static List<string> LEVELFAILfs;

	/// <summary>
	/// If the resource or any named element is missing, a null is dereferenced here. The failure
	/// surfaces as a TypeInitializationException, and every later use of the class throws again.
	/// XmlConvert reads the numbers in invariant format and accepts only true, false, 1 or 0 for
	/// ForMobile.
	/// </summary>
	static LoadXML(){
	XmlDocument xml = new XmlDocument();
	xml.LoadXml(((TextAsset)Resources.Load("LoadXML")).text);
	XmlElement root = xml.DocumentElement;
	ForMobile = XmlConvert.ToBoolean(root["ForMobile"].InnerText);
	ADMOB_ID = root["ADMOB_ID"].InnerText;
	CHARTBOOST_ID = root["CHARTBOOST_ID"].InnerText;
	CHARTBOOST_ID2 = root["CHARTBOOST_ID2"].InnerText;
	imgLinkTo = root["imgLinkTo"].InnerText;
	moreGamesLink = root["moreGamesLink"].InnerText;
	exitLink = root["exitLink"].InnerText;
	AdmobTimer = XmlConvert.ToSingle(root["AdmobTimer"].InnerText);
	AdmobMaxReq = XmlConvert.ToInt32(root["AdmobMaxReq"].InnerText);
	MENUfs = actions(root[MENU_page]);
	INGAMEfs = actions(root[INGAME_page]);
	LEVELCOMPLETEfs = actions(root[LEVELCOMPLETE_page]);
	LEVELFAILfs = actions(root[LEVELFAIL_page]);
	}

	/// <summary>
	/// GetElementsByTagName finds action elements at any depth below the page, in document order. A
	/// page with no actions gives an empty list, and a missing page element throws.
	/// </summary>
	static List<string> actions(XmlElement page){
	List<string> list = new List<string>();
	foreach(XmlElement action in page.GetElementsByTagName("action")){
	list.Add(action.InnerText);
	}
	return list;
	}
}
