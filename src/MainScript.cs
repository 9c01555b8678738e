/*
 * Drives the main game scene. On start it reads saved PlayerPrefs flags to pick at most one
 * opening message, then opens the scene with a scaling transition mask. After that it handles UI
 * buttons, the Escape key, ad display, screenshots, settings, level-up panels and the ending
 * sequences. Most state lives in PlayerPrefs, in sibling components (TextManager, DataManager,
 * ItemManager, TouchObj) or on the POCKLE, BGM and camera objects, so its methods mostly toggle
 * GameObjects and forward calls. Banners are hidden when a panel opens and requested again through
 * SelectBannerAd when it closes. Many steps are chained by Invoke with method-name strings, so
 * renaming a method also means changing those strings.
 */
using UnityEngine;
using System.Collections;

public class MainScript : MonoBehaviour {
	/// <summary>
	/// Copy of KEY_PLAY_COUNT; a stored value of 0 or 1 selects the first-launch path in Start,
	/// which then writes 2 so that path runs only once.
	/// </summary>
	int playCount;
	public GameObject BGM;
	public GameObject POCKLE;
	public GameObject transitMask;
	/// <summary>
	/// True while the side menu is shown; Start sets it true and PushMenu flips it each time it
	/// runs.
	/// </summary>
	public bool isMenuActive;
	public GameObject tab_item;
	public GameObject tab_zukan;
	public GameObject tab_shop;
	public GameObject btn_setting;
	public GameObject btn_manual;
	public GameObject btn_moregame;
	public GameObject btn_campos;
	public GameObject btn_screenshot;
	public GameObject sideBase;
	public GameObject MainPanel;
	public GameObject SettingPanel;
	public GameObject ManualPanel;
	public GameObject FinishPanel;
	public GameObject ItemWindow;
	public GameObject CreditWindow;
	public GameObject PictureLogo;
	public GameObject ScreenShot;
	public GameObject LevelUpPanel;
	public GameObject LevelUp1;
	public GameObject LevelUp2;
	public GameObject LevelUp3;
	public GameObject LevelUp4;
	public GameObject LevelUp4Text;
	/// <summary>
	/// Full path of the last PNG written by SaveScreenCaptureImage; DisplayScreenshot and
	/// ShareImage both read the file from here.
	/// </summary>
	public string ScreenShotImagePath;
	/// <summary>
	/// Current preset for changeCamPos, starting at 0 so the first call selects preset 1.
	/// </summary>
	int camPosNo;
	public GameObject NovelNextBtn;
	public GameObject HandMark;
	public GameObject Slide;
	public GameObject Hold;
	public GameObject Here;
	public GameObject LastChoiceWindow;
	public GameObject MoneyModel;
	public AudioClip Spring;
	/// <summary>
	/// Set by FinishCredit once the credits start; it changes how OpenCredit and the Escape key
	/// treat the credit window.
	/// </summary>
	bool isClear;
	public GameObject GoToEnding;
	public GameObject CreditLogo;
	public GameObject Money2D;
	/// <summary>
	/// Count of pockles shown so far in the ending roll call; ApperAllPockle resets it to 0 and
	/// ApperPockleOnEnchPos increments it before using it.
	/// </summary>
	int apperNo;
	public GameObject EndingPockleName;
	public Entity_Pockle PockleFile;
	public AudioClip coin;

