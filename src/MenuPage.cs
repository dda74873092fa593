using UnityEngine;

/// <summary>
/// The menu scene. Its statics carry the level being played and its scores between the scenes.
/// </summary>
public class MenuPage : MonoBehaviour {
	public static int lvlscore;
	public static int totalscore;
	public static int currentLevel = 1;
	public static int lvlcoins;
	public static bool fromlvlpage;
	public static int showedtimes;

	void Start(){
	showedtimes++;
	gameConfigs.mee.runActions(LoadXML.MENU_page, currentLevel);
	}
}
