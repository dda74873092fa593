/*
 * Drives the in-level pause and help overlays on a 2D GUITexture interface. Start finds the anchor
 * objects that mark the panels' hidden and shown heights, shows the help overlay with time frozen
 * on level one, and resizes every GUITexture under this object. Update forwards each left-click
 * position to ButtonsFunctionality, which hit-tests the buttons' screen rectangles in turn and
 * slides panels with iTween. Time.timeScale is global, so every path that leaves or closes an
 * overlay sets it back to 1.
 */
using UnityEngine;
using System.Collections;

public class PausePages : MonoBehaviour {
 
 public GameObject pauseup;
 public GameObject pausedown;
 private GUITexture[] pauseguiup;
 private GUITexture[] pauseguidown;
 private GUITexture[] allscreens;
 private GameObject left_fan;
 private GameObject right_fan;
 private GameObject downdownposs;
 private GameObject downmainposs;
 private GameObject upupposs;
 private GameObject upmainposs;
 private GameObject pausePageBtn;
 private GameObject retryBtn;
 private GameObject homeBtn;
 private GameObject closeBtn;
 private GameObject levelhelp;
 private GameObject closeHelp;
 private bool lvlhelp;
	
	public Camera cam;
	private float xval;
	private float xdashval;
	private float ydashval;
	private float zval;
 	public float movementSpeed=10;
		
	private void Start(){
		// On level one the help overlay starts open and the game frozen; lvlhelp then blocks the
		// pause button until CloseHelp is clicked.
		if(MenuPage.currentLevel==1){
		lvlhelp = true;
		Time.timeScale =0;
		}
		upupposs = GameObject.Find("pageupupposs");		
		upmainposs =  GameObject.Find("pageupmainposs");
		downdownposs = GameObject.Find("pagedowndownposs");
		downmainposs = GameObject.Find("pagedownmainposs");
		pausePageBtn = GameObject.Find ("PausePageBtn");
		retryBtn = GameObject.Find ("RetryBtn");
		homeBtn = GameObject.Find ("HomeBtn");
		closeBtn = GameObject.Find ("CloseBtn");
	    levelhelp = GameObject.Find ("Levelhelp");
	    closeHelp = GameObject.Find ("CloseHelp");
 	    // Each array holds the GUITextures on the object and all its descendants, so
 	    // resolutionIndependent resizes nested buttons too.
 	    pauseguidown = pausedown.transform.GetComponentsInChildren<GUITexture> ();
        pauseguiup = pauseup.transform.GetComponentsInChildren<GUITexture> ();
	    allscreens =transform.GetComponentsInChildren<GUITexture> ();
		resolutionIndependent ();
      }
		
	private void Update() {
		Ray pagesRay = cam.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0)) {
		  ButtonsFunctionality(Input.mousePosition);
		}
    }
	
	/// <summary>
	/// Every test below runs on each click, so overlapping rectangles would trigger more than one
	/// button from a single press.
	/// </summary>
	private void ButtonsFunctionality(Vector2 position) {
		if(pausePageBtn.gameObject.guiTexture.GetScreenRect().Contains(position) && !lvlhelp){
				iTween.MoveTo (pauseup.gameObject, iTween.Hash ("y", upmainposs.transform.position.y, "time",1, "delay",.01, "easetype", "easeOutExpo"));
				iTween.MoveTo (pausedown.gameObject, iTween.Hash ("y", downmainposs.transform.position.y, "time",1, "delay",.01, "easetype", "easeOutExpo"));				
				// Time is stopped only after the 1 second slide, so the panels finish moving
				// before the game freezes. Close stops it, so a close within that second stays unfrozen.
				StartCoroutine("forpause");
		}
		// Time.timeScale survives a scene load, so Retry and Home must restore it or the next
		// scene would start frozen.
		if(retryBtn.gameObject.guiTexture.GetScreenRect().Contains(position)){
			MenuPage.lvlcoins=0;
	        Application.LoadLevel("level"+MenuPage.currentLevel);   
			Time.timeScale =1;
		}
		if(homeBtn.gameObject.guiTexture.GetScreenRect().Contains(position)){
			MenuPage.lvlcoins=0;
	        Application.LoadLevel("MenuPage");   
			Time.timeScale =1;
		}
		if(closeBtn.gameObject.guiTexture.GetScreenRect().Contains(position)){
		   iTween.MoveTo (pauseup.gameObject, iTween.Hash ("y", upupposs.transform.position.y, "time",1, "delay",.01, "easetype", "easeOutExpo"));
           iTween.MoveTo (pausedown.gameObject, iTween.Hash ("y", downdownposs.transform.position.y, "time",1, "delay",.01, "easetype", "easeOutExpo"));      		   
			StopCoroutine("forpause");
			Time.timeScale =1;
		}
		// Closing help slides the help panel to the same upper anchor the pause panel hides at and
		// unfreezes time.
		if(closeHelp.gameObject.guiTexture.GetScreenRect().Contains(position)){
		   lvlhelp = false;
		   iTween.MoveTo (levelhelp.gameObject, iTween.Hash ("y", upupposs.transform.position.y, "time",1.5, "delay",.01, "easetype", "easeOutExpo"));
			Time.timeScale =1;
		}
	}
	
	IEnumerator forpause(){
		yield return new WaitForSeconds(1);
		Time.timeScale =0;
	}
	
	/// <summary>
	/// Textures tagged bg are stretched over the whole screen. Every other texture keeps its pixel
	/// aspect and is scaled by Screen.width/1280, centred on its position.
	/// </summary>
	private void resolutionIndependent(){	
		foreach (GUITexture screen in allscreens) {
           if(screen.gameObject.tag != "bg"){  
		   buttoncalculations(screen.pixelInset.width, screen.pixelInset.height, 1280, 480);
		   screen.pixelInset = new Rect(-((Screen.width/ydashval)/2), -((Screen.width/zval)/2), Screen.width/ydashval, Screen.width/zval);
		   }else{
		   screen.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);}
		}
	}
	
	private void xfun(float buttonwidth, float buttonheight){
		xval = buttonwidth/buttonheight;
	}
	
	private void xdashfun(float buttonwidth, float pageres, float minscreen){
		xdashval =  (buttonwidth*minscreen)/pageres;
	}
	
	private void ydashfun(float minscreen, float xdashval){
		ydashval = minscreen/xdashval;
	}
	
	private void zfun(){
		zval = xval*ydashval;
	}
	
	/// <summary>
	/// The steps must run in this order, because ydashfun reads xdashval and zfun reads xval and
	/// ydashval from fields set by the earlier steps. For a 200x100 inset on a 1920-wide screen:
	/// xval 2, xdashval 75, ydashval 6.4, zval 12.8, giving a final inset of 300x150. A zero width
	/// or height gives non-finite values.
	/// </summary>
	private void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen){
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
	}
	
	
}
