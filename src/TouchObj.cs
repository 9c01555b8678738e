/*
 * Turns mouse or touch input into game actions. A press that starts on something hit by the 2D
 * camera's ray counts as UI, and while it is held it sends DeleteHeart to hearts under the
 * pointer. A press that neither started on UI nor moved more than 5 pixels is handled on release
 * by GetClickObj, which raycasts from the main camera and acts on the hit object's name or tag.
 * Touching a character body goes through TouchPockle, which counts repeated touches toward removal
 * and can switch one character into the ending handled by TouchGod. createParticle and createHeart
 * spawn effects and heart rewards.
 */
using UnityEngine;

public class TouchObj : MonoBehaviour {
	
	public GameObject POCKLE;
	public GameObject Camera2D;
	public GameObject selectedGameObject;
	public Vector3 touchDownPos;
	
	/// <summary>
	/// Set once the pointer drifts more than 5 pixels from touchDownPos during a press; a press
	/// that moved is not treated as a click.
	/// </summary>
	bool moving = false;
	public bool isTouchUI = false;
	
	//効果音
	public AudioClip spray;
	public AudioClip Duck0, Duck1, Duck2, Duck3, Duck4;
	public AudioClip Delete1, Delete2, Delete3;
	
	//パーティクル
	public GameObject Particle_shock;
	public GameObject Particle_spray;
	public GameObject Particle_smoke;
	public GameObject Particle_sweat;
	public GameObject Heart_prefab;
	public GameObject heartArea;
	public GameObject AimingNew;
	public GameObject TV_screen;
	
