/*
 * Runs the collection screen. On start it shows a banner, opens the pockle tab, opens the
 * transition mask and computes the found percentage over entries 1 to 36. A PushBtn click calls
 * DisplayPockle, which spawns a textured model and fills the Detail panel; DeletePockle undoes
 * this. TakePicture toggles a paused photo mode: the first call saves the screen as a PNG and
 * pauses with Time.timeScale 0, and the second resumes. Escape backs out one layer per press, and
 * leaving hides banners and loads another scene once the mask tween ends.
 */
using UnityEngine;
using System.Collections;

public class ZukanScript : MonoBehaviour {
	public Entity_Pockle PockleFile;
	public GameObject BGM;
	public GameObject transitMask;
	public GameObject pockleModelData;
	/// <summary>
	/// Holds the model spawned by DisplayPockle. A non-null value means the detail view is open,
	/// which Escape and DeletePockle check.
	/// </summary>
	public GameObject pockleNow;
	public GameObject Detail;

	public GameObject Arrow_pockle;
	public GameObject Arrow_food;
	public GameObject arrowLeft_pockle;
	public GameObject arrowRight_pockle;
	public GameObject arrowLeft_food;
	public GameObject arrowRight_food;

	public GameObject pockleBackGround;
	public GameObject heartPt;
	public GameObject findPt;

	/// <summary>
	/// Number of the entry currently shown, reused in the screenshot analytics event.
	/// </summary>
	public int ossanNo;
	public string pockleName;
	public string pockleCaption;

	public AudioClip bgmClip;
	public AudioClip camClip;

	public GameObject ScreenShot;
	public GameObject btn_screenshot;
	public GameObject PictureLogo;
	public GameObject Tab;
	public GameObject PockleScrollView;
	public GameObject FoodScrollView;
	public GameObject PockleTab;
	public GameObject FoodTab;

  /// <summary>
  /// Set after the PNG is written; DisplayScreenshot and ShareImage read it.
  /// </summary>
  public string ScreenShotImagePath;

	//進捗率
	private int FoundValue;
	public GameObject CompleteLevel;
	public GameObject Title;

	void Awake(){
    	Debug.Log("図鑑のAwake");
	}
	
