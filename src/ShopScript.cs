/*
 * Runs the shop screen for two item categories, compasses (1) and wands (2), each with ranks 1–3.
 * SpeakAboutItem stores the selected item's name, price, image, category and rank, and
 * ResetItemInfo clears them. CheckPrice, ShowConfirmExchnage and ExchangeItem read these fields,
 * so a selection has to come first. Buying deducts points through DataManager, saves the new rank
 * in PlayerPrefs and reports it to AnalyticsManager. Leaving the scene shrinks a transition mask
 * before loading, and Escape either closes the confirm popup or leaves for Main.
 */
using UnityEngine;

public class ShopScript : MonoBehaviour {
	//変数の紹介
	public GameObject transitMask;
	//画面切り替えマスク
	
	public GameObject CompassBox;
	//コンパスボックス
	public GameObject WandBox;
	//杖ボックス
	
	public GameObject compass1;
	//コンパス①
	public GameObject compass2;
	//コンパス②
	public GameObject compass3;
	//コンパス③
	
	public GameObject wand1;
	//杖①
	public GameObject wand2;
	//杖②
	public GameObject wand3;
	//杖③
	
	
	public GameObject CompassTab;
	//コンパスタブ
	public GameObject WandTab;
	//杖タブ
	
	public GameObject ConfirmExchnage;
	//交換確認画面
	
	//商品情報保存用
	public string	itemName;			//商品名
	public int		itemPrice;			//商品値段
	public string	itemImageName;		//商品画像
	public int		itemCategory;		//商品の種類をカテゴリーとする
	public int		itemRank;			//商品の先輩・後輩識別用

	public string god_comment_data;		// 神様と話すための
	
	void Awake()
	{
		// Slash-separated lines for RandomSpeak, loaded once; the value is empty when the key is
		// missing.
		god_comment_data = PlayerPrefs.GetString("TEXT_GOD");
	}
	
