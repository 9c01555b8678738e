/*
 * Draws an immediate-mode debug panel every GUI pass while this component is enabled. A left
 * scroll column of seven tab buttons sets exactly one of the seven tab flags. An else-if chain
 * then draws the chosen tab's buttons in a second scroll view. Those buttons read and write fields
 * and call methods on sibling components (WeatherManager, ItemManager, TimeManager, DataManager,
 * TouchObj), on POCKLE's ApperPockle and on the MoveCamera of MainCamera's parent, and some also
 * write PlayerPrefs. The close button disables the component, which stops OnGUI from being called,
 * and ShowDebug enables it again.
 */
using UnityEngine;
using System;

public class DebugBtn : MonoBehaviour {

	public GameObject POCKLE;
	/// <summary>
	/// Scroll offset shared by every tab's right-hand view, so switching tabs keeps the current
	/// offset.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Scroll offset of the left tab column only.
	/// </summary>
	public Vector2 scrollPos2 = Vector2.zero;
	/// <summary>
	/// Label for the spawn-cycle button; only that button's press changes it, so it lags one press
	/// behind instantPockleNo until first used.
	/// </summary>
	public string pockleName;
	/// <summary>
	/// Its transform parent must carry MoveCamera, or the camera-angle button throws.
	/// </summary>
	public GameObject MainCamera;
	/// <summary>
	/// Tab flags: the tab buttons set one true and the rest false; if several are true at once, the
	/// else-if order (system first, language last) picks the tab drawn.
	/// </summary>
	public bool systembool = true;
	public bool envelopmentbool=false;
	public bool pocklebool=false;
	public bool magicbool=false;
	public bool databool=false;
	public bool textbool=false;
	public bool langbool=false;
	/// <summary>
	/// Pockle number used by the reset buttons, cycled 1..36, and used both as a pockleData index
	/// and as a PlayerPrefs key suffix.
	/// </summary>
	public int instantNo = 36;

	private void ShowDebug()
	{
		// Enabling this component is what makes Unity start calling OnGUI again.
		GetComponent<DebugBtn> ().enabled = true;
		// Looks the "Ad" object up by name on each call, so it must exist with an AdManager or
		// this throws.
		GameObject.Find ("Ad").GetComponent<AdManager> ().HideBanner ();
	}


