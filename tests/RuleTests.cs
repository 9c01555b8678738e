/*
 * Checks the game's rules by playing it through Play. Each fact opens a scene with chosen
 * PlayerPrefs, drives it with host commands such as scene, wait, send, tap and key, then asserts
 * on saved prefs, component fields and label texts. The classes group the rules by topic: points
 * and levels, spawning, items, time away and magic, weather, text, ads and purchases, screens and
 * endings. Every Play is disposed by using, and its Dispose fails the fact if the engine logged
 * any error.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PointAndLevelRules
{
	[Fact]
	public void AddPointLandsEightTenthsOfASecondLaterAndIsSaved()
	{
		using Play p = Play.InMain();
		p.Common<DataManager>().AddPoint();
		// The two waits straddle the 0.8 s delay: at 0.7 s KEY_POINT is still 0, and at 0.9 s the
		// 10 points are added and saved.
		p.Do("wait 0.7");
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_POINT"));
		p.Do("wait 0.2");
		Assert.Equal(10, PlayerPrefs.GetInt("KEY_POINT"));
	}

	[Fact]
	public void CountUpStepsBy100Then10Then1()
	{
		using Play p = Play.InMain();
		DataManager data = p.Common<DataManager>();
		data.AddPointDirect(1150);
		// After 0.017 s the shown count has moved 100 toward the 1150 passed in, and after 0.051 s
		// in all it reads 210.
		p.Do("wait 0.017");
		Assert.Equal(100, data.instantPoint);
		p.Do("wait 0.034");
		Assert.Equal(210, data.instantPoint);
		// Forcing instantPoint to 1100 leaves it 50 below 1150, and from there one step adds only
		// 1.
		data.instantPoint = 1100;
		p.Do("wait 0.017");
		Assert.Equal(1101, data.instantPoint);
	}

	[Fact]
	public void LevelsUnlockTheirCreaturesAndGrowTheRoomAtTheListedSteps()
	{
		using Play p = Play.InMain(level: 2, points: 1000);
		ApperPockle apper = p.Get<ApperPockle>("Pockle");
		DataManager data = p.Common<DataManager>();
		// The first AddLevel from level 2 saves a maximum of 2 creatures, and of slots 1 to 36
		// exactly 4, 5 and 6 hold -1 or 0, the values read here as unlocked.
		p.Do("send Common AddLevel");
		Assert.Equal(2, apper.maxPockle);
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_MAX_POCKLE"));
		Assert.Equal(new[] { 4, 5, 6 }, Enumerable.Range(1, 36).Where(i => data.pockleData[i] == -1 || data.pockleData[i] == 0).ToArray());
		Assert.True(p.Find("LevelUp2").activeSelf);
		// The panel is hidden before the next AddLevel. That second level-up keeps the maximum at
		// 2, unlocks slot 7, shows LevelUp3, and leaves KEY_POINT at 500 of the starting 1000.
		p.Do("send Common HideLevelUpPanel", "send Common AddLevel");
		Assert.Equal(2, apper.maxPockle);
		Assert.Contains(data.pockleData[7], new[] { -1, 0 });
		Assert.True(p.Find("LevelUp3").activeSelf);
		Assert.Equal(500, PlayerPrefs.GetInt("KEY_POINT"));
		// Level 4 is expected from the third AddLevel even with nowPoint forced to 0.
		data.nowPoint = 0;
		p.Do("send Common AddLevel");
		Assert.Equal(4, data.level);
	}
}

public class SpawnRules
{
	[Fact]
	public void CreaturesComeOneIntervalApartUpToTheMaximum()
	{
		using Play p = Play.InMain();
		PlayerPrefs.SetInt("KEY_MAX_POCKLE", 3);
		// Main is loaded again so the raised maximum of 3 is read. No creature has come at 59 s,
		// one has at 61 s, two at 121 s and three by 241 s.
		p.Do("scene Main", "wait 59");
		ApperPockle apper = p.Get<ApperPockle>("Pockle");
		Assert.Equal(0, apper.pockleValueNow);
		p.Do("wait 2");
		Assert.Equal(1, apper.pockleValueNow);
		p.Do("wait 60");
		Assert.Equal(2, apper.pockleValueNow);
		p.Do("wait 120");
		Assert.Equal(3, apper.pockleValueNow);
		// With the maximum reached, countUp reads 180, that is 3 x 60, and removing one creature
		// takes it down to 120.
		Assert.Equal(180f, apper.countUp);
		Assert.Equal("3/3", p.Text("ApperMark/Label"));
		apper.deleteCharacter(apper.active_ossans[0]);
		Assert.Equal(120f, apper.countUp);
		p.Do("wait 1");
		// The bool cast on a Unity object is false when it is null or destroyed. After the removal
		// only the first two of the first three entries hold a live creature.
		Assert.Equal(new[] { true, true, false }, apper.active_ossans.Take(3).Select(o => (bool)o).ToArray());
	}

	[Fact]
	public void AnUncollectedCreatureIsForcedFirstAtItsOwnSpot()
	{
		using Play p = Play.InMain();
		PlayerPrefs.SetInt("KEY_MAX_POCKLE", 2);
		p.Do("scene Main");
		// Slot 5 set to 0 marks it uncollected. The first creature then appears as pockle5 at
		// (-6.8, 2, -6.2) with CharacterMotion off and NewPockleInfo shown.
		p.Common<DataManager>().pockleData[5] = 0;
		p.Do("wait 61");
		GameObject pockle = p.Find("pockle5");
		Assert.Equal(new Vector3(-6.8f, 2f, -6.2f), pockle.transform.position);
		Assert.False(pockle.GetComponent<CharacterMotion>().enabled);
		Assert.True(p.Find("NewPockleInfo").activeSelf);
		// Removing it hides the info panel and saves KEY_POCKLE_5 as 1.
		p.Get<ApperPockle>("Pockle").deleteCharacter(pockle);
		Assert.False(p.Find("NewPockleInfo").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_POCKLE_5"));
	}

	[Fact]
	public void TheWaitCountsDownAndTheBarFollowsIt()
	{
		using Play p = Play.InMain();
		p.Do("wait 12.3");
		// After 12.3 s, 47.7 s of the 60 s wait remain and the label shows 48. The bar is 0.8 to
		// three places, which is 48/60 rather than 47.7/60, about 0.795.
		Assert.Equal("48", p.Text("TimerMark/Label"));
		Assert.Equal(0.8f, p.Get<UISprite>("TimeBar").fillAmount, 3);
		Assert.False(p.Find("Cut10sBtn").activeSelf);
	}
}

public class ItemRules
{
	/// <summary>
	/// Sets the compass and wand ranks after Main has loaded, then loads Main again so the scene
	/// starts with them.
	/// </summary>
	static Play WithItems(int compass, int wand, int points)
	{
		Play p = Play.InMain(points: points);
		PlayerPrefs.SetInt("KEY_COMPASS_RANK", compass);
		PlayerPrefs.SetInt("KEY_WAND_RANK", wand);
		p.Do("scene Main");
		return p;
	}

	[Fact]
	public void SilverCompassIsFreeFiveTimesADayWhileACreatureIsThere()
	{
		using Play p = WithItems(2, 0, 40);
		// With no creature present yet, the compass only reports that none is there and leaves
		// KEY_COMPASS_USECOUNT at 0.
		p.Do("send Common SelectCompass", "wait 2");
		Assert.Equal("There are no pockles right now.", p.Text("NovelText"));
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_COMPASS_USECOUNT"));
		// After 60 s more a creature is present. Each of five uses counts up, and Compass is
		// hidden by hand between uses.
		p.Do("wait 60");
		for (int i = 0; i < 5; i++)
		{
			p.Do("send Common SelectCompass");
			p.Find("Compass").SetActive(false);
		}
		Assert.Equal(5, PlayerPrefs.GetInt("KEY_COMPASS_USECOUNT"));
		// With the five free uses spent the item window shows 0. The paid route with only 40
		// points then fails with the not-enough-points line and Compass stays hidden.
		p.Do("send Common ShowItemWindow");
		Assert.Equal("0", p.Text("ItemCompass/Number"));
		p.Do("send Common SelectCompass", "wait 2", "send Common PushYesBtn", "wait 2");
		Assert.False(p.Find("Compass").activeSelf);
		Assert.Equal("Not enough points.", p.Text("NovelText"));
	}

	[Fact]
	public void WandCostsFiveHundredAfterItsFreeUsesAndWaitsForTheMagicToEnd()
	{
		using Play p = WithItems(0, 2, 600);
		// Three used uses are set both in the pref and on the live DataManager, since the scene
		// was already loaded before the pref changed.
		PlayerPrefs.SetInt("KEY_WAND_USECOUNT", 3);
		p.Common<DataManager>().my_Wand_UseCount = 3;
		p.Do("send Common SelectCompass", "wait 2");
		Assert.StartsWith("You do not have it yet.", p.Text("NovelText"));
		// Past the free uses the wand asks 500pt, and confirming takes KEY_POINT from 600 to 100.
		p.Do("send Common SelectWand");
		Assert.Equal("500pt", p.Text("ConfirmExchnage/Item/Price"));
		p.Do("send Common PushYesBtn");
		Assert.Equal(100, PlayerPrefs.GetInt("KEY_POINT"));
		// Starting the magic by hand makes the next wand use refuse with the still-working line.
		p.Common<TimeManager>().UpdateMagicalTime(2);
		p.Do("send Common SelectWand", "wait 2");
		Assert.Equal("The magic is still working.", p.Text("NovelText"));
	}
}

public class TimeRules
{
	[Theory]
	[InlineData(4 * 60, 4)]
	[InlineData(30 * 60, 8)]
	[InlineData(5 * 3600, 15)]
	[InlineData(2 * 86400, 36)]
	[InlineData(11 * 86400, 50)]
	public void FoodForTheTimeAwayFollowsItsBands(int secondsAway, int foods)
	{
		using Play p = Play.InMain(level: 10);
		// While the game is closed, lastTimeData is written as UTC ticks secondsAway in the past.
		// Loading Main then lays out food for that absence, every piece named food1 or food2.
		p.Restart(() => PlayerPrefs.SetString("lastTimeData", DateTime.UtcNow.AddSeconds(-secondsAway).Ticks.ToString()));
		p.Do("scene Main");
		Food[] made = p.Find("FoodFolder").transform.GetComponentsInChildren<Food>();
		Assert.Equal(foods, made.Length);
		Assert.All(made, f => Assert.Contains(f.name, new[] { "food1", "food2" }));
	}

	[Fact]
	public void TheMagicCountsDownFromItsStartAndWearsOffAfterTenMinutes()
	{
		using Play p = Play.InMain();
		p.Restart(() =>
		{
			PlayerPrefs.SetInt("KEY_MAGICAL_TIME", 4);
			PlayerPrefs.SetString("lastMagicalTimeData", DateTime.UtcNow.AddSeconds(-125).Ticks.ToString());
		});
		// The magic started 125 s ago, so the timer reads 07:55, ten minutes less 2:05, and
		// pockleScale is 5 while it lasts.
		p.Do("scene Main");
		Assert.Equal(5f, p.Get<ApperPockle>("Pockle").pockleScale);
		Assert.Equal("07:55", p.Text("MagicalTimeText"));
		Assert.False(p.Find("LevelUpBtn").activeSelf);
		// Moving the start 11 minutes back, past the ten minutes, ends the magic at the next
		// check. The pref returns to 0, the scale to 1 and the timer text hides.
		p.Common<TimeManager>().lastMagicalTimeLong = DateTime.UtcNow.AddMinutes(-11).Ticks;
		p.Do("wait 2");
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_MAGICAL_TIME"));
		Assert.Equal(1f, p.Get<ApperPockle>("Pockle").pockleScale);
		Assert.False(p.Find("MagicalTimeText").activeSelf);
		Assert.Equal("The magic wore off.", p.Text("NovelText"));
	}
}

public class WeatherRules
{
	[Fact]
	public void LightsSkyAndColoursFollowTheHourFromLevelFour()
	{
		using Play p = Play.InMain(level: 4);
		WeatherManager weather = p.Common<WeatherManager>();
		// TimeHour and TimeMinute are set by hand and ChangeWeather is called directly, so the
		// results do not depend on the clock.
		weather.TimeHour = 10; weather.TimeMinute = 0;
		weather.ChangeWeather();
		Assert.True(p.Find("SunLight").activeSelf);
		Assert.Equal(0.497f, weather.lightR, 3);
		Assert.Equal(0.5f, p.Get<Light>("SunLight").intensity, 3);
		Assert.Equal("sky_noon", RenderSettings.skybox.name);
		weather.TimeHour = 17;
		weather.ChangeWeather();
		Assert.Equal("sky_sunset", RenderSettings.skybox.name);
		Assert.Equal(0.35f, weather.lightPower, 3);
		weather.TimeHour = 2;
		weather.ChangeWeather();
		Assert.True(p.Find("TvLight").activeSelf);
		Assert.Equal(0.11f, RenderSettings.ambientLight.r, 3);
		// Tapping Switch at 2 o'clock turns RoomLight on and lifts ambient red from 0.11 to 0.82.
		p.Do("tap Switch");
		Assert.True(p.Find("RoomLight").activeSelf);
		Assert.Equal(0.82f, RenderSettings.ambientLight.r, 3);
	}

	[Fact]
	public void UpToLevelThreeItIsAlwaysEightInTheEveningWithTheCurtainsClosed()
	{
		using Play p = Play.InMain(level: 3);
		WeatherManager weather = p.Common<WeatherManager>();
		weather.openCurtain = true;
		weather.TimeHour = 10;
		// At level 3 the hour set here is overridden: weatherTime becomes 1200 and the curtains
		// close despite openCurtain. curtain2 moves to (-3.7, 0, 0.1) and the sky is night.
		weather.ChangeWeather();
		Assert.Equal(1200, weather.weatherTime);
		Assert.False(weather.openCurtain);
		Assert.Equal(new Vector3(-3.7f, 0f, 0.1f), weather.curtain2.transform.localPosition);
		Assert.Equal("sky_night", RenderSettings.skybox.name);
	}
}

public class TextRules
{
	[Theory]
	[InlineData(3, SystemLanguage.English, "歡迎光臨。")]
	[InlineData(4, SystemLanguage.English, "欢迎光临。")]
	[InlineData(0, SystemLanguage.Chinese, "歡迎光臨。")]
	[InlineData(0, SystemLanguage.Japanese, "いらっしゃい。")]
	[InlineData(0, SystemLanguage.English, "Welcome.")]
	public void TheLanguageColumnFollowsTheSavedLanguageElseTheDevice(int saved, SystemLanguage device, string line)
	{
		using Play p = new Play(device);
		// KEY_LANGUAGE is saved before Shop loads. A saved 3 or 4 picks a Chinese column even on
		// an English device, while 0 falls back to the device language.
		PlayerPrefs.SetInt("KEY_LANGUAGE", saved);
		p.Do("scene Shop", "wait 1");
		Assert.Equal(line, p.Text("NovelText"));
	}

	[Fact]
	public void SpeakersPlaceTheBoxAndATapSkipsTheTyping()
	{
		using Play p = new Play();
		p.Do("send Common TransitionScean", "wait 2.5");
		TextManager text = p.Common<TextManager>();
		// After the transition the first line is shown with the box at y -230 and the Novel
		// collider on.
		Assert.Equal(-230f, p.Find("NovelBox").transform.localPosition.y);
		Assert.True(p.Get<Collider>("Novel").enabled);
		Assert.Equal("Hello, I am Satoko.", p.Text("NovelText"));
		// A NextText 0.1 s later lands mid-typing and the second line is not complete yet. The
		// next NextText finishes it at once and shows the arrow.
		p.Do("send Common NextText", "wait 0.1");
		Assert.NotEqual("Little pockles live in this room.", p.Text("NovelText"));
		p.Do("send Common NextText", "wait 0.05");
		Assert.Equal("Little pockles live in this room.", p.Text("NovelText"));
		Assert.True(p.Find("NovelArrow").activeSelf);
		// The third line moves the box to y 230, turns the collider off and hides the arrow, and
		// one more NextText deactivates Novel.
		p.Do("send Common NextText", "wait 0.05");
		Assert.Equal("Tap the pockle.", p.Text("NovelText"));
		Assert.Equal(230f, p.Find("NovelBox").transform.localPosition.y);
		Assert.False(p.Get<Collider>("Novel").enabled);
		Assert.False(p.Find("NovelArrow").activeSelf);
		p.Do("send Common NextText");
		Assert.False(p.Find("Novel").activeSelf);
	}

	[Fact]
	public void EveryRowMethodIsOnTheObjectTheTextIsShownFrom()
	{
		using Play p = new Play();
		foreach (var scene in new[] { ("Tutorial", 0), ("Main", 1), ("Shop", 2) })
		{
			p.Do("scene " + scene.Item1);
			TextManager text = p.Common<TextManager>();
			// GetComponentsInChildren also returns components of children, so only the scripts on
			// TextManager's own GameObject are kept.
			MonoBehaviour[] scripts = text.transform.GetComponentsInChildren<MonoBehaviour>().Where(m => m.gameObject == text.gameObject).ToArray();
			// Indexes 0, 1 and 2 pick the sheets for Tutorial, Main and Shop. Every row with a
			// non-empty Method must name an instance method, public or not, on one of those
			// scripts.
			foreach (Entity_Novel.Param row in text.NovelFile.sheets[scene.Item2].list.Where(r => r.Method != string.Empty))
				Assert.True(scripts.Any(s => s.GetType().GetMethod(row.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null), scene.Item1 + " " + row.Method);
		}
	}

	[Fact]
	public void TheReturnFromAnEndingIsToldOnce()
	{
		using Play p = Play.InMain();
		// With the flag at 1, entering Main tells the dreaming line and then resets
		// KEY_RETURN_ENDHING to 0, so it is told once.
		PlayerPrefs.SetInt("KEY_RETURN_ENDHING", 1);
		p.Do("scene Main", "wait 2");
		Assert.Equal("It seems I was dreaming.", p.Text("NovelText"));
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_RETURN_ENDHING"));
	}
}

public class AdAndPurchaseRules
{
	[Fact]
	public void TheSecondNetworkOrARandomOneAndTheWallEvenForBuyers()
	{
		using Play p = Play.InMain();
		PlayerPrefs.SetString("TEXT_AD", "2/10/10/0");
		// The ad string is saved before Main reloads. The log must then show the match-app view,
		// one of two interstitial calls and one of two wall calls.
		p.Do("scene Main", "wait 3", "send Pockle Cut10Sec", "send Common SelectWallAd");
		Assert.True(p.Logged("ShowMatchAppView"));
		Assert.True(p.Logged("showIntersAd 0") || p.Logged("ShowCutinView"));
		Assert.True(p.Logged("showWallAd") || p.Logged("OpenAdView"));
		PlayerPrefs.SetInt("KEY_PURCHASE_USER", 1);
		// The log is cleared so only later calls count: even with KEY_PURCHASE_USER set the wall
		// still opens, and escape then shows FinishPanel.
		Engine.log.Clear();
		p.Do("send Common SelectWallAd", "key escape");
		Assert.True(p.Logged("showWallAd") || p.Logged("OpenAdView"));
		Assert.True(p.Find("FinishPanel").activeSelf);
	}

	[Fact]
	public void TheThirdPurchaseHasItsOwnMessageAndAnEmptyStoreCreditsNothing()
	{
		using Play p = Play.InMain();
		PlayerPrefs.SetInt("KEY_PURCHASE_USER", 2);
		AdManager ad = p.Get<AdManager>("Ad");
		// With nothing in the store, GetPurchasePoint credits no points and leaves the purchase
		// count at 2.
		ad.GetPurchasePoint();
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_PURCHASE_USER"));
		// Once one heart is in the store the next call credits 10 points and shows the
		// third-purchase thanks.
		ad.appCCloud.Purchase.SetItemCount("heart", 1);
		ad.GetPurchasePoint();
		p.Do("wait 2");
		Assert.Equal(10, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.Equal("Thank you for your third purchase!", p.Text("NovelText"));
	}
}

public class ScreenRules
{
	[Fact]
	public void EscapeClosesCreditsThenItemsInMainAndStepsBackInZukanAndShop()
	{
		using Play p = Play.InMain();
		// With credits open over the item window, the first escape closes only credits and the
		// second closes the item window.
		p.Do("send Common OpenCredit", "send Common ShowItemWindow", "key escape");
		Assert.False(p.Find("CreditWindow").activeSelf);
		Assert.True(p.Find("ItemWindow").activeSelf);
		p.Do("key escape");
		Assert.False(p.Find("ItemWindow").activeSelf);
		// In Zukan, escape first clears the selected pockle, and the next escape brings back the
		// pockle list.
		p.Do("scene Zukan", "tap Entry1", "send Common ShowFoodScrollView", "key escape");
		Assert.Null(p.Common<ZukanScript>().pockleNow);
		p.Do("key escape");
		Assert.True(p.Find("PockleScrollView").activeSelf);
		// In Shop, escape first closes the exchange confirmation, then a second escape leads back
		// to Main within 1 s.
		p.Do("scene Shop", "send Common ShowConfirmExchnage", "key escape");
		Assert.False(p.Find("ConfirmExchnage").activeSelf);
		p.Do("key escape", "wait 1");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void ChineseDevicesPickTheirScriptAndLaterLaunchesGoToMain()
	{
		using Play p = new Play(SystemLanguage.Chinese);
		// On a Chinese device the first transition stops in Title at the script choice, and
		// SetTaiwanese saves 3 and goes on to Tutorial.
		p.Do("send Common TransitionScean", "wait 1.5");
		Assert.True(p.Find("ChineseSetting").activeSelf);
		Assert.Equal("Title", Application.loadedLevelName);
		p.Do("send Common SetTaiwanese", "wait 1.5");
		Assert.Equal(3, PlayerPrefs.GetInt("KEY_LANGUAGE"));
		Assert.Equal("Tutorial", Application.loadedLevelName);
		// With KEY_PLAY_COUNT at 2, the next transition from Title goes straight to Main and
		// raises the count to 3.
		PlayerPrefs.SetInt("KEY_PLAY_COUNT", 2);
		p.Do("scene Title", "wait 0.5", "send Common TransitionScean", "wait 1.5");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("KEY_PLAY_COUNT"));
	}

	[Fact]
	public void TheShopGodSpeaksOnlyOnJapaneseDevices()
	{
		using Play p = new Play(SystemLanguage.Japanese);
		p.Do("send Common TransitionScean", "scene Shop", "wait 2", "send Common RandomSpeak", "wait 2");
		// The spoken line must be one of entries 1 to 20 of the slash-separated TEXT_GOD pref;
		// entry 0 is skipped.
		Assert.Contains(p.Text("NovelText"), PlayerPrefs.GetString("TEXT_GOD").Split('/').Skip(1).Take(20));
	}
}

public class EndingRules
{
	[Fact]
	public void TheMoneyEndRainsMoneyThatPaysOutWhenTouched()
	{
		using Play p = EndingAndSystemJobs.God();
		EndingAndSystemJobs.ToLastChoice(p);
		p.Do("send Common LastChoice2", "wait 3", "send Common NextText", "wait 3", "send Common NextText", "wait 3", "send Common NextText", "wait 3");
		// 100 objects tagged Money are expected, pockle36 is gone and the return-from-ending flag
		// is saved as 1.
		GameObject[] money = Engine.Objects.Where(g => g.tag == "Money").ToArray();
		Assert.Equal(100, money.Length);
		Assert.Null(p.Find("pockle36"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_RETURN_ENDHING"));
		// One coin is placed at (0, 0.1, 0) and renamed coin so that the tap command can reach it
		// by name.
		money[0].transform.position = new Vector3(0, 0.1f, 0);
		money[0].name = "coin";
		p.Do("tap coin", "wait 3");
		Assert.Equal("This is...!", p.Text("NovelText"));
		// Two lines later the coin clip is on Common's AudioSource and the novel text has font
		// size 50.
		p.Do("send Common NextText", "wait 3", "send Common NextText", "wait 3");
		Assert.Equal("coin", p.Common<AudioSource>().clip.name);
		Assert.Equal(50, p.Get<UILabel>("NovelText").fontSize);
	}

	[Fact]
	public void TheTransformationEndHandsTheCameraToTheNewPockleThenTheTitle()
	{
		using Play p = EndingAndSystemJobs.God();
		EndingAndSystemJobs.ToLastChoice(p);
		p.Do("send Common LastChoice3", "wait 3", "send Common NextText", "wait 3", "send Common NextText", "wait 3");
		Assert.Equal("I became a pockle!", p.Text("NovelText"));
		// The camera rig now carries ObapockleMoveCamera instead of MoveCamera, obapockle's body
		// is present and the BGM clip is god.
		Assert.NotNull(p.Get<ObapockleMoveCamera>("CameraRig"));
		Assert.Null(p.Get<MoveCamera>("CameraRig"));
		Assert.NotNull(p.Find("obapockle/OBA_BODY"));
		Assert.Equal("god", p.Get<AudioSource>("BGM").clip.name);
		// Two more lines return to Title and save KEY_LAST_CHOICE as 1.
		p.Do("send Common NextText", "wait 3", "send Common NextText", "wait 3");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_LAST_CHOICE"));
	}
}