	// Use this for initialization
	void Start () {
		// Hides both ad banners through the AdManager on the object named Ad.
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
		
		//初期画面選択
		gameObject.GetComponent<TextManager>().DisplayText(0,1);
		
		//トランジションマスクの処理
		transitMask.transform.parent.gameObject.SetActive(true);
		// Opening transition: the mask grows to scale 10 over 0.8 s, and its parent is hidden at
		// 1.0 s, after the tween has ended.
		iTween.ScaleTo(transitMask, iTween.Hash("x",10,"y",10,"time",0.8f, "easetype", iTween.EaseType.easeInOutQuad));
		Invoke("DesappearMark",1.0f);
		
		//初期状態をコンパスにする
		ShowCompass();
	}
	
	
	// Update is called once per frame
	void Update () {
		//戻るキーが押されたらその前の画面に戻る動作
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			//表示画面の処理
			if(ConfirmExchnage.activeSelf)
			{
				HideConfirmExchnage();
			}
			else
			{
				TransitionMain();
			}
		}
	}
	
	private void DesappearMark()
	{
		transitMask.transform.parent.gameObject.SetActive(false);
	}
	
	
	private void TransitionMain()
	{
		//0が大きさ変数
		transitMask.transform.parent.gameObject.SetActive(true);
		// The mask shrinks to 0 over 0.8 s, and the scene load is delayed by the same 0.8 s so it
		// starts as the tween finishes.
		iTween.ScaleTo(transitMask, iTween.Hash("x",0,"y",0,"time",0.8, "easetype", iTween.EaseType.easeInOutQuad));
		Invoke("TransitionMain2",0.8f);
	}
	
	private void TransitionMain2()
	{
		Application.LoadLevel("Main");
	}
	
	private void TransitionZukan()
	{
		//0が大きさ変数
		transitMask.transform.parent.gameObject.SetActive(true);
		// Same sequence as TransitionMain, but it loads Zukan.
		iTween.ScaleTo(transitMask, iTween.Hash("x",0,"y",0,"time",0.8f, "easetype", iTween.EaseType.easeInOutQuad));
		Invoke("TransitionZukan2",0.8f);
	}
	
	private void TransitionZukan2()
	{
		Application.LoadLevel("Zukan");
	}
	
	//コンパスボタンをクリックしたとき
	private void ShowCompass()
	{
		//商品情報を消す
		ResetItemInfo();
		//タブの色変え
		Color inColor = new Color(1,1,1,200f/255f);
		Color outColor = new Color(1,1,1,1f);
		//表示するものの制御
		CompassBox.SetActive (true);
		// ResetItemInfo has already run while the old box was still active, so it shrank that
		// box's items; the boxes are switched only afterwards.
		WandBox.SetActive (false);
		iTween.ScaleTo(CompassBox,iTween.Hash("x",1,"y",1,"z",1,"easeType", "easeOutElastic", "Time",2, "islocal",true));
		//非表示側のiTweenキャンセル
		iTween.Stop(WandBox);
		// Stopping the hidden box's tween and setting its scale to 0.7 makes the next ShowWand
		// start its elastic grow from 0.7.
		WandBox.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		// The selected tab is fully opaque at depth 2, the other has alpha 200/255 at depth 1, and
		// both slide to their positions over 0.4 s.
		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().color = outColor;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().color = inColor;
		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
		iTween.MoveTo(CompassTab,iTween.Hash("x",-25,"y",20, "easeType", "easeOutQuint","Time",0.4,"islocal",true));
		iTween.MoveTo(WandTab,iTween.Hash("x",-15,"y",-140, "easeType", "easeOutQuint","Time",0.4,"islocal",true));
	}

	//杖ボタンをクリックしたとき
	private void ShowWand()
	{
		//商品情報を消す
		ResetItemInfo();
		//タブの色変え
		Color inColor = new Color(1,1,1,200f/255);
		Color outColor = new Color(1,1,1,1);
		//表示するものの制御
		CompassBox.SetActive (false);
		WandBox.SetActive (true);
		iTween.ScaleTo(WandBox,iTween.Hash("x",1,"y",1, "z",1,"easeType", "easeOutElastic", "Time",2, "islocal",true));
		//非表示側のiTweenキャンセル
		iTween.Stop(CompassBox);
		// Mirror of ShowCompass with the boxes and tabs swapped.
		CompassBox.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().color = inColor;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().color = outColor;
		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
		iTween.MoveTo(CompassTab,iTween.Hash("x",-15,"y",20, "easeType", "easeOutQuint","Time",0.4,"islocal",true));
		iTween.MoveTo(WandTab,iTween.Hash("x",-25,"y",-140, "easeType", "easeOutQuint","Time",0.4,"islocal",true));
	}

	//商品にグレーアウトするか判定する関数
	private void ItemGrayOut()
	{
		// Category and rank pick one of six item objects; any other pair leaves null, and nothing
		// is grayed.
		GameObject focusObj = null;
		//カテゴリーと番号をつかって対象のものを特定する
		switch(itemCategory)
		{
		case 1:
			switch(itemRank)
			{
			case 1:		focusObj = compass1;		break;
			case 2:		focusObj = compass2;		break;
			case 3:		focusObj = compass3;		break;
			}
			break;
		case 2:
			switch(itemRank)
			{
			case 1:		focusObj = wand1;		break;
			case 2:		focusObj = wand2;		break;
			case 3:		focusObj = wand3;		break;
			}
			break;
		}

		if(focusObj)
		{
			Color grayOut = new Color(124f/255f,124f/255f,124f/255f);
			focusObj.transform.FindChild("Background").GetComponent<UISprite>().color = grayOut;
			focusObj.transform.FindChild("SoldOut").GetComponent<UISprite>().enabled = true;
		}
	}
	
	//商品にフォーカスを当てたときに商品情報を保存する処理
	public void SpeakAboutItem(string name, int price, int novelNo, string imagename, int category, int rank)
	{
		//テキストのディスプレイフラグを切る
		gameObject.GetComponent<TextManager>().IsShowingText = false;
		//情報の保存
		itemName = name;
		itemPrice = price;
		itemImageName = imagename;
		itemCategory = category;
		// These fields feed CheckPrice, ShowConfirmExchnage and ExchangeItem. The item's speech is
		// text novelNo to novelNo+10, e.g. novelNo 20 shows texts 20–30.
		itemRank = rank;
		
		//選んだ商品の方にしゃべらせる
		gameObject.GetComponent<TextManager>().DisplayText(novelNo,novelNo+10);
	}

	//住人に行動可能かどうかをテキストで表現させる
	private void CheckPrice()
	{
		// Ownership is checked before price. If the owned rank in the visible box's category
		// already reaches itemRank, texts 90–100 show. Otherwise fewer points than itemPrice shows
		// texts 70–80, e.g. 50 points for an 80 pt item, and enough points shows texts 80–90.
		bool FLAG = false;
		//選ばれた健マスの値段と手持ちのポイント数を比較して吹き出す住人のテキストを変える
		if(CompassBox.activeSelf)
		{
			if(gameObject.GetComponent<DataManager>().my_Compass_Rank >= itemRank)
			{
				FLAG = true;
			}
		}
		else if(WandBox.activeSelf)
		{
			if(gameObject.GetComponent<DataManager>().my_Wand_Rank >= itemRank)
			{
				FLAG = true;
			}
		}
		
		if(FLAG)
		{
			gameObject.GetComponent<TextManager>().DisplayText(90,100);
		}
		else if(gameObject.GetComponent<DataManager>().nowPoint < itemPrice)
		{
			gameObject.GetComponent<TextManager>().DisplayText(70,80);
		}
		else
		{
			gameObject.GetComponent<TextManager>().DisplayText(80,90);
		}
	}
	
	//ポイント消費を確定する画面を立ち上げる
	private void ShowConfirmExchnage()
	{
		// Fills the popup with the stored price, e.g. 300 becomes "300pt", and with the stored
		// sprite name.
		ConfirmExchnage.SetActive(true);
		
		//ポップアップに値段と商品画像を設定してあげる
		ConfirmExchnage.transform.Find("Item/Price").GetComponent<UILabel>().text = itemPrice + "pt";
		ConfirmExchnage.transform.Find("Item/Background").GetComponent<UISprite>().spriteName = itemImageName;
	}
	
	//確認画面を閉じて商品情報をリセットさせる
	private void HideConfirmExchnage()
	{
		//テキストのディスプレイフラグを切る
		gameObject.GetComponent<TextManager>().IsShowingText = false;
		gameObject.GetComponent<TextManager>().DisplayText(0,1);
		
		//商品情報のリセット
		ResetItemInfo();
		
		//ポップアップを閉じる
		ConfirmExchnage.SetActive(false);
	}
	
	//商品情報をリセットまとめ
	public void ResetItemInfo()
	{
		//ディスプレー上にあるすべての商品を小さくしてあげる
		//どれが大きくなっているかもわからないからね
		if(CompassBox.activeSelf)
		{
			iTween.ScaleTo(compass1,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
			iTween.ScaleTo(compass2,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
			iTween.ScaleTo(compass3,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
		}
		else if(WandBox.activeSelf)
		{
			iTween.ScaleTo(wand1,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
			iTween.ScaleTo(wand2,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
			iTween.ScaleTo(wand3,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
		}
		
		// Clearing itemName lets SelectItem.OnClick accept a click on any item again, including
		// the one just selected.
		itemName = null;
		itemPrice = 0;
		itemImageName = null;
		itemCategory = 0;
		itemRank = 0;
	}
	
	//実際にポイントを消費する処理
	private void ExchangeItem()
	{
		//ポイントの消費
		//手持ちのポイントから減らして
		gameObject.GetComponent<DataManager>().RemovePoint(itemPrice);
		//手持ちの分を更新して
		gameObject.GetComponent<DataManager>().RenewPointInfo();
		
		// Points are deducted first. The new rank is then set in DataManager and saved, with a
		// first-purchase key when rank 1 is bought, and reported as e.g. "Lv5", "Compass2".
		// ItemGrayOut has to run before HideConfirmExchnage, because the latter's ResetItemInfo
		// sets itemCategory and itemRank to 0.
		int level = gameObject.GetComponent<DataManager>().level;
		switch(itemCategory)
		{
			//B.コンパスが購入されたとき
		case 1:
			gameObject.GetComponent<DataManager>().my_Compass_Rank = itemRank;
			PlayerPrefs.SetInt("KEY_COMPASS_RANK",itemRank);
			if(itemRank == 1)
			{
				PlayerPrefs.SetInt("KEY_COMPASS_FIRST",1);
			}
			PlayerPrefs.Save();
			//アナリティクス
			gameObject.GetComponent<AnalyticsManager>().SendEvent("Shop",("Lv"+level),("Compass" + itemRank),1);
			break;
			//C.杖が購入されたとき
		case 2:
			gameObject.GetComponent<DataManager>().my_Wand_Rank = itemRank;
			PlayerPrefs.SetInt("KEY_WAND_RANK",itemRank);
			if(itemRank == 1)
			{
				PlayerPrefs.SetInt("KEY_WAND_FIRST",1);
			}
			PlayerPrefs.Save();
			//アナリティクス
			gameObject.GetComponent<AnalyticsManager>().SendEvent("Shop",("Lv"+level),("Wand" + itemRank),1);
			break;
		}
		
		//商品グレーアウト処理
		ItemGrayOut();
		
		//交換確認ポップアップを閉じてもろもろリセットさせる
		HideConfirmExchnage();
	}
	
	//購入を断る住人のメッセージ
	public void MessageForPurchase()
	{
		//断る
		gameObject.GetComponent<TextManager>().DisplayText(100,104);
	}
	
	//購入を断る住人のメッセージ
	public void MessageForPurchase3Times()
	{
		//断る
		gameObject.GetComponent<TextManager>().DisplayText(105,109);
	}
	

	/// <summary>
	/// Runs only under a Japanese system language with non-empty data. It splits the data on '/'
	/// and shows a random element with index 1 to 20, so element 0 is never shown.
	/// </summary>
	public void RandomSpeak()
	{
		if(Application.systemLanguage == SystemLanguage.Japanese && god_comment_data != string.Empty){
			string[] comment = god_comment_data.Split('/');
			string _comment = comment[UnityEngine.Random.Range(1,21)];
			Debug.Log (_comment);
			gameObject.GetComponent<TextManager>().DirectDeisplayText(_comment);
		}
	}
}
