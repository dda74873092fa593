/*
 * Keeps one persistent object that sets up the ad, rating, analytics and Facebook plugins, then
 * hands over to the menu scene. Awake stretches the loading background, keeps the object alive
 * across scene loads and publishes it through mee. Start wires the plugin events on mobile, writes
 * PlayerPrefs defaults and loads MenuPage. After that, runActions maps page names to action lists
 * from LoadXML. Static once-flags let each outbound link or post fire only once until resetAll
 * clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using RateMeTemplate;
using System;
 
using System.Xml.Serialization;

public class gameConfigs : MonoBehaviour {
    
    public static bool isLoggedinOnFacebook;
    public static bool haspublishpermissions;
    
    private string actionn = string.Empty;
    public static string APP_ID = "com.timuzsolutions.airplanesimulator3d";
    
    public static gameConfigs mee;
    
    private GUITexture loadingBg;
    private static AndroidJavaObject pushwoosh;
    
    /// <summary>
    /// Each of these flags is set by its first click and cleared only by resetAll.
    /// </summary>
    public static bool rateClickedOnce;
    public static bool promoteClickOnce;
    private static bool mgClickedOnce;
    private static bool FbClickedOnce;
    
    private static bool buyProClickedOnce;
    private static bool gamePromoClickedOnce;
    private static bool gamePromoClickedOnce2;
    /// <summary>
    /// Counts every interstitial that passes the cool-down check. Once it exceeds AdmobMaxReq,
    /// Chartboost replaces AdMob.
    /// </summary>
    public static int adMobsCount;
    public static bool sharedSuccess;
    /// <summary>
    /// Stamped when an interstitial is dismissed; Update sets AdMobReqDone back to true ten seconds
    /// later.
    /// </summary>
    public static float delaytoAdMobReq;
    public static bool AdMobReqDone = true;
    /// <summary>
    /// Starting negative lets an ad pass the cool-down soon after launch. With an AdmobTimer of 60,
    /// Time.time only needs to exceed -60.
    /// </summary>
    public static float adShownAt = -120;
    public static bool rated;
    public static bool backClicked;
    private void Awake (){
	
	loadingBg = GameObject.Find("LoadingBg").guiTexture;
	loadingBg.pixelInset = new Rect(0,0,Screen.width,Screen.height);
	// Keeps this object and its event subscriptions alive through the LoadLevel at the end of
	// Start.
	DontDestroyOnLoad(gameObject);
	print("AWAke function called in gameconfigs");
	mee = this;
	
	}
     /// <summary>
     /// Loop index used by loadActions.
     /// </summary>
     int k;
	private void Start(){
	if(LoadXML.ForMobile){ 
	FacebookAndroid.init(true);
	
	AdMobAndroid.init(LoadXML.ADMOB_ID);
	AdMobAndroid.requestInterstital(LoadXML.ADMOB_ID);
 	
	AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
	AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
 	
	ChartboostAndroid.init(LoadXML.CHARTBOOST_ID, LoadXML.CHARTBOOST_ID2, true);
	ChartboostAndroid.cacheInterstitial("splash-screen");
	ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
	ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
	RateMeListener.OnRateClickedEvent+= OnRateClicked;
	RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
 	RateMe.setRemindMeDelay( new TimeSpan( 0,0,0,1));
	}
	// Defaults are written only when a key is missing, so stored progress survives restarts.
	// NoAdsDone is a string, and ad code compares it with "true".
	if(!PlayerPrefs.HasKey(GameEnums.NoAdsDone)){
	PlayerPrefs.SetString(GameEnums.NoAdsDone,"false");
	}
	if(!PlayerPrefs.HasKey(GameEnums.TotalUnlockedLevs)){
	PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs,1);
	}
	if(!PlayerPrefs.HasKey("newgamename")){
	PlayerPrefs.SetString("newgamename","somegame");
	}
	if(!PlayerPrefs.HasKey("oldgames")){
	PlayerPrefs.SetString("oldgames","alloldgames");
	}
	if(LoadXML.ForMobile){
	FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true,true);
	}
	Application.LoadLevel("MenuPage");
	}
 

	private void didCacheInterstitialEvent(string location){
	Debug.Log("didCacheInterstitialEvent: " + location);
	}
	
	private void didFinishInterstitialEvent(string param){
	Debug.Log("didFinishInterstitialEvent: " + param);
	}
 
	public static void resetAll(){
	rateClickedOnce = false;
	promoteClickOnce = false;
	mgClickedOnce =  false;
	FbClickedOnce = false ;
	buyProClickedOnce = false;
	gamePromoClickedOnce =false ;
	gamePromoClickedOnce2 =false;
	}
	
	public static void postOnFacebook(){
	if(!FbClickedOnce){
	FbClickedOnce = true;
    facebookfunctionforpost();
	}
	}
	/// <summary>
	/// Posting is a chain. With no session it logs in, sessionOpenedEvent asks for publish
	/// permission, and reauthorizationSucceededEvent calls this again, which then posts. With a
	/// session but no publish permission, it reauthorizes and returns here.
	/// </summary>
	public static void facebookfunctionforpost(){
		isLoggedinOnFacebook = FacebookAndroid.isSessionValid();
		haspublishpermissions = FacebookAndroid.getSessionPermissions().Contains("publish_actions");
		if(!isLoggedinOnFacebook){
		FacebookAndroid.loginWithReadPermissions(new string[] {"email"});
		FacebookManager.sessionOpenedEvent+=sessionOpenedEvent;
		}else if(haspublishpermissions){
		Facebook.instance.postMessageWithLinkAndLinkToImage( "Be a Pilot, FLY NOW! ", "https://play.google.com/store/apps/details?id=com.timuzsolutions.airplanesimulator3d" , "Airplanesimulator 3d", "http://bribevia.example/mg/airplanesimulator3d/main.png", "Play the best airplanesimulation games on android, perfom all sorts of crazy Pilot now!", completionHandler );
		FacebookManager.shareDialogSucceededEvent+=shareDialogSucceededEvent;
		FacebookManager.shareDialogFailedEvent+=shareDialogFailedEvent;
		}else{
		FacebookAndroid.reauthorizeWithPublishPermissions(new string[] {"publish_actions"}, FacebookSessionDefaultAudience.Everyone);
		FacebookManager.reauthorizationSucceededEvent+=reauthorizationSucceededEvent;
		}
	}
  
	/// <summary>
	/// Each handler unsubscribes itself first, so it runs once per subscription.
	/// </summary>
	public static void sessionOpenedEvent(){
		FacebookManager.sessionOpenedEvent-=sessionOpenedEvent;
		FacebookAndroid.reauthorizeWithPublishPermissions(new string[] {"publish_actions"}, FacebookSessionDefaultAudience.Everyone);
		FacebookManager.reauthorizationSucceededEvent+=reauthorizationSucceededEvent;
 	}
	
	public static void reauthorizationSucceededEvent(){
		FacebookManager.reauthorizationSucceededEvent-=reauthorizationSucceededEvent;
		facebookfunctionforpost();
	}
	
	public static void shareDialogSucceededEvent(Dictionary<string, object> dict){
		FacebookManager.shareDialogSucceededEvent-=shareDialogSucceededEvent;
		Debug.Log("shareDialogSucceededEvent");
		Utils.logObject(dict);
		// Never reset here.
		sharedSuccess = true;
	}
	
	public static void shareDialogFailedEvent(P31Error error){
		FacebookManager.shareDialogFailedEvent-=shareDialogFailedEvent;
		Debug.Log("shareDialogFailedEvent");
	}
	
	public static void completionHandler( string error, object result )
	{
		// A null error means the post succeeded, so the result is logged instead.
		if( error != null ){
			Debug.LogError( error );
		}else{
		Utils.logObject( result );
		}
	}
	
	public static void moreGames(){
	if(!mgClickedOnce){
	WebViewTest.mee.myStart();
	mgClickedOnce = true;
	 }
	}
	
	public static void rateUs(){
	if(!rateClickedOnce){
	Application.OpenURL("market://details?id=com.timuzsolutions.airplanesimulator3d");
	 rateClickedOnce = true;
	}
	}
	
	public static void buyPro(){
	if(!buyProClickedOnce){
	Application.OpenURL("market://details?id=com.timuzsolutions.airplanesimulator3d");
	 buyProClickedOnce = true;
	}
	}
	
	public static void promoUs(){
	if(!promoteClickOnce){
	Application.OpenURL(LoadXML.imgLinkTo);
	promoteClickOnce =  true;
	}
	}
	
	void failedToReceiveAdEvent(string error){
	}

	/// <summary>
	/// Requests the next interstitial as soon as one is dismissed, so one is ready for the next
	/// show.
	/// </summary>
	void interstitialDismissingScreenEvent(){
	delaytoAdMobReq = Time.time;
    AdMobReqDone = false;
	AdMobAndroid.requestInterstital(LoadXML.ADMOB_ID);
	Debug.Log("interstitialDismissingScreenEvent");
	}
	
	
	void showAdMobAd(){
	// Ads are skipped inside the cool-down or after a no-ads purchase. With AdmobMaxReq 3, counts
	// 0 to 3 show AdMob and later calls show Chartboost.
	if((Time.time > adShownAt + LoadXML.AdmobTimer)&&PlayerPrefs.GetString(GameEnums.NoAdsDone)!="true"){
		 if(adMobsCount > LoadXML.AdmobMaxReq){
		 // Chartboost shows do not move adShownAt.
		 ChartboostAndroid.showInterstitial("splash-screen");
		 }else{
		 adShownAt = Time.time;
		 AdMobAndroid.displayInterstital();
		 }
		 adMobsCount ++;
		 print("adMobsCount"+adMobsCount);
		}
	}
	
	/// <summary>
	/// On Escape, an open more-games view is hidden; otherwise myStart2 runs. backClicked records
	/// the press until a rate-dialog button clears it.
	/// </summary>
	void forRateCheck(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			Debug.Log("unity Clicked...onEscp");
			backClicked = true;
 			if(WebViewTest.ismoreGamesShowing){
 				Debug.Log("unity Hidinggg clicked hidWebView");
 				WebViewTest.mee.hidWebView();
			}
			else{
				Debug.Log("unity EEEEEEEEEEEEEscape clicked");
				WebViewTest.mee.myStart2();
			}
		}
	}

	public void OnRateClicked()
	{
		backClicked = false;
	    Debug.Log( "RateMePluginExample - Rate button clicked" );
	}
	
	public void OnRemindMeClicked()
	{
	    Debug.Log( "Rate RemindMe button clicked backClicked" + backClicked );
		backClicked = false;
	}
	
	void OnDisable(){
	resetAll();
	}
	
	void Update(){
	forRateCheck();
	if(Time.time > delaytoAdMobReq+10 && !AdMobReqDone){
	AdMobReqDone = true;
	}
	}
	/// <summary>
	/// Off mobile nothing runs. Each known page runs its LoadXML action list, logs a Flurry event
	/// and, when Analytics.Instance is set, a hit, then calls a native static method. Menu and
	/// in-game hide the layout, while complete and fail show it.
	/// </summary>
	public void runActions(string actionn,int levelNo){
	if(!LoadXML.ForMobile){print("runActions..You Don't Have Mobile..?");return;}
	print("Unittyy Running ADActions"+actionn);
	AdMobAndroid.hideBanner(true); 
	if(actionn == LoadXML.MENU_page){
	loadActions(LoadXML.MENUfs);
	FlurryAndroid.logEvent("Menu");
	if(Analytics.Instance){
	Analytics.gua.sendEventHit("pages","Menu",null,-1);}
	AndroidJavaClass klass = new AndroidJavaClass("com.example.passmsg.MainActivity");
	klass.CallStatic("hideLayout");
 	
}else if(actionn == LoadXML.INGAME_page){
 	loadActions(LoadXML.INGAMEfs);
	FlurryAndroid.logEvent("InGame "+ levelNo);
	if(Analytics.Instance){
	Analytics.gua.sendEventHit("pages","InGame "+levelNo,null,-1);}
	AndroidJavaClass klass = new AndroidJavaClass("com.example.passmsg.MainActivity");
	klass.CallStatic("hideLayout");

}else if(actionn == LoadXML.LEVELCOMPLETE_page){
 	loadActions(LoadXML.LEVELCOMPLETEfs);
	FlurryAndroid.logEvent("LevelComplete "+ levelNo);
	if(Analytics.Instance){
	Analytics.gua.sendEventHit("pages","LevelComplete "+levelNo,null,-1);}
	AndroidJavaClass klass = new AndroidJavaClass("com.example.passmsg.MainActivity");
	klass.CallStatic("showLayout");

}else if(actionn == LoadXML.LEVELFAIL_page){
 	loadActions(LoadXML.LEVELFAILfs);
	FlurryAndroid.logEvent("LevelFail "+ levelNo);
	if(Analytics.Instance){
	Analytics.gua.sendEventHit("pages","LevelFail "+levelNo,null,-1);}
	AndroidJavaClass klass = new AndroidJavaClass("com.example.passmsg.MainActivity");
	klass.CallStatic("showLayout");

}else{
	// Unknown actions are only logged. For example, action share on level 3 logs "Action_share_3".
	FlurryAndroid.logEvent("Action_"+actionn+"_"+levelNo);
	if(Analytics.Instance){
	Analytics.gua.sendEventHit("Action ",actionn,null,-1);
	}
	}
}

	/// <summary>
	/// Writes the actionn field, not runActions' parameter of the same name, and ignores
	/// unrecognised action names.
	/// </summary>
	private void loadActions(List<string> allActions){
	for(k = 0; k < allActions.Count;k++){
	actionn = allActions[k];
	Debug.Log("unity Run Action****************"+actionn); 
	if(actionn == LoadXML.ACTION_Admob){
	showAdMobAd();
 	}else if(actionn == LoadXML.ACTION_Chart){
 	// Chartboost here also waits until MenuPage.showedtimes is above 2.
 	if(MenuPage.showedtimes >2 && PlayerPrefs.GetString(GameEnums.NoAdsDone)!="true"){
	ChartboostAndroid.showInterstitial("splash-screen");
	}
	} else if(actionn == LoadXML.ACTION_Rate){
	RateMe.askToRate(APP_ID,"Congratulationsss..", "Please Rate AeroPlane Parking 3D" , "Rate" , null , "Cancle");
	}else if(actionn == LoadXML.ACTION_Promo){
 	print("can load Promo Img");
	// Spawns the PromoSet prefab from Resources.
	Instantiate(Resources.Load("PromoSet"));
	}
	}
	}
	
}
