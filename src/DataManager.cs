/*
 * Loads and saves player progress in PlayerPrefs: 36 pockle slots, level, points, item ranks,
 * daily use counts and ad numbers. Awake reads the saved values, sets first-run defaults and fills
 * the labels for the "Main" or "Shop" scene. nowPoint holds the real total. instantPoint is the
 * displayed total, which Update counts up toward nowPoint. AddLevel pays the level cost, raises
 * the level, then releases slots, raises the pockle cap and picks a new pockle, in that order.
 * Most writes are flushed by the pause, disable and quit handlers.
 */
using UnityEngine;
using System;

public class DataManager : MonoBehaviour
{
	public AudioClip SE_levelUp;
	public GameObject POCKLE;
	public GameObject point_Text;
	public GameObject levelInfo;
	public GameObject nextPoint;
	public GameObject levelUpText;
	public GameObject levelUpBtn;
	
	//Player Data
	public int NewestPockleNo;
	public int level;
	public int nowPoint;
	/// <summary>
	/// Displayed point total, which trails nowPoint; the level-up button is checked against this
	/// value, not against nowPoint.
	/// </summary>
	public int instantPoint;
	/// <summary>
	/// Indexed by the current level; the value is both the threshold and the cost of reaching the
	/// next level.
	/// </summary>
	public int[] maxPoint;
	/// <summary>
	/// Indexed 1 to 36 and slot 0 is never used; the code sets -100 for locked slots, -1 for
	/// released slots waiting to be picked and 0 for the newest pick, and RandamPockleNo only
	/// accepts values of 1 or more.
	/// </summary>
	public int[] pockleData = new int[37];
	public int isSetting_Operation;
	public int isSetting_BGM;
	public int my_Compass_Rank;
	public int my_Wand_Rank;
	public int today;
	public int my_Compass_UseCount;
	public int my_Wand_UseCount;
	public int morning_message_count;
	public int night_message_count;
	
	//Ad
	public int adBannerNo;
	public int adIntersNo;
	public int adWallNo;
	public int adIntersFinishNo;
	

	private void Awake()
	{
		// This runs before the use counts are read back, and a reset writes 0 to PlayerPrefs
		// first, so the read on the following lines picks up the reset values.
		Check_SameDay();
		
		//Read Saves
		NewestPockleNo = PlayerPrefs.GetInt("KEY_NEWEST_POCKLE");
		// GetInt returns 0 for a key that was never written, so on first run pockle 1 counts as
		// the newest.
		if(NewestPockleNo == 0){
			NewestPockleNo = 1;
		}
		for(int i = 1; i <= 36; i++){
			pockleData[i] = PlayerPrefs.GetInt("KEY_POCKLE_" + i);
		}
		
		//Create first pockle
		if(pockleData[1] == 0){
			pockleData[1] = 1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 1, 1);
			
			for(int i = 2; i <= 36; i++){
				pockleData[i] = -100;
				PlayerPrefs.SetInt("KEY_POCKLE_" + i, -100);
			}
		}
		
		//Read Saves
		my_Compass_Rank = PlayerPrefs.GetInt("KEY_COMPASS_RANK");
		my_Wand_Rank = PlayerPrefs.GetInt("KEY_WAND_RANK");
		
		my_Compass_UseCount = PlayerPrefs.GetInt("KEY_COMPASS_USECOUNT");
		my_Wand_UseCount = PlayerPrefs.GetInt("KEY_WAND_USECOUNT");
		
		level = PlayerPrefs.GetInt("KEY_LEVEL");
		nowPoint = PlayerPrefs.GetInt("KEY_POINT");
		// The display starts at the saved total, so there is no count-up after loading.
		instantPoint = nowPoint;
		

