using UnityEngine;

/// <summary>
/// Shows the more-games page and the exit page; each page is its link in LoadXML, opened in the
/// browser.
/// </summary>
public class WebViewTest : MonoBehaviour {
	public static WebViewTest mee;
	public static bool ismoreGamesShowing;

	void Awake(){
	mee = this;
	}

	public void myStart(){
	ismoreGamesShowing = true;
	Application.OpenURL(LoadXML.moreGamesLink);
	}

	public void myStart2(){
	Application.OpenURL(LoadXML.exitLink);
	}

	public void hidWebView(){
	ismoreGamesShowing = false;
	Debug.Log("hidWebView");
	}
}
