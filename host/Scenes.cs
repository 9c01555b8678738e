// The five scenes, built in code as each scene holds them: the objects the scripts find by name or
// tag, the inspector fields they use, and the prefabs they instantiate (kept out of the scene).
// Art is a blank placeholder. The UI and its orthographic camera stand apart from the room.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds each named scene from scratch, wiring every script's fields to objects, placeholder
/// assets and prefabs created here.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must match Player.UILayer, which decides the camera Tap projects through.
	/// </summary>
	const int UILayer = 5;
	/// <summary>
	/// The UI root sits 5000 units along x, away from the room built near the origin.
	/// </summary>
	static readonly Vector3 UIOrigin = new Vector3(5000, 0, 0);

	/// <summary>
	/// Loaded on the first Build and kept for every later scene, so all scenes hand their scripts
	/// the same data objects.
	/// </summary>
	static Entity_Pockle pockleFile;
	static Entity_Novel novelFile;

	public static void Build(string name)
	{
		if (pockleFile == null) { pockleFile = DataLoader.LoadPockle(); novelFile = DataLoader.LoadNovel(); }
		switch (name)
		{
		case "Title": Title(); break;
		case "Tutorial": Tutorial(); break;
		case "Main": MainScene(); break;
		case "Shop": Shop(); break;
		case "Zukan": Zukan(); break;
		// Any other scene name throws instead of building an empty scene.
		default: throw new ArgumentException("no scene " + name);
		}
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// The layer is copied only at creation; an object made without a parent keeps its own
			// layer even if it is reparented later.
			go.layer = parent.layer;
			go.transform.parent = parent.transform;
		}
		// Position is local, so a child of the UI root at (700, 480) lands at x 5700 in the world.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Inactive(GameObject go)
	{
		// Returns the same object so deactivation can be chained inside a field assignment.
		go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	static GameObject Prefab(GameObject go)
	{
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// Placeholder assets carry only a name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Material Mat(string name) { return new Material { name = name }; }

	static GameObject Label(string name, GameObject parent, float x, float y, string text = "")
	{
		GameObject go = Obj(name, parent, x, y);
		Add<UILabel>(go).text = text;
		return go;
	}

	static GameObject Sprite(string name, GameObject parent, float x, float y, string sprite = "")
	{
		GameObject go = Obj(name, parent, x, y);
		Add<UISprite>(go).spriteName = sprite;
		return go;
	}

	// A UI object the 2D camera's rays can hit: its collider's bounds are its scale.
	static GameObject Touchable(GameObject go, float w, float h, float d = 1)
	{
		// d defaults to 1, so a UI button given only width and height still gets depth.
		go.transform.localScale = new Vector3(w, h, d);
		Add<Collider>(go);
		return go;
	}

	static GameObject UIRoot(out GameObject uiCamera)
	{
		GameObject root = Obj("UI Root", null, UIOrigin.x, UIOrigin.y, UIOrigin.z);
		// Set by hand because Obj copies a layer only from a parent and the root has none; the
		// camera, created next, inherits it.
		root.layer = UILayer;
		uiCamera = Obj("UICamera", root, 0, 0, -100);
		Camera cam = Add<Camera>(uiCamera);
		cam.orthographic = true;
		// Half the screen height makes one world unit one pixel: on a 1080-pixel screen the size
		// is 540 and the view spans 1080 units.
		cam.orthographicSize = Screen.height / 2f;
		return root;
	}

	static GameObject TransitMask(GameObject ui)
	{
		// The holder starts inactive while the caller receives the Mask sprite itself, scaled to
		// zero.
		GameObject holder = Inactive(Obj("TransitMask", ui));
		GameObject mask = Sprite("Mask", holder, 0, 0, "mask");
		mask.transform.localScale = new Vector3(0, 0, 1);
		return mask;
	}

	// The creatures' animator controller in its plainest form: the states the scripts name, each
	// entered while the parameter the scripts set for it holds; the first that holds wins.
	static readonly (string, string, string)[] PockleController = {
		("Die", "Locomotion.Dying", null), ("Jump", "Locomotion.Jump", null), ("Dive", "Locomotion.Dive", null),
		("Spray", "Locomotion.Spray", "spray"), ("BreakDance", "Locomotion.BreakDance", null),
		("ClimbJump", "Locomotion.ClimbJump", null), ("Sleep", "Locomotion.Sleep", null),
	};

	// The creature model: Animator with its controller, child BODY and the bones down to the head's targets.
	static GameObject Creature(string name, bool touchable)
	{
		GameObject model = Obj(name);
		// The controller is the tuple table above; by its order Die outranks every other state.
		Add<Animator>(model).controller = PockleController;
		GameObject body = Obj("BODY", model, 0, 0.4f, 0);
		// By the scale-as-bounds rule, BODY spans heights 0 to 0.8 above the model's origin.
		body.transform.localScale = new Vector3(0.4f, 0.8f, 0.4f);
		Add<Renderer>(body);
		// Only BODY gets a collider, and only for models meant to be touched.
		if (touchable) Add<Collider>(body);
		// The bone names must stay as they are: ChangeTex finds the head by the path
		// metarig/hips/spine/neck/head. The head ends 0.5 above the model, hips at 0.2 plus head
		// at 0.3.
		GameObject head = Obj("head", Obj("neck", Obj("spine", Obj("hips", Obj("metarig", model), 0, 0.2f, 0))), 0, 0.3f, 0);
		Obj("nose", head, 0, 0, 0.05f);
		Obj("camTarget", head, 0, 0, 0);
		Obj("aimingTarget", head, 0, 0.15f, 0);
		return model;
	}

	static ChangeTex AddChangeTex(GameObject go)
	{
		ChangeTex changeTex = Add<ChangeTex>(go);
		// Both arrays have 37 slots indexed by creature number, while the Zukan grid uses numbers
		// 1 to 36.
		changeTex.tex = new Texture[37];
		changeTex.head = new GameObject[37];
		for (int i = 0; i < 37; i++) changeTex.tex[i] = new Texture2D(4, 4, TextureFormat.RGB24, false) { name = "pockle" + i };
		// Only these numbers get a head prefab; every other head slot stays null, which ChangeTex
		// skips.
		foreach (int no in new[] { 7, 8, 9, 10, 11, 12, 17 })
		{
			GameObject head = Obj("head" + no);
			// Each head needs a BODY child because ChangeTex retextures the head's BODY as well.
			Add<Renderer>(Obj("BODY", head));
			changeTex.head[no] = Prefab(head);
		}
		return changeTex;
	}

	static void Analytics(GameObject go)
	{
		// The analytics component is added to the same object and linked through GA.
		Add<AnalyticsManager>(go).GA = Add<CGoogleAnalytics>(go);
	}

	static GameObject Ad(GameObject common)
	{
		GameObject ad = Obj("Ad");
		// COMMON links the root-level Ad object back to the scene's Common object.
		Add<AdManager>(ad).COMMON = common;
		Analytics(ad);
		Add<AudioSource>(ad);
		Add<AdfurikunUtility>(Obj("AdfurikunUtility"));
		return ad;
	}

	static GameObject Particle(string name)
	{
		GameObject go = Obj(name);
		Add<ParticleSystem>(go);
		return Prefab(go);
	}

	static GameObject HeartPrefab()
	{
		// Created without a parent, so its layer is set by hand for the UICamera; it also gets the
		// Heart tag and a 60 by 60 collider.
		GameObject heart = Sprite("Heart", null, 0, 0, "heart");
		heart.layer = UILayer;
		heart.tag = "Heart";
		Touchable(heart, 60, 60);
		Add<Heart>(heart);
		return Prefab(heart);
	}

	static GameObject HeartArea(GameObject ui)
	{
		GameObject area = Sprite("HeartArea", ui, 0, 100);
		// Sized 800 by 300 through the sprite, not through scale.
		area.GetComponent<UISprite>().SetDimensions(800, 300);
		return area;
	}

	// The story panel: the Novel object itself has the collider and the AudioSource.
	static TextManager Novel(GameObject common, GameObject ui)
	{
		// Child positions below are fractions of this scale: the name sprites at (-0.3, 0.4) sit
		// 480 left of and 96 above the panel centre.
		GameObject novel = Touchable(Obj("Novel", ui, 0, -400), 1600, 240);
		Add<AudioSource>(novel);
		Obj("NovelBox", novel);
		// The TextManager goes on Common, not on the panel, and is returned so the caller can
		// reach NovelPanel.
		TextManager text = Add<TextManager>(common);
		text.NovelFile = novelFile;
		text.NovelPanel = novel;
		text.NovelName_satoko = Sprite("Name_Satoko", novel, -0.3f, 0.4f, "name_satoko");
		text.NovelName_pockle = Sprite("Name_Pockle", novel, -0.3f, 0.4f, "name_pockle");
		text.NovelText = Label("NovelText", novel, 0, 0);
		text.NovelBackground = Sprite("NovelBackground", novel, 0, 0, "novel_window3");
		text.NovelArrow = Sprite("NovelArrow", novel, 0.45f, -0.3f, "novel_arrow");
		text.Font_MPlus = new Font { name = "MPlus" };
		text.Font_Himaji = new UIFont { name = "Himaji" };
		return text;
	}

	static Camera MainCamera(GameObject rig)
	{
		GameObject cam = Obj("Main Camera", rig);
		// The MainCamera tag is what makes Camera.main return this camera, which Tap uses for
		// objects off the UI layer.
		cam.tag = "MainCamera";
		return Add<Camera>(cam);
	}

	// ---------------------------------------------------------------- Title

	static void Title()
	{
		GameObject common = Obj("Common");
		GameObject ui = UIRoot(out GameObject uiCamera);
		TitleScript title = Add<TitleScript>(common);
		title.transitMark = TransitMask(ui);
		title.ChineseSetting = Inactive(Obj("ChineseSetting", ui));
		WebText web = Add<WebText>(common);
		string webFolder = Path.Combine(AppContext.BaseDirectory, "web");
		web.url_android_ad = "file://" + Path.Combine(webFolder, "ad.txt");
		web.url_android_god = "file://" + Path.Combine(webFolder, "god.txt");
		AddChangeTex(common);

		GameObject creature = Creature("TitlePockle", false);
		Add<TitleCharacterMotion>(creature).myPockleNo = 1;
		// A 40 by 40 floor slab 5 units below the origin, with a collider and no renderer.
		Touchable(Obj("FLOOR", null, 0, -5, 0), 40, 1, 40);
	}

	// ---------------------------------------------------------------- Tutorial

	static void Tutorial()
	{
		GameObject common = Obj("Common");
		GameObject ui = UIRoot(out GameObject uiCamera);
		DataManager data = Add<DataManager>(common);
		data.point_Text = Label("PointLabel", ui, 700, 480, "0pt");
		Novel(common, ui);
		Add<AudioSource>(common);

		// The rig is 2 up and 6 back, its camera a child at the rig's own origin.
		GameObject rig = Obj("CameraRig", null, 0, 2, -6);
		Add<TutorialMoveCamera>(rig);
		MainCamera(rig);

		GameObject creature = Creature("TutorialPockle", true);
		Add<TutorialCharacterMotion>(creature).myPockleHeart = 9;

		TutorialScript script = Add<TutorialScript>(common);
		script.transitMask = TransitMask(ui);
		script.tutorialPockle = creature;
		script.HandMark = Inactive(Sprite("HandMark", ui, 0, 0, "hand"));
		// TutorialScript takes the camera component, while TutorialTouchObj below takes the
		// camera's GameObject; each field's type decides which.
		script.Camera2D = uiCamera.GetComponent<Camera>();

		TutorialTouchObj touch = Add<TutorialTouchObj>(common);
		touch.Camera2D = uiCamera;
		touch.Heart_prefab = HeartPrefab();
		touch.heartArea = HeartArea(ui);
		touch.Particle_shock = Particle("Particle_shock");
		touch.Particle_sweat = Particle("Particle_sweat");
		touch.Particle_smoke = Particle("Particle_smoke");
		touch.Particle_spray = Particle("Particle_spray");
		touch.Duck1 = Clip("duck1"); touch.Duck4 = Clip("duck4"); touch.Delete1 = Clip("delete1");
		touch.spray = Clip("spray");
	}

	// ---------------------------------------------------------------- Main

	static void MainScene()
	{
		GameObject common = Obj("Common");
		GameObject ui = UIRoot(out GameObject uiCamera);
		GameObject pockle = Obj("Pockle");
		GameObject bgm = Obj("BGM");
		GameObject ad = Ad(common);

		// 部屋
		GameObject rig = Obj("CameraRig", null, 0, 5, -7);
		// The rig is 5 up and 7 back, its camera pitched 20 degrees down.
		Camera mainCamera = MainCamera(rig);
		mainCamera.transform.localEulerAngles = new Vector3(20, 0, 0);
		GameObject sun = Obj("SunLight"); Add<Light>(sun);
		GameObject room = Obj("RoomLight"); Add<Light>(room);
		GameObject tv = Obj("TvLight"); Add<Light>(tv);
		// The TV screen is touchable and is handed to TouchObj below as TV_screen.
		GameObject tvScreen = Touchable(Obj("TvScreen", null, 0, 3, 10), 4, 2.5f, 0.2f);
		Add<Renderer>(tvScreen);
		Add<WebImageTexture>(tvScreen).siteValue = 3;
		Touchable(Obj("Switch", null, -3, 3, 10), 0.5f, 0.5f, 0.2f);
		GameObject sky = Obj("SkyWindow", null, 6.9f, 4, 0);
		Add<Renderer>(sky);
		Add<UVScroll>(sky);
		GameObject pockleFolder = Obj("PockleFolder");
		GameObject foodFolder = Obj("FoodFolder");

		// UI
		GameObject mainPanel = Obj("MainPanel", ui);
		// ApperMark and TimerMark share one spot; only ApperMark starts active.
		GameObject apperMark = Sprite("ApperMark", mainPanel, -850, 480);
		Label("Label", apperMark, 0, 0);
		GameObject timerMark = Inactive(Sprite("TimerMark", mainPanel, -850, 480));
		Label("Label", timerMark, 0, 0);
		GameObject timeBar = Inactive(Sprite("TimeBar", mainPanel, -850, 430));
		GameObject sideBase = Obj("SideBase", mainPanel, -900, 0);
		Add<UITexture>(sideBase);
		GameObject levelUpBtn = Inactive(Sprite("LevelUpBtn", mainPanel, 700, 380));
		GameObject novelNextBtn = Inactive(Sprite("NovelNextBtn", ui, 0, -250));

		DataManager data = Add<DataManager>(common);
		data.SE_levelUp = Clip("levelup");
		data.POCKLE = pockle;
		data.point_Text = Label("PointLabel", mainPanel, 700, 480, "0pt");
		data.levelInfo = Label("LevelLabel", mainPanel, 500, 480);
		data.nextPoint = Label("NextPointLabel", mainPanel, 700, 440);
		data.levelUpText = Label("LevelUpText", levelUpBtn, 0, 0);
		data.levelUpBtn = levelUpBtn;
		data.maxPoint = new int[37];
		// Thresholds grow by 100 per entry: maxPoint[0] is 0 and maxPoint[5] is 500; the 37
		// entries match ChangeTex's arrays.
		for (int i = 0; i < 37; i++) data.maxPoint[i] = i * 100;

		TimeManager time = Add<TimeManager>(common);
		time.magicalTimeText = Inactive(Label("MagicalTimeText", mainPanel, 0, 480));
		time.foodFolder = foodFolder;
		time.foodModel = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Each food prefab is touchable, tagged Food and named food1 to food6 in order, so
			// foodModel[0] is food1.
			GameObject food = Touchable(Obj("food" + (i + 1)), 0.3f, 0.3f, 0.3f);
			food.tag = "Food";
			Add<Renderer>(food);
			Add<Food>(food);
			time.foodModel[i] = Prefab(food);
		}

		WeatherManager weather = Add<WeatherManager>(common);
		weather.SkyBoxMorning = Mat("sky_morning"); weather.SkyBoxNoon = Mat("sky_noon");
		weather.SkyBoxSunset = Mat("sky_sunset"); weather.SkyBoxNight = Mat("sky_night");
		weather.curtain1 = Obj("Curtain1"); weather.curtain2 = Obj("Curtain2");
		weather.curtain3 = Obj("Curtain3"); weather.curtain4 = Obj("Curtain4");
		weather.sunLight = sun; weather.roomLight = room; weather.tvLight = tv;
		weather.LightSwitch = Clip("switch"); weather.Light = Clip("light");

		// The returned TextManager is kept for its NovelPanel, which ItemManager shares below.
		TextManager text = Novel(common, ui);

		MainScript main = Add<MainScript>(common);
		main.BGM = bgm;
		main.POCKLE = pockle;
		main.transitMask = TransitMask(ui);
		main.tab_item = Obj("Tab_Item", mainPanel, 32, 480);
		main.tab_zukan = Obj("Tab_Zukan", mainPanel, 32, 350);
		main.tab_shop = Obj("Tab_Shop", mainPanel, 32, 210);
		main.btn_manual = Obj("Btn_Manual", mainPanel, -45, -160);
		main.btn_setting = Obj("Btn_Setting", mainPanel, -45, -230);
		main.btn_moregame = Obj("Btn_MoreGame", mainPanel, -45, -340);
		main.btn_campos = Obj("Btn_CamPos", mainPanel, -45, -410);
		// Unlike the other buttons, the screenshot button hangs from the UI root rather than
		// MainPanel.
		main.btn_screenshot = Obj("Btn_ScreenShot", ui, -45, -480);
		main.sideBase = sideBase;
		main.MainPanel = mainPanel;
		main.SettingPanel = Obj("SettingPanel", ui);
		foreach (string toggle in new[] { "Toggle_Operation", "Toggle_BGM" })
		{
			// The Operation toggle sits 100 above the panel centre and BGM 100 below; each has a
			// Toggle child and OFF and ON labels.
			GameObject t = Obj(toggle, main.SettingPanel, 0, toggle == "Toggle_BGM" ? -100 : 100);
			Obj("Toggle", t, -98, -2);
			Label("Left", t, -150, 0, "OFF");
			Label("Right", t, 150, 0, "ON");
		}
		main.GoToEnding = Inactive(Obj("GoToEnding", main.SettingPanel, 0, -300));
		main.ManualPanel = Obj("ManualPanel", ui);
		main.FinishPanel = Obj("FinishPanel", ui);
		GameObject itemWindow = Inactive(Obj("ItemWindow", ui));
		// Half scale shrinks every child: ItemCompass at local -150 sits 75 units left of the
		// window centre.
		itemWindow.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		main.ItemWindow = itemWindow;
		GameObject credit = Inactive(Sprite("CreditWindow", ui, 0, 0));
		main.CreditWindow = credit;
		main.PictureLogo = Obj("PictureLogo", ui);
		GameObject shot = Obj("ScreenShotPanel", ui);
		main.ScreenShot = Obj("ScreenShot", shot);
		Add<UITexture>(main.ScreenShot);
		Sprite("frame", main.ScreenShot, 0, 0);
		main.LevelUpPanel = Obj("LevelUpPanel", ui);
		// The three level-up panels hang from one UIGrid and start inactive.
		GameObject grid = Obj("Grid", main.LevelUpPanel);
		Add<UIGrid>(grid);
		main.LevelUp2 = Inactive(Obj("LevelUp2", grid));
		main.LevelUp3 = Inactive(Obj("LevelUp3", grid));
		main.LevelUp4 = Inactive(Obj("LevelUp4", grid));
		main.LevelUp4Text = Label("LevelUp4Text", main.LevelUp4, 0, 0);
		main.NovelNextBtn = novelNextBtn;
		main.HandMark = Inactive(Sprite("HandMark", ui, -160, -100, "hand"));
		main.Slide = Inactive(Obj("Slide", ui));
		main.Hold = Inactive(Obj("Hold", ui));
		main.Here = Inactive(Obj("Here", ui));
		main.LastChoiceWindow = Inactive(Obj("LastChoiceWindow", ui));
		GameObject money = Touchable(Obj("Money"), 0.3f, 0.1f, 0.2f);
		Add<Renderer>(money);
		// Money has both a touchable 3D prefab here and a 2D sprite prefab below.
		main.MoneyModel = Prefab(money);
		main.Spring = Clip("spring");
		main.coin = Clip("coin");
		GameObject money2D = Obj("Money2D");
		Add<UISprite>(money2D);
		main.Money2D = Prefab(money2D);
		main.EndingPockleName = Inactive(Label("EndingPockleName", ui, 0, 300));
		main.PockleFile = pockleFile;

		TouchObj touch = Add<TouchObj>(common);
		touch.POCKLE = pockle;
		// TouchObj takes the UI camera's GameObject, while MoveCamera below takes its Camera
		// component.
		touch.Camera2D = uiCamera;
		touch.spray = Clip("spray");
		touch.Duck0 = Clip("duck0"); touch.Duck1 = Clip("duck1"); touch.Duck2 = Clip("duck2");
		touch.Duck3 = Clip("duck3"); touch.Duck4 = Clip("duck4");
		touch.Delete1 = Clip("delete1"); touch.Delete2 = Clip("delete2"); touch.Delete3 = Clip("delete3");
		touch.Particle_shock = Particle("Particle_shock");
		touch.Particle_spray = Particle("Particle_spray");
		touch.Particle_smoke = Particle("Particle_smoke");
		touch.Particle_sweat = Particle("Particle_sweat");
		touch.Heart_prefab = HeartPrefab();
		touch.heartArea = HeartArea(ui);
		touch.AimingNew = Inactive(Obj("AimingNew", ui));
		touch.TV_screen = tvScreen;

		ItemManager item = Add<ItemManager>(common);
		item.BGM = bgm;
		item.POCKLE = pockle;
		// As a child of the main camera, 1 unit ahead and 0.3 down, the compass follows every
		// camera move; it starts inactive.
		GameObject compass = Inactive(Obj("Compass", mainCamera.gameObject, 0, -0.3f, 1));
		Add<Renderer>(compass);
		Add<PointToPockle>(compass);
		item.CompassObj = compass;
		item.ItemWindow = itemWindow;
		item.ItemCompass = Obj("ItemCompass", itemWindow, -150, 0);
		item.ItemWand = Obj("ItemWand", itemWindow, 150, 0);
		foreach (GameObject slot in new[] { item.ItemCompass, item.ItemWand })
		{
			Sprite("Background", slot, 0, 0);
			Label("Number", slot, 50, -50);
		}
		// The confirmation window layout is shared with Shop through ConfirmWindow.
		item.ConfirmExchnage = ConfirmWindow(ui);
		item.NovelPanel = text.NovelPanel;
		item.RainbowScreen = Inactive(Obj("RainbowScreen", ui));
		Add<UITexture>(item.RainbowScreen);
		Add<UVColorChange>(item.RainbowScreen);
		item.compass_mat_normal = Mat("compass_normal");
		item.compass_mat_silver = Mat("compass_silver");
		item.compass_mat_gold = Mat("compass_gold");
		item.rainbow = Clip("rainbow");
		item.yesBtnSe = Clip("yes");

		Analytics(common);
		DebugBtn debug = Add<DebugBtn>(common);
		debug.POCKLE = pockle;
		debug.MainCamera = mainCamera.gameObject;
		// DebugBtn is wired but disabled.
		debug.enabled = false;
		Add<AudioSource>(common);

		ApperPockle apper = Add<ApperPockle>(pockle);
		apper.PockleFile = pockleFile;
		apper.COMMON = common;
		apper.pockleModel = PockleModel();
		apper.nextApperTime = 60;
		apper.pockleScale = 1;
		apper.apperMark = apperMark;
		apper.timerMark = timerMark;
		apper.cut10sBtn = Inactive(Obj("Cut10sBtn", mainPanel, -700, 430));
		apper.sideBase = sideBase;
		apper.pockleFolder = pockleFolder;
		apper.active_ossans = new GameObject[40];
		apper.TimeBar = timeBar;
		apper.NewPockleInfo = Inactive(Obj("NewPockleInfo", mainPanel, -850, 380));
		apper.KingHouseModel = Prefab(Obj("KingHouse"));
		// Here ChangeTex sits on the Pockle object, whereas Title and Zukan put it on Common.
		AddChangeTex(pockle);

		Add<AudioSource>(bgm);
		SoundManager sound = Add<SoundManager>(bgm);
		sound.bgm = Clip("bgm"); sound.orgel = Clip("orgel"); sound.ending = Clip("ending");
		sound.original = Clip("original"); sound.god = Clip("god"); sound.cameraSE = Clip("camera");

		MoveCamera move = Add<MoveCamera>(rig);
		Add<Rigidbody>(rig);
		// Touchable sets the rig's scale to 0.5, which also scales the child Main Camera's
		// transform.
		Touchable(rig, 0.5f, 0.5f, 0.5f);
		Add<AudioSource>(rig);
		move.COMMON = common;
		move.timeSpeed = 1;
		move.holdTime = 1;
		move.cameraAngle = 4;
		move.touchMark = Sprite("TouchMark", ui, 0, 0);
		move.holdMark = Sprite("HoldMark", ui, 0, 0);
		move.aimingMark = Sprite("AimingMark", ui, 0, 0);
		move.aimingOffBtn = Inactive(Obj("AimingOffBtn", ui, 0, -300));
		move.touchTvMark = Inactive(Obj("TouchTvMark", ui));
		move.AudioClip01 = Clip("hit");
		move.MainCamera = mainCamera.gameObject;
		move.Camera2D = uiCamera.GetComponent<Camera>();
	}

	static GameObject ConfirmWindow(GameObject ui)
	{
		// Built inactive with an Item holding a Price label and a Background sprite; Main and Shop
		// each build their own copy.
		GameObject confirm = Inactive(Obj("ConfirmExchnage", ui));
		GameObject item = Obj("Item", confirm);
		Label("Price", item, 0, -80);
		Sprite("Background", item, 0, 0);
		return confirm;
	}

	static GameObject PockleModel()
	{
		GameObject model = Creature("pockleModel", true);
		CharacterMotion motion = Add<CharacterMotion>(model);
		Add<CharacterController>(model);
		GameObject balloon = Obj("balloon");
		Add<Renderer>(balloon);
		// The balloon is its own prefab, referenced from CharacterMotion, and the whole model,
		// with collider, CharacterMotion and CharacterController, is returned as a prefab.
		motion.balloonModel = Prefab(balloon);
		return Prefab(model);
	}

	// ---------------------------------------------------------------- Shop

	static void Shop()
	{
		GameObject common = Obj("Common");
		GameObject ui = UIRoot(out GameObject uiCamera);
		// Main, Shop and Zukan build the Ad object; Title and Tutorial do not.
		Ad(common);
		DataManager data = Add<DataManager>(common);
		data.levelInfo = Label("LevelLabel", ui, 500, 480);
		data.point_Text = Label("PointLabel", ui, 700, 480, "0pt");
		Novel(common, ui);
		Analytics(common);
		Add<AudioSource>(common);

		ShopScript shop = Add<ShopScript>(common);
		shop.transitMask = TransitMask(ui);
		shop.CompassBox = Obj("CompassBox", ui, 0, 150);
		shop.WandBox = Obj("WandBox", ui, 0, 150);
		shop.CompassTab = Obj("CompassTab", ui, -800, 20);
		shop.WandTab = Obj("WandTab", ui, -800, -140);
		Sprite("Background", shop.CompassTab, 0, 0);
		Sprite("Background", shop.WandTab, 0, 0);
		shop.ConfirmExchnage = ConfirmWindow(ui);
		int[] prices = { 500, 2000, 5000, 1000, 3000, 8000 };
		GameObject[] items = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Category and rank come from i: i = 4 gives category 2 and rank 2, so "wand2" at x 0
			// with price 3000 and novel number 50.
			int category = i / 3 + 1, rank = i % 3 + 1;
			string name = (category == 1 ? "compass" : "wand") + rank;
			// Ranks 1, 2 and 3 sit at x -300, 0 and 300 inside their box; CompassBox and WandBox
			// share one position.
			GameObject go = Touchable(Obj(name, category == 1 ? shop.CompassBox : shop.WandBox, (rank - 2) * 300, 0), 200, 200);
			Sprite("Background", go, 0, 0, "item_" + name);
			// SoldOut is hidden by disabling its sprite component, while the object itself stays
			// active.
			Sprite("SoldOut", go, 0, 0, "soldout").GetComponent<UISprite>().enabled = false;
			SelectItem select = Add<SelectItem>(go);
			select.COMMON = common;
			select.thisName = name;
			select.thisPrice = prices[i];
			// thisNovelNo steps by 10, from 10 for compass1 to 60 for wand3.
			select.thisNovelNo = (i + 1) * 10;
			select.thisCategory = category;
			select.thisRank = rank;
			items[i] = go;
		}
		for (int i = 0; i < 6; i++)
		{
			int first = i / 3 * 3;
			SelectItem select = items[i].GetComponent<SelectItem>();
			// item1 and item2 are the other two items of the same category: for i = 4, first is 3,
			// item1 is items[5] and item2 is items[3].
			select.item1 = items[first + (i % 3 + 1) % 3];
			select.item2 = items[first + (i % 3 + 2) % 3];
		}
		shop.compass1 = items[0]; shop.compass2 = items[1]; shop.compass3 = items[2];
		shop.wand1 = items[3]; shop.wand2 = items[4]; shop.wand3 = items[5];
	}

	// ---------------------------------------------------------------- Zukan

	static void Zukan()
	{
		GameObject common = Obj("Common");
		GameObject ui = UIRoot(out GameObject uiCamera);
		Ad(common);
		Add<DataManager>(common);
		AddChangeTex(common);
		Analytics(common);
		GameObject bgm = Obj("BGM");
		Add<AudioSource>(bgm);

		GameObject cam = Obj("Camera", null, 0, 0.4f, -1.5f);
		Add<Camera>(cam);
		GameObject model = Creature("pockleModelData", true);
		// The layer is set on the model root before it becomes a prefab;
		// ChangeTex.SelectTextureFor2DCamera later copies it to every child, including any added
		// head.
		model.layer = LayerMask.NameToLayer("Pockle");
		Add<RotateObj>(model);

		ZukanScript zukan = Add<ZukanScript>(common);
		zukan.PockleFile = pockleFile;
		zukan.BGM = bgm;
		zukan.transitMask = TransitMask(ui);
		zukan.pockleModelData = Prefab(model);
		zukan.Detail = Obj("Detail", ui);
		Label("PockleName", zukan.Detail, 0, 400);
		Label("PockleCaption", Sprite("BaseCaption", zukan.Detail, 0, -300), 0, 0);
		zukan.heartPt = Label("HeartPt", zukan.Detail, 500, 300);
		zukan.findPt = Label("FindPt", zukan.Detail, 500, 200);
		zukan.Arrow_pockle = Obj("Arrow_pockle", ui);
		zukan.arrowLeft_pockle = Obj("ArrowLeft", zukan.Arrow_pockle, -900, 0);
		zukan.arrowRight_pockle = Obj("ArrowRight", zukan.Arrow_pockle, 900, 0);
		zukan.Arrow_food = Obj("Arrow_food", ui);
		zukan.arrowLeft_food = Obj("ArrowLeft", zukan.Arrow_food, -900, 0);
		zukan.arrowRight_food = Obj("ArrowRight", zukan.Arrow_food, 900, 0);
		zukan.bgmClip = Clip("zukan");
		zukan.camClip = Clip("camera");
		GameObject shot = Obj("ScreenShotPanel", ui);
		zukan.ScreenShot = Obj("ScreenShot", shot);
		Add<UITexture>(zukan.ScreenShot);
		Sprite("frame", zukan.ScreenShot, 0, 0);
		zukan.btn_screenshot = Obj("Btn_ScreenShot", zukan.Detail, 850, -480);
		zukan.PictureLogo = Obj("PictureLogo", ui);
		zukan.Tab = Obj("Tab", ui);
		zukan.PockleTab = Obj("PockleTab", zukan.Tab, -25, 20);
		zukan.FoodTab = Obj("FoodTab", zukan.Tab, -15, -140);
		Sprite("Background", zukan.PockleTab, 0, 0);
		Sprite("Background", zukan.FoodTab, 0, 0);
		zukan.Title = Obj("Title", ui);
		zukan.CompleteLevel = Label("CompleteLevel", zukan.Title, 300, 0);

		// 36 entries in a 9 x 4 grid, the model behind each button
		zukan.PockleScrollView = Obj("PockleScrollView", ui, -300, 0);
		for (int no = 1; no <= 36; no++)
		{
			// Nine per row 160 apart, rows 220 apart: no 1 at (-500, 330), no 9 at (780, 330), no
			// 10 at (-500, 110), no 36 at (780, -330).
			GameObject entry = Touchable(Obj("Entry" + no, zukan.PockleScrollView, -500 + (no - 1) % 9 * 160, 330 - (no - 1) / 9 * 220, 0), 140, 200);
			PushBtn push = Add<PushBtn>(entry);
			push.COMMON = common;
			push.PockleNo = no;
			Add<SetZukan>(entry);
			// Children use fractions of the 140 by 200 entry scale, so 0.4 up is 80 units.
			Label("Number", entry, 0, -0.4f);
			Label("Name", entry, 0, 0.4f, "？？？");
			Sprite("New", entry, 0.4f, 0.4f, "new");
			GameObject entryModel = Creature("Model", false);
			// The model is created unparented and then attached, so it keeps its own layer; its
			// local position is set after parenting, 5 along z from the button.
			entryModel.transform.parent = entry.transform;
			entryModel.transform.localPosition = new Vector3(0, 0, 5);
			Add<PockleAttachTex>(entryModel);
		}

		zukan.FoodScrollView = Obj("FoodScrollView", ui, -300, 0);
		// The two name tables run in parallel, index i naming the same food in each.
		string[] foods = { "せんべい", "おにぎり", "プリン", "ドーナツ", "ケーキ", "すし" };
		string[] foodsEn = { "Rice Cracker", "Rice Ball", "Pudding", "Donut", "Cake", "Sushi" };
		for (int i = 0; i < 6; i++)
		{
			GameObject entry = Obj("FoodEntry" + (i + 1), zukan.FoodScrollView, -500 + i * 200, 0);
			Label("Name", entry, 0, -80, "？？？");
			GameObject food = Obj("Food", entry, 0, 0, 5);
			Add<Renderer>(food);
			FoodAttachTex attach = Add<FoodAttachTex>(food);
			attach.foodName = foods[i];
			attach.foodName_en = foodsEn[i];
			// foodLevel steps by 6 from 4: food1 gets 4 and food6 gets 34.
			attach.foodLevel = 4 + i * 6;
			attach.foodMat = Mat("food" + (i + 1));
			// The Food component is added but disabled on these display copies.
			Add<Food>(food).enabled = false;
		}
	}
}