		//AD
		string text_Ad = PlayerPrefs.GetString("TEXT_AD");
		if(text_Ad != string.Empty)
		{	
			// TEXT_AD must hold four slash-separated integers in the order banner, interstitial,
			// wall, interstitial-finish.
			string[] ArrayText_Ad = text_Ad.Split('/');
			adBannerNo = int.Parse(ArrayText_Ad[0]);
			adIntersNo = int.Parse(ArrayText_Ad[1]);
			adWallNo = int.Parse(ArrayText_Ad[2]);
			adIntersFinishNo = int.Parse(ArrayText_Ad[3]);
		}

		
		//Home Scene Only 
		if(Application.loadedLevelName == "Main"){
			
			//Create first level
			if(level == 0){
				level = 1;
				PlayerPrefs.SetInt("KEY_LEVEL", 1);
			}
			
			//Max Count of Pockle
			POCKLE.GetComponent<ApperPockle>().maxPockle = PlayerPrefs.GetInt("KEY_MAX_POCKLE");
			if(POCKLE.GetComponent<ApperPockle>().maxPockle == 0){
				POCKLE.GetComponent<ApperPockle>().maxPockle = 1;
				PlayerPrefs.SetInt("KEY_MAX_POCKLE", 1);
			}
			
			//Setting
			isSetting_Operation = PlayerPrefs.GetInt("KEY_SETTING_OPERATION");
			isSetting_BGM = PlayerPrefs.GetInt("KEY_SETTING_BGM");
			
			RenewLevelInfo();
			RenewPointInfo();
		}

		
		//Shop Scene Only
		if(Application.loadedLevelName == "Shop"){
			// D2 pads to two digits, so level 7 shows as "07".
			levelInfo.GetComponent<UILabel>().text = String.Format("{0:D2}", level);
			point_Text.GetComponent<UILabel>().text = instantPoint + "pt";
		}
	}
	
	
	private void Update()
	{
		// Step size shrinks as the gap closes, and points only ever count upward here. Example:
		// from 0 toward 1250 the value moves by 100 until it reaches 300 (gap 950), by 10 until
		// 1150 (gap 100), then by 1 up to 1250.
		if(instantPoint < nowPoint){
			if((nowPoint - instantPoint) > 1000){
				instantPoint += 100;
			} else if((nowPoint - instantPoint) > 100){
				instantPoint += 10;
			} else {
				instantPoint += 1;
			}
			RenewPointInfo();
		}
	}
	
	
	public void RenewPointInfo()
	{
		point_Text.GetComponent<UILabel>().text = instantPoint + "pt";
		if(levelUpBtn){
			// The button needs the displayed points to reach the threshold and magicalTimeNo to be
			// 0; it is switched on only at level 35 or lower.
			if(instantPoint >= maxPoint[level] && GetComponent<TimeManager>().magicalTimeNo == 0){
				if(level <= 35){
					levelUpBtn.SetActive(true);
				}
			} else {
				levelUpBtn.SetActive(false);
			}
		}
	}
	
	
	public void RenewLevelInfo()
	{
		levelInfo.GetComponent<UILabel>().text = String.Format("{0:D2}", level);
		
		string nextInfo = "Next " + maxPoint[level] + "pt";
		if(level >= 36){
			nextInfo = "Level Max";
		}
		nextPoint.GetComponent<UILabel>().text = nextInfo;
		
		levelUpText.GetComponent<UILabel>().text = maxPoint[level] + "pt";
	}
	
	
	//ポイントを加算＆即時保存
	public void AddPointDirect(int value)
	{
		// Unlike AddPoint_invoke and RemovePoint, this flushes to disk straight away.
		nowPoint += value;
		PlayerPrefs.SetInt("KEY_POINT", nowPoint);
		PlayerPrefs.Save();
	}
	
	
	//ポイントを加算
	public void AddPoint()
	{
		// Invoke finds the target by its name string, so renaming AddPoint_invoke breaks this
		// call; each call adds 10 points after 0.8 seconds of scaled time.
		Invoke("AddPoint_invoke", 0.8f);
	}
	
	
	//ポイントを加算（時間差調整用）
	public void AddPoint_invoke()
	{
		nowPoint += 10;
		PlayerPrefs.SetInt("KEY_POINT", nowPoint);
	}
	
	
	//ポイントを減算
	public void RemovePoint(int value)
	{
		// There is no lower bound here; the callers in this code check the balance before calling.
		nowPoint -= value;
		instantPoint = nowPoint;				//ポイント表示に瞬間移動
		PlayerPrefs.SetInt("KEY_POINT", nowPoint);
	}
	
	
	//次のLevelにする
	public void AddLevel()
	{
		// The check uses nowPoint, so levelling up works even while the display is still counting.
		// If maxPoint[level] is 300 and nowPoint is 450, then 150 points remain.
		if(nowPoint >= maxPoint[level]){
			
			//Remove Ads
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();					//Banner  非表示
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
			
			//Remove Point
			RemovePoint(maxPoint[level]);
			
			//Play SE
			audio.clip = SE_levelUp;
			audio.Play();
			
			//Level UP
			level += 1;
			PlayerPrefs.SetInt("KEY_LEVEL", level);
			RenewLevelInfo();
			RenewPointInfo();
			
			//新しいポッケルを追加
			AddMaxPockleValue();
			
			//新しいポッケルを解放
			ReleaseSelectablePockle();
			
			//ポッケル追加
			SelectNewPockle();
			
			//表示
			GetComponent<MainScript>().ShowLevelUpPanel(level);
			GetComponent<TimeManager>().UpdateLevelUpTime(level);
		}
	}
	
	
	//同じ種類ポッケル数を更新
	void AddMaxPockleValue()
	{
		// There are six raises, at levels 3, 7, 12, 18, 25 and 31, so a cap that starts at 1
		// reaches 7.
		switch(level){
		case 3 :
		case 7 :
		case 12 :
		case 18 :
		case 25 :
		case 31 :
			POCKLE.GetComponent<ApperPockle>().maxPockle += 1;
			PlayerPrefs.SetInt("KEY_MAX_POCKLE", POCKLE.GetComponent<ApperPockle>().maxPockle);
			POCKLE.GetComponent<ApperPockle>().RenewPockleInfo();
			break;
		}
	}
	
	
	//選べるポッケルを増やす
	void ReleaseSelectablePockle()
	{
		// Levels that are not listed release nothing; level 10 releases seven slots: 10, 16 and 25
		// to 29.
		switch(level){
		case 2 :
			pockleData[2] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 2, -1);
			pockleData[3] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 3, -1);
			break;
			
		case 3 :
			pockleData[4] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 4, -1);
			pockleData[5] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 5, -1);
			pockleData[6] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 6, -1);
			break;
			
		case 4 :
			pockleData[7] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 7, -1);
			break;
			
		case 7 :
			pockleData[13] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 13, -1);
			break;
			
		case 8 :
			pockleData[8] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 8, -1);
			pockleData[14] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 14, -1);
			break;
			
		case 9 :
			pockleData[9] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 9, -1);
			pockleData[15] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 15, -1);
			break;
			
		case 10 :
			pockleData[10] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 10, -1);
			pockleData[16] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 16, -1);
			pockleData[25] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 25, -1);
			pockleData[26] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 26, -1);
			pockleData[27] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 27, -1);
			pockleData[28] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 28, -1);
			pockleData[29] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 29, -1);
			break;
			
		case 11 :
			pockleData[11] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 11, -1);
			pockleData[17] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 17, -1);
			break;
			
		case 12 :
			pockleData[12] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 12, -1);
			pockleData[18] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 18, -1);
			break;
			
		case 19 :
			pockleData[19] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 19, -1);
			break;
			
		case 20 :
			pockleData[20] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 20, -1);
			break;
			
		case 21 :
			pockleData[21] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 21, -1);
			break;
			
		case 22 :
			pockleData[22] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 22, -1);
			break;
			
		case 23 :
			pockleData[23] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 23, -1);
			break;
			
		case 24 :
			pockleData[24] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 24, -1);
			break;
			
		case 30 :
			pockleData[30] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 30, -1);
			break;
			
		case 31 :
			pockleData[31] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 31, -1);
			break;
		case 32 :
			pockleData[32] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 32, -1);
			break;
		case 33 :
			pockleData[33] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 33, -1);
			break;
		case 34 :
			pockleData[34] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 34, -1);
			break;
		case 35 :
			pockleData[35] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 35, -1);
			break;
		case 36 :
			pockleData[36] = -1;
			PlayerPrefs.SetInt("KEY_POCKLE_" + 36, -1);
			break;
		}
	}
	
	
	//新しいポッケルを選択
	void SelectNewPockle()
	{
		// The integer Range excludes its upper bound, so draws run from 1 to 36; the loop ends
		// only once it lands on a slot holding -1.
		do{
			NewestPockleNo = UnityEngine.Random.Range(1, 37);
		} while(pockleData[NewestPockleNo] != -1);
		
		pockleData[NewestPockleNo] = 0;
		PlayerPrefs.SetInt("KEY_POCKLE_" + NewestPockleNo, 0);
		PlayerPrefs.SetInt("KEY_NEWEST_POCKLE", NewestPockleNo);
	}
	
	
	//集まっているポッケルからランダム
	public int RandamPockleNo()
	{
		int pockleNo;
		do{
			// This keeps redrawing until it lands on a slot whose value is 1 or more.
			pockleNo = UnityEngine.Random.Range(1, 37);
		} while(pockleData[pockleNo] < 1);
		return pockleNo;
	}
	
	
	//カウントを保存
	public void SaveCountUp()
	{
		PlayerPrefs.SetFloat("KEY_COUNTUP", POCKLE.GetComponent<ApperPockle>().countUp);
		PlayerPrefs.Save();
		GetComponent<TimeManager>().UpdateTime();
	}
	
	
	//カウントを取得
	public void GetCountUp()
	{
		float count = PlayerPrefs.GetFloat("KEY_COUNTUP");
		// The value is the saved count plus TimeManager's waitCount.
		POCKLE.GetComponent<ApperPockle>().countUp = count + GetComponent<TimeManager>().waitCount;
	}
	
	
	//日付が変わっていたら、リセットする
	public void Check_SameDay()
	{
		today = PlayerPrefs.GetInt("KEY_DAY");
		// Only the day of the month is compared; for example, a saved 14 and today's 15 trigger
		// the reset.
		if(today != DateTime.Now.Day){
			today = DateTime.Now.Day;
			PlayerPrefs.SetInt("KEY_DAY", today);
			
			//使用回数をリセット
			my_Compass_UseCount = 0;
			PlayerPrefs.SetInt("KEY_COMPASS_USECOUNT", 0);
			my_Wand_UseCount = 0;
			PlayerPrefs.SetInt("KEY_WAND_USECOUNT", 0);
			
			//メッセージ表示回数をリセット
			morning_message_count = 0;
			PlayerPrefs.SetInt("KEY_MORNING_MESSAGE_COUNT", 0);
			night_message_count = 0;
			PlayerPrefs.SetInt("KEY_NIGHT_MESSAGE_COUNT", 0);
		}
	}
	
	
	public void Add_Compass_UseCount()
	{
		my_Compass_UseCount += 1;
		PlayerPrefs.SetInt("KEY_COMPASS_USECOUNT", my_Compass_UseCount);
	}
	public void Add_Wand_UseCount()
	{
		my_Wand_UseCount += 1;
		PlayerPrefs.SetInt("KEY_WAND_USECOUNT", my_Wand_UseCount);
	}
	
	public void Add_Morning_Message_Count()
	{
		// This sets a flag to 1 instead of incrementing, so repeat calls keep it at 1.
		morning_message_count = 1;
		PlayerPrefs.SetInt("KEY_MORNING_MESSAGE_COUNT", 1);
	}
	
	public void Add_Night_Message_Count()
	{
		night_message_count = 1;
		PlayerPrefs.SetInt("KEY_NIGHT_MESSAGE_COUNT", 1);
	}
	
	
	//Save
	void OnApplicationPause (bool pause) {
		// The flush happens only when the app is paused, not when it resumes.
		if(pause){
			PlayerPrefs.Save();
		}
	}
	void OnDisable () {
		PlayerPrefs.Save();
    }
	void OnApplicationQuit () {
		PlayerPrefs.Save();
	}

}
