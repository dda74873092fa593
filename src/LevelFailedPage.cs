/*
 * Runs the level-failed screen. On start it adds the level score to the saved total, lays out its
 * GUITextures for the screen size and slides the top and bottom panels in with iTween. Each frame
 * it spins the fans, scrolls the sky texture and checks clicks against button rectangles. OnGUI
 * slides the level and total scores in after a half-second coroutine enables them.
 */
using UnityEngine;
using System.Collections;
using RateMeTemplate;

public class LevelFailedPage : MonoBehaviour {
	public GameObject menuup;

	public GameObject menudown;

	private GUITexture[] levelFailguiup;
	private GUITexture[] levelFailguidown;
	private GUITexture[] allscreens;
	private GameObject menuSky1;

	private GameObject left_fan;

	private GameObject right_fan;
	
	private GameObject downdownposs;
	private GameObject downmainposs;
	private GameObject upupposs;
	private GameObject upmainposs;
	
	
	public Camera cam;

	private float xval;
	private float xdashval;

	private float ydashval;

	private float zval;
	private GameObject retryBtn;		
	private GameObject homeBtn;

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
		
		
		retryBtn = GameObject.Find("RetryBtn");
		homeBtn = GameObject.Find("HomeBtn");

		levelFailguidown = menudown.transform.GetComponentsInChildren<GUITexture>();
		levelFailguiup = menuup.transform.GetComponentsInChildren<GUITexture>();

		allscreens=gameObject.transform.GetComponentsInChildren<GUITexture>();
		
		menuSky1 =GameObject.Find ("Plane");
		left_fan=GameObject.Find("LeftFan");
		right_fan=GameObject.Find("RightFan");
		
		// Unlike the completion screen, currentLevel is not changed here, so retry and the page
		// actions use the level just failed.
		PlayerPrefs.SetInt(GameEnums.Totalscore,PlayerPrefs.GetInt(GameEnums.Totalscore)+ MenuPage.lvlscore) ;
		MenuPage.totalscore=PlayerPrefs.GetInt(GameEnums.Totalscore);
		
		
		print(menuSky1+  "....menuSky1...");
		
		resolutionIndependent();
		GSConfig.checkAchievments();
		
		iTween.MoveTo(menuup.gameObject,iTween.Hash("y",upmainposs.transform.position.y,"time",1,"delay",0.02,"easetype","easeOutExpo"));
		iTween.MoveTo(menudown.gameObject,iTween.Hash("y",downmainposs.transform.position.y,"time",1,"delay",0.02,"easetype","easeOutExpo"));
		
		
		StartCoroutine("forscore");
		
	}
	
	void Update () {
	
		
		Ray ray = cam.ScreenPointToRay(Input.mousePosition); 
		
		if (Input.GetMouseButtonDown(0)) {
			ButtonsFunctionality(Input.mousePosition);
			
		}
		
		
		// Rotation is 1000 degrees per frame about z without deltaTime, so the spin rate depends
		// on the frame rate.
		left_fan.transform.Rotate(0,0,1000);
		right_fan.transform.Rotate(0,0,1000);
		menuSky1.renderer.material.mainTextureOffset =new Vector2(Time.time * movementSpeed,0);	
		
		
		
		
		
		
	}
	
	void ButtonsFunctionality(Vector2 position)
	{
		
		
		if (retryBtn.guiTexture.GetScreenRect().Contains(position)) 	
		{
			
			// The level scene name is handed to the Loading scene through a static field rather
			// than loaded directly, e.g. level5 when currentLevel is 5.
			Loading.levelName="level"+MenuPage.currentLevel;
			Application.LoadLevel("Loading");
			
			MenuPage.lvlcoins = 0;
			MenuPage.lvlscore=0;
		}
		
		
		if (homeBtn.guiTexture.GetScreenRect().Contains(position)) 	
		{
			Application.LoadLevel("MenuPage");
			MenuPage.lvlcoins = 0;
			MenuPage.lvlscore=0;
		}
		
		// Tapping achievements or leaderboard when not signed in only starts authentication; the
		// panel shows on a later tap once signed in.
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
	
	
	
	void OnGUI()
	
	
	{
		// Once countactive is set, lvlposs rises 0.5 per OnGUI call up to 40. x =
		// Screen.width/lvlposs then moves from twice the width toward width/40, sliding both
		// scores in from the right.
		if(lvlposs<40 && countactive)
			lvlposs+=0.5f;
		
		GUI.Label(new Rect(Screen.width/lvlposs, Screen.height/2.65f,1000,1000), MenuPage.lvlscore.ToString(),guiStyle);
		GUI.Label(new Rect(Screen.width/lvlposs,Screen.height/1.85f,1000,1000), MenuPage.totalscore.ToString(),guiStyle);
	}
	
	
	
	
	
	IEnumerator forscore()

	{	
		yield return new WaitForSeconds(0.5f);
		// countactive is set only after the page actions run, which starts the score slide.
		gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page,MenuPage.currentLevel);
		countactive=true;
		StopCoroutine("forscore");
	}
	
	
	
	
	void resolutionIndependent()		
	{
		foreach (GUITexture i in allscreens) 
		{ 
			if(!(i.gameObject.tag=="bg"))
			{
				
				// Scales both inset sides by Screen.width/1280 while keeping aspect: a 200x100
				// inset on a 640-wide screen becomes 100x50, centered on its position.
				buttoncalculations(i.pixelInset.width, i.pixelInset.height,1280,480);	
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
	/// Steps must run in this order, since ydashfun reads xdashval and zfun reads xval and
	/// ydashval.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
		
	{			
		
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth,  pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
		
		
	}
	
	
}