	// Update is called once per frame
	void Update () {
			
		//マウスを押し始めたら
		if (Input.GetMouseButtonDown(0)) {
			touchDownPos = Input.mousePosition;
			RaycastHit hit;
			Ray ray = Camera2D.camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100.0f)) {
				// Any hit by the 2D camera counts as a UI press, which blocks the main-camera
				// click on release.
				isTouchUI = true;
			}
		}
        //クリックしているとき
        if (Input.GetMouseButton(0)) {
			if (Vector3.Distance(touchDownPos, Input.mousePosition) > 5.0f) moving = true;
			
			//ハートをクリックしたとき
			if(isTouchUI){
				RaycastHit uiHit;
				Ray uiRay = Camera2D.camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(uiRay, out uiHit, 100.0f)) {
					GameObject clickObj = uiHit.collider.gameObject;
					if(clickObj.tag=="Heart"){
						// Turning off the collider stops later frames of the same press from
						// hitting this heart and sending DeleteHeart again.
						clickObj.collider.enabled = false;
						clickObj.SendMessage("DeleteHeart");
					}
				}
			}
        }
		//クリックを終了したとき
		if (Input.GetMouseButtonUp(0)) {
			if (!moving && !isTouchUI) GetClickObj();
			moving = false;
			// Both flags are reset on every release, so the next press starts clean.
			isTouchUI = false;
        }
		
	}
	
	/// <summary>
	/// クリックしたものを判別
	/// </summary>
	void GetClickObj() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		//アタリ判定あり
		if (Physics.Raycast(ray, out hit, 100.0f)) {
			selectedGameObject = hit.collider.gameObject;
			if(selectedGameObject.name =="TvScreen"){
				string tvUrl = selectedGameObject.GetComponent<WebImageTexture>().tv_url.text;
				// Only absolute http or https addresses downloaded into the TV screen are opened;
				// the analytics event is sent whether or not one was opened.
				if(IsWebUrl(tvUrl)){
					Application.OpenURL(tvUrl);
				}
				int AdNo = TV_screen.GetComponent<WebImageTexture>().adNo;
				gameObject.GetComponent<AnalyticsManager>().SendEvent("Main","ad"+AdNo,"TV",1);
			}
			if(selectedGameObject.tag =="Food"){
				selectedGameObject.GetComponent<Food>().GetFood();
			}
			if(selectedGameObject.name=="Switch"){
				gameObject.GetComponent<WeatherManager>().LightOnOff();
			}
			// The name and tag checks above run independently of each other, while the BODY,
			// GOD_BODY and Money checks are exclusive of each other.
			if(selectedGameObject.name=="BODY"){
				TouchPockle();
			}
			else if(selectedGameObject.name=="GOD_BODY"){
				TouchGod(selectedGameObject.transform.parent.gameObject);
			}
			else if(selectedGameObject.tag=="Money"){
				GetComponent<MainScript>().TouchMoney();
			}
		}
		//アタリ判定なし
		else {
			selectedGameObject = null;
		}
	}
	
	private static bool IsWebUrl(string text) {
		System.Uri uri;
		return !string.IsNullOrEmpty(text)
			&& System.Uri.TryCreate(text.Trim(), System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}
	
	void LookAtCam() {
		float oyaY = selectedGameObject.transform.eulerAngles.y;
		float camY = Camera.main.transform.eulerAngles.y;
		// Wrapped once into at most 180; for example, a body yaw of 30 and a camera yaw of 270
		// give 420, which is stored as 60. A result of exactly 0 leaves the character unchanged.
		float directY = 180 - oyaY + camY;
		GameObject clickObj = selectedGameObject.transform.parent.gameObject;
		CharacterMotion cs = clickObj.GetComponent<CharacterMotion>();
		if (directY != 0 && cs) {
			if (directY > 180) directY -= 360;
			cs.direction = directY;			// 向きを設定
			cs.speed = 0;
		}
	}
	
	void TouchPockle()
	{
		GameObject clickObj = selectedGameObject.transform.parent.gameObject;
		Camera.main.transform.parent.gameObject.GetComponent<MoveCamera>().targetPockle = clickObj;
		int myPocleNo = clickObj.GetComponent<CharacterMotion>().myPockleNo;
		//カミサマの場合
		if(myPocleNo==36){
			if(PlayerPrefs.GetInt("KEY_CLEAR_GAME")==0||POCKLE.GetComponent<ApperPockle>().isReturnEnding==true){
				GetComponent<WeatherManager>().LightOn();
				GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
				GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
				GetComponent<TimeManager>().UpdateMagicalTime(0);
				GetComponent<TimeManager>().magicalTimeText.SetActive(false);
				GetComponent<ItemManager>().MagicScale(1);
				GetComponent<ItemManager>().MagicTimeSpeed(1);
				// Renaming the body sends the next click on it to TouchGod in GetClickObj.
				selectedGameObject.name = "GOD_BODY";
				GetComponent<TextManager>().DisplayText(250,290);
				
				GetComponent<MainScript>().MainPanel.SetActive(false);
				GameObject.Find("BGM").audio.Stop();
				Camera.main.transform.parent.GetComponent<MoveCamera>().instantPos = new Vector3(0.53f, 4.25f, 0.0f);
				// Returns before audio.Play, so this touch plays no touch sound.
				return;
			}
		}
		
		//捕まえるときは見る
		AimingNew.SetActive(GetComponent<DataManager>().pockleData[myPocleNo]==0);
		LookAtCam();
		//アニメーションの状態取得
		AnimatorStateInfo state = clickObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		// The first touch only marks the character as touched and plays a call; touchCount starts
		// rising from the next touch.
		if(clickObj.GetComponent<CharacterMotion>().isTouching==false){
			//タッチ中フラグにしてフキダシを消す
			clickObj.GetComponent<CharacterMotion>().isTouching = true;
			//鴨音
			if(state.IsName("Locomotion.Sleep")){
				// A sleeping character always gets Duck4 and no shock particle.
				audio.clip = Duck4;
			}
			else{
				// Random.Range with ints leaves out the upper bound, so this picks 0 to 4, one
				// case per clip.
				int aunsercase = Random.Range(0,5);
				switch (aunsercase){	
				case 0:
					audio.clip = Duck0;
					break;
				case 1:
					audio.clip = Duck1;
					break;
				case 2:
					audio.clip = Duck2;
					break;
				case 3:
					audio.clip = Duck3;
					break;
				case 4:
					audio.clip = Duck4;
					break;
				}
				//ビックリマーク
				createParticle(Particle_shock,clickObj,1);
			}
		}
		else{
			if(state.IsName("Locomotion.Sleep")){
				clickObj.GetComponent<CharacterMotion>().Sleep = false;
			}
			//ハートの量
			int heartValue = clickObj.GetComponent<CharacterMotion>().myPockleHeart;
			clickObj.GetComponent<CharacterMotion>().touchCount++; 

			//削除
			if(clickObj.GetComponent<CharacterMotion>().touchCount<5){
				createParticle(Particle_spray, clickObj, 20);	
				audio.clip = spray;
				//死んでいるときは復活 死にかけてればぶるぶる
				if(state.IsName("Locomotion.Dying")||state.IsName("Locomotion.Death")){
					createHeart(1);
					iTween.ShakeScale(clickObj, iTween.Hash("amount",Vector3.one*0.01f , "time",0.8f));
					// Undoing the increment means touches on a dying or dead character only revive
					// it with one heart and never move it toward removal.
					clickObj.GetComponent<CharacterMotion>().touchCount--;
				}
				else{
					// Picks 1 to 99, so about one touch in 99 triggers DieAction.
					int dieRoll = Random.Range(1,100);
					if(dieRoll==1){
						clickObj.SendMessage("DieAction");
					}
					else{
						clickObj.GetComponent<CharacterMotion>().Single_Spray = true;
						iTween.ShakeScale(clickObj, iTween.Hash("amount",Vector3.one*0.02f , "time",0.8f));
					}
				}
				
			}	
			else{
				// Picks 1 to 3, one for each of the three removal clips.
				int casesound = Random.Range(1,4);
				switch (casesound){	
				case 1:
					audio.clip = Delete1;
					break;
				case 2:
					audio.clip = Delete2;
					break;
				case 3:
					audio.clip = Delete3;
					break;
				}
				createParticle(Particle_smoke,clickObj,1);
				// The reward is the character's myPockleHeart count of hearts, created before the
				// character is removed.
				createHeart(heartValue);
				POCKLE.SendMessage("deleteCharacter", clickObj);
				
				selectedGameObject = null;
				Camera.main.transform.parent.gameObject.GetComponent<MoveCamera>().targetPockle = null;
				gameObject.GetComponent<AnalyticsManager>().SendEvent("Main","No."+myPocleNo,"PockleFind",1);
				}
		}

		// Plays whichever clip the branches above assigned.
		audio.Play();
		
	}
	
	void TouchGod(GameObject selectedGameObjectParent)
	{
		Camera.main.transform.parent.GetComponent<MoveCamera>().instantPos = new Vector3(0.53f, 4.25f, 0.0f);
		createParticle(Particle_spray, selectedGameObjectParent, 20);
		audio.clip = spray;
		audio.Play();
		
		// Plays the audio of the object named Ad, separate from the spray sound on this object.
		GameObject.Find("Ad").audio.Play();
		//GameClear!おめでとう、ポックルたちはもう大丈夫。
		GetComponent<TextManager>().DisplayText(300,349);
		GetComponent<ItemManager>().RainbowScreen.SetActive(true);
	}
	
	//プレハブからエフェクトを作る
	public void createParticle(GameObject particle_obj, GameObject parent_obj, int value){
		GameObject particle_obj_make = Instantiate(particle_obj) as GameObject;
		// Placed 0.1 units above the parent's position, but not made a child of it.
		particle_obj_make.transform.position = parent_obj.transform.position + Vector3.up * 0.1f;
		particle_obj_make.particleSystem.Simulate(0);
		particle_obj_make.particleSystem.Play();
		// The particle cap is set after Play has already started.
		particle_obj_make.GetComponent<ParticleSystem>().maxParticles = value;
	}
	
	//ハートをプレハブから作成
	public void createHeart(int value){
		// Creates value hearts; a value of zero or less creates none.
		for(int i=1;i<=value;i++){
			GameObject heart = Instantiate(Heart_prefab) as GameObject;
			//ランダム位置へ移動
			float areaWidth = heartArea.GetComponent <UISprite>().width;
			float areaHeight = heartArea.GetComponent <UISprite>().height;
			float x = Random.Range(-areaWidth/2,areaWidth/2);
			// Each heart moves to a random local point inside heartArea's sprite size, shifted 50
			// units down; a 200 by 100 area gives x in -100..100 and y in -100..0.
			float y = Random.Range(-areaHeight/2,areaHeight/2) -50;
			iTween.MoveTo(heart, iTween.Hash("x",x, "y",  y,"easeType", "easeInOutQuad", "Time", 0.5,"islocal", true));
			iTween.ShakeScale(heart, iTween.Hash("amount",Vector3.one*1 ));
		}
	}
}
