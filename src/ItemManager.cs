/*
 * Runs the item window for the compass and wand. It shows each item by its saved rank and decides
 * whether a use is a one-time free use, counts against a daily free limit, or costs points. Paid
 * uses open ConfirmExchnage and store the item in choiceItemNo, which PushYesBtn reads to charge
 * 50 or 500 points. Ranks, points and use counts are read from DataManager on the same object, and
 * messages go through TextManager as index ranges. RandamMaigic rolls the wand's outcome and
 * applies it through MagicTimeSpeed, MagicScale or MagicFood.
 */
using UnityEngine;
using System;

public class ItemManager : MonoBehaviour {
	public GameObject BGM;
	public GameObject POCKLE;
	public GameObject CompassObj;
	public GameObject ItemWindow;
	public GameObject ItemCompass;
	public GameObject ItemWand;
	public GameObject ConfirmExchnage;
	public GameObject NovelPanel;
	public GameObject RainbowScreen;
	public Material compass_mat_normal;
	public Material compass_mat_silver;
	public Material compass_mat_gold;
	/// <summary>
	/// 1 is the compass at 50pt and 2 is the wand at 500pt; the confirm methods set it and
	/// PushYesBtn reads it.
	/// </summary>
	private int choiceItemNo;
	public AudioClip rainbow;
	public AudioClip yesBtnSe;
	
