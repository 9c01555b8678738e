/*
 * Runs end-to-end game scenarios, one per Fact, each in a disposable Play session created directly
 * or through Play.InMain with a chosen level, point total or play count. Each session is fed
 * script lines such as send, tap, drag, wait, key, gui and scene. The test then checks
 * PlayerPrefs, found objects, label texts and the host log. Many tests write PlayerPrefs and then
 * run a scene line, so that the reloaded scene starts from those values. Restart, optionally with
 * a callback that edits PlayerPrefs, checks what carries over between plays. Static engine state
 * such as Time, Screen, PlayerPrefs and Engine.log is read directly rather than through the
 * session.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void Job01_TitleStoresTextsAndLanguageAndOpensTutorial()
	{
		using Play p = new Play(SystemLanguage.Japanese);
		// Japanese is index 1 in SystemLanguage, which is the KEY_LANGUAGE value the title is
		// expected to store. A wait of 1.5 lets the scene change to Tutorial go through.
		p.Do("send Common TransitionScean", "wait 1.5");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_LANGUAGE"));
		Assert.Equal("10/10/10/0", PlayerPrefs.GetString("TEXT_AD"));
		// TEXT_GOD is checked only for its shape: 21 slash-separated fields, that is, 20 slashes.
		Assert.Equal(21, PlayerPrefs.GetString("TEXT_GOD").Split('/').Length);
	}
}

public class PlayJobs
{
	[Fact]
	public void Job02_TutorialTapsAndNineHeartsOpenMain()
	{
		using Play p = new Play();
		p.Do("send Common TransitionScean", "wait 2");
		// After nine taps one second apart the tutorial creature must be gone and the hearts line
		// shown.
		for (int i = 0; i < 9; i++) p.Do("tap TutorialPockle/BODY", "wait 1");
		Assert.Null(p.Find("TutorialPockle"));
		Assert.Equal("Hearts came out.", p.Text("NovelText"));
		for (int i = 0; i < 9; i++) p.Do("tap Heart", "wait 0.2");
		p.Do("wait 1");
		// Nine hearts give 90 points, 10 each, the same value Job05 checks for a single heart.
		Assert.Equal(90, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_PLAY_COUNT"));
		// Two NextText steps finish the tutorial and load Main. KEY_PLAY_COUNT of 1 counts this
		// first play.
		p.Do("send Common NextText", "wait 2", "send Common NextText", "wait 2");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void Job03_FirstLaunchOfMainRunsTheIntroThenStartsTheGame()
	{
		using Play p = Play.InMain(playCount: 1);
		// With playCount 1 the intro runs first, so spawning stays disabled until the intro's last
		// NextText. After that step KEY_PLAY_COUNT has moved from 1 to 2.
		Assert.False(p.Get<ApperPockle>("Pockle").enabled);
		p.Do("wait 2", "send Common NextText", "wait 2", "send Common NextText", "wait 2");
		Assert.True(p.Find("NovelNextBtn").activeSelf);
		Assert.True(p.Find("HandMark").activeSelf);
		// The intro pauses on the next button and hand marker until NextTextMain is sent.
		p.Do("send Common NextTextMain", "wait 2");
		Assert.Equal("Swipe to look around the room.", p.Text("NovelText"));
		p.Do("send Common NextText", "wait 2");
		Assert.True(p.Find("Here").activeSelf);
		p.Do("send Common NextText", "wait 2", "send Common NextText", "wait 2");
		Assert.True(p.Get<ApperPockle>("Pockle").enabled);
		Assert.NotNull(p.Find("pockle1"));
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_PLAY_COUNT"));
	}

	[Fact]
	public void Job04_CreaturesAppearWithCountdownAndSkip()
	{
		using Play p = Play.InMain();
		// The ad text is written before Main is reloaded, so the reloaded scene reads the new
		// value.
		PlayerPrefs.SetString("TEXT_AD", "1/1/1/0");
		p.Do("scene Main", "wait 5");
		Assert.True(p.Find("TimerMark").activeSelf);
		// A label of 55 after wait 5 fits a 60-second countdown: 60 − 5 = 55.
		Assert.Equal("55", p.Get<UILabel>("TimerMark/Label").text);
		p.Do("wait 11");
		Assert.True(p.Find("Cut10sBtn").activeSelf);
		p.Do("send Pockle Cut10Sec");
		Assert.False(p.Find("Cut10sBtn").activeSelf);
		// Using the skip also logs an interstitial ad call.
		Assert.True(p.Logged("showIntersAd 0"));
		// The waits add up to 5 + 11 + 35 = 51 seconds; with the 10 cut seconds that makes 61, one
		// past the countdown, so the first creature is in place.
		p.Do("wait 35");
		Assert.NotNull(p.Find("pockle1"));
		Assert.Equal("1/1", p.Get<UILabel>("ApperMark/Label").text);
	}

	[Fact]
	public void Job05_TouchingACreatureDropsHeartsWorthTenPointsEach()
	{
		using Play p = Play.InMain();
		// 61 seconds is one past the 60-second countdown, so pockle1 has appeared.
		p.Do("wait 61");
		GameObject pockle = p.Find("pockle1");
		p.Do("tap pockle1/BODY", "wait 1");
		// The first tap makes the camera rig target this creature and shows the aiming mark and
		// its off button.
		Assert.Equal(pockle, p.Find("CameraRig").GetComponent<MoveCamera>().targetPockle);
		Assert.True(p.Find("AimingMark").activeSelf && p.Find("AimingOffBtn").activeSelf);
		CharacterMotion motion = pockle.GetComponent<CharacterMotion>();
		Animator animator = pockle.GetComponent<Animator>();
		// Six taps in all make the creature spray and leave. The spray flag and the Spray
		// parameter are back to 0, and KEY_POCKLE_1 ends at 2.
		for (int i = 0; i < 5; i++) p.Do("tap pockle1/BODY", "wait 1");
		// Sprayed, and the spray state's end cleared it.
		Assert.False(motion.Single_Spray);
		Assert.Equal(0, animator.parameters["Spray"]);
		Assert.Null(p.Find("pockle1"));
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_POCKLE_1"));
		// Only one heart sits under heartArea, so this visit drops a single heart, and tapping it
		// adds 10 points, shown as 10pt.
		int hearts = p.Common<TouchObj>().heartArea.transform.GetComponentsInChildren<Heart>().Length;
		Assert.Equal(1, hearts);
		p.Do("tap Heart", "wait 3");
		Assert.Equal(10, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.Equal("10pt", p.Text("PointLabel"));
	}

	[Fact]
	public void Job06_LevelUpUnlocksCreaturesAndShowsTheStory()
	{
		using Play p = Play.InMain(points: 150);
		// 150 points are enough to show the level-up button. AddLevel takes 100, leaving 50, and
		// shows level 2 zero-padded as 02.
		Assert.True(p.Find("LevelUpBtn").activeSelf);
		p.Do("send Common AddLevel");
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_LEVEL"));
		Assert.Equal("02", p.Text("LevelLabel"));
		Assert.Equal(50, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.True(p.Find("LevelUpPanel").activeSelf);
		int newest = PlayerPrefs.GetInt("KEY_NEWEST_POCKLE");
		// One of creatures 2 and 3 becomes the newest and is set to 0 while the other keeps -1.
		// Since 2 + 3 = 5, 5 − newest names the other one: newest 2 gives 3.
		Assert.Contains(newest, new[] { 2, 3 });
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_POCKLE_" + newest));
		Assert.Equal(-1, PlayerPrefs.GetInt("KEY_POCKLE_" + (5 - newest)));
		p.Do("send Common HideLevelUpPanel", "wait 2");
		Assert.False(p.Find("LevelUpPanel").activeSelf);
		Assert.Equal("You reached level 2!", p.Text("NovelText"));
	}
}

public class ItemAndRoomJobs
{
	[Fact]
	public void Job07_CompassFirstUseIsFreeThenCostsFiftyPoints()
	{
		using Play p = Play.InMain(points: 100);
		// Rank and first-use flag are written before Main reloads. Waiting 61 seconds gives the
		// compass a pockle1 to point at.
		PlayerPrefs.SetInt("KEY_COMPASS_RANK", 1);
		PlayerPrefs.SetInt("KEY_COMPASS_FIRST", 1);
		p.Do("scene Main", "wait 61", "send Common ShowItemWindow");
		Assert.True(p.Find("ItemWindow").activeSelf);
		Assert.Equal("item_compass1", p.Get<UISprite>("ItemCompass/Background").spriteName);
		p.Do("send Common SelectCompass");
		GameObject compass = p.Find("Compass");
		Assert.True(compass.activeSelf);
		Assert.Equal(p.Find("pockle1"), compass.GetComponent<PointToPockle>().targetPockle);
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_COMPASS_FIRST"));
		// The compass must face the creature: the unit vector toward it and the compass's forward
		// differ by less than 0.01.
		Vector3 toPockle = (p.Find("pockle1").transform.position - compass.transform.position).normalized;
		Assert.True(Vector3.Distance(toPockle, compass.transform.forward) < 0.01f);
		// The compass is hidden by hand so that the second use goes through the window again. With
		// the first-use flag now 0, a 50pt confirmation appears, and Yes leaves 100 − 50 = 50.
		compass.SetActive(false);
		p.Do("send Common ShowItemWindow", "send Common SelectCompass");
		Assert.True(p.Find("ConfirmExchnage").activeSelf);
		Assert.Equal("50pt", p.Text("ConfirmExchnage/Item/Price"));
		p.Do("send Common PushYesBtn");
		Assert.True(p.Find("Compass").activeSelf);
		Assert.Equal(50, PlayerPrefs.GetInt("KEY_POINT"));
	}

	[Fact]
	public void Job08_WandCastsRainbowThenAMagicThatSurvivesARestart()
	{
		using Play p = Play.InMain();
		PlayerPrefs.SetInt("KEY_WAND_RANK", 1);
		PlayerPrefs.SetInt("KEY_WAND_FIRST", 1);
		// The first use of the wand clears KEY_WAND_FIRST and starts its story. The rainbow
		// appears on one NextText step and goes on the next.
		p.Do("scene Main", "wait 2", "send Common SelectWand", "wait 2");
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_WAND_FIRST"));
		Assert.Equal("Waving the magic wand!", p.Text("NovelText"));
		p.Do("send Common NextText", "wait 1");
		Assert.True(p.Find("RainbowScreen").activeSelf);
		p.Do("send Common NextText", "wait 1");
		Assert.False(p.Find("RainbowScreen").activeSelf);
		// The magic drawn is a number from 1 to 5. Its timer reads 10:00 or up to ten seconds
		// less, since it has only just started.
		int magic = PlayerPrefs.GetInt("KEY_MAGICAL_TIME");
		Assert.InRange(magic, 1, 5);
		Assert.Matches("^(10:00|09:5[0-9])$", p.Text("MagicalTimeText"));
		// After a restart and a reload the same magic number is read back with its timer shown. It
		// must also take effect, either as another time scale or as another creature scale.
		p.Restart();
		p.Do("scene Main", "wait 1");
		Assert.Equal(magic, p.Common<TimeManager>().magicalTimeNo);
		Assert.True(p.Find("MagicalTimeText").activeSelf);
		bool applied = Time.timeScale != 1f || p.Get<ApperPockle>("Pockle").pockleScale != 1f;
		Assert.True(applied);
	}

	[Fact]
	public void Job09_FoodForTheTimeAwayGivesPointsWhenTapped()
	{
		using Play p = Play.InMain(level: 4);
		// Before the restart the callback stores a last-time value two hours back, in ticks. The
		// reloaded Main then lays out 12 foods for the time away.
		p.Restart(() => PlayerPrefs.SetString("lastTimeData", System.DateTime.UtcNow.AddHours(-2).Ticks.ToString()));
		p.Do("scene Main", "wait 1");
		GameObject[] foods = p.Find("FoodFolder").transform.GetComponentsInChildren<Food>().Select(f => f.gameObject).ToArray();
		Assert.Equal(12, foods.Length);
		// The first food is moved to a known spot and renamed so that the tap line can name it.
		foods[0].transform.position = new Vector3(0, 0.15f, 0);
		foods[0].name = "snack";
		// Nothing else may stand between the camera and the snack.
		p.Find("PockleFolder").SetActive(false);
		// Physics.Raycast skips objects not active in the hierarchy. Switching off the creature
		// folder and every other food therefore leaves the snack as the only collider a ray can
		// hit.
		foreach (GameObject other in foods.Skip(1)) other.SetActive(false);
		p.Do("tap snack", "wait 3");
		Assert.Null(p.Find("snack"));
		// Tapping the food removes it and gives 10 points.
		Assert.Equal(10, PlayerPrefs.GetInt("KEY_POINT"));
	}

	[Fact]
	public void Job10_NightRoomUpToLevelThreeAndTheLightSwitch()
	{
		using Play p = Play.InMain();
		WeatherManager weather = p.Common<WeatherManager>();
		// Without setup Main starts at hour 20: room light on, sunlight off.
		Assert.Equal(20, weather.TimeHour);
		Assert.True(p.Find("RoomLight").activeSelf);
		Assert.False(p.Find("SunLight").activeSelf);
		// Tapping the switch turns the room light off and the TV light on, and sets the ambient
		// blue to 0.37, compared to three decimals.
		p.Do("tap Switch");
		Assert.False(p.Find("RoomLight").activeSelf);
		Assert.True(p.Find("TvLight").activeSelf);
		Assert.Equal(0.37f, RenderSettings.ambientLight.b, 3);
	}

	[Fact]
	public void Job11_SwipeTurnsHoldWalksAndCameraPositionsCycle()
	{
		using Play p = Play.InMain();
		Transform rig = p.Find("CameraRig").transform;
		// A horizontal drag of 400 over half a second must turn the rig between 5 and 180 degrees
		// of yaw.
		p.Do("drag 400 0 0.5");
		Assert.InRange(rig.eulerAngles.y, 5f, 180f);
		// The yaw is zeroed so that forward is +z. A two-second drag with no movement must then
		// walk the rig more than one unit along z.
		rig.eulerAngles = Vector3.zero;
		float z = rig.position.z;
		p.Do("drag 0 0 2");
		Assert.True(rig.position.z > z + 1f);
		// changeCamPos steps through fixed rig positions: first (-6.8, 6.2, 0), then (0, 6.2, -7).
		p.Do("send Common changeCamPos");
		Assert.Equal(new Vector3(-6.8f, 6.2f, 0f), rig.localPosition);
		p.Do("send Common changeCamPos");
		Assert.Equal(new Vector3(0f, 6.2f, -7f), rig.localPosition);
		// A position set from outside is corrected within one 0.1 s wait: x goes back to 0 while y
		// keeps its new value.
		rig.position = new Vector3(9f, 5f, 0f);
		p.Do("wait 0.1");
		Assert.Equal(new Vector3(0f, 5f, 0f), rig.localPosition);
	}

	[Fact]
	public void Job12_MenuSettingsAndEscapeClosingTheTopLayer()
	{
		using Play p = Play.InMain();
		Vector3 tab = p.Find("Tab_Item").transform.localPosition;
		// Opening the menu slides Tab_Item to x -60 within a second.
		p.Do("send Common PushMenu", "wait 1");
		Assert.Equal(-60f, p.Find("Tab_Item").transform.localPosition.x, 2);
		// Each settings toggle stores 1. With BGM at 1 the BGM source is not playing.
		p.Do("send Common OpenSetting", "send Common SettingBGM", "send Common SettingOperation");
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_SETTING_BGM"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_SETTING_OPERATION"));
		Assert.False(p.Find("BGM").GetComponent<AudioSource>().isPlaying);
		// Each escape closes one layer, checked in order: first the setting panel goes while the
		// manual stays, then the manual goes, and with nothing open the finish panel appears.
		p.Do("send Common OpenManual", "key escape");
		Assert.False(p.Find("SettingPanel").activeSelf);
		Assert.True(p.Find("ManualPanel").activeSelf);
		p.Do("key escape");
		Assert.False(p.Find("ManualPanel").activeSelf);
		p.Do("key escape");
		Assert.True(p.Find("FinishPanel").activeSelf);
		// ScreenRotate turns the default LandscapeLeft into Portrait. QuitApp must set
		// Engine.quitting.
		p.Do("send Common OpenReviewPage", "send Common ScreenRotate");
		Assert.True(p.Logged("OpenURL https://play.google.com/"));
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		p.Do("send Common ScreenRotate", "send Common QuitApp");
		Assert.True(Engine.quitting);
	}
}

public class ScreenJobs
{
	[Fact]
	public void Job13_ScreenshotIsSavedShownAndShared()
	{
		using Play p = Play.InMain();
		// Taking a picture pauses time at timeScale 0, saves the image to a file and shows it in
		// the panel at width 757.
		p.Do("send Common TakePicture", "wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(p.Find("ScreenShotPanel").activeSelf);
		string path = p.Common<MainScript>().ScreenShotImagePath;
		Assert.True(System.IO.File.Exists(path));
		Assert.Equal(757, p.Get<UITexture>("ScreenShot").width);
		// Sharing logs a [Share] line and the saved path. Escape then closes the panel and puts
		// timeScale back to 1.
		p.Do("send Common ShareImage");
		Assert.True(p.Logged("[Share] ") && p.Logged(path));
		p.Do("key escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(p.Find("ScreenShotPanel").activeSelf);
		// In Zukan, a picture of entry 1 is shared with a caption that starts with that entry's
		// number and name.
		p.Do("scene Zukan", "tap Entry1", "send Common TakePicture", "wait 0.1", "send Common ShareImage");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(p.Logged("[Share] No.1 Belly Band #"));
	}

	[Fact]
	public void Job14_StoryTextTypesInTheSavedLanguageAndRunsRowMethods()
	{
		using Play p = Play.InMain(level: 3);
		// KEY_LANGUAGE 1 and KEY_REVIEW_USER 1 make Main open on a Japanese line tied to the
		// review flag. After 0.1 s only its first one or two characters are typed.
		PlayerPrefs.SetInt("KEY_LANGUAGE", 1);
		PlayerPrefs.SetInt("KEY_REVIEW_USER", 1);
		p.Do("scene Main", "wait 0.1");
		Assert.Matches("^レビ?$", p.Text("NovelText"));
		p.Do("send Common NextText", "wait 0.1");
		Assert.Equal("レビューありがとう！", p.Text("NovelText"));
		// For this line the story box sits at y -230 with the novel_window2 background.
		Assert.Equal(-230f, p.Find("NovelBox").transform.localPosition.y);
		Assert.Equal("novel_window2", p.Get<UISprite>("NovelBackground").spriteName);
		// Two more steps raise KEY_REVIEW_USER from 1 to 2 and move on to the next Japanese line.
		p.Do("send Common NextText", "wait 1", "send Common NextText", "wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_REVIEW_USER"));
		Assert.Equal("魔法の杖をふるよ！", p.Text("NovelText"));
	}

	[Fact]
	public void Job15_EncyclopediaShowsEntriesProgressAndDetail()
	{
		using Play p = new Play();
		PlayerPrefs.SetInt("KEY_LEVEL", 4);
		// Creatures 1 to 9 are stored as found (3 each, but 1 for creature 9) and 10 to 36 as
		// -100. 9 of 36 found gives the 25% shown.
		for (int i = 1; i <= 36; i++) PlayerPrefs.SetInt("KEY_POCKLE_" + i, i <= 9 ? (i == 9 ? 1 : 3) : -100);
		p.Do("scene Zukan", "wait 1");
		Assert.Equal("No.009", p.Text("Entry9/Number"));
		Assert.Equal("Rabbit", p.Text("Entry9/Name"));
		// The New mark shows for entry 9, stored as 1, but not for entry 8, stored as 3. Unfound
		// entry 10 gets a question-mark name and no model.
		Assert.True(p.Find("Entry9/New").activeSelf);
		Assert.False(p.Find("Entry8/New").activeSelf);
		Assert.Equal("？？？", p.Text("Entry10/Name"));
		Assert.False(p.Find("Entry10/Model").activeSelf);
		Assert.Equal("25%", p.Text("CompleteLevel"));
		// Tapping an unfound entry opens no detail. Entry 9 opens it with its name, caption and
		// heart points, and with its stored 1 as FindPt.
		p.Do("tap Entry10");
		Assert.False(p.Find("Detail").activeSelf);
		p.Do("tap Entry9");
		Assert.Equal("No.9 Rabbit", p.Text("PockleName"));
		Assert.Equal("Carries a carrot everywhere.", p.Text("PockleCaption"));
		Assert.Equal("20 pt", p.Text("HeartPt"));
		Assert.Equal("1", p.Text("FindPt"));
		Transform model = p.Common<ZukanScript>().pockleNow.transform;
		// A drag while the detail is open turns the shown model away from a yaw of 0.
		p.Do("drag 200 0 0.5");
		Assert.NotEqual(0f, model.eulerAngles.y);
		// Escape leaves the detail. In the food list the first food is known and enabled, and the
		// second is not known.
		p.Do("key escape", "send Common ShowFoodScrollView");
		Assert.Equal("Rice Cracker", p.Text("FoodEntry1/Name"));
		Assert.True(p.Get<Food>("FoodEntry1/Food").enabled);
		Assert.Equal("？？？", p.Text("FoodEntry2/Name"));
		// Two more escapes close the list and leave Zukan for Main.
		p.Do("key escape", "key escape", "wait 1");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void Job16_ShopChecksThePriceAndExchangesAnItem()
	{
		using Play p = new Play();
		PlayerPrefs.SetInt("KEY_POINT", 2500);
		PlayerPrefs.SetInt("KEY_COMPASS_RANK", 1);
		// With compass rank 1 the first compass shows as sold out, and choosing it ends on the
		// already-owned line.
		p.Do("scene Shop", "wait 2");
		Assert.Equal("Welcome.", p.Text("NovelText"));
		Assert.True(p.Get<UISprite>("compass1/SoldOut").enabled);
		p.Do("tap compass1", "wait 2", "send Common NextText", "wait 2", "send Common NextText", "wait 2");
		Assert.Equal("You already have that.", p.Text("NovelText"));
		p.Do("tap compass2", "wait 2");
		Assert.Equal("A silver compass.", p.Text("NovelText"));
		// The second compass costs 2000. Exchanging it raises the rank to 2 and leaves 2500 − 2000
		// = 500, which is too little for the first wand.
		p.Do("send Common NextText", "wait 2", "send Common NextText", "wait 2", "send Common NextText", "wait 2", "send Common NextText");
		Assert.True(p.Find("ConfirmExchnage").activeSelf);
		Assert.Equal("2000pt", p.Text("ConfirmExchnage/Item/Price"));
		p.Do("send Common ExchangeItem");
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_COMPASS_RANK"));
		Assert.Equal(500, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.True(p.Get<UISprite>("compass2/SoldOut").enabled);
		p.Do("send Common ShowWand", "tap wand1", "wait 2", "send Common NextText", "wait 2", "send Common NextText", "wait 2");
		Assert.Equal("You need more points.", p.Text("NovelText"));
	}

	[Fact]
	public void Job17_BoughtHeartsBecomePointsWithMessages()
	{
		using Play p = Play.InMain();
		AdManager ad = p.Get<AdManager>("Ad");
		// Opening the purchase window logs the view call but adds no points until the store holds
		// items.
		p.Do("send Ad OpenPurchaseWindow", "wait 2");
		Assert.True(p.Logged("OpenPurchaseView"));
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_POINT"));
		// Three hearts put in the store become 3 × 10 = 30 points within two seconds. The store
		// count goes back to 0 and the player is marked as a buyer.
		ad.appCCloud.Purchase.SetItemCount("heart", 3);
		p.Do("wait 2");
		Assert.Equal(30, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.Equal(0, ad.appCCloud.Purchase.GetItemCount("heart"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_PURCHASE_USER"));
		Assert.Equal("Thank you for the hearts!", p.Text("NovelText"));
	}

	[Fact]
	public void Job18_AdsFollowTheStoredTextAndSpareBuyers()
	{
		using Play p = Play.InMain();
		PlayerPrefs.SetString("TEXT_AD", "1/2/1/1");
		// After the ad text is written, entering Main shows the custom-size ad and opening
		// settings hides it.
		p.Do("scene Main", "wait 3");
		Assert.True(p.Logged("showCustomSizeAd 0"));
		p.Do("send Common OpenSetting");
		Assert.True(p.Logged("hideCustomSizeAd 0"));
		// Wall ad, cut-in and interstitial calls are each expected after choosing the wall ad,
		// skipping ten seconds and closing settings.
		p.Do("send Common SelectWallAd", "send Pockle Cut10Sec", "send Common OpenSetting", "key escape");
		Assert.True(p.Logged("showWallAd"));
		Assert.True(p.Logged("ShowCutinView"));
		Assert.True(p.Logged("showIntersAd 1"));
		PlayerPrefs.SetInt("KEY_PURCHASE_USER", 1);
		// Clearing the log keeps earlier lines from matching. Once KEY_PURCHASE_USER is 1, the
		// same steps must log neither the custom-size ad nor the cut-in.
		Engine.log.Clear();
		p.Do("scene Main", "wait 3", "send Pockle Cut10Sec");
		Assert.False(p.Logged("showCustomSizeAd"));
		Assert.False(p.Logged("ShowCutinView"));
	}
}

public class EndingAndSystemJobs
{
	// Main at level 36 with every creature but god found: god appears first.
	public static Play God()
	{
		// Level 36, creatures 1 to 35 stored as found, god (36) stored as 0 and KEY_MAX_POCKLE 7.
		// Then 61 seconds pass so that the first creature is out.
		Play p = Play.InMain(level: 36);
		for (int i = 1; i <= 35; i++) PlayerPrefs.SetInt("KEY_POCKLE_" + i, 1);
		PlayerPrefs.SetInt("KEY_POCKLE_36", 0);
		PlayerPrefs.SetInt("KEY_MAX_POCKLE", 7);
		p.Do("scene Main", "wait 61");
		return p;
	}

	// Taps god, reads its story, taps it again and reads on to the last choice.
	internal static void ToLastChoice(Play p)
	{
		// God is tapped twice, first on its spawned body and then as GOD_BODY, and each tap is
		// followed by three NextText steps three seconds apart.
		p.Do("tap pockle36/BODY", "wait 3");
		for (int i = 0; i < 3; i++) p.Do("send Common NextText", "wait 3");
		p.Do("tap GOD_BODY", "wait 3");
		for (int i = 0; i < 3; i++) p.Do("send Common NextText", "wait 3");
	}

	[Fact]
	public void Job19_TheTrueEndBringsEveryoneBackAndReturnsWithGodFloating()
	{
		using Play p = God();
		Assert.NotNull(p.Get<GodFloatSky>("pockle36"));
		ToLastChoice(p);
		Assert.True(p.Find("LastChoiceWindow").activeSelf);
		// Choice 1 leads to the true end. After the closing text, 70 more seconds bring back all
		// 35 other creatures with EndingMotion and open the credits. The game is marked cleared
		// and god is stored as found.
		p.Do("send Common LastChoice1", "wait 3", "send Common NextText", "wait 3", "send Common NextText", "wait 10");
		Assert.Equal("Everyone is back.", p.Text("NovelText"));
		Assert.NotEmpty(p.Text("EndingPockleName"));
		p.Do("wait 70");
		Assert.Equal(35, p.Find("PockleFolder").transform.GetComponentsInChildren<EndingMotion>().Length);
		Assert.True(p.Find("CreditWindow").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_CLEAR_GAME"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_POCKLE_36"));
		// Reading the credits returns to Main with the main panel hidden and god in the sky again.
		p.Do("send Common OpenCredit", "wait 3", "send Common NextText", "wait 3", "send Common NextText", "wait 3");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.False(p.Find("MainPanel").activeSelf);
		Assert.NotNull(p.Get<GodFloatSky>("pockle36"));
	}

	[Fact]
	public void Job20_TheTvScreenShowsTheFetchedImageAndOpensItsLink()
	{
		using LoopbackSite site = new LoopbackSite();
		using Play p = Play.InMain();
		// Requests to the ad host are mapped to the local site, so the image and link come from
		// it.
		Engine.urlMap["http://www.game-ads.example"] = site.Url;
		p.Do("scene Main");
		WebImageTexture tv = p.Get<WebImageTexture>("TvScreen");
		// Polls at most 200 times, each with 0.05 s of game time and 10 ms of real sleep (10 s and
		// 2 s in all). It stops once the fetch is done and the screen's material holds a texture.
		for (int i = 0; i < 200 && !(tv.tv_url != null && tv.tv_url.isDone && p.Get<Renderer>("TvScreen").material.mainTexture != null); i++)
		{
			p.Do("wait 0.05");
			System.Threading.Thread.Sleep(10);
		}
		Assert.Equal(16, p.Get<Renderer>("TvScreen").material.mainTexture.width);
		// Tapping the screen opens the site's /page link, and the log carries a path with the ad
		// number.
		p.Do("tap TvScreen");
		Assert.True(p.Logged("OpenURL " + site.Url + "/page"));
		Assert.True(p.Logged("/ad" + tv.adNo + "/TV/"));
	}

	[Fact]
	public void Job21_DebugPanelTabsAndButtons()
	{
		using Play p = Play.InMain();
		// Each gui line clicks a debug button by label, which GUI.Button matches against the whole
		// text or its first line.
		p.Do("send Common ShowDebug", "gui 1000pt追加");
		Assert.Equal(1000, PlayerPrefs.GetInt("KEY_POINT"));
		p.Do("gui 環境", "gui 全ポックル出現");
		// The spawn-all button raises pockleValueNow to 36, and the close button disables the
		// DebugBtn component.
		Assert.Equal(36, p.Get<ApperPockle>("Pockle").pockleValueNow);
		p.Do("gui 言語", "gui 日本語");
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_LANGUAGE"));
		p.Do("gui 閉じる");
		Assert.False(p.Common<DebugBtn>().enabled);
	}

	[Fact]
	public void Job22_AnalyticsSessionsViewsAndEvents()
	{
		using Play p = Play.InMain(points: 100);
		// Starting Main logs a session start and a Main view. With 100 points, AddLevel logs the
		// level-2 event.
		Assert.True(p.Logged("[GA] session start"));
		Assert.True(p.Logged("[GA] appview Main"));
		p.Do("send Common AddLevel");
		Assert.True(p.Logged("[GA] event Main/Lv2/LevelUp/"));
		p.Do("scene Zukan", "wait 0.1");
		Assert.True(p.Logged("[GA] appview Zukan"));
		// The next level's time counts from the saved level-up, not from the last play.
		p.Restart(() =>
		{
			PlayerPrefs.SetInt("KEY_POINT", 1000);
			PlayerPrefs.SetString("lastLevelUpTimeData", System.DateTime.UtcNow.AddHours(-1).Ticks.ToString());
		});
		// After the restart, 1000 points and a level-up stored one hour back make the level-3
		// event end in 360.
		p.Do("scene Main", "send Common AddLevel");
		Assert.True(p.Logged("[GA] event Main/Lv3/LevelUp/360"));
	}

	[Fact]
	public void Job23_CreaturesWalkReactToWallsSleepAndClimb()
	{
		using Play p = Play.InMain(level: 26);
		p.Do("wait 61");
		GameObject pockle = p.Find("pockle1");
		CharacterMotion motion = pockle.GetComponent<CharacterMotion>();
		p.Do("wait 10");
		// After ten more seconds of walking, the Animator's Speed must match the motion's speed.
		Assert.Equal(motion.speed, pockle.GetComponent<Animator>().GetFloat("Speed"));
		GameObject wall = new GameObject("Wall") { tag = "Wall" };
		// Physics never simulates, so the wall hit arrives by SendMessage with a Wall-tagged
		// object. The eternal action, sitting or climbing each count as a reaction.
		pockle.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = wall });
		Assert.True(motion.isEternalAction || motion.Sit || motion.Climb);
		motion.Sleep = true;
		p.Do("wait 0.1");
		// Sleeping puts the balloon under the nose.
		Assert.Equal("nose", motion.balloon.transform.parent.name);
		motion.Sleep = false;
		motion.Climb = true;
		pockle.transform.localPosition = new Vector3(0, 5.5f, 0);
		p.Do("wait 0.1");
		// A climb started at y 5.5 is held at 5.1 within 0.1 s, and the creature sweats.
		Assert.Equal(5.1f, pockle.transform.localPosition.y, 3);
		Assert.True(motion.isSweat);
		Vector2 offset = p.Get<Renderer>("SkyWindow").material.mainTextureOffset;
		// At level 26 the sky window's texture offset has moved to positive x and negative y.
		Assert.True(offset.x > 0 && offset.y < 0);
		p.Find("RainbowScreen").SetActive(true);
		p.Do("wait 0.5");
		Color rainbow = p.Get<UITexture>("RainbowScreen").color;
		// Half a second after the rainbow screen is shown, its red is at most 0.2 while its green
		// is above 0.
		Assert.True(rainbow.r <= 0.2f && rainbow.g > 0);
		p.Do("scene Title", "wait 1");
		// The title scene's creature wears the pockle1 texture, and its Animator has a Direction
		// parameter.
		Assert.Equal("pockle1", p.Get<Renderer>("TitlePockle/BODY").material.mainTexture.name);
		Assert.True(p.Get<Animator>("TitlePockle").parameters.ContainsKey("Direction"));
	}

	[Fact]
	public void Job24_ProgressAndSettingsAreReadBackAndDailyCountsReset()
	{
		using Play p = Play.InMain(level: 5, points: 300);
		// BGM is toggled and 61 seconds pass, so the spawn count after the restart is at least 60.
		// One compass use is recorded before the restart.
		p.Do("send Common OpenSetting", "send Common SettingBGM", "wait 61");
		p.Common<DataManager>().Add_Compass_UseCount();
		p.Restart();
		p.Do("scene Main", "wait 1");
		DataManager data = p.Common<DataManager>();
		// Level, points, BGM setting and compass use count are all read back after the restart.
		Assert.Equal(5, data.level);
		Assert.Equal(300, data.nowPoint);
		Assert.Equal(1, data.isSetting_BGM);
		Assert.Equal(1, data.my_Compass_UseCount);
		Assert.True(p.Get<ApperPockle>("Pockle").countUp >= 60);
		// Day % 28 + 1 always lies in 1 to 28 and never equals today's day: 28 gives 1 and 31
		// gives 4. A stored KEY_DAY from another day resets the daily compass count, both in
		// memory and in PlayerPrefs.
		p.Restart(() => PlayerPrefs.SetInt("KEY_DAY", System.DateTime.Now.Day % 28 + 1));
		p.Do("scene Main");
		Assert.Equal(0, p.Common<DataManager>().my_Compass_UseCount);
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_COMPASS_USECOUNT"));
	}
}