	void Start () {
		// A missing key reads as 0, so a fresh install takes the first-launch branch.
		playCount = PlayerPrefs.GetInt("KEY_PLAY_COUNT");
		if(playCount <= 1) {
			playCount = 2;
			PlayerPrefs.SetInt("KEY_PLAY_COUNT",playCount);		
			// First launch: sets the spawner's counter, shows text range 0–7 and disables
			// ApperPockle until StartGame turns it back on.
			POCKLE.GetComponent<ApperPockle>().countUp = 60.0f;
			GetComponent<TextManager>().DisplayText(0, 7);
			POCKLE.GetComponent<ApperPockle>().enabled = false;
		} else {
			// 一定時間後に出現させる
			Invoke("SelectBannerAd", 2.0f);	
			// 時間帯によってメッセージを変える
			int now = System.DateTime.Now.Hour;
			if(PlayerPrefs.GetInt("KEY_RETURN_ENDHING") == 1) {
				// ラストゲームから帰還すると
				GetComponent<TextManager>().DisplayText(340, 350);	
				// Each return flag is reset to 0 at once, so its message appears on one load only.
				PlayerPrefs.SetInt("KEY_RETURN_ENDHING",0);
			} else if(PlayerPrefs.GetInt("KEY_RETURN_ENDHING") == 2) {
				// スタッフロールから帰還すると
				POCKLE.GetComponent<ApperPockle>().isReturnEnding = true;
				// Flag 2 is written by TransitionEnding; here the main panel is hidden and the
				// spawner is told it is returning from the ending.
				MainPanel.SetActive(false);
				PlayerPrefs.SetInt("KEY_RETURN_ENDHING",0);
			} else if(PlayerPrefs.GetInt("KEY_REVIEW_USER") == 1) {
				// 某有名ゲームレビューサイトのようなメッセージ
				MessageForReview();
			} else if(now == 1 || now == 2 || now == 3) {
				// 夜中だったら
				if(PlayerPrefs.GetInt("KEY_NIGHT_MESSAGE_COUNT") == 0) {
					// Shown only while the saved count is 0; MessageForNight increments it. At
					// hours 1–3 this branch is taken even when the count is not 0, so the
					// clear-after text below is not reached then.
					MessageForNight();		
				}
			}  else if((now == 5 || now == 6)) {
				// 早朝だったら
				if(PlayerPrefs.GetInt("KEY_MORNING_MESSAGE_COUNT") == 0) {
					// Same rule as the night message, with MessageForMorning incrementing the
					// morning count.
					MessageForMorning();	
				}
			} else if(PlayerPrefs.GetInt("KEY_CLEAR_GAME") >= 1 && PlayerPrefs.GetInt("KEY_CLEAR_AFTER_TEXT") == 0) {
				// クリア後に戻ってきて初回のみ
				GetComponent<TextManager>().DisplayText(90, 99);
				// Setting KEY_CLEAR_AFTER_TEXT to 1 keeps this text from appearing on later loads.
				PlayerPrefs.SetInt("KEY_CLEAR_AFTER_TEXT", 1);
			}
		}
		isMenuActive = true;
		// Every optional panel starts hidden, whatever state it was saved in within the scene.
		LevelUpPanel.SetActive(false);
		SettingPanel.SetActive(false);
		ManualPanel.SetActive(false);
		FinishPanel.SetActive(false);
		PictureLogo.SetActive(false);
		ScreenShot.transform.parent.gameObject.SetActive(false);
		transitMask.transform.parent.gameObject.SetActive(true);
		// Opening transition: the mask grows to scale 10 over one second, and DesappearMark hides
		// it when that time is up.
		iTween.ScaleTo(transitMask, iTween.Hash("x",10, "y",10, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		Invoke("DesappearMark", 1.0f);
	}
	
	void Update () {
		// Escape closes the topmost open layer in this order: credits (not after the clear),
		// settings, manual, screenshot preview (time scale 0), item window. With nothing open it
		// goes to the finish interstitial or the quit panel.
		if(Input.GetKeyUp(KeyCode.Escape)) {
			if(CreditWindow.activeSelf && !isClear) {
				OpenCredit();	
			} else if(SettingPanel.activeSelf) {
				OpenSetting();	
			} else if(ManualPanel.activeSelf) {
				OpenManual();	
			} else if(Time.timeScale == 0.0f) {
				TakePicture();
			} else if(ItemWindow.activeSelf) {
				GetComponent<ItemManager>().ShowItemWindow();
			} else {
				SelectIntersFinishAd();	
			}
		}
	}
	
	void DesappearMark () {
		transitMask.transform.parent.gameObject.SetActive(false);	
	}
	
	void TransitionTitle () {
		transitMask.transform.parent.gameObject.SetActive(true);
		// Closing transition used by every Transition* method: the mask shrinks to 0 over one
		// second, then the matching *2 method loads the scene after the same delay.
		iTween.ScaleTo(transitMask, iTween.Hash("x",0, "y",0, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		Invoke("TransitionTitle2", 1.0f);
	}
	void TransitionTitle2 () {
		Application.LoadLevel("Title");	
	}
	void TransitionMain () {
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x",0, "y",0, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		Invoke("TransitionMain2", 1.0f);
	}
	
	void TransitionMain2 () {
		Application.LoadLevel("Main");	
	}
	
	void TransitionZukan () {
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x",0, "y",0, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		Invoke("TransitionZukan2", 1.0f);	
		// Banners are hidden before the Zukan, Shop and Tutorial scenes load, so they do not stay
		// up there; the Title and Main transitions leave them as they are.
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
	}
	
	void TransitionZukan2 () {
		Application.LoadLevel("Zukan");	
	}
	
	void TransitionShop () {
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x",0, "y",0, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		Invoke("TransitionShop2", 1.0f);
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
	}
	
	void TransitionShop2 () {
		Application.LoadLevel("Shop");	
	}
	
	void TransitionTutorial () {
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x",0, "y",0, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		Invoke("TransitionTutorial2", 1.0f);
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
	}
	
	void TransitionTutorial2 () {
		Application.LoadLevel("Tutorial");	
	}
	
	/*********************************** 広告 ***********************************/
	public void SelectBannerAd() {
		// 課金してない場合
		if (PlayerPrefs.GetInt("KEY_PURCHASE_USER")==0) {
		switch (GetComponent<DataManager>().adBannerNo) {
			case 1:
				GameObject.Find("Ad").GetComponent<AdManager>().ShowBanner();
				break;
			case 2:
				GameObject.Find ("Ad").GetComponent<AdManager>().ShowBannerAppC();
				break;
			case 10:
				// Unity's integer Random.Range excludes its upper bound, so Range(1, 3) returns 1
				// or 2, an even split between the two networks.
				switch(Random.Range(1, 3)) {
				case 1:
					GameObject.Find("Ad").GetComponent<AdManager>().ShowBanner();
					break;
				case 2:
					GameObject.Find("Ad").GetComponent<AdManager>().ShowBannerAppC();
					break;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Hides both banners, then shows a wall ad chosen by adWallNo with the same 1 / 2 / 10 rule as
	/// banners. This one does not check KEY_PURCHASE_USER.
	/// </summary>
	public void SelectWallAd() {
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
		switch (GetComponent<DataManager>().adWallNo) {
			case 1:
				GameObject.Find("Ad").GetComponent<AdManager>().ShowWall();
				break;
			case 2:
				GameObject.Find ("Ad").GetComponent<AdManager>().ShowWallAppC();
				break;
			case 10:
				switch(Random.Range(1, 3)) {
				case 1:
					GameObject.Find("Ad").GetComponent<AdManager>().ShowWall();
					break;
				case 2:
					GameObject.Find("Ad").GetComponent<AdManager>().ShowWallAppC();
					break;
				}
				break;
			}
	}
	public void SelectIntersAd() {
		// Interstitial choice follows the banner rule, including the purchase check, using
		// adIntersNo.
		if(PlayerPrefs.GetInt("KEY_PURCHASE_USER")==0) {
		// 課金してない場合
		switch (GetComponent<DataManager>().adIntersNo) {
			case 1:
				GameObject.Find("Ad").GetComponent<AdManager>().ShowInters();
				break;
			case 2:
				GameObject.Find ("Ad").GetComponent<AdManager>().ShowIntersAppC();
				break;
			case 10:
				switch(Random.Range(1, 3)) {
				case 1:
					GameObject.Find("Ad").GetComponent<AdManager>().ShowInters();
					break;
				case 2:
					GameObject.Find("Ad").GetComponent<AdManager>().ShowIntersAppC();
					break;
				}
				break;
			}
		}
	}
	public void SelectIntersFinishAd() {
		// When adIntersFinishNo is 1, the finish interstitial is shown; any other value goes
		// straight to the quit panel through OpenFinish.
		switch (GetComponent<DataManager>().adIntersFinishNo) {
			case 1:
				GameObject.Find("Ad").GetComponent<AdManager>().ShowIntersFinish();
				break;
			default:
				OpenFinish();
				break;
		}
	}
	
	// オプション
	void PushMenu () {
		// When the menu is shown, this slides the three tabs to local x -60 and the buttons and
		// side base to x 40, then hides banners. The else branch moves them back to x 32 / -45
		// with staggered bounce times and requests a banner again.
		if(isMenuActive) {
			isMenuActive = false;
			iTween.MoveTo(tab_item, iTween.Hash("x",-60, "y",480, "easeType", "easeOutQuint", "Time", 0.4, "islocal", true));
			iTween.MoveTo(tab_zukan, iTween.Hash("x",-60, "y",350, "easeType", "easeOutQuint", "Time", 0.4, "islocal", true));
			iTween.MoveTo(tab_shop, iTween.Hash("x",-60, "y",210, "easeType", "easeOutQuint", "Time", 0.4, "islocal", true));
			iTween.MoveTo(btn_manual, iTween.Hash("x",40, "y",-160, "easeType", "easeOutQuint", "Time", 0.6, "islocal", true));
			iTween.MoveTo(btn_setting, iTween.Hash("x",40, "y",-230, "easeType", "easeOutQuint", "Time", 0.6, "islocal", true));
			iTween.MoveTo(btn_moregame, iTween.Hash("x",40, "y",-340, "easeType", "easeOutQuint", "Time", 0.6, "islocal", true));
			iTween.MoveTo(btn_campos, iTween.Hash("x",40, "y",-410, "easeType", "easeOutQuint", "Time", 0.6, "islocal", true));
			iTween.MoveTo(btn_screenshot, iTween.Hash("x",40, "y",-480, "easeType", "easeOutQuint", "Time", 0.6, "islocal", true));
			iTween.MoveTo(sideBase, iTween.Hash("x",40, "y",350, "easeType", "easeOutQuint", "Time", 0.6, "islocal", true));
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
		} else {
			isMenuActive = true;
			iTween.MoveTo(tab_item, iTween.Hash("x",32, "y",480, "easeType", "easeOutBounce", "Time", 1.0, "islocal", true));
			iTween.MoveTo(tab_zukan, iTween.Hash("x",32, "y",350, "easeType", "easeOutBounce", "Time", 0.8, "islocal", true));
			iTween.MoveTo(tab_shop, iTween.Hash("x",32, "y",210, "easeType", "easeOutBounce", "Time", 0.6, "islocal", true));
			iTween.MoveTo(btn_manual, iTween.Hash("x",-45, "y",-160, "easeType", "easeOutBounce", "Time", 0.7, "islocal", true));
			iTween.MoveTo(btn_setting, iTween.Hash("x",-45, "y",-230, "easeType", "easeOutBounce", "Time", 0.8, "islocal", true));
			iTween.MoveTo(btn_moregame, iTween.Hash("x",-45, "y",-340, "easeType", "easeOutBounce", "Time", 0.9, "islocal", true));
			iTween.MoveTo(btn_campos, iTween.Hash("x",-45, "y",-410, "easeType", "easeOutBounce", "Time", 1.0, "islocal", true));
			iTween.MoveTo(btn_screenshot, iTween.Hash("x",-45, "y",-480, "easeType", "easeOutBounce", "Time", 1.1, "islocal", true));
			iTween.MoveTo(sideBase, iTween.Hash("x",-45, "y",350, "easeType", "easeOutBounce", "Time", 0.6, "islocal", true));
			SelectBannerAd();
		}
	}
	
	void TakePicture () {
		// A time scale other than 0 means the game is running, so a screenshot is taken. A time
		// scale of 0 means the preview from a previous shot is open, and this call resumes play
		// instead.
		if (Time.timeScale != 0.0f) {
			BGM.GetComponent<SoundManager>().CameraSound();
			// Touch input, camera movement and pockle spawning are disabled. The main panel is
			// hidden and the logo is shown before capture, so the saved image contains the logo
			// and not the menu.
			GetComponent<TouchObj>().enabled = false;
			Camera.main.transform.parent.GetComponent<MoveCamera>().enabled = false;
			GameObject.Find("Pockle").GetComponent<ApperPockle>().enabled = false;
			PictureLogo.SetActive(true);
			MainPanel.SetActive(false);
			btn_screenshot.SetActive(false);
			GetScreenshot();
			// The short delay lets the capture coroutine and the preview setup go ahead before
			// DisplayPictureBtn freezes time.
			Invoke("DisplayPictureBtn", 0.01f);
			// 広告非表示
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
			GetComponent<AnalyticsManager>().SendEvent("Main", "", "Screenshot", 1);
		} else {
			// Resuming restores the camera's timeSpeed as both the time scale and the BGM pitch,
			// instead of a fixed 1.
			Time.timeScale = Camera.main.GetComponentInParent<MoveCamera>().timeSpeed;
			BGM.audio.pitch = Camera.main.GetComponentInParent<MoveCamera>().timeSpeed;
			BGM.GetComponent<SoundManager>().ChangeSound();
			GetComponent<TouchObj>().enabled = true;
			Camera.main.transform.parent.GetComponent<MoveCamera>().enabled = true;
			GameObject.Find("Pockle").GetComponent<ApperPockle>().enabled = true;
			MainPanel.SetActive(true);
			btn_screenshot.SetActive(true);
			ScreenShot.transform.parent.gameObject.SetActive(false);
			// 広告表示
			SelectBannerAd();
		}
	}
	
	void DisplayPictureBtn () {
		PictureLogo.SetActive(false);
		ScreenShot.transform.parent.gameObject.SetActive(true);
		btn_screenshot.SetActive(true);
		// Time is frozen here, and that sets the 0 time scale that Update and TakePicture use to
		// recognise preview mode.
		Time.timeScale = 0f;
	}
	
	public void GetScreenshot () {
		string fileName = "image.png";
		StartCoroutine(SaveScreenCaptureImage(fileName));
	}

	IEnumerator SaveScreenCaptureImage(string fileName) {
	    string filePath = Application.persistentDataPath + "/screenshot/";
		// Creates the screenshot folder under persistentDataPath the first time; every capture
		// uses the same file name, so each shot replaces the last.
		if (!System.IO.Directory.Exists(filePath)) System.IO.Directory.CreateDirectory(filePath);
		// ReadPixels must run after the frame has finished rendering, so the coroutine waits for
		// the end of the frame before reading the screen.
		yield return new WaitForEndOfFrame();
		filePath += fileName;
		// キャプチャ
		Texture2D screenShotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenShotTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenShotTexture.Apply();
		byte[] imageBytes = screenShotTexture.EncodeToPNG();
		System.IO.File.WriteAllBytes(filePath, imageBytes);
		// The capture texture is destroyed right after encoding; the preview loads its own copy
		// from disk in DisplayScreenshot.
		Destroy(screenShotTexture);
		ScreenShotImagePath = filePath ;
		DisplayScreenshot();
	}
	
	void DisplayScreenshot () {
		//画像データ取得
		byte[] imageBytes = System.IO.File.ReadAllBytes(ScreenShotImagePath);
		Texture2D tmpTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// LoadImage resizes the texture to the PNG's own size, so the starting dimensions given to
		// the constructor do not matter.
		tmpTexture.LoadImage(imageBytes);
		//ScreenShotの大きさに合わせて、テクスチャを変更する
		UITexture texture = ScreenShot.GetComponent<UITexture>();
		// リサイズ
		float aspectRatio = (float)Screen.width/Screen.height;
		int imageHeight = 426;
		// The preview is always 426 high and keeps the screen's aspect ratio. For example, a
		// 1080×1920 screen gives 426 × 0.5625 = 239.6, truncated to 239.
		int imageWidth = (int)(imageHeight*aspectRatio);
		texture.SetDimensions(imageWidth,imageHeight);
		// The previous shot's texture is not freed by garbage collection.
		Destroy(texture.mainTexture);
		texture.mainTexture = tmpTexture;
		// フレーム
		ScreenShot.transform.FindChild("frame").GetComponent<UISprite>().SetDimensions(texture.width+30, texture.height+30);
	}
	
	public void ShareImage() {
		// Shares the file at ScreenShotImagePath, so a capture must have finished first.
		SocialConnector.Share ("おじぽっくるみっけ！ #おじぽっくる 【Android/iPhoneアプリ ちっさいおっさん収集ゲーム】","http://goo.gl/O34cZe", ScreenShotImagePath);
	}
	
	/*********************************** レベルアップ ***********************************/
	public void ShowLevelUpPanel(int level) {
		// The BGM is paused, not stopped, and HideLevelUpPanel brings sound back through
		// SoundManager.ChangeSound.
		BGM.audio.Pause();
		LevelUpPanel.SetActive(true);
		// The level picks at most one of LevelUp2, LevelUp3 or LevelUp4. Levels not listed show
		// only the panel itself, and LevelUp1 is never touched here.
		switch (level) {
			case 3:
			case 7:
			case 12:
			case 18:
			case 25:
			case 31:
				LevelUp2.SetActive(true);
				break;
			case 4:
			case 10:
			case 16:
			case 22:
			case 28:
			case 34:
				LevelUp3.SetActive(true);
				break;
			case 6:
				// A KEY_LANGUAGE value of 1 selects the Japanese label; every other value gets
				// English.
				if(PlayerPrefs.GetInt("KEY_LANGUAGE")==1) {
					LevelUp4Text.GetComponent<UILabel>().text = "おじぽっくるが\n「すわりこみ」’をおぼえました！";	
				} else {
					LevelUp4Text.GetComponent<UILabel>().text = "Ojipockles learned\n [Sitting]";
				}
				LevelUp4.SetActive(true);
				break;
			case 9:
				if(PlayerPrefs.GetInt("KEY_LANGUAGE")==1) {
					LevelUp4Text.GetComponent<UILabel>().text = "おじぽっくるが\n「いねむり」’をおぼえました！";
				} else {
					LevelUp4Text.GetComponent<UILabel>().text = "Ojipockles learned\n [Sleeping]";
				}
				LevelUp4.SetActive(true);
				break;
			case 14:
				if(PlayerPrefs.GetInt("KEY_LANGUAGE")==1) {
					LevelUp4Text.GetComponent<UILabel>().text = "おじぽっくるが\n「ほふくぜんしん」’をおぼえました！";
				} else {
					LevelUp4Text.GetComponent<UILabel>().text = "Ojipockles learned\n [Crawling along]";
				}
				LevelUp4.SetActive(true);
				break;
			case 17:
				if(PlayerPrefs.GetInt("KEY_LANGUAGE")==1) {
					LevelUp4Text.GetComponent<UILabel>().text = "おじぽっくるが\n「かべのぼり」’をおぼえました！";
				} else {
					LevelUp4Text.GetComponent<UILabel>().text = "Ojipockles learned\n [Climbing wall]";
				}
				LevelUp4.SetActive(true);
				break;
			case 20:
				if(PlayerPrefs.GetInt("KEY_LANGUAGE")==1) {
					LevelUp4Text.GetComponent<UILabel>().text = "おじぽっくるが\n「ブレイクダンス」’をおぼえました！";	
				} else {
					LevelUp4Text.GetComponent<UILabel>().text = "Ojipockles learned\n [BreakDance]";
				}
				LevelUp4.SetActive(true);
				break;
			case 24:
				if(PlayerPrefs.GetInt("KEY_LANGUAGE")==1) {
					LevelUp4Text.GetComponent<UILabel>().text = "おじぽっくるが\n「そらのぼり」’をおぼえました！";	
				} else {
					LevelUp4Text.GetComponent<UILabel>().text = "Ojipockles learned\n [Climbing sky]";
				}
				LevelUp4.SetActive(true);
				break;
		}
		// Lays the grid out again after the children are switched on, so only the active entries
		// are placed.
		LevelUpPanel.GetComponentInChildren<UIGrid>().Reposition();
	}
	void HideLevelUpPanel () {
		// Stops this object's own audio source before the BGM is changed back.
		audio.Stop();
		BGM.GetComponent<SoundManager>().ChangeSound();
		LevelUpPanel.SetActive(false);
		// All three variants are switched off, so the next ShowLevelUpPanel starts from a clean
		// panel.
		LevelUp2.SetActive(false);
		LevelUp3.SetActive(false);
		LevelUp4.SetActive(false);
		int level = GetComponent<DataManager>().level;
		// The current DataManager level, read after closing, picks the follow-up text for levels 2
		// to 4; other levels show none.
		switch (level) {
			case 2:
				GetComponent<TextManager>().DisplayText(20, 30);
				break;
			case 3:
				GetComponent<TextManager>().DisplayText(30, 40);
				break;
			case 4:
				GetComponent<TextManager>().DisplayText(40, 55);
				break;
		}
	}
	
	/*********************************** 各パネル設定 ***********************************/
	// 設定
	void OpenSetting () {
		// Toggles the panel. Opening hides banners and syncs the toggle knobs and colours with
		// DataManager; closing requests a banner again.
		SettingPanel.SetActive(!SettingPanel.activeSelf);	
		if(SettingPanel.activeSelf) {
			// 広告非表示
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
			if(GetComponent<DataManager>().isSetting_Operation == 1) {
				// Only the on state (1) moves the knob, to x 98; in the off state the knob stays
				// where it already is.
				GameObject.Find("Toggle_Operation").transform.FindChild("Toggle").gameObject.transform.localPosition = new Vector3(98.0f, -2.0f, 0.0f);
			}
			if(GetComponent<DataManager>().isSetting_BGM == 1) {
				GameObject.Find("Toggle_BGM").transform.FindChild("Toggle").gameObject.transform.localPosition = new Vector3(98.0f, -2.0f, 0.0f);
			}
			ChangeSettingColor(GetComponent<DataManager>().isSetting_Operation,"Toggle_Operation");
			ChangeSettingColor(GetComponent<DataManager>().isSetting_BGM, "Toggle_BGM");
			// The go-to-ending button appears only after the game has been cleared.
			if(PlayerPrefs.GetInt("KEY_CLEAR_GAME")>=1) 
				GoToEnding.SetActive(true);
		} else {
			// 広告表示
			SelectBannerAd();
		}
	}
	
	void SettingOperation () {
		// (value + 1) % 2 flips between 0 and 1, for example 1 → 0. The value is animated,
		// recoloured and saved to PlayerPrefs at once.
		GetComponent<DataManager>().isSetting_Operation = (GetComponent<DataManager>().isSetting_Operation+1) % 2;
		TweenSettingBtn(GetComponent<DataManager>().isSetting_Operation, "Toggle_Operation");
		ChangeSettingColor(GetComponent<DataManager>().isSetting_Operation,"Toggle_Operation");
		// 保存
		PlayerPrefs.SetInt("KEY_SETTING_OPERATION", GetComponent<DataManager>().isSetting_Operation);
		PlayerPrefs.Save();
	}
	
	void SettingBGM () {
		GetComponent<DataManager>().isSetting_BGM = (GetComponent<DataManager>().isSetting_BGM+1) % 2;
		TweenSettingBtn(GetComponent<DataManager>().isSetting_BGM, "Toggle_BGM");
		ChangeSettingColor(GetComponent<DataManager>().isSetting_BGM, "Toggle_BGM");
		// 保存
		PlayerPrefs.SetInt("KEY_SETTING_BGM", GetComponent<DataManager>().isSetting_BGM);
		PlayerPrefs.Save();
		// Saves the BGM flag first, then calls ChangeSound so the new setting takes effect
		// straight away.
		BGM.GetComponent<SoundManager>().ChangeSound();
	}
	
	void OpenReviewPage() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=net.mivanix.ojipockle");
		// Marks the player for the review message at level 3 or above, unless the review reward
		// was already given (value 2, set by useWandForReview). Start then shows MessageForReview
		// while the value is 1.
		if(GetComponent<DataManager>().level >= 3 && PlayerPrefs.GetInt("KEY_REVIEW_USER") != 2)
			PlayerPrefs.SetInt("KEY_REVIEW_USER", 1);
	}
	
	// クレジット
	void OpenCredit () {
		if(CreditWindow.activeSelf) {
			// クリア版で閉じると、
			if(isClear) {
				GetComponent<TextManager>().DisplayText(440, 450);	
			} else {
				CreditWindow.SetActive(false);
			}
		} else {
			CreditWindow.SetActive(true);
		}
	}
	
	// 設定トグル用
	void TweenSettingBtn(int isSetting, string settingName) {
		if(isSetting==0) {
			// Off (0) slides the knob to local x -98 and on slides it to 98, both at y -2 over 0.5
			// s.
			iTween.MoveTo(GameObject.Find(settingName).transform.FindChild("Toggle").gameObject, iTween.Hash("x",-98, "y",-2, "easeType", "easeOutBounce", "Time", 0.5, "islocal", true));
		} else {
			iTween.MoveTo(GameObject.Find(settingName).transform.FindChild("Toggle").gameObject, iTween.Hash("x",98, "y",-2, "easeType", "easeOutBounce", "Time", 0.5, "islocal", true));
		}
	}
	
	void ChangeSettingColor(int isSetting, string settingName) {
		// The two label colours swap between the Left and Right labels depending on the setting,
		// so the other label is marked for each state.
		if(isSetting==0) {
			GameObject.Find(settingName).transform.FindChild("Right").gameObject.GetComponent<UILabel>().color = new Color(0.2901961f, 0.1764706f, 0.003921569f);
			GameObject.Find(settingName).transform.FindChild("Left").gameObject.GetComponent<UILabel>().color = new Color(1.0f, 0.6f, 0.0f);
		} else {
			GameObject.Find(settingName).transform.FindChild("Right").gameObject.GetComponent<UILabel>().color = new Color(1.0f, 0.6f, 0.0f);
			GameObject.Find(settingName).transform.FindChild("Left").gameObject.GetComponent<UILabel>().color = new Color(0.2901961f, 0.1764706f, 0.003921569f);	
		}
	}
	
	// 終了
	public void OpenFinish () {
		// Toggles the quit panel; banners are hidden while it is open and requested again when it
		// closes.
		FinishPanel.SetActive(!FinishPanel.activeSelf);
		if(FinishPanel.activeSelf) {
			// 広告非表示
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();	
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
		} else {
			// 広告表示
			SelectBannerAd();	
		}
	}
	
	public void QuitApp () {
		Application.Quit();
	}	

	void OpenManual () {
		ManualPanel.SetActive(!ManualPanel.activeSelf);
		if(ManualPanel.activeSelf) {
			// 広告非表示
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();	
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
		} else {
			// 広告表示
			SelectBannerAd();	
		}
	}
	
	public void MessageForMorning () {
		GetComponent<TextManager>().DisplayText(70, 72);	
		// Incrementing the morning count stops Start from showing this message again.
		GetComponent<DataManager>().Add_Morning_Message_Count();
	}
	
	public void MessageForNight () {
		GetComponent<TextManager>().DisplayText(80, 82);
		GetComponent<DataManager>().Add_Night_Message_Count();
	}
	
	public void MessageForReview () {
		GetComponent<TextManager>().DisplayText(60, 63);	
	}
	
	public void useWandForReview() {
		GetComponent<ItemManager>().UseWand (4);
		// Gives a wand through ItemManager and sets the review flag to 2, which ends both the
		// review message and OpenReviewPage's marking.
		PlayerPrefs.SetInt("KEY_REVIEW_USER", 2);
	}
	public void MessageForPurchase() {
		GetComponent<TextManager>().DisplayText(100, 104);	
	}
	public void MessageForPurchase3Times() {
		GetComponent<TextManager>().DisplayText(105, 109);	
	}
	
	/* チュートリアル用 */
	private void ShowNextBtn () {
		MainPanel.SetActive(false);
		NovelNextBtn.SetActive(true);
		HandMark.SetActive(true);
		// Tutorial step: hides the main panel and shows the next button, the animated hand and the
		// Slide hint, with Hold hidden.
		verticalMove();
		Slide.SetActive(true);
		Hold.SetActive(false);
	}
	
	void verticalMove () {
		// Stopping first keeps repeated calls from stacking ping-pong tweens on the hand.
		iTween.Stop(HandMark);
		iTween.MoveBy(HandMark, iTween.Hash("y",-1.0, "easeType", "easeInOutQuad", "Time", 3.0, "loopType","pingPong"));
	}
	
	void NextTextMain () {
		MainPanel.SetActive(true);
		NovelNextBtn.SetActive(false);
		HandMark.SetActive(false);
		GetComponent<TextManager>().DisplayText(8, 15);	
		// The tween is stopped and the hand put back at (-160, -100), so the next verticalMove
		// starts from the same place.
		iTween.Stop(HandMark);
		HandMark.transform.localPosition = new Vector3(-160.0f, -100.0f, 0.0f);
	}
	
	void ShowHere () {
		Here.SetActive(!Here.activeSelf);
	}
	
	void StartGame() {
		// Turns spawning back on after the first-launch path in Start disabled it.
		POCKLE.GetComponent<ApperPockle>().enabled = true;	
	}
	
	public void FontSizeUp50() {
		GetComponent<TextManager>().NovelText.GetComponent<UILabel>().fontSize = 50;
	}
	public void FontSizeDown() {
		GetComponent<TextManager>().NovelText.GetComponent<UILabel>().fontSize = 32;
	}
	
	public void PlayOrgel () {
		BGM.GetComponent<SoundManager>().OrgelSound();	
	}
	public void PlayOriginal () {
		BGM.GetComponent<SoundManager>().OriginalSound();	
	}
	
	public void ShowLastChoice () {
		LastChoiceWindow.SetActive(true);	
	}
	public void LastChoice1 () {
		LastChoiceWindow.SetActive(false);		
		GetComponent<TextManager>().DisplayText(400, 420);
		// Each ending choice sends an analytics event labelled with the saved count before
		// incrementing it. For example, the first choice ever sends "LastChoice0th" and stores 1.
		int lastChoiceCount = PlayerPrefs.GetInt("KEY_LAST_CHOICE");
		GetComponent<AnalyticsManager>().SendEvent("Main", "true end", "LastChoice"+lastChoiceCount+"th", 1);
		lastChoiceCount++;
		PlayerPrefs.SetInt("KEY_LAST_CHOICE", lastChoiceCount);
	}
	public void LastChoice2 () {
		LastChoiceWindow.SetActive(false);		
		GetComponent<TextManager>().DisplayText(350, 374);
		int lastChoiceCount = PlayerPrefs.GetInt("KEY_LAST_CHOICE");
		GetComponent<AnalyticsManager>().SendEvent("Main", "money end", "LastChoice"+lastChoiceCount+"th", 1);
		lastChoiceCount++;
		PlayerPrefs.SetInt("KEY_LAST_CHOICE", lastChoiceCount);
	}
	public void LastChoice3 () {
		LastChoiceWindow.SetActive(false);		
		GetComponent<TextManager>().DisplayText(375, 399);
		int lastChoiceCount = PlayerPrefs.GetInt("KEY_LAST_CHOICE");
		GetComponent<AnalyticsManager>().SendEvent("Main", "pockle end", "LastChoice"+lastChoiceCount+"th", 1);
		lastChoiceCount++;
		PlayerPrefs.SetInt("KEY_LAST_CHOICE", lastChoiceCount);
	}
	
	public void StopBGM () {
		BGM.audio.Stop();
	}
	
	public void PlaySpringSound () {
		BGM.audio.Stop();
		audio.clip = Spring;
		audio.Play();
	}
	
	public void RainbowMagicEnding () {
		BGM.audio.Stop();
		// Flag 1 makes the next Main load show the return text 340–350 in Start.
		PlayerPrefs.SetInt("KEY_RETURN_ENDHING", 1);
		GameObject targetPockle = Camera.main.transform.parent.GetComponent<MoveCamera>().targetPockle;
		// Smoke appears at the camera's target pockle before that pockle is destroyed.
		GetComponent<TouchObj>().createParticle(GetComponent<TouchObj>().Particle_smoke, targetPockle, 1);
		Destroy(targetPockle);
		GetComponent<ItemManager>().RainbowMagic();
	}
	
	public void RainbowMagicTrueEnding () {	
		BGM.audio.Stop();
		// Swaps in the non-looping ending clip without playing it; ApperAllPockle starts it later.
		BGM.audio.clip = BGM.GetComponent<SoundManager>().ending;
		BGM.audio.loop = false;
		GetComponent<ItemManager>().RainbowScreen.SetActive(true);
		GameObject.Find("Ad").audio.Play();
	}	

	public void MoveCameraForMoney () {
		BGM.GetComponent<SoundManager>().GodSound();
		Camera.main.transform.parent.position = new Vector3(5.8f, 3.5f, 0.0f);
		GetComponent<ItemManager>().RainbowScreen.SetActive(false);
		// Spawns 100 money models above the scene, at random x and z from -2 to 2 and y from 6 to
		// 8, with random rotations. They are parented to this object and tagged "Money".
		for (int i = 1; i <= 100; i++) {
			GameObject money = (GameObject)Instantiate(MoneyModel);
			money.transform.parent = transform;
			money.transform.position = new Vector3(Random.Range(-2.0f, 2.0f), Random.Range(6.0f, 8.0f), Random.Range(-2.0f, 2.0f));
			money.transform.eulerAngles = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
			money.tag = "Money";
		}
	}
	
	public void TouchMoney () {
		GetComponent<TextManager>().DisplayText(365, 370);		
	}
	
	public void ShowMoney() {
		GameObject go_money = (GameObject)Instantiate(Money2D);
		go_money.transform.position = new Vector3(0.0f, -4.7f, 1.0f);
		// The 2D money pulses between its own scale and 4× without end, because of the ping-pong
		// loop.
		iTween.ScaleTo(go_money, iTween.Hash("x",4, "y",4, "z",4, "time", 1.0f, "easeType", "easeInOutQuad", "loopType","pingPong"));
		FontSizeUp50();
		BGM.audio.Stop();
		audio.clip = Spring;
		audio.Play();
	}
	
	public void SatokoTransform() {
		BGM.GetComponent<SoundManager>().GodSound();
		GameObject cam = Camera.main.transform.parent.gameObject;
		GetComponent<ItemManager>().RainbowScreen.SetActive(false);
		GameObject pocklemodel = (GameObject)Instantiate(POCKLE.GetComponent<ApperPockle>().pockleModel);
		pocklemodel.name = "obapockle";
		pocklemodel.transform.parent = POCKLE.GetComponent<ApperPockle>().pockleFolder.transform;
		// Builds the "obapockle": a body with tex[0] and head prefab 17 with tex[17], fixed to the
		// rig's head bone at 0.7 scale.
		pocklemodel.transform.FindChild("BODY").renderer.material.mainTexture = POCKLE.GetComponent<ChangeTex>().tex[0];
		GameObject head = (GameObject)Instantiate(POCKLE.GetComponent<ChangeTex>().head[17]);
		head.transform.FindChild("BODY").renderer.material.mainTexture = POCKLE.GetComponent<ChangeTex>().tex[17];
		head.transform.parent = pocklemodel.transform.Find("metarig/hips/spine/neck/head").gameObject.transform;
		head.transform.position = pocklemodel.transform.position + new Vector3(0.0f, 0.05f, 0.0f);
		head.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		pocklemodel.transform.position = new Vector3(4.0f, 3.5f, 0.0f);
		pocklemodel.transform.eulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
		// Without CharacterMotion the model stays where it is put, and the body is renamed
		// "OBA_BODY".
		Destroy(pocklemodel.GetComponent<CharacterMotion>());
		pocklemodel.transform.FindChild("BODY").name = "OBA_BODY";
		// カメラモーションを変更
		Destroy(cam.GetComponent<MoveCamera>());
		Destroy(cam.collider);
		Destroy(cam.rigidbody);
		cam.AddComponent("ObapockleMoveCamera");
		GetComponent<TextManager>().DisplayText(390, 400);
	}
	
	public void ApperAllPockle() {
		BGM.audio.Play();
		// Starts the ending BGM and removes the camera parent's own AudioSource. Camera control
		// and touch are disabled during the roll call.
		Destroy(Camera.main.transform.parent.GetComponent<AudioSource>());
		Camera.main.transform.parent.GetComponent<MoveCamera>().enabled = false;
		GetComponent<TouchObj>().enabled = false;
		// Ending timeline: HideRainbow at 4 s, 36 roll-call steps every 2.1 s (first at 2.1 s,
		// last at 75.6 s), then FinishCredit at 80 s.
		Invoke("HideRainbow", 4.0f);
		Invoke("FinishCredit", 80.0f);
		apperNo = 0;
		for(int i=1; i<=36; i++) {
			Invoke("ApperPockleOnEnchPos", 2.10f * i);
		}
	}
	
	public void HideSprayRainbow () {
		GetComponent<ItemManager>().RainbowScreen.SetActive(false);	
	}
	
	public void HideRainbow() {
		GetComponent<ItemManager>().RainbowScreen.SetActive(false);
		GetComponent<TextManager>().DisplayText(420, 430);
		// Turning off the novel panel's collider stops taps from advancing the text, so the two
		// AutoNextText calls at 12 s and 22 s after this advance it instead.
		GetComponent<TextManager>().NovelPanel.collider.enabled = false;
		GetComponent<TextManager>().NovelArrow.GetComponent<UISprite>().enabled = false;
		// The novel box becomes dark and see-through with white text during the credits;
		// FinishCredit puts back the light box and dark text.
		GetComponent<TextManager>().NovelBackground.GetComponent<UISprite>().color = new Color(0.0f, 0.0f, 0.0f, 0.3f);
		GetComponent<TextManager>().NovelText.GetComponent<UILabel>().color = new Color(1, 1, 1);
		Invoke ("AutoNextText", 12.0f);
		Invoke ("AutoNextText", 22.0f);
	}
	
	public void AutoNextText() {
		GetComponent<TextManager>().NextText();
		// Switches the collider off again after each advance, so the panel stays untappable.
		GetComponent<TextManager>().NovelPanel.collider.enabled = false;
	}
	
	public void FinishCredit() {
		// Setting isClear before OpenCredit means that closing the credit window from now on shows
		// text and does not hide it.
		isClear = true;
		GetComponent<TextManager>().NovelPanel.SetActive(false);
		OpenCredit();
		GetComponent<TextManager>().NovelBackground.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
		GetComponent<TextManager>().NovelText.GetComponent<UILabel>().color = new Color(0.2901961f, 0.1764706f, 0.003921569f);
	}
	
	public void ApperPockleOnEnchPos() {
		// The first 35 calls each introduce one pockle (apperNo 1–35). The 36th call takes the
		// else branch and finishes the roll call.
		EndingPockleName.SetActive(true);
		apperNo++;
		if(apperNo<36) {
			// KEY_LANGUAGE values 1 and 3 show the Japanese name and all others show English, read
			// from sheet 0 at index apperNo.
			switch (PlayerPrefs.GetInt("KEY_LANGUAGE")) {
			case 1:
			case 3:
				// 日本語名を表示
				EndingPockleName.GetComponent<UILabel>().text = PockleFile.sheets[0].list[apperNo].Name_Ja;
				break;
			default:
				// 英語名を表示
				EndingPockleName.GetComponent<UILabel>().text = PockleFile.sheets[0].list[apperNo].Name_En;
				break;
			}

			GameObject pocklemodel = (GameObject)Instantiate(POCKLE.GetComponent<ApperPockle>().pockleModel);
			pocklemodel.transform.parent = POCKLE.GetComponent<ApperPockle>().pockleFolder.transform;
			pocklemodel.name = "pockle" + apperNo;
			POCKLE.GetComponent<ChangeTex>().SelectTexture(pocklemodel, apperNo);
			pocklemodel.transform.position = POCKLE.GetComponent<ApperPockle>().NewPocklePos(apperNo);
			pocklemodel.transform.eulerAngles = POCKLE.GetComponent<ApperPockle>().NewPockleAngle(apperNo);
			// CharacterMotion is replaced by EndingMotion, so roll-call pockles run the ending
			// animation instead of the normal behaviour.
			Destroy (pocklemodel.GetComponent<CharacterMotion>());
			pocklemodel.AddComponent<EndingMotion>();
			// 王さまの場合は大きくして
			if(apperNo == 30) {
				pocklemodel.transform.localScale = new Vector3(3, 3, 3);
				// 王さまの家を生成
			} else if (apperNo == 35) {
				Instantiate(POCKLE.GetComponent<ApperPockle>().KingHouseModel);
			}
			// Each step moves the camera rig to that pockle's fixed viewpoint and points the
			// camera at the new model.
			Camera.main.transform.parent.transform.position = EndingCamPos(apperNo);
			Camera.main.transform.LookAt(pocklemodel.transform.position);
		} else {
			Camera.main.transform.parent.transform.position = EndingCamPos(apperNo);
			// The last step returns to the original target pockle, so MoveCamera's targetPockle
			// must still be set then.
			Camera.main.transform.LookAt(Camera.main.transform.parent.GetComponent<MoveCamera>().targetPockle.transform.position);
			Camera.main.transform.parent.GetComponent<MoveCamera>().enabled = true;
			EndingPockleName.SetActive(false);
			GetComponent<TextManager>().DisplayText(430, 431);
			GetComponent<TextManager>().NovelPanel.collider.enabled = false;
			Invoke("AutoNextText", 1.5f);
			// Counts this ending in pockleData[36], saves it as KEY_POCKLE_36 and sets the clear
			// flag that Start and OpenSetting check.
			GetComponent<DataManager>().pockleData[36]++;
			int pockleCount = GetComponent<DataManager>().pockleData[36];
			PlayerPrefs.SetInt("KEY_POCKLE_36", pockleCount);
			// クリアフラグ
			PlayerPrefs.SetInt("KEY_CLEAR_GAME", 1);
			CreditWindow.GetComponent<UISprite>().color = new Color(0.0f, 0.0f, 0.0f, 1f);
		}
	}
	
	public Vector3 EndingCamPos(int no) {
		// Fixed camera viewpoint for each roll-call step 1–36; any other number falls back to (0,
		// 6, 0).
		Vector3 camPos = new Vector3(0.0f, 6.0f, 0.0f);
		switch (no) {
		case 1:
			camPos = new Vector3(5.50f, 1.00f, 7.10f);
			break;
		case 2:
			camPos = new Vector3(6.31f, 3.13f, 4.64f);
			break;
		case 3:
			camPos = new Vector3(1.06f, 2.48f, -5.40f);
			break;
		case 4:
			camPos = new Vector3(-0.85f, 1.97f, -0.55f);
			break;
		case 5:
			camPos = new Vector3(-6.15f, 2.00f, -5.77f);
			break;
		case 6:
			camPos = new Vector3(-3.69f, 2.13f, -7.27f);
			break;
		case 7:
			camPos = new Vector3(6.18f, 3.15f, -4.84f);
			break;
		case 8:
			camPos = new Vector3(5.76f, 1.53f, -4.69f);
			break;
		case 9:
			camPos = new Vector3(-6.98f, 3.79f, 1.49f);
			break;
		case 10:
			camPos = new Vector3(-0.45f, 0.19f, -6.72f);
			break;
		case 11:
			camPos = new Vector3(6.28f, 5.71f, 0.34f);
			break;
		case 12:
			camPos = new Vector3(-5.54f, 3.28f, 3.87f);
			break;
		case 13:
			camPos = new Vector3(6.32f, 3.63f, 8.62f);
			break;
		case 14:
			camPos = new Vector3(5.81f, 4.50f, -2.79f);
			break;
		case 15:
			camPos = new Vector3(-2.56f, 0.19f, -6.70f);
			break;
		case 16:
			camPos = new Vector3(5.93f, 1.55f, 1.60f);
			break;
		case 17:
			camPos = new Vector3(6.13f, 0.93f, 8.49f);
			break;
		case 18:
			camPos = new Vector3(5.29f, 0.51f, -3.99f);
			break;
		case 19:
			camPos = new Vector3(6.48f, 2.44f, -3.66f);
			break;
		case 20:
			camPos = new Vector3(-6.50f, 6.76f, 5.50f);
			break;
		case 21:
			camPos = new Vector3(-5.48f, 1.75f, 2.80f);
			break;
		case 22:
			camPos = new Vector3(5.98f, 4.28f, -4.75f);
			break;
		case 23:
			camPos = new Vector3(4.24f, 0.85f, -8.80f);
			break;
		case 24:
			camPos = new Vector3(-7.07f, 2.18f, 0.02f);
			break;
		case 25:
			camPos = new Vector3(-6.38f, 0.13f, 6.19f);
			break;
		case 26:
			camPos = new Vector3(-5.92f, 3.10f, 5.18f);
			break;
		case 27:
			camPos = new Vector3(5.61f, 2.35f, -1.83f);
			break;
		case 28:
			camPos = new Vector3(-6.91f, 3.71f, -4.18f);
			break;
		case 29:
			camPos = new Vector3(5.26f, 2.28f, -6.91f);
			break;
		case 30:
			camPos = new Vector3(0.0f, 2.0f, -6.00f);
			break;
		case 31:
			camPos = new Vector3(6.2f, 1.6f, -2.6f);
			break;
		case 32:
			camPos = new Vector3(-6.09f, 0.27f, -9.23f);
			break;
		case 33:
			camPos = new Vector3(2.19f, 3.38f, 9.65f);
			break;
		case 34:
			camPos = new Vector3(5.61f, 7.26f, -0.05f);
			break;
		case 35:
			camPos = new Vector3(5.00f, 5.86f, -1.95f);
			break;
		case 36:
			camPos = new Vector3(0.4f, 4.12f, 0.0f);
			break;
		}
		return camPos;
	}

	void PlayCoinSE() {
		audio.clip = coin;
		audio.Play();
	}
	
	void TransitionEnding () {
		// Flag 2 makes Start hide the main panel after reloading Main. The spawner's counter is
		// also raised by 60 before the transition starts.
		PlayerPrefs.SetInt("KEY_RETURN_ENDHING", 2);
		POCKLE.GetComponent<ApperPockle>().countUp += 60.0f;
		TransitionMain();
	}
	
	void RemoveCamTarget () {
		// Releases the touched state on the current target and clears it; targetPockle must not be
		// null when this is called.
		Camera.main.transform.parent.GetComponent<MoveCamera>().targetPockle.GetComponent<CharacterMotion>().isTouching = false;
		Camera.main.transform.parent.GetComponent<MoveCamera>().targetPockle = null;
	}
	
	void changeCamPos () {
		GameObject campos = Camera.main.transform.parent.gameObject;
		// Cycles the preset 1→2→3→4→1: n % 4 + 1 turns 0 into 1 and 4 into 1.
		camPosNo = camPosNo % 4 + 1;
		switch (camPosNo) {
		case 1:
			// The four presets sit at height 6.2, about 7 units out on ±x or ±z, each turned to
			// face the centre.
			campos.transform.localPosition = new Vector3(-6.8f, 6.2f, 0.0f);
			campos.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
			break;
		case 2:
			campos.transform.localPosition = new Vector3(0.0f, 6.2f, -7.0f);
			campos.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			break;
		case 3:
			campos.transform.localPosition = new Vector3(6.8f, 6.2f, 0.0f);
			campos.transform.localEulerAngles = new Vector3(0.0f, 270.0f, 0.0f);
			break;
		case 4:
			campos.transform.localPosition = new Vector3(0.0f, 6.2f, 7.0f);
			campos.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
			break;
		}
	}
	
	void ScreenRotate() {
		// Only Portrait switches to LandscapeLeft; any other orientation, including
		// LandscapeRight, switches to Portrait.
		if(Screen.orientation == ScreenOrientation.Portrait) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		} else {
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}
}
