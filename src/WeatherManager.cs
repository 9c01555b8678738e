/*
 * Sets the scene lighting from the device's local clock. It interpolates sun and ambient colours
 * linearly between key times, picks which of the sun, room and TV lights is active, sets the sun's
 * intensity and rotation, and chooses one of four skyboxes by hour. Levels 3 and below are forced
 * to 20:00. LightOn and LightOnOff switch between the room light and the TV light only at night,
 * and set the ambient colour to match. GetTime runs before ChangeWeather, both in Start and in
 * TimeManager's resume handling.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour {

	public float lightR, lightG, lightB;//ディレクショナルライトの色
	public float wlightR, wlightG, wlightB;//フィルライトの色
	public float lightPower;//ディレクショナルライトの明るさ
	public Material SkyBoxMorning;//スカイボックスの素材（朝）
	public Material SkyBoxNoon;//スカイボックスの素材（昼）
	public Material SkyBoxSunset;//スカイボックスの素材（焼）
	public Material SkyBoxNight;//スカイボックスの素材（夜）

	public int TimeHour;
	public int TimeMinute;
	public int weatherTime;

	public bool openCurtain = false;//カーテンは空いているか
	public GameObject curtain1, curtain2, curtain3, curtain4;//カーテン

	public GameObject sunLight;
	public GameObject roomLight;
	public GameObject tvLight;

	public AudioClip LightSwitch;
	public AudioClip Light;

	void Start () 
	{
		//実際の時間を取得
		GetTime();

		ChangeWeather();
	}

	public void GetTime()
	{
		// Uses local time, not the UTC that TimeManager stores.
		TimeHour = System.DateTime.Now.Hour;
		TimeMinute = System.DateTime.Now.Minute;
	}

	public void ChangeWeather()
	{
		//レベル3以下は夜
		if(GetComponent<DataManager>().level <= 3)
		{
			// This also closes the curtains if they are open.
			TimeHour = 20;
			TimeMinute = 0;

			ChangeCurtain();
		}

		//現在の時間
		weatherTime = TimeHour * 60 + TimeMinute; //分に計算しなおす

		// The segments are 360–900 (6:00–15:00), 900–1140 (15:00–19:00), 1140–1440 (19:00–24:00)
		// and 0–360. Both night segments have equal start and end colours, so their ambient colour
		// is constant and the sun colour stays 0.
		var bTime = 0;//比較対象：無し
		var eTime = 0;//比較対象（最後）：6:00-19:00、19:00-6:00

		var b_lightR = 0f;//比較対象：無し
		var b_lightG = 0f;
		var b_lightB = 0f;
		var l_lightR = 0f;//比較対象（最後）：6:00-19:00、19:00-6:00
		var l_lightG = 0f;
		var l_lightB = 0f;
		
		var b_wlightR = 0f;
		var b_wlightG = 0f;
		var b_wlightB = 0f;
		var l_wlightR = 0f;
		var l_wlightG = 0f;
		var l_wlightB = 0f;

		if(weatherTime >= 360 && weatherTime < 900)
		{
			bTime = 360;
			b_lightR = 0.59f;
			b_lightG = 0.93f;
			b_lightB = 0.82f;
			b_wlightR = 0.86f;
			b_wlightG = 0.91f;
			b_wlightB = 0.96f;

			eTime = 900;
			l_lightR = 0.38f;
			l_lightG = 0.92f;
			l_lightB = 0.96f;
			l_wlightR = 0.74f;
			l_wlightG = 0.72f;
			l_wlightB = 0.46f;
		}
		else if(weatherTime >= 900 && weatherTime < 1140)
		{
			bTime = 900;
			b_lightR = 0.38f;
			b_lightG = 0.92f;
			b_lightB = 0.96f;
			b_wlightR = 0.74f;
			b_wlightG = 0.72f;
			b_wlightB = 0.46f;
			
			eTime = 1140;
			l_lightR = 1f;
			l_lightG = 0.47f;
			l_lightB = 0.19f;
			l_wlightR = 0.64705884f;
			l_wlightG = 0.41960785f;
			l_wlightB = 0.1764706f;
		}
		else if(weatherTime >= 1140)
		{
			bTime = 1140;
			b_wlightR = 0.82f;
			b_wlightG = 0.65f;
			b_wlightB = 0.53f;

			eTime = 1440;
			l_wlightR = 0.82f;
			l_wlightG = 0.65f;
			l_wlightB = 0.53f;
		}
		else if(weatherTime < 360)
		{
			bTime = 0;
			b_wlightR = 0.11f;
			b_wlightG = 0.14f;
			b_wlightB = 0.37f;

			eTime = 360;
			l_wlightR = 0.11f;
			l_wlightG = 0.14f;
			l_wlightB = 0.37f;
		}

		//朝から夕刻まで: 6:00 - 19:00
		if(weatherTime >= 360 && weatherTime < 1140)
		{
			sunLight.SetActive( true );
			roomLight.SetActive( false );
			tvLight.SetActive( false );

			// This is linear interpolation. At 7:30 (450), lightR = 0.59 + (-0.21 / 540) × 90 =
			// 0.555.
			lightR = b_lightR + (((l_lightR - b_lightR)/(eTime - bTime))*(weatherTime - bTime));//Rの色変化
			lightG = b_lightG + (((l_lightG - b_lightG)/(eTime - bTime))*(weatherTime - bTime));//Gの色変化
			lightB = b_lightB + (((l_lightB - b_lightB)/(eTime - bTime))*(weatherTime - bTime));//Bの色変化

			sunLight.light.color = new Color(lightR, lightG, lightB);

			// weatherTime/60 in the Y term is integer division, so Y steps once per hour. At 7:30
			// the angles are (45.75, 62, -6.25).
			sunLight.transform.rotation = Quaternion.Euler(-3.5f*weatherTime/60 + 72f,weatherTime/60 + 55, 0.5f*weatherTime/60 - 10f);
		}
		else if(weatherTime >= 1140) //夜空～朝
		{
			sunLight.SetActive( false );
			roomLight.SetActive( true );
			tvLight.SetActive( false );
		}
		else if(weatherTime < 360) //夜空～朝
		{
			sunLight.SetActive( false );
			roomLight.SetActive( false );
			tvLight.SetActive( true );
		}

		// This applies to every segment. At night the endpoints match, so the colour stays fixed.
		wlightR = b_wlightR + (((l_wlightR - b_wlightR)/(eTime - bTime))*(weatherTime - bTime));//Ambientの色変
		wlightG = b_wlightG + (((l_wlightG - b_wlightG)/(eTime - bTime))*(weatherTime - bTime));
		wlightB = b_wlightB + (((l_wlightB - b_wlightB)/(eTime - bTime))*(weatherTime - bTime));

		RenderSettings.ambientLight = new Color(wlightR, wlightG, wlightB);

		//ライトの明るさ
		if(TimeHour >= 6 && TimeHour < 13)
		{
			//１時間で0.05づつ明るい
			lightPower = weatherTime/60 * 0.05f;
		}
		else if(TimeHour >= 13 && TimeHour < 19)
		{
			//１時間で0.05づつ暗い
			lightPower = 1.2f - (weatherTime/60 * 0.05f);
		}
		else
		{
			// At night the sun light is inactive anyway.
			lightPower = 0;
		}

		sunLight.light.intensity = lightPower;
		
		//スカイボックスの設定
		//朝
		if(TimeHour >= 6 && TimeHour < 10)//see：6:00-10:00
		{
			RenderSettings.skybox = SkyBoxMorning;
		}
		else if(TimeHour >= 10 && TimeHour < 16)//see：10:00-16:00
		{
			RenderSettings.skybox = SkyBoxNoon;
		}
		else if(TimeHour >= 16 && TimeHour < 19)//see：16:00-19:00
		{
			RenderSettings.skybox = SkyBoxSunset;
		}
		else//see：19:00-6:00
		{
			RenderSettings.skybox = SkyBoxNight;
		}
	}

	public void LightOn()
	{
		// Works only at night and only when the room light is off. It switches to the room light
		// with the same warm ambient used from 19:00, without playing a sound.
		if(weatherTime >= 1140 || weatherTime < 360)
		{
			if(roomLight.activeSelf == false)
			{
				float lightR = 0f;
				float lightG = 0f;
				float lightB = 0f;

				lightR = 0.82f;
				lightG = 0.65f;
				lightB = 0.53f;
				
				sunLight.SetActive( false );
				roomLight.SetActive( true );
				tvLight.SetActive( false );

				wlightR = lightR;//Ambientの色変
				wlightG = lightG;
				wlightB = lightB;
				
				RenderSettings.ambientLight = new Color(wlightR, wlightG, wlightB);
			}
		}
	}

	public void ChangeCurtain()
	{
		// This only closes the curtains. If they are already closed, nothing happens.
		if(openCurtain == true)
		{
			openCurtain = false;

			curtain1.transform.localPosition = new Vector3(0f, 0f, 0f);
			curtain1.transform.localScale = new Vector3(1f, 1f, 1f);

			curtain2.transform.localPosition = new Vector3(-3.7f, 0f, 0.1f);
			curtain2.transform.localScale = new Vector3(1f, 1f, 1f);

			curtain3.transform.localPosition = new Vector3(1.94f, 3.5f, 3.4f);
			curtain3.transform.localScale = new Vector3(0.8f, 0.55f, 1f);

			curtain4.transform.localPosition = new Vector3(1.8f, 3.5f, -0.1f);
			curtain4.transform.localScale = new Vector3(0.8f, 0.55f, 1f);
		}
	}

	//電気スイッチオン・オフ
	public void LightOnOff()
	{
		// Outside night hours only the switch sound plays. Turning the light off restores the
		// pre-6:00 blue ambient and the TV light, and turning it on also plays the Light clip.
		audio.clip = LightSwitch;

		if(weatherTime >= 1140 || weatherTime < 360)
		{
			float lightR = 0f;
			float lightG = 0f;
			float lightB = 0f;

			if(roomLight.activeSelf == true)
			{
				lightR = 0.11f;
				lightG = 0.14f;
				lightB = 0.37f;
				
				sunLight.SetActive( false );
				roomLight.SetActive( false );
				tvLight.SetActive( true );
			}
			else
			{
				lightR = 0.82f;
				lightG = 0.65f;
				lightB = 0.53f;
				
				sunLight.SetActive( false );
				roomLight.SetActive( true );
				tvLight.SetActive( false );

				audio.clip = Light;
				audio.Play();
			}

			wlightR = lightR;//Ambientの色変
			wlightG = lightG;
			wlightB = lightB;

			RenderSettings.ambientLight = new Color(wlightR, wlightG, wlightB);
		}

		audio.Play();
	}
}