	// Use this for initialization
	void Start () {
    	Debug.Log("図鑑のStart");
		// 広告差分
		SelectBannerAd();
		ShowPockleScrollView();
		Detail.SetActive(false);
		PictureLogo.SetActive(false);
		// The screen opens on the list, with the detail, logo and screenshot panels hidden.
		ScreenShot.transform.parent.gameObject.SetActive(false);
		transitMask.transform.parent.gameObject.SetActive(true);
		// Scaling the mask up to 10 over 0.8 s opens the view. DesappearMark hides its parent
		// after 1 s, once the tween has finished.
		iTween.ScaleTo(transitMask, iTween.Hash("x", 10, "y",10,  "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart)); 
		Invoke("DesappearMark", 1.0f);

		//進捗率
		for(int i = 1; i <= 36; i++){
			// Entries 1 to 36 are read, so pockleData needs at least 37 slots. Slot 0 is not
			// counted, and FoundValue is summed only here.
			if(GetComponent<DataManager>().pockleData[i] > 0){
				FoundValue += 1;
			}
		}
		// Shows a truncated whole percent: 20 found gives 20/36*100 = 55.55, shown as 55%.
		CompleteLevel.GetComponent<UILabel>().text = (int)(FoundValue/36.0f*100.0f)+"%";
	}

	void Update(){
		//ScrollView arrow 制御
		if(PockleScrollView.activeSelf){
			// At or right of -400 only the left arrow is hidden, and at or left of -3400 only the
			// right one; between the two, both show. The food view uses -100 and -2150 the same
			// way.
			if(PockleScrollView.transform.localPosition.x >= -400){
				arrowLeft_pockle.SetActive(false);
			}else if(PockleScrollView.transform.localPosition.x <= -3400){
				arrowRight_pockle.SetActive(false);
			}else{
				arrowLeft_pockle.SetActive(true);
				arrowRight_pockle.SetActive(true);
			}
		}
		if(FoodScrollView.activeSelf){
			if(FoodScrollView.transform.localPosition.x >= -100){
				arrowLeft_food.SetActive(false);
			}else if(FoodScrollView.transform.localPosition.x <= -2150){
				arrowRight_food.SetActive(false);
			}else{
				arrowLeft_food.SetActive(true);
				arrowRight_food.SetActive(true);
			}
		}

		//Escキー
		if(Input.GetKeyUp (KeyCode.Escape)) {
			// Each press handles the first match in this order: leave photo mode, close the detail
			// view, return from the food tab to the pockle tab, or else go to the Main scene.
			if(Time.timeScale == 0){
				TakePicture();
			}else if(pockleNow){
				DeletePockle();
			}else if(FoodScrollView.activeSelf){
				ShowPockleScrollView();
			}else{
				TransitionMain();
			}
		}
	}

	void DesappearMark(){
		transitMask.transform.parent.gameObject.SetActive(false);
	}

  public void SelectBannerAd(){
	// Only users whose purchase key is 0 (unset included) get a banner. adBannerNo 1 calls
	// ShowBanner, 2 calls ShowBannerAppC, and 10 picks one at random; any other value shows
	// nothing.
	if(PlayerPrefs.GetInt("KEY_PURCHASE_USER") == 0){
		if(GetComponent<DataManager>().adBannerNo == 1){
			GameObject.Find("Ad").GetComponent<AdManager>().ShowBanner();
		}else if(GetComponent<DataManager>().adBannerNo == 2){
			GameObject.Find("Ad").GetComponent<AdManager>().ShowBannerAppC();
		}else if(GetComponent<DataManager>().adBannerNo == 10){
			// Integer Random.Range excludes its upper bound, so this yields 1 or 2.
			int randID = Random.Range(1, 3);
			switch(randID){
			case 1:
				GameObject.Find("Ad").GetComponent<AdManager>().ShowBanner();
				break;
			case 2:
				GameObject.Find("Ad").GetComponent<AdManager>().ShowBannerAppC();
				break;
			}
		}
	  }
	}

	//移動演出
	void TransitionMain(){
		// Hides any open model, shrinks the mask to 0 over 0.8 s, and loads Main through
		// TransitionMain2 as the tween ends; both banners are hidden right away.
		if(pockleNow){
			pockleNow.SetActive(false);
		}
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x", 0, "y",0,  "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart)); 
		Invoke("TransitionMain2", 0.8f);
    	GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
    	GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
	}

	void TransitionMain2(){
		Application.LoadLevel("Main");
	}