	void OnGUI()
	{
		// Disabling takes effect for later frames; the rest of this OnGUI call still draws.
		if (GUI.Button (new Rect (Screen.width-200,460,170,40), "閉じる")) {
			GetComponent<DebugBtn> ().enabled = false;
		}
		// Backing box whose title is the current local time, split over two lines by the newline
		// in the format string.
		GUI.Box(new Rect(Screen.width-320,5,300,510),System.DateTime.Now.ToString("yyyy/MM/dd\nHH:mm:ss"));

		// Content is 2000 high against a 385-high view, so the column can scroll well past its
		// last button.
		scrollPos2 = GUI.BeginScrollView(new Rect(Screen.width-310, 60, 120, 385), scrollPos2, new Rect(0,0,100, 2000) );
		if (GUI.Button(new Rect(0, 0, 100, 40), "システム")) {
			systembool = true;
			envelopmentbool =false;
			pocklebool=false;
			magicbool=false;
			databool=false;
			textbool=false;
			langbool = false;
		}
		if(GUI.Button(new Rect(0,50,100,40),"環境")){ 
			systembool=false;	
			envelopmentbool = true;
			pocklebool=false;
			magicbool=false;
			databool=false;
			textbool=false;
			langbool = false;
		}
		if(GUI.Button(new Rect(0,100,100,40),"ぽっくる")){ 
			systembool=false;
			envelopmentbool =false;
			pocklebool=true;
			magicbool=false;
			databool=false;
			textbool=false;
			langbool = false;
		}
		if(GUI.Button(new Rect(0,150,100,40),"魔法")){ 
			systembool=false;
			envelopmentbool =false;
			pocklebool=false;
			magicbool=true;
			databool=false;
			textbool=false;
			langbool = false;
		}
		if(GUI.Button(new Rect(0,200,100,40),"データ管理")){ 
			systembool=false;
			envelopmentbool =false;
			pocklebool=false;
			magicbool=false;
			databool=true;
			textbool=false;
			langbool = false;
			
		}
		if(GUI.Button(new Rect(0,250,100,40),"会話ウィンドウ")){ 
			systembool=false;
			envelopmentbool =false;
			pocklebool=false;
			magicbool=false;
			databool=false;
			textbool=true;
			langbool = false;
			
		}
		if(GUI.Button(new Rect(0,300,100,40),"言語")){ 
			systembool=false;
			envelopmentbool =false;
			pocklebool=false;
			magicbool=false;
			databool=false;
			textbool=false;
			langbool = true;	
		}

		GUI.EndScrollView();

		// Each branch opens and closes its own scroll view; every BeginScrollView needs its
		// EndScrollView on the same path or the GUI stack breaks.
		if (systembool) {

				scrollPosition = GUI.BeginScrollView(new Rect(Screen.width-180, 60, 150, 385), scrollPosition, new Rect(0,0,100, 2000) );

				if (GUI.Button(new Rect(0, 0, 120, 40), "カウントを満タンに")) {
						// Sets the counter to maxPockle times nextApperTime, e.g. 5 × 60 gives
						// 300.
						POCKLE.GetComponent<ApperPockle>().countUp=POCKLE.GetComponent<ApperPockle>().maxPockle*POCKLE.GetComponent<ApperPockle>().nextApperTime;
				}
				if(GUI.Button(new Rect(0,50,120,40),"時間を進める\n"+GetComponent<WeatherManager>().TimeHour+":"+GetComponent<WeatherManager>().TimeMinute)){ 
				// From hour 6 through 18 a press adds 10 minutes and carries into the hour; at
				// other hours it adds a whole hour and leaves minutes alone. Example: 18:50
				// becomes 19:00, the next press 20:00, and 23:xx wraps to 0:xx.
				if(GetComponent<WeatherManager>().TimeHour>=6 && GetComponent<WeatherManager>().TimeHour<19)
					{
						GetComponent<WeatherManager>().TimeMinute+=10; //朝夜の変化は１０分単位に
						if(GetComponent<WeatherManager>().TimeMinute>=60)
						{
							GetComponent<WeatherManager>().TimeMinute=0;
							GetComponent<WeatherManager>().TimeHour+=1;
							if(GetComponent<WeatherManager>().TimeHour>=24)
							{
								GetComponent<WeatherManager>().TimeHour=0;
							}
						}
					}else{
						GetComponent<WeatherManager>().TimeHour+=1;
						if(GetComponent<WeatherManager>().TimeHour>=24)
						{
							GetComponent<WeatherManager>().TimeHour=0;
						}
					}
				// Runs after every press, whichever branch moved the clock.
				GetComponent<WeatherManager>().ChangeWeather();
				}
				if(GUI.Button(new Rect(0,100,120,40),"カメラ角度\n"+MainCamera.transform.parent.gameObject.GetComponent<MoveCamera>().cameraAngle+"度")){ 
						// Adds one degree and wraps with float modulo 30, so 29 becomes 0 and the
						// angle cycles 0 to 29.
						MainCamera.transform.parent.gameObject.GetComponent<MoveCamera>().cameraAngle=(MainCamera.transform.parent.gameObject.GetComponent<MoveCamera>().cameraAngle+1f)%30f;
				}
				if(GUI.Button(new Rect(0,150,120,40),"コンパス使用")){ 
						GetComponent<ItemManager>().UseCompass(3);
				}
				// Label splits waitCount into hours, minutes and seconds; with integer division
				// 3725 shows 1:2:5.
				if(GUI.Button(new Rect(0,200,120,40),"待機:waitCountは\n"+GetComponent<TimeManager>().waitCount+" ("+GetComponent<TimeManager>().waitCount/3600+":"+GetComponent<TimeManager>().waitCount/60%60+":"+GetComponent<TimeManager>().waitCount%60+")")){ 
						GetComponent<TimeManager>().UpdateTime();
				}
				if (GUI.Button (new Rect (0, 250, 120, 40), "1000pt追加")) {
						// The new total is written to KEY_POINT before RenewPointInfo runs, so the
						// stored value and the refresh see the same number.
						GetComponent<DataManager> ().nowPoint += 1000;
						PlayerPrefs.SetInt ("KEY_POINT", GetComponent<DataManager> ().nowPoint);
						GetComponent<DataManager> ().RenewPointInfo ();
				}
				if (GUI.Button (new Rect (0, 300, 120, 40), "100000pt追加")) {
						GetComponent<DataManager> ().nowPoint += 100000;
						PlayerPrefs.SetInt ("KEY_POINT", GetComponent<DataManager> ().nowPoint);
						GetComponent<DataManager> ().RenewPointInfo ();
				}
				GUI.EndScrollView ();
		}else if(envelopmentbool){
			scrollPosition = GUI.BeginScrollView(new Rect(Screen.width-180, 60, 150, 385), scrollPosition, new Rect(0,0,100, 2000) );
			// Each press draws three new values in [0,1], stores them on WeatherManager, then
			// applies them to the object named "SunLight".
			if(GUI.Button(new Rect(0,0,120,40),"太陽光\n"+GetComponent<WeatherManager>().lightR.ToString("N2")+"/"+GetComponent<WeatherManager>().lightG.ToString("N2")+"/"+GetComponent<WeatherManager>().lightB.ToString("N2"))){ 
				GetComponent<WeatherManager>().lightR=UnityEngine.Random.value;
				GetComponent<WeatherManager>().lightG=UnityEngine.Random.value;
				GetComponent<WeatherManager>().lightB=UnityEngine.Random.value;
				GameObject.Find ("SunLight").light.color=new Color(GetComponent<WeatherManager>().lightR,GetComponent<WeatherManager>().lightG,GetComponent<WeatherManager>().lightB);
			}
			if(GUI.Button(new Rect(0,50,120,40),"環境光\n"+GetComponent<WeatherManager>().wlightR.ToString("N2")+"/"+GetComponent<WeatherManager>().wlightG.ToString("N2")+"/"+GetComponent<WeatherManager>().wlightB.ToString("N2"))){ 
				GetComponent<WeatherManager>().wlightR=UnityEngine.Random.value;
				GetComponent<WeatherManager>().wlightG=UnityEngine.Random.value;
				GetComponent<WeatherManager>().wlightB=UnityEngine.Random.value;
				// Ambient colour is applied at once through RenderSettings, not through any light
				// object.
				RenderSettings.ambientLight=new Color(GetComponent<WeatherManager>().wlightR,GetComponent<WeatherManager>().wlightG,GetComponent<WeatherManager>().wlightB);
			}
			if(GUI.Button(new Rect(0,100,120,40),"強さ\n"+GetComponent<WeatherManager>().lightPower.ToString("N2"))){ 
				// Steps by 0.05 and resets to 0 once above 1.0, so intensity cycles through
				// roughly 0 to 1.
				GetComponent<WeatherManager>().lightPower+=0.05f;
				if(GetComponent<WeatherManager>().lightPower>1.0f){
					GetComponent<WeatherManager>().lightPower=0.0f;
				}
				GameObject.Find ("SunLight").light.intensity=GetComponent<WeatherManager>().lightPower;
			}
			// Randomises all seven lighting values and applies sun colour, sun intensity and
			// ambient colour in one press.
			if(GUI.Button(new Rect(0,150,120,40),"ランダム")){ 
				GetComponent<WeatherManager>().lightR=UnityEngine.Random.value;
				GetComponent<WeatherManager>().lightG=UnityEngine.Random.value;
				GetComponent<WeatherManager>().lightB=UnityEngine.Random.value;
				GetComponent<WeatherManager>().wlightR=UnityEngine.Random.value;
				GetComponent<WeatherManager>().wlightG=UnityEngine.Random.value;
				GetComponent<WeatherManager>().wlightB=UnityEngine.Random.value;
				GetComponent<WeatherManager>().lightPower=UnityEngine.Random.value;
				GameObject.Find ("SunLight").light.color=new Color(GetComponent<WeatherManager>().lightR,GetComponent<WeatherManager>().lightG,GetComponent<WeatherManager>().lightB);
				GameObject.Find ("SunLight").light.intensity=GetComponent<WeatherManager>().lightPower;
				RenderSettings.ambientLight=new Color(GetComponent<WeatherManager>().wlightR,GetComponent<WeatherManager>().wlightG,GetComponent<WeatherManager>().wlightB);
			}
			if(GUI.Button(new Rect(0,200,120,40),"全ポックル出現")){ 
			POCKLE.GetComponent<ApperPockle>().LoadAllCharacter();
			}
			GUI.EndScrollView();

		}else if(pocklebool){
			scrollPosition = GUI.BeginScrollView(new Rect(Screen.width-180, 60, 150, 385), scrollPosition, new Rect(0,0,100, 2000) );
			if(GUI.Button(new Rect(0,0,120,40),"最大ぽっくる"+POCKLE.GetComponent<ApperPockle>().maxPockle+"人")){ 
				// Raises the cap by one per press with no upper bound.
				POCKLE.GetComponent<ApperPockle>().maxPockle++;
			}
			if(GUI.Button(new Rect(0,50,120,40),"出現ポックルは\n"+pockleName)){ 
				// Increments first, then wraps after 36, so 36 becomes 37 and then 1; the switch
				// then picks the label whose prefix matches the new number.
				POCKLE.GetComponent<ApperPockle>().instantPockleNo++;
				if(POCKLE.GetComponent<ApperPockle>().instantPockleNo>36){
					POCKLE.GetComponent<ApperPockle>().instantPockleNo=1;
				}
				// A number outside 1..36 matches no case and leaves pockleName unchanged.
				switch(POCKLE.GetComponent<ApperPockle>().instantPockleNo){
				case 1: pockleName="1:はらまき"; break;
				case 2: pockleName="2:リーマン"; break;
				case 3: pockleName="3:ジャージ"; break;
				case 4: pockleName="4:スイマー"; break;
				case 5: pockleName="5:全身タイツ"; break;
				case 6: pockleName="6:パジャマ"; break;
				case 7: pockleName="7:くま";break;
				case 8: pockleName="8:ねこ";break;
				case 9: pockleName="9:うさぎ"; break;
				case 10: pockleName="10:パンダ"; break;
				case 11: pockleName="11:いぬ"; break;
				case 12: pockleName="12:りす"; break;
				case 13: pockleName="13:虫とり"; break;
				case 14: pockleName="14:プリマ"; break;
				case 15: pockleName="15:ポリス"; break;
				case 16: pockleName="16:ツッパリ"; break;
				case 17: pockleName="17:アフロ"; break;
				case 18: pockleName="18:こそ泥"; break;
				case 19: pockleName="19:ムキムキ"; break;
				case 20: pockleName="20:ダンディ"; break;
				case 21: pockleName="21:黒ひげ"; break;
				case 22: pockleName="22:オカマ"; break;
				case 23: pockleName="23:社長"; break;
				case 24: pockleName="24:忍者"; break;
				case 25: pockleName="25:赤レンジャー"; break;
				case 26: pockleName="26:青レンジャー"; break;
				case 27: pockleName="27:黄レンジャー"; break;
				case 28: pockleName="28:緑レンジャー"; break;
				case 29: pockleName="29:ピンクレンジャー"; break;
				case 30: pockleName="30:ロボ"; break;
				case 31: pockleName="31:サンタ"; break;
				case 32: pockleName="32:幽霊"; break;
				case 33: pockleName="33:原始"; break;
				case 34: pockleName="34:王様"; break;
				case 35: pockleName="35:殿様"; break;
				case 36: pockleName="36:神"; break;
				}
			}
			if(GUI.Button(new Rect(0,100,120,40),"ポックルサイズ\n"+POCKLE.GetComponent<ApperPockle>().pockleScale)){ 
					// Steps by 0.05 and resets to 0.05, not 0, once above 1.5, so the scale never
					// reaches zero.
					POCKLE.GetComponent<ApperPockle>().pockleScale+=0.05f;
					if(POCKLE.GetComponent<ApperPockle>().pockleScale>1.5f){
							POCKLE.GetComponent<ApperPockle>().pockleScale=0.05f;
					}
			}
			if(GUI.Button(new Rect(0,150,120,40),"ぽっくる"+(instantNo))){ 
				// Cycles 1 to 36: from 36 it reaches 37 and is reset to 1.
				instantNo+=1;
				if(instantNo>=37){
					instantNo=1;
				}
			}
			if(GUI.Button(new Rect(0,200,120,40),"ぽっくる"+(instantNo)+"を初期化")){ 
				// Clears one entry in memory and in PlayerPrefs; pockleData must have at least 37
				// slots because index 36 is used. No PlayerPrefs.Save follows here, so the write
				// is stored whenever Unity next saves preferences, such as on quit.
				GetComponent<DataManager>().pockleData[instantNo]=0;
				PlayerPrefs.SetInt("KEY_POCKLE_"+instantNo,0);

			}
			GUI.EndScrollView();

		}else if(magicbool){

			scrollPosition = GUI.BeginScrollView(new Rect(Screen.width-180, 60, 150, 385), scrollPosition, new Rect(0,0,100, 2000) );
			if(GUI.Button(new Rect(0,0,120,40),"まみまみ50")){ 
				// Same call as the 100 button further down, only with a different amount.
				GetComponent<TimeManager> ().CreateFood (50);
			}
			if(GUI.Button(new Rect(0,50,120,40),"３倍速")){ 
				// The three speed buttons pass 3, 0.5 and 1 to the same method; 1 is the one that
				// returns to normal speed.
				GetComponent<ItemManager> ().MagicTimeSpeed (3.0f);
			}
			if(GUI.Button(new Rect(0,100,120,40),"1/2倍速")){ 
				GetComponent<ItemManager> ().MagicTimeSpeed (0.5f);
			}
			if(GUI.Button(new Rect(0,150,120,40),"1倍速")){ 
				GetComponent<ItemManager> ().MagicTimeSpeed (1.0f);
			}
			if(GUI.Button(new Rect(0,200,120,40),"ぽっくる５倍")){ 
				// The four scale buttons pass 5, 20, 0.4 and 1 to MagicScale; 1 returns to normal
				// size.
				GetComponent<ItemManager> ().MagicScale (5.0f);
			}
			if(GUI.Button(new Rect(0,250,120,40),"ぽっくる２０倍")){ 
				GetComponent<ItemManager> ().MagicScale (20.0f);
			}
			if(GUI.Button(new Rect(0,300,120,40),"ぽっくる１/３")){ 
				GetComponent<ItemManager> ().MagicScale (0.4f);
			}
			if(GUI.Button(new Rect(0,350,120,40),"ぽっくる１倍")){ 
				GetComponent<ItemManager> ().MagicScale (1.0f);
			}
			if(GUI.Button(new Rect(0,400,120,40),"まみまみ100")){ 
				GetComponent<TimeManager> ().CreateFood (100);
			}
			GUI.EndScrollView();

		}else if(databool){
			
			scrollPosition = GUI.BeginScrollView(new Rect(Screen.width-180, 60, 150, 385), scrollPosition, new Rect(0,0,100, 2000) );
			if(GUI.Button(new Rect(0,0,120,40),"全データを削除")){
				// DeleteAll removes every key, including KEY_POINT and KEY_LANGUAGE. The loop then
				// writes all 36 pockle keys back as 0, so those keys exist with value 0 rather
				// than being missing. In-memory values such as nowPoint are not reset here.
				PlayerPrefs.DeleteAll();
				for(int i=1;i<=36;i++){
					GetComponent<DataManager>().pockleData[i]=0;
					int instantPockle=GetComponent<DataManager>().pockleData[i];
					PlayerPrefs.SetInt("KEY_POCKLE_"+i, instantPockle);
					// Saving inside the loop writes the preferences once per pockle, 36 times per
					// press.
					PlayerPrefs.Save();
				}
			}
			if(GUI.Button(new Rect(0,50,120,40),"全ぽっくるを発見")){
				for(int i=1;i<=36;i++){
					// Marks all 36 entries as 1 in memory and in PlayerPrefs, saving after each
					// one.
					GetComponent<DataManager>().pockleData[i]=1;
					int instantPockle=GetComponent<DataManager>().pockleData[i];
					PlayerPrefs.SetInt("KEY_POCKLE_"+i, instantPockle);
					PlayerPrefs.Save();
				}
			}
			// Display only: the press does nothing, and GetInt returns 0 while the key is absent.
			if(GUI.Button(new Rect(0,100,120,40),"購入回数は"+ PlayerPrefs.GetInt("KEY_PURCHASE_USER")+"回")){
			}
			// Placeholder buttons with empty handlers.
			if(GUI.Button(new Rect(0,150,120,40),"none")){
			}
			if(GUI.Button(new Rect(0,200,120,40),"none")){
			}
			GUI.EndScrollView();



		}else if(textbool){
			
			scrollPosition = GUI.BeginScrollView(new Rect(Screen.width-180, 60, 150, 385), scrollPosition, new Rect(0,0,100, 2000) );
			if(GUI.Button(new Rect(0,0,120,40),"Jump")){
				// The motion flag is only set when BODY, whose parent carries CharacterMotion, is
				// selected.
				if (GetComponent<TouchObj>().selectedGameObject != null && GetComponent<TouchObj>().selectedGameObject.name == "BODY") {
					GameObject player = GetComponent<TouchObj>().selectedGameObject.transform.parent.gameObject;
						player.GetComponent<CharacterMotion>().Single_Jump = true;
				}
			}
			if(GUI.Button(new Rect(0,50,120,40),"Dive")){
				// Same selection check as Jump; each button in this tab sets a different
				// CharacterMotion flag on the selected BODY's parent and does nothing when nothing
				// or a non-BODY object is selected.
				if (GetComponent<TouchObj>().selectedGameObject != null && GetComponent<TouchObj>().selectedGameObject.name == "BODY") {
					GameObject player = GetComponent<TouchObj>().selectedGameObject.transform.parent.gameObject;
					player.GetComponent<CharacterMotion>().Single_Dive = true;
				}
			}
			if(GUI.Button(new Rect(0,100,120,40),"Climb")){
				if (GetComponent<TouchObj>().selectedGameObject != null && GetComponent<TouchObj>().selectedGameObject.name == "BODY") {
					GameObject player = GetComponent<TouchObj>().selectedGameObject.transform.parent.gameObject;
					player.GetComponent<CharacterMotion>().Climb = true;
				}
			}
			if(GUI.Button(new Rect(0,150,120,40),"Prone")){
				if (GetComponent<TouchObj>().selectedGameObject != null && GetComponent<TouchObj>().selectedGameObject.name == "BODY") {
					GameObject player = GetComponent<TouchObj>().selectedGameObject.transform.parent.gameObject;
					player.GetComponent<CharacterMotion>().Prone = true;
				}
			}
			if(GUI.Button(new Rect(0,200,120,40),"Sit")){
				if (GetComponent<TouchObj>().selectedGameObject != null && GetComponent<TouchObj>().selectedGameObject.name == "BODY") {
					GameObject player = GetComponent<TouchObj>().selectedGameObject.transform.parent.gameObject;
					player.GetComponent<CharacterMotion>().Sit = true;
				}
			}
			if(GUI.Button(new Rect(0,250,120,40),"Sleep")){
				if (GetComponent<TouchObj>().selectedGameObject != null && GetComponent<TouchObj>().selectedGameObject.name == "BODY") {
					GameObject player = GetComponent<TouchObj>().selectedGameObject.transform.parent.gameObject;
					player.GetComponent<CharacterMotion>().Sleep = true;
				}
			}
			if(GUI.Button(new Rect(0,300,120,40),"BreakDance")){
				if (GetComponent<TouchObj>().selectedGameObject != null && GetComponent<TouchObj>().selectedGameObject.name == "BODY") {
					GameObject player = GetComponent<TouchObj>().selectedGameObject.transform.parent.gameObject;
					player.GetComponent<CharacterMotion>().BreakDance = true;
				}
			}

			GUI.EndScrollView();

		}else if(langbool){
			scrollPosition = GUI.BeginScrollView(new Rect(Screen.width-180, 60, 150, 385), scrollPosition, new Rect(0,0,100, 2000) );
			// Writes codes 1 to 4 to KEY_LANGUAGE without saving or refreshing any text here, so
			// other code must read the key for the choice to have an effect.
			if(GUI.Button(new Rect(0,0,120,40),"日本語")){ 
				PlayerPrefs.SetInt("KEY_LANGUAGE",1);
			}
			if(GUI.Button(new Rect(0,50,120,40),"英語")){ 
				PlayerPrefs.SetInt("KEY_LANGUAGE",2);
			}
			if(GUI.Button(new Rect(0,100,120,40),"繁体字（台湾）")){ 
				PlayerPrefs.SetInt("KEY_LANGUAGE",3);
			}
			if(GUI.Button(new Rect(0,150,120,40),"簡体字（中国）")){ 
				PlayerPrefs.SetInt("KEY_LANGUAGE",4);
			}
			GUI.EndScrollView();
		}


	}



}