	public void ShowItemWindow(){
		// Calling this while the window is open closes it instead.
		if(ItemWindow.activeSelf){
			HideItemWindow();
		} else {
			// The window grows from the 0.5 scale that HideItemWindow leaves to full size, with an
			// overshooting ease.
			iTween.ScaleTo(ItemWindow, iTween.Hash("x", 1,  "y", 1,  "z", 1, "easeType", "easeOutBack", "time", 0.4f));
			
			int comR = GetComponent<DataManager>().my_Compass_Rank;
			int wanR = GetComponent<DataManager>().my_Wand_Rank;
			
			// Both backgrounds are reset to white first, because an earlier rank-0 grey would
			// otherwise persist.
			Color shiro = new Color(1.0f, 1.0f, 1.0f);
			Color noItem = new Color(0.4862745f, 0.4862745f, 0.4862745f);
			ItemCompass.transform.FindChild("Background").GetComponent<UISprite>().color = shiro;
			ItemWand.transform.FindChild("Background").GetComponent<UISprite>().color = shiro;
			
			switch(comR){
			case 0:
				ItemCompass.transform.FindChild("Background").GetComponent<UISprite>().color = noItem;
				break;
			case 1:
				ItemCompass.transform.Find("Background").GetComponent<UISprite>().spriteName = "item_compass1";
				break;
			case 2:
				ItemCompass.transform.Find("Background").GetComponent<UISprite>().spriteName = "item_compass2";
				break;
			case 3:
				ItemCompass.transform.Find("Background").GetComponent<UISprite>().spriteName = "item_compass3";
				break;
			}
			
			switch(wanR){
			case 0:
				ItemWand.transform.FindChild("Background").GetComponent<UISprite>().color = noItem;
				break;
			case 1:
				ItemWand.transform.Find("Background").GetComponent<UISprite>().spriteName = "item_wand1";
				break;
			case 2:
				ItemWand.transform.Find("Background").GetComponent<UISprite>().spriteName = "item_wand2";
				break;
			case 3:
				ItemWand.transform.Find("Background").GetComponent<UISprite>().spriteName = "item_wand3";
				break;
			}
			
			//回数
			if(comR == 2){
				ItemCompass.transform.Find("Number").GetComponent<UILabel>().enabled = true;
				ItemCompass.transform.Find("Number").GetComponent<UILabel>().text = (5 - GetComponent<DataManager>().my_Compass_UseCount) + "";
			} else {
				ItemCompass.transform.Find("Number").GetComponent<UILabel>().enabled = false;
			}
			if(wanR == 2){
				ItemWand.transform.Find("Number").GetComponent<UILabel>().enabled = true;
				ItemWand.transform.Find("Number").GetComponent<UILabel>().text = (3 - GetComponent<DataManager>().my_Wand_UseCount) + "";
			} else {
				ItemWand.transform.Find("Number").GetComponent<UILabel>().enabled = false;
			}
			
			ItemWindow.SetActive(true);
		}
	}
	
	
	private void HideItemWindow(){
		// The scale is reset so the next open plays the grow animation again.
		ItemWindow.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		ItemWindow.SetActive(false);
	}
	
	
	private void HideConfirmWindow(){
		ConfirmExchnage.SetActive(false);
		NovelPanel.SetActive(false);
	}
	
	
	private void SelectCompass(){
		if(!CompassObj.activeSelf){
			int lv = GetComponent<DataManager>().my_Compass_Rank;
			switch(lv){
			//何も持っていない
			case 0 :
				GetComponent<TextManager>().DisplayText(190, 190);
				HideItemWindow();
				break;
				
			//普通の方位磁針
			case 1 :
				// The first-use flag is cleared only when a pockle is present, because UseCompass
				// does nothing without one.
				if(PlayerPrefs.GetInt("KEY_COMPASS_FIRST") == 1){		//１回目のみ無料
					UseCompass(1);
					if(POCKLE.GetComponent<ApperPockle>().pockleValueNow != 0){		//1匹いるときのみ無料
						PlayerPrefs.SetInt("KEY_COMPASS_FIRST", 0);
					}
				} else {
					Confirm50ptCompass();
				}
				break;
				
			//銀色の方位磁針
			case 2 :
				ConfirmFreeCompass();
				break;
				
			//金色の方位磁針
			case 3 :
				UseCompass(3);
				break;
			}	
		
		} else {
			GetComponent<TextManager>().DisplayText(196, 197);
			HideItemWindow();
		}
	}
	
	
	//ポイントを使って方位磁針を使うか確認
	private void Confirm50ptCompass(){
		choiceItemNo = 1;
		HideItemWindow();
		int lv = GetComponent<DataManager>().my_Compass_Rank;
		ConfirmExchnage.SetActive(true);
		ConfirmExchnage.transform.Find("Item/Price").GetComponent<UILabel>().text = "50pt";
		// The sprite name is built from the rank, so rank 2 falling back to paid shows
		// "item_compass2".
		ConfirmExchnage.transform.Find("Item/Background").GetComponent<UISprite>().spriteName = "item_compass" + lv;
		GetComponent<TextManager>().DisplayText(202, 203);
	}
	
	
	//銀色の方位磁針（1日5回まで無料）
	private void ConfirmFreeCompass()
	{
		// After 5 uses in a day, rank 2 falls back to the 50pt confirmation.
		if(GetComponent<DataManager>().my_Compass_UseCount >= 5){
			Confirm50ptCompass();
		} else {
			if(POCKLE.GetComponent<ApperPockle>().pockleValueNow != 0)
				GetComponent<DataManager>().Add_Compass_UseCount();
			UseCompass(2);
		}
	}
	
	
	//方位磁針を使用
	public void UseCompass(int rank)
	{
		if(!CompassObj.activeSelf){
			if(POCKLE.GetComponent<ApperPockle>().pockleValueNow != 0){
				// The compass always targets the first entry of active_ossans.
				CompassObj.GetComponent<PointToPockle>().targetPockle = POCKLE.GetComponent<ApperPockle>().active_ossans[0];
				CompassObj.SetActive(true);
				
				// The material follows the saved rank; the rank argument is used only in the
				// analytics label, such as "Compass2".
				switch(GetComponent<DataManager>().my_Compass_Rank){
				case 1 :
					CompassObj.renderer.material = compass_mat_normal;
					break;
				case 2 :
					CompassObj.renderer.material = compass_mat_silver;
					break;
				case 3 :
					CompassObj.renderer.material = compass_mat_gold;
					break;
				}
				
				audio.clip = yesBtnSe;
				audio.Play();
				
				//アナリティクスに送信！
				GetComponent<AnalyticsManager>().SendEvent("Main", "Compass" + rank, "ItemUse", 1);
			} else {
				GetComponent<TextManager>().DisplayText(200, 201);
			}
		}
		// The window is hidden on every path, including when the compass is already showing.
		HideItemWindow();
	}
	
	
	//魔法の杖を選択
	private void SelectWand(){
		// A wand cannot be used while magicalTimeNo is not 0.
		if(GetComponent<TimeManager>().magicalTimeNo == 0){
			int lv = GetComponent<DataManager>().my_Wand_Rank;
			switch(lv){
			//何も持っていない
			case 0 :
				GetComponent<TextManager>().DisplayText(190, 190);
				HideItemWindow();
				break;
				
			//普通の魔法の杖
			case 1 :
				if(PlayerPrefs.GetInt("KEY_WAND_FIRST") == 1){	//１回だけ無料
					UseWand(1);
					// Unlike the compass, this flag is cleared whether or not a pockle is present.
					PlayerPrefs.SetInt("KEY_WAND_FIRST", 0);
				} else {
					Confirm500ptWand();
				}
				break;
				
			//銀色の魔法の杖
			case 2 :
				ConfirmFreeWand();
				break;
				
			//金色の魔法の杖
			case 3 :
				UseWand(3);
				break;
			}

		} else {
			GetComponent<TextManager>().DisplayText(198, 199);
			HideItemWindow();
		}
	}
	
	
	private void Confirm500ptWand(){
		choiceItemNo = 2;
		HideItemWindow();
		int lv = GetComponent<DataManager>().my_Wand_Rank;
		ConfirmExchnage.SetActive(true);
		ConfirmExchnage.transform.Find("Item/Price").GetComponent<UILabel>().text = "500pt";
		ConfirmExchnage.transform.Find("Item/Background").GetComponent<UISprite>().spriteName = "item_wand" + lv;
		GetComponent<TextManager>().DisplayText(204, 205);
	}
	
	
	//銀色の魔法の杖（1日3回まで無料）
	private void ConfirmFreeWand(){
		if(GetComponent<DataManager>().my_Wand_UseCount >= 3){
			Confirm500ptWand();
		} else {
			GetComponent<DataManager>().Add_Wand_UseCount();
			UseWand(2);
		}
	}
	
	
	//魔法の杖を使用
	public void UseWand(int rank)
	{
		// This shows text and stops the music but does not roll an effect.
		BGM.audio.Stop();
		GetComponent<TextManager>().DisplayText(206, 209);
		HideItemWindow();
		
		//アナリティクスに送信！
		GetComponent<AnalyticsManager>().SendEvent("Main", "Wand" + rank, "ItemUse", 1);
	}
	
	
	//レインボー発生
	public void RainbowMagic()
	{
		RainbowScreen.SetActive(true);
		audio.clip = rainbow;
		audio.Play();
	}
	
