/*
 * Runs the level-complete screen. Start adds the level score to the saved total, advances and
 * possibly unlocks the next level, sizes the GUITextures to the screen and tweens the top and
 * bottom panels into place. Update spins the fans, scrolls the sky and passes clicks to
 * ButtonsFunctionality, which tests each button's screen rectangle. OnGUI slides the scores in
 * once the forscore coroutine sets countactive.
 */
using UnityEngine;
using System.Collections;
using RateMeTemplate;

public class LevelCompletPage : MonoBehaviour {
	public GameObject menuup;

	public GameObject menudown;

	private GUITexture[] lvlCompleteguiup;
	private GUITexture[] lvlCompleteguidown;
	private GUITexture[] allscreens;

	private GameObject menuSky1;
	private GameObject left_fan;
	private GameObject right_fan;
	private GameObject downdownposs;
	private GameObject downmainposs;
	private GameObject upupposs;
	private GameObject upmainposs;
	
	private GameObject nextBtn;		
	private GameObject retryBtn;
	private GameObject homeBtn;
	
	public Camera cam;

	private float xval;
	private float xdashval;
	private float ydashval;
	private float zval;

	private float lvlposs;
	private bool countactive;
	
	public GUIStyle guiStyle;
	public float movementSpeed = 10f;

	void Start () {
	
		
		lvlposs=0;
		upupposs=GameObject.Find("pageupupposs");
		upmainposs=GameObject.Find("pageupmainposs");

		downdownposs=GameObject.Find("pagedowndownposs");
		downmainposs=GameObject.Find("pagedownmainposs");
		
		nextBtn = GameObject.Find("NextBtn");
		retryBtn = GameObject.Find("RetryBtn");
		homeBtn = GameObject.Find("HomeBtn");

		lvlCompleteguidown = menudown.transform.GetComponentsInChildren<GUITexture>();
		lvlCompleteguiup = menuup.transform.GetComponentsInChildren<GUITexture>();

		allscreens=gameObject.transform.GetComponentsInChildren<GUITexture>();

		menuSky1 =GameObject.Find ("Plane");
		left_fan=GameObject.Find("LeftFan");
		right_fan=GameObject.Find("RightFan");
		
		
		// The stored total is updated before it is read back into MenuPage.totalscore, which is
		// then shown and submitted to the leaderboard.
		PlayerPrefs.SetInt(GameEnums.Totalscore,PlayerPrefs.GetInt(GameEnums.Totalscore)+ MenuPage.lvlscore) ;
		MenuPage.totalscore=PlayerPrefs.GetInt(GameEnums.Totalscore);
		MenuPage.currentLevel ++;
		// After the increment, currentLevel is the next level, so finishing level 3 stores 4 as
		// the unlocked count, while replaying an earlier level leaves a higher count alone.
		if(MenuPage.currentLevel > PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs))
		{
			PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs,MenuPage.currentLevel);	
		}
		resolutionIndependent();
		
		iTween.MoveTo(menuup.gameObject,iTween.Hash("y",upmainposs.transform.position.y,"time",1,"delay",0.01,"easetype","easeOutExpo"));
		iTween.MoveTo(menudown.gameObject,iTween.Hash("y",downmainposs.transform.position.y,"time",1,"delay",0.02,"easetype","easeOutExpo"));


		PlayGameServices.submitScore(GSConfig.LB_1,MenuPage.totalscore);
		// Because currentLevel was already incremented, the rating prompt appears after finishing
		// level 6.
		if(MenuPage.currentLevel == 7)
			RateMe.askToRate(gameConfigs.APP_ID,"Please rate Airplane Simulator 3D  and Play Next Level!",string.Empty,"Rate it","No, thanks",null);
		GSConfig.checkAchievments();

		StartCoroutine("forscore");
		
		
	}
	
	void Update () {
	
		
		Ray ray = cam.ScreenPointToRay(Input.mousePosition); 

		if (Input.GetMouseButtonDown(0)) {
			ButtonsFunctionality(Input.mousePosition);
			
		}
		
	
	left_fan.transform.Rotate(0,0,1000);
	right_fan.transform.Rotate(0,0,1000);
		
		// The offset grows with time since startup, so the sky scrolls along u at movementSpeed
		// per second.
		menuSky1.renderer.material.mainTextureOffset =new Vector2(Time.time * movementSpeed,0);	

		
		

		
	
	}
	
	
	/// <summary>
	/// Each test is separate, so one click is checked against every rectangle. Achievement and
	/// leaderboard taps only authenticate when not signed in, and the panel shows on a later tap.
	/// </summary>
	void ButtonsFunctionality(Vector2 position)
	{
		
		
		if (nextBtn.guiTexture.GetScreenRect().Contains(position)) 	
		{
			Application.LoadLevel("MenuPage");
			MenuPage.fromlvlpage=true;
			MenuPage.lvlcoins = 0;
		}
		
		
		if (retryBtn.guiTexture.GetScreenRect().Contains(position)) 	
		{
			// Start incremented currentLevel, so stepping back rebuilds the finished level's scene
			// name, e.g. level4 after completing level 4.
			MenuPage.currentLevel--;
			Application.LoadLevel("level"+MenuPage.currentLevel);
			MenuPage.lvlscore=0;
			MenuPage.lvlcoins = 0;
		}
		
	
		if (homeBtn.guiTexture.GetScreenRect().Contains(position)) 	
		{
			Application.LoadLevel("MenuPage");
			MenuPage.lvlscore=0;
			MenuPage.lvlcoins = 0;
		}
		if (GameObject.Find("Achivement").guiTexture.GetScreenRect().Contains(position)) 	
		{
			if(!PlayGameServices.isSignedIn())

			{
				PlayGameServices.authenticate();
			}
			else
				
				
			{
				PlayGameServices.showAchievements();
			}
		}
		if (GameObject.Find("LeaderBoard").guiTexture.GetScreenRect().Contains(position)) 	
		{
			if(!PlayGameServices.isSignedIn())
			{
				PlayGameServices.authenticate();
				
			}
			else
			{
				PlayGameServices.showLeaderboard(GSConfig.LB_1,GPGLeaderboardTimeScope.GPGLeaderboardTimeScopeAllTime);
			}
			
		}
		if (GameObject.Find("Fb").guiTexture.GetScreenRect().Contains(position)) 	
		{
			gameConfigs.postOnFacebook();
		}
		
	}
	
	
	
	void OnGUI() {
		
		// Once countactive is set, lvlposs rises 0.5 per OnGUI call up to 40. x =
		// Screen.width/lvlposs goes from twice the width toward width/40, sliding both scores in
		// from the right.
		if(lvlposs<40 && countactive )
			lvlposs+=0.5f;
		GUI.Label(new Rect(Screen.width/lvlposs, Screen.height/2.65f,1000,1000), MenuPage.lvlscore.ToString(),guiStyle);
		GUI.Label(new Rect(Screen.width/lvlposs,Screen.height/1.85f,1000,1000), MenuPage.totalscore.ToString(),guiStyle);
	}
	
	
	
	
	
	IEnumerator forscore()

	{	
		yield return new WaitForSeconds(0.5f);
		gameConfigs.mee.runActions(LoadXML.LEVELCOMPLETE_page,MenuPage.currentLevel);
		countactive=true;
		StopCoroutine("forscore");
	}
	
	
	
	void resolutionIndependent()
	{
		
		foreach (GUITexture i in allscreens) 
		{ 
			if(!(i.gameObject.tag=="bg"))
			{
				
				buttoncalculations(i.pixelInset.width, i.pixelInset.height,1280,480);	
				// buttoncalculations leaves Screen.width/ydashval = Screen.width*w/1280 and
				// Screen.width/zval = Screen.width*h/1280. So a 200x100 inset on a 640-wide screen
				// becomes 100x50, centered on its position, while bg textures fill the screen
				// instead.
				i.pixelInset = new Rect (-((Screen.width/ydashval)/2), -((Screen.width/zval)/2), Screen.width/ydashval,  Screen.width/zval);
				
			}
			else
			{
				
				i.pixelInset = new Rect (-Screen.width/2, -Screen.height/2, Screen.width,  Screen.height);
				
			}
		}
		
		
		
		
	}
	
	
	void xfun(float buttonwidth,float buttonheight)
	{
		
		
		xval =buttonwidth/buttonheight;
		
	}
	
	void xdashfun(float buttonwidth, float pageres ,float minscreen)
	{
		
		xdashval =buttonwidth*minscreen/pageres;
		
	}
	void ydashfun(float minscreen,float  xdashval)			
	{
		
		
		
		
		ydashval =minscreen/xdashval;
		
		
		
	}
	
	
	void zfun ()
		
	{
		
		zval =xval * ydashval;
		
	}
	
	/// <summary>
	/// Order matters: ydashfun needs xdashval, and zfun needs xval and ydashval.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
		
	{			
		
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth,  pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
		
		
	}
	
	
}
