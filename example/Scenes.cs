// The game's scenes, registered in build order, each with the code that creates its objects. The
// example and the tests build their scenes through this code.
using UnityEngine;

/// <summary>
/// Register must run before the first Application.LoadLevel, because Engine.Load checks the index
/// against the scenes added so far. A scene's builder runs each time that scene loads.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The order fixes the build indices: Boot 0, MenuPage 1, Loading 2, level1 3, LevelComplete 4,
	/// LevelFailed 5, and level2 to level10 at 6 to 14. All ten levels share the builder Level, so
	/// they create the same objects.
	/// </summary>
	public static void Register() {
		Engine.AddScene("Boot", Boot);
		Engine.AddScene("MenuPage", () => Make("MenuPage").AddComponent<MenuPage>());
		Engine.AddScene("Loading", LoadingScene);
		Engine.AddScene("level1", Level);
		Engine.AddScene("LevelComplete", () => Page(true));
		Engine.AddScene("LevelFailed", () => Page(false));
		for (int n = 2; n <= 10; n++) Engine.AddScene("level" + n, Level);
	}

	/// <summary>
	/// The three scripts share one object. Their Awake calls run when the scene loads, so
	/// WebViewTest.mee and Analytics.Instance are set before any Start.
	/// </summary>
	static void Boot() {
		Make("LoadingBg").AddComponent<GUITexture>();
		var configs = Make("gameConfigs");
		configs.AddComponent<gameConfigs>();
		configs.AddComponent<WebViewTest>();
		configs.AddComponent<Analytics>();
	}

	static void LoadingScene() {
		Make("Loading").AddComponent<Loading>();
		var loading = Make("LoadingTurner", .5f, .5f).AddComponent<BribeviaLoading>();
		loading.timuzlogo = Shown("timuzlogo");
		loading.plystore = Shown("plystore");
		loading.loadingTxt = Make("LoadingText").AddComponent<TextMesh>();
	}

	static void Level() {
		Markers();
		var pause = Make("PausePages");
		var pages = pause.AddComponent<PausePages>();
		// The panels sit one screen above and below their parent. A child's position is its
		// parent's plus its own, so RetryBtn at (.3, .7) under pauseup is at (.3, 1.7).
		// GetScreenRect turns that into x 384 and y 1224, above the 720-pixel screen until the
		// panel moves.
		pages.pauseup = Make("pauseup", 0, 1, pause);
		pages.pausedown = Make("pausedown", 0, -1, pause);
		pages.cam = Make("Camera").AddComponent<Camera>();
		Background(pages.pauseup);
		Button("PausePageBtn", .9f, .9f, pause);
		Button("RetryBtn", .3f, .7f, pages.pauseup);
		Button("HomeBtn", .7f, .7f, pages.pauseup);
		Button("CloseBtn", .5f, .3f, pages.pausedown);
		Button("CloseHelp", .5f, .5f, Make("Levelhelp", 0, 0, pause));

		Shown("LightingObject").AddComponent<EVREREL_LightingMaterialController>();
		var shadow = Shown("ShadowObject");
		// The value is set before the controller is added; a material float that was never set
		// reads as 0.
		shadow.renderer.material.SetFloat("_Opacity", .5f);
		shadow.AddComponent<EVREREL_ShadowOpacityController>()._movableLight = Make("Light").AddComponent<Light>();
		Make("MoveAlongSide").AddComponent<MoveAlongSide>()._speed = 5;
		Make("RotatePlane").AddComponent<RotatePlaneOnPress>()._degreesPerSecond = 90;
		Make("LoadSceneFromInput").AddComponent<LoadSceneFromInput>();
		var player = Make("Player");
		player.tag = "Player";
		// Engine.Trigger hands the target's scripts the other object's Collider2D, so Player and
		// Restarter each need one; without it the argument is null.
		player.AddComponent<Collider2D>();
		player.AddComponent<Platformer2DUserControl>();
		var restarter = Make("Restarter");
		restarter.AddComponent<Collider2D>();
		restarter.AddComponent<Restarter>();
	}

	/// <summary>The level complete or level failed page: two panels that slide in, and their buttons.</summary>
	static void Page(bool complete) {
		Markers();
		var page = Make(complete ? "LevelCompletPage" : "LevelFailedPage");
		Background(page);
		var up = Make("menuup", 0, 1, page);
		var down = Make("menudown", 0, -1, page);
		if (complete) Button("NextBtn", .2f, .7f, up);
		Button("RetryBtn", .5f, .7f, up);
		Button("HomeBtn", .8f, .7f, up);
		Button("Achivement", .2f, .3f, down);
		Button("LeaderBoard", .5f, .3f, down);
		Button("Fb", .8f, .3f, down);
		Shown("Plane");
		Make("LeftFan");
		Make("RightFan");
		var cam = Make("Camera").AddComponent<Camera>();
		if (complete) {
			var c = page.AddComponent<LevelCompletPage>();
			c.menuup = up; c.menudown = down; c.cam = cam; c.guiStyle = new GUIStyle();
		} else {
			var f = page.AddComponent<LevelFailedPage>();
			f.menuup = up; f.menudown = down; f.cam = cam; f.guiStyle = new GUIStyle();
		}
	}

	/// <summary>The spots that the panels slide between: off screen and on screen.</summary>
	static void Markers() {
		Make("pageupupposs", 0, 1);
		Make("pageupmainposs");
		Make("pagedowndownposs", 0, -1);
		Make("pagedownmainposs");
	}

	/// <summary>
	/// The parent is attached before the position is set, so x and y are relative to the parent.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null) {
		var o = new GameObject(name);
		if (parent) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Shown(string name) {
		var o = Make(name);
		o.AddComponent<Renderer>();
		return o;
	}

	/// <summary>A GUITexture at its design size; its page centres it on its position (a screen fraction).</summary>
	static GameObject Button(string name, float x, float y, GameObject parent) {
		var o = Make(name, x, y, parent);
		o.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 256, 128);
		return o;
	}

	static void Background(GameObject parent) {
		Button("Bg", .5f, .5f, parent).tag = "bg";
	}
}