	//エフェクトOFF
	void RandamMaigic()
	{
		RainbowScreen.SetActive(false);
		BGM.audio.Play();
		
		// Range excludes its upper bound, so gold rolls 1 to 15 and other ranks roll 1 to 10;
		// results 11 to 15 need gold. For example, the 20x scale has a 1 in 15 chance with gold
		// only.
		int maxRange;
		if(GetComponent<DataManager>().my_Wand_Rank == 3)
			maxRange = 16;
		else
			maxRange = 11;
		
		switch(UnityEngine.Random.Range(1, maxRange)){
		case 1 :
		case 6 :
		case 7 :
		case 9 :
			// Below level 4, food results are swapped for a scale change: 1, 6, 7 and 9 become the
			// 5x scale, and 11 and 13 become 0.4x.
			if(GetComponent<DataManager>().level >= 4){
				GetComponent<TextManager>().DisplayText(210,212);
				MagicFood(50);
			} else {
				GetComponent<TimeManager>().UpdateMagicalTime(4);
				GetComponent<TextManager>().DisplayText(228,232);
				MagicScale(5.0f);
			}
			break;
			
		case 2 :
			GetComponent<TimeManager>().UpdateMagicalTime(1);
			GetComponent<TextManager>().DisplayText(216,219);
			MagicTimeSpeed(0.5f);
			break;
			
		case 3 :
		case 8 :
		case 14 :
			GetComponent<TimeManager>().UpdateMagicalTime(2);
			GetComponent<TextManager>().DisplayText(220,223);
			MagicTimeSpeed(3.0f);
			break;
			
		case 4 :
			GetComponent<TimeManager>().UpdateMagicalTime(3);
			GetComponent<TextManager>().DisplayText(224,227);
			MagicScale(0.4f);
			break;
			
		case 5 :
		case 10 :
		case 15 :
			GetComponent<TimeManager>().UpdateMagicalTime(4);
			GetComponent<TextManager>().DisplayText(228,232);
			MagicScale(5.0f);
			break;
			
		case 11 :
		case 13 :
			if(GetComponent<DataManager>().level >= 4){
				GetComponent<TextManager>().DisplayText(213,215);
				MagicFood(100);
			} else {
				GetComponent<TimeManager>().UpdateMagicalTime(3);
				GetComponent<TextManager>().DisplayText(224,227);
				MagicScale(0.4f);
			}
			break;
			
		case 12 :
			GetComponent<TimeManager>().UpdateMagicalTime(5);
			GetComponent<TextManager>().DisplayText(235,237);
			MagicScale(20.0f);
			break;
		}
		
	}
	