	//移動演出
	void TransitionShop(){
		// Same sequence as TransitionMain, but it loads the Shop scene.
		if(pockleNow){
			pockleNow.SetActive(false);
		}
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x", 0, "y",0,  "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart)); 
		Invoke("TransitionShop2", 0.8f);
    	GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
    	GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
	}

	void TransitionShop2(){
		Application.LoadLevel("Shop");
	}

	void ShowPockleScrollView(){
		// The inactive tab is drawn at alpha 200/255 and one depth lower. The active tab slides to
		// local x -25, the other to -15.
		Color ScrollPushColor = new Color(1, 1, 1, 200.0f/255.0f);
		Color ScrollOnColor = new Color(1, 1, 1, 255.0f/255.0f);
		Arrow_pockle.SetActive(true);
		Arrow_food.SetActive(false);
		PockleScrollView.SetActive(true);
		FoodScrollView.SetActive(false);
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().color = ScrollOnColor;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().color = ScrollPushColor;
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
		iTween.MoveTo(PockleTab, iTween.Hash("x", -25, "y", 20, "easeType", "easeOutQuint", "Time", 0.4, "islocal", true));
		iTween.MoveTo(FoodTab, iTween.Hash("x", -15, "y", -140, "easeType", "easeOutQuint", "Time", 0.4, "islocal", true));
	}

	void ShowFoodScrollView(){
		Color ScrollPushColor = new Color(1, 1, 1, 200.0f/255.0f);
		Color ScrollOnColor = new Color(1, 1, 1, 255.0f/255.0f);
		Arrow_pockle.SetActive(false);
		Arrow_food.SetActive(true);
		PockleScrollView.SetActive(false);
		FoodScrollView.SetActive(true);
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().color = ScrollPushColor;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().color = ScrollOnColor;
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
		iTween.MoveTo(PockleTab, iTween.Hash("x", -15, "y", 20, "easeType", "easeOutQuint", "Time", 0.4, "islocal", true));
		iTween.MoveTo(FoodTab, iTween.Hash("x", -25, "y", -140, "easeType", "easeOutQuint", "Time", 0.4, "islocal", true));
	}

	public void DisplayPockle(int No){
		ossanNo = No;
    	Debug.Log("ossanNo = " + ossanNo + "を表示");
		Detail.SetActive(true);
		PockleScrollView.SetActive(false);
		Arrow_pockle.SetActive(false);
		// The copy stays in pockleNow until DeletePockle destroys it.
		pockleNow = (GameObject)Instantiate(pockleModelData);
		GetComponent<ChangeTex>().SelectTextureFor2DCamera(pockleNow, ossanNo);

		pockleName = "No." + No + " " + GetPockleName(No);
		Detail.transform.Find("PockleName").gameObject.GetComponent<UILabel>().text = pockleName;

		Detail.transform.Find("BaseCaption/PockleCaption").gameObject.GetComponent<UILabel>().text = GetPockleCaption(No);

		// list is indexed directly by No. The sheet's Heart value is multiplied by 10, so Heart 3
		// shows "30 pt".
		int heartValue = PockleFile.sheets[0].list[No].Heart*10;
		heartPt.GetComponent<UILabel>().text = heartValue + " pt";
		// findPt shows the raw stored count for this entry.
		findPt.GetComponent<UILabel>().text = GetComponent<DataManager>().pockleData[No] + "";

		PockleTab.SetActive(false);
		FoodTab.SetActive(false);

		GetComponent<AnalyticsManager>().SendEvent("Zukan", "no"+No, "PockleWacth", 1);
	}

	/// <summary>
	/// Does nothing when no model is open. Otherwise it restores the list, arrow and tabs that
	/// DisplayPockle hid.
	/// </summary>
	public void DeletePockle(){
		if(pockleNow){
			Detail.SetActive(false);
			PockleScrollView.SetActive(true);
			Arrow_pockle.SetActive(true);
			Destroy(pockleNow);
			pockleNow = null;
			Debug.Log("削除");
			PockleTab.SetActive(true);
			FoodTab.SetActive(true);
		}
	}

	public string GetPockleName(int No){
		string name;
		// Languages 1 and 3 use Name_Ja; all others, including unset 0, use Name_En.
		switch(PlayerPrefs.GetInt("KEY_LANGUAGE")){
				case 1:
				case 3:
					name = PockleFile.sheets[0].list[No].Name_Ja;
					break;
				default:
					name = PockleFile.sheets[0].list[No].Name_En;
					break;
		}
		return name;
	}

	public string GetPockleCaption(int No){
		string caption;
		// Captions use 1 Caption_Ja, 2 Caption_En, 3 Caption_Tw and 4 Caption_Cn; any other value
		// falls back to Caption_En.
		switch(PlayerPrefs.GetInt("KEY_LANGUAGE")){
			case 1:
				caption = PockleFile.sheets[0].list[No].Caption_Ja;
				break;
			case 2:
				caption = PockleFile.sheets[0].list[No].Caption_En;
				break;
			case 3:
				caption = PockleFile.sheets[0].list[No].Caption_Tw;
				break;
			case 4:
				caption = PockleFile.sheets[0].list[No].Caption_Cn;
				break;
			default:
				caption = PockleFile.sheets[0].list[No].Caption_En;
				break;
		}
		return caption;
	}

	void TakePicture(){
		// Entering photo mode plays camClip once at full volume, hides the button, tabs and title,
		// and starts the capture while PictureLogo is visible.
		if(Time.timeScale != 0){
			BGM.audio.clip = camClip;
			BGM.audio.Play();
			BGM.audio.volume = 1;
			BGM.audio.loop = false;
			PictureLogo.SetActive(true);
			btn_screenshot.SetActive(false);
			Tab.SetActive(false);
            Title.SetActive(false);

			GetScreenshot();
			// Invoke runs on scaled time, so it fires while time still flows. DisplayPictureBtn
			// then sets timeScale to 0, and that is the state that makes the next call or Escape
			// resume.
			Invoke("DisplayPictureBtn", 0.01f);
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();

			GetComponent<AnalyticsManager>().SendEvent("Zukan", "no"+ossanNo, "PockleScreenshot", 1);
		}else{
        	Debug.Log("再開");
			Time.timeScale = 1;
			BGM.audio.clip = bgmClip;
			BGM.audio.Play();
			BGM.audio.volume = 0.2f;
			BGM.audio.loop = true;
			ScreenShot.transform.parent.gameObject.SetActive(false);
			pockleNow.SetActive(true);
			Tab.SetActive(true);
            Title.SetActive(true);
			SelectBannerAd();
		}
	}

	void DisplayPictureBtn(){
		PictureLogo.SetActive(false);
		pockleNow.SetActive(false);
		btn_screenshot.SetActive(true);
		ScreenShot.transform.parent.gameObject.SetActive(true);
		Time.timeScale = 0;
	}

  public void GetScreenshot(){
    //ファイル保存関数のコール
    string filename = "image.png";
    StartCoroutine(SaveScreenCaptureImage(filename));

  }

    private IEnumerator SaveScreenCaptureImage(string fileName)
    {
        // Shots go to a screenshot folder under persistentDataPath, created if missing; every
        // capture overwrites image.png.
        string filePath = Application.persistentDataPath + "/screenshot/";
  
        if (!System.IO.Directory.Exists(filePath)){
            System.IO.Directory.CreateDirectory(filePath);
        }
 
        // Waiting for end of frame lets the frame finish rendering, so the capture includes the
        // logo shown and the overlays hidden by TakePicture.
        yield return new WaitForEndOfFrame();
        filePath += fileName;
        Debug.Log("スクリーンショット保存先 : " + filePath);
 
        //スクリーンショット撮影
        Texture2D screenShotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // Reads the whole screen, from the bottom-left origin, into the RGB texture before PNG
        // encoding.
        screenShotTexture.ReadPixels(new Rect(0,0, Screen.width, Screen.height),0,0);

        screenShotTexture.Apply();
 
        byte[] imageBytes = screenShotTexture.EncodeToPNG();
        System.IO.File.WriteAllBytes(filePath, imageBytes);
        // The capture texture is destroyed after writing; DisplayScreenshot reloads the image from
        // the file instead.
        Destroy(screenShotTexture);
		Debug.Log("スクリーンショットの保存完了");
        ScreenShotImagePath = filePath;
        DisplayScreenshot();
    }

    void DisplayScreenshot(){
        Debug.Log("スクリーンショット取得先 = " + ScreenShotImagePath);
        //バイト配列を取得して画像化
        byte[] imageBytes = System.IO.File.ReadAllBytes(ScreenShotImagePath);
        Texture2D screenShotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        // LoadImage resizes the texture to the PNG's own dimensions.
        screenShotTexture.LoadImage(imageBytes);

        //一致させる
        UITexture uitexture = ScreenShot.GetComponent<UITexture>();
		// Keeps the screen's aspect at a fixed height of 426. A 1920x1080 screen gives a ratio of
		// 1.777 and a width of (int)(426*1.777) = 757.
		float width_height = (float)Screen.width/Screen.height;
		Debug.Log("横比は = " + width_height);
		int height = 426;
		int width = (int)(height * width_height);
        uitexture.SetDimensions(width, height);
        // The previous shot's texture is not freed by garbage collection.
        Destroy(uitexture.mainTexture);
        uitexture.mainTexture = screenShotTexture;
        Debug.Log("表示サイズは横：縦　＝　" + uitexture.width + "：" + uitexture.height);

        // The frame sprite is 30 units larger than the image in each direction, for example
        // 787x456 for that 757x426 image.
        ScreenShot.transform.FindChild("frame").GetComponent<UISprite>().SetDimensions(uitexture.width + 30, uitexture.height + 30);
    }

  public void ShareImage(){
    // Shares the name set by the last DisplayPockle together with the file written by the last
    // capture.
    SocialConnector.Share(pockleName+" #おじぽっくる 【Android/iPhoneアプリ ちっさいおっさん収集ゲーム】", "http://app.example/share", ScreenShotImagePath);
  }
}
