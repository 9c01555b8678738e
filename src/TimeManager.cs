/*
 * Tracks real time between sessions, stored in PlayerPrefs as UTC tick strings. On the first run
 * it only records the current times. Later runs reload them, reapply any active magical time
 * effect through ItemManager and spawn food in proportion to the time since the last UpdateTime
 * call. Update counts down a 600-second magical time as mm:ss and resets the effects when it runs
 * out. Pausing saves through DataManager; resuming refreshes the weather and, once per pause,
 * spawns food again.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour 
{
	public int waitCount;

	public long lastTimeLong;
	public string lastTimeString;

	public int magicalTimeNo; //0：無し、1：1寝てる時間を0.5倍、2：目が覚めている時間を3倍、3：０．４倍、4：５倍、5：２０倍
	public long lastMagicalTimeLong;
	public string lastMagicalTimeString;
	public int magicalTimeCount;
	public GameObject magicalTimeText;

	public long lastLevelUpTimeLong;
	public string lastLevelUpTimeString;

	public GameObject foodFolder;
	public GameObject[] foodModel;

	private bool isCreatedFood = false;

	void Awake()
	{
		Application.targetFrameRate = 60;

		// GetString returns an empty string for a missing key, which marks the first run.
		// UpdateLevelUpTime(0) only stores the time and sends no event.
		if(PlayerPrefs.GetString("lastTimeData") == string.Empty)
		{
			UpdateTime();
			UpdateLevelUpTime(0);
			Debug.Log ("/------初回------/");
		}
		else
		{
			lastTimeString = PlayerPrefs.GetString("lastTimeData");
			// Convert.ToInt64 throws if the stored string is not a number.
			lastTimeLong = System.Convert.ToInt64( lastTimeString );
			lastLevelUpTimeString = PlayerPrefs.GetString("lastLevelUpTimeData");
			lastLevelUpTimeLong = System.Convert.ToInt64( lastLevelUpTimeString );

			magicalTimeNo = PlayerPrefs.GetInt("KEY_MAGICAL_TIME");

			if(magicalTimeNo != 0)
			{
				lastMagicalTimeString = PlayerPrefs.GetString("lastMagicalTimeData");
				lastMagicalTimeLong = System.Convert.ToInt64( lastMagicalTimeString );

				switch(magicalTimeNo)
				{
				case 1:
					GetComponent<ItemManager>().MagicTimeSpeed(0.5f);
					break;
				case 2:
					GetComponent<ItemManager>().MagicTimeSpeed(3f);
					break;
				case 3:
					GetComponent<ItemManager>().MagicScale(0.4f);
					break;
				case 4:
					GetComponent<ItemManager>().MagicScale(5f);
					break;
				case 5:
					GetComponent<ItemManager>().MagicScale(20f);
					break;
				}
			}

			// waitCount must be computed before CreateWaitingFood reads it.
			GetWaitingTime();
			CreateWaitingFood();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(magicalTimeNo != 0)
		{
			if(magicalTimeText.activeSelf == false) magicalTimeText.SetActive( true );

			// Whole seconds since the magical time began. For example, 125 seconds gives a count
			// of 475, shown as "07:55".
			long ticks = ( System.DateTime.UtcNow.Ticks - lastMagicalTimeLong ) / System.TimeSpan.TicksPerSecond;
			magicalTimeCount = 600 - (int)ticks;

			string min = string.Format("{0:D2}", magicalTimeCount / 60);
			string seconds = string.Format("{0:D2}", magicalTimeCount % 60);

			magicalTimeText.GetComponent<UILabel>().text = min + ":" + seconds;

			// Persisting 0 keeps the effect from being reapplied on the next launch. Rows 240 and
			// 241 are shown, and scale and speed return to 1. If more than 600 seconds passed
			// while the app was away, this fires on the first frame.
			if(magicalTimeCount <= 0)
			{
				UpdateMagicalTime(0);
				magicalTimeText.SetActive( false );
				GetComponent<TextManager>().DisplayText( 240, 241 );
				GetComponent<ItemManager>().MagicScale(1f);
				GetComponent<ItemManager>().MagicTimeSpeed(1f);
			}
		}
	}

	private void OnDestroy() 
	{
		GetComponent<DataManager>().SaveCountUp();
	}

	private void OnApplicationPause(bool pause) 
	{
		// Clearing the flag lets the next resume spawn food exactly once.
		if ( pause ) 
		{
			GetComponent<DataManager>().SaveCountUp();
			isCreatedFood = false;
		}
		else 
		{
			GetComponent<WeatherManager>().GetTime();
			GetComponent<WeatherManager>().ChangeWeather();

			if(isCreatedFood == false)
			{
				GetWaitingTime();
				CreateWaitingFood();
			}
		}
	}


	//経過している時間
	public void GetWaitingTime()
	{
		// lastTimeLong changes only in UpdateTime, so this measures time since that call, not
		// since the pause.
		long ticks = ( System.DateTime.UtcNow.Ticks - lastTimeLong ) / System.TimeSpan.TicksPerSecond;
		waitCount = (int)ticks;

		GetComponent<DataManager>().GetCountUp();
	}

	public void CreateWaitingFood()
	{
		int value = FoodValue( waitCount );
		CreateFood( value );

		isCreatedFood = true;
	}

	//食べ物を作成
	public void CreateFood( int value )
	{
		int level = PlayerPrefs.GetInt("KEY_LEVEL");
		// Integer division sets how many food models can appear. Level 3 gives 0 and spawns
		// nothing, level 4 gives 1 (only foodModel[0]), and level 34 or more is capped at 6.
		// Random.Range excludes n, so foodModel needs at least n entries.
		int n = Mathf.FloorToInt((level + 2) / 6);
		if(n > 6) n = 6;

		if(n != 0)
		{
			for (int v = 0; v < value; v++)
			{ 
				GameObject foodPr = Instantiate(foodModel[ Random.Range(0, n) ]) as GameObject;
				foodPr.transform.parent = foodFolder.transform;
				// Each food gets a random x and z within ±3.5 at height 0.15.
				foodPr.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), 0.15f, Random.Range(-3.5f, 3.5f));
			}
		}
	}

	//作る食べ物の数
	private int FoodValue( int _waitCount )
	{
		int value;

		// The count grows more slowly the longer the wait. 250 s gives 4, 1800 s gives 8, 7200 s
		// gives 12 and 172800 s gives 36. A zero or negative wait gives 0 or less, so CreateFood
		// spawns nothing.
		if(_waitCount <= 300)
		{//5min
			value = _waitCount / 60; //1min
		}
		else if(_waitCount <= 3600)
		{//1hour
			value = (_waitCount / 600) + 5; //10min
		}
		else if(_waitCount <= 86400)
		{//1dey
			value = (_waitCount / 3600) + 10; //1hour
		}
		else if(_waitCount <= 864000)
		{//10dey
			value = (_waitCount / 43200) + 32; //12hour
		}
		else
		{
			value = 50;
		}

		return value;
	}

	//時間更新
	public void UpdateTime()
	{
		lastTimeLong = System.DateTime.UtcNow.Ticks; 
		PlayerPrefs.SetString("lastTimeData", lastTimeLong.ToString());
		PlayerPrefs.Save();
	}

	//ミラクルタイム
	public void UpdateMagicalTime(int n)
	{
		// Restarts the 600-second countdown with effect n. Passing 0 ends the effect.
		lastMagicalTimeLong = System.DateTime.UtcNow.Ticks; 
		magicalTimeNo = n;
		PlayerPrefs.SetString("lastMagicalTimeData", lastMagicalTimeLong.ToString());
		PlayerPrefs.SetInt("KEY_MAGICAL_TIME", n);
		PlayerPrefs.Save();
	}

	//レベルアップ
	public void UpdateLevelUpTime(int level)
	{
		// From level 2 up, this sends the seconds since the previous level-up before resetting
		// that baseline.
		if(level > 1)
		{
			long ticks = ( System.DateTime.UtcNow.Ticks - lastLevelUpTimeLong ) / System.TimeSpan.TicksPerSecond;
			int lastTime = (int)ticks;
			GetComponent<AnalyticsManager>().SendEvent("Main", "Lv" + level, "LevelUp", lastTime);
		}

		lastLevelUpTimeLong = System.DateTime.UtcNow.Ticks; 
		PlayerPrefs.SetString("lastLevelUpTimeData", lastLevelUpTimeLong.ToString());
		PlayerPrefs.Save();
	}
}