	private void PushNoBtn()
	{
		HideConfirmWindow();
	}
	
	
	/// <summary>
	/// The window is hidden before payment, so a failed payment still closes it.
	/// </summary>
	private void PushYesBtn()
	{
		HideConfirmWindow();
		
		switch(choiceItemNo){
		case 1 :
			if(POCKLE.GetComponent<ApperPockle>().pockleValueNow != 0){		//1匹いるときのみ使用可能
				if(GetComponent<DataManager>().nowPoint >= 50){
					UseCompass(1);
					// RemovePoint does not refresh the label itself, hence the RenewPointInfo call
					// after it.
					GetComponent<DataManager>().RemovePoint(50);
					GetComponent<DataManager>().RenewPointInfo();
				} else {
					GetComponent<TextManager>().DisplayText(193,194);
				}
			} else {
				GetComponent<TextManager>().IsShowingText = false;
				GetComponent<TextManager>().DisplayText(200,201);
			}
			break;
			
		case 2 :
			// A paid wand always runs UseWand(1), whatever the saved rank.
			if(GetComponent<DataManager>().nowPoint >= 500){
				UseWand(1);
				GetComponent<DataManager>().RemovePoint(500);
				GetComponent<DataManager>().RenewPointInfo();
				
				audio.clip = yesBtnSe;
				audio.Play();
			} else {
				GetComponent<TextManager>().DisplayText(193,194);
			}
			break;
		}
	}
	

	
	//時間の経過速度を変更
	public void MagicTimeSpeed(float value){
		Camera.main.GetComponentInParent<MoveCamera>().timeSpeed = value;
		// Time.timeScale is global, so it also stretches scaled-time waits such as the 0.8 s
		// Invoke in DataManager.AddPoint; a value of 0.5 halves them.
		Time.timeScale = value;
		BGM.audio.pitch = value;
	}
	
	//大きさを変更
	public void MagicScale(float value){
		POCKLE.GetComponent<ApperPockle>().pockleScale = value;
	}
	
	//おやつを変更
	public void MagicFood(int value){
		GetComponent<TimeManager>().CreateFood(value);
	}
}
