/*
 * Sets up two ad and purchase services: an AppCCloud client built in Awake, and an Adfurikun
 * utility found by object name. It exposes show and hide calls for banners, interstitials and
 * walls. On its first Update it registers a custom-size Adfurikun ad against the right screen
 * edge. While the purchase window flag is set, Update polls the AppCCloud "heart" item count every
 * half second and passes any hearts to GetPurchasePoint. That method turns hearts into points,
 * clears the count, counts purchases in PlayerPrefs and shows scene-specific messages on the first
 * and third purchase.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {
	
	public GameObject COMMON;
	public AppCCloud appCCloud;
	/// <summary>
	/// Records whether ShowBanner has already shown the custom banner, so repeated ShowBanner calls
	/// do not show it again; HideBanner clears it.
	/// </summary>
	public bool isDisplayBanner;
	public bool isOpenPurchaseWindow; //アプリウォール開く管理
	/// <summary>
	/// Seconds built up since the last heart-count check; it is reset to zero after each check.
	/// </summary>
	float interval; //タイマー
	/// <summary>
	/// Stays false until the first Update has done its one-time Adfurikun registration.
	/// </summary>
	bool initialized;

	//------------------------------
	// 広告の設定値 (独自タグ)
	private string ADFURIKUN_APPID = "YOUR_ADFURIKUN_APP_ID";

	void Awake () {
		
		//----------
		//【AAPC 広告の設定】 
		
		appCCloud = new AppCCloud()
		.SetMK_iOS("YOUR_APPC_MEDIA_KEY")
		.On (AppCCloud.API.PURCHASE)
		.On (AppCCloud.API.AD)
		.Start();

		//アプリ起動時に制限をチェック
		checkRelease();
	}
	
	/// <summary>
	/// アプリ起動時時に制限をチェック
	/// </summary>
	void checkRelease() {	
		AppCCloud.ReleaseStatus status = appCCloud.getReleaseStatus();
		switch (status) {
		case AppCCloud.ReleaseStatus.NONE:
			//制限なし
			break;
		case AppCCloud.ReleaseStatus.CANCEL:
			//機能制限(メニュー表示)
			break;
		case AppCCloud.ReleaseStatus.RESTRICTION:
			//機能停止(メニュー+課金+固体皮学画面) ＝ 常にアンインストールするまでこの状態になる
			break;
		}
	}
	
	
	//インスペクタ上でチェックされたら順次処理される
	void Update () {

		// Runs once, because the flag is set before the lookup; a missing AdfurikunUtility object
		// is not looked for again on later frames.
		if (initialized == false) {
			initialized = true;
			
			GameObject objAdfurikunUtility = GameObject.Find ("AdfurikunUtility");
			if (objAdfurikunUtility != null) {
				AdfurikunUtility scriptAdfurikunUtility = objAdfurikunUtility.GetComponent<AdfurikunUtility> ();
				if (scriptAdfurikunUtility != null) {
					// The x position leaves room at the right edge for a 320-unit-wide ad scaled
					// by the Android density; for example, width 1080 and density 3 give 1080 -
					// 960 + 0.5 = 120.5, at y 0.
					scriptAdfurikunUtility.addCustomSizeAd (ADFURIKUN_APPID, Screen.width - (320 * scriptAdfurikunUtility.androidDensity) + 0.5f, 0, AdfurikunUtility.AdSize.MIDDLE, AdfurikunBannerAd.AndroidTransition.COLLAPSE, false);
				}
			}
		}
		
		// ポイント引き替え画面を開いていたら、0.5秒置きにポイント引き替えチェック
		if (isOpenPurchaseWindow == true) {
			interval += Time.deltaTime;
			// The check is strict, so a poll happens on the first frame where more than half a
			// second has built up, and the reset discards the leftover time.
			if (interval > 0.5f) {
				if (appCCloud.Purchase.GetItemCount ("heart") > 0) { //ハートを持っていたら
					GetPurchasePoint();
				}
				interval = 0;
			}
		}
	}
	
	public void OpenPurchaseWindow () {
		appCCloud.Purchase.OpenPurchaseView();
		isOpenPurchaseWindow = true;
	}
	
	public void GetPurchasePoint () {
		int heartValue = appCCloud.Purchase.GetItemCount("heart");
		// Each heart is worth 10 points, and points are added before the zero check; 3 hearts add
		// 30 points, and 0 hearts add 0.
		COMMON.GetComponent<DataManager>().AddPointDirect(heartValue*10); //10ptずつ加算
		if(heartValue!=0){
			// Setting the item count to zero keeps the next half-second poll from crediting the
			// same hearts again.
			appCCloud.Purchase.SetItemCount ("heart", 0);	
				
			audio.Play();
			// PlayerPrefs.GetInt returns 0 for a key that is not stored, so the first purchase
			// stores 1.
			int cnt=PlayerPrefs.GetInt("KEY_PURCHASE_USER");
			cnt++;
			PlayerPrefs.SetInt("KEY_PURCHASE_USER",cnt);
			
			//-------初めて購入した時の特別メッセージ
			if(cnt==1){
				if(Application.loadedLevelName=="Main"){
					COMMON.GetComponent<MainScript>().MessageForPurchase();
					GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
					GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
				}
				else if(Application.loadedLevelName=="Shop"){
					COMMON.GetComponent<ShopScript>().MessageForPurchase();
				}
			}
			//-------三回目の購入のときのメッセージ------
			else if(cnt==3){
				if(Application.loadedLevelName=="Main"){
					COMMON.GetComponent<MainScript>().MessageForPurchase3Times();
				}
				else if(Application.loadedLevelName=="Shop"){
					COMMON.GetComponent<ShopScript>().MessageForPurchase3Times();
				}
			}
			//-------解析------
			gameObject.GetComponent<AnalyticsManager>().SendEvent("Shop",heartValue*10+"pt",cnt+"times",1);
		}
	}
	
	///AppC 広告表示
	public void ShowWallAppC () {
		appCCloud.Ad.OpenAdView(); //びっしり
	}
	public void ShowIntersAppC () {
		// うつしエ
		appCCloud.Ad.ShowCutinView();
	}
	public void ShowBannerAppC () {
		// マッチバナー
		appCCloud.Ad.ShowMatchAppView (AppCCloud.Horizon.CENTER, AppCCloud.Vertical.BOTTOM);
	}
	public void HideBannerAppC () {
		appCCloud.Ad.HideMatchAppView();
	}
	
	
	
	//バナー広告の表示・非表示
	public void ShowBanner () {
		if (isDisplayBanner == false) {
			ShowAdfurikunCustomAd (0, true);
			isDisplayBanner = true;
		}
	}
	public void HideBanner () {
		ShowAdfurikunCustomAd (0, false);
		isDisplayBanner = false;
	}
	
	//全画面広告の表示
	public void ShowInters () {
		// Index 0 and index 1 pick different interstitials held by AdfurikunUtility;
		// ShowIntersFinish uses index 1.
		ShowAdfurikunIntersAd (0); //アドフリ
	}
	public void ShowIntersFinish () {
		ShowAdfurikunIntersAd (1); //アドフリ
	}
	//ウォールアドの表示
	public void ShowWall () {

		//アドフリ無料アプリウォール
		ShowAdfurikunWallAd ();
	}
	
	
	//ここからアドフリ
	/// <summary>
	/// 指定した広告表示・非表示（バナー型広告、テンプレート型広告）
	/// </summary>
	/// <param name="index">広告番号</param>
	/// <param name="show">true で表示、false で非表示</param>
	public void ShowAdfurikunBannerAd (int index, bool show) {
		// Like the other Adfurikun helpers below, this does nothing when the AdfurikunUtility
		// object or its component cannot be found.
		GameObject objAdfurikunUtility = GameObject.Find ("AdfurikunUtility");
		if (objAdfurikunUtility != null) {
			AdfurikunUtility scriptAdfurikunUtility = objAdfurikunUtility.GetComponent<AdfurikunUtility> ();
			if (scriptAdfurikunUtility != null) {
				if (show) {
					scriptAdfurikunUtility.showBannerAd (index);
				} else {
					scriptAdfurikunUtility.hideBannerAd (index);
				}
			}
		}
	}
	
	/// <summary>
	/// 指定した広告表示・非表示（カスタムバナー型広告）
	/// </summary>
	/// <param name="index">広告番号</param>
	/// <param name="show">true で表示、false で非表示</param>
	public void ShowAdfurikunCustomAd (int index, bool show) {
		GameObject objAdfurikunUtility = GameObject.Find ("AdfurikunUtility");
		if (objAdfurikunUtility != null) {
			AdfurikunUtility scriptAdfurikunUtility = objAdfurikunUtility.GetComponent<AdfurikunUtility> ();
			if (scriptAdfurikunUtility != null) {
				if (show) {
					scriptAdfurikunUtility.showCustomSizeAd (index);
				} else {
					scriptAdfurikunUtility.hideCustomSizeAd (index);
				}
			}
		}
	}
	
	/// <summary>
	/// 全画面広告表示
	/// </summary>
	/// <param name="index">広告番号</param>
	public void ShowAdfurikunIntersAd (int index) {
		GameObject objAdfurikunUtility = GameObject.Find ("AdfurikunUtility");
		if (objAdfurikunUtility != null) {
			AdfurikunUtility scriptAdfurikunUtility = objAdfurikunUtility.GetComponent<AdfurikunUtility> ();
			if (scriptAdfurikunUtility != null) {
				scriptAdfurikunUtility.showIntersAd (gameObject, index);
			}
		}
	}

	/// <summary>
	/// 無料アプリウォール広告を表示
	/// </summary>
	public void ShowAdfurikunWallAd () {
		GameObject objAdfurikunUtility = GameObject.Find ("AdfurikunUtility");
		if (objAdfurikunUtility != null) {
			AdfurikunUtility scriptAdfurikunUtility = objAdfurikunUtility.GetComponent<AdfurikunUtility> ();
			if (scriptAdfurikunUtility != null) {
				scriptAdfurikunUtility.showWallAd (gameObject);
			}
		}
	}

	
	/// <summary>
	/// 全画面広告の「閉じる」アクション設定アプリケーション終了
	/// </summary>
	private void AdfurikunIntersAdCustomClose(int index) {
		// When called with any ad index, this ends the whole application instead of returning to
		// the game.
		Application.Quit ();
	}
	/// <summary>
	/// 全画面広告の「閉じる」アクション設定アプリケーション通常終了
	/// </summary>
	private void AdfurikunIntersAdClose(int index) {
	}
	
	private void AdfurikunIntersAdNotDisplayed(int index) {
	}
	private void AdfurikunWallAdClose () {
	}
	
	private void AdfurikunWallAdNotDisplayed () {
	}
}
