/*
 * Drives a touch-controlled camera rig. Update turns a press into hold mode or swipe mode: hold
 * mode starts once the pointer has stayed within 10 pixels of the press until the hold timer
 * reaches holdTime, and swipe mode covers every other press. The vertical swipe offset goes to
 * HoldMove or SlideMove, and the horizontal offset yaws the rig or orbits it around targetPockle.
 * boolHit, set by the collision callbacks, chooses between moving through rigidbody velocity and
 * moving by Translate. LateUpdate then eases the rig and MainCamera rotations, places the aiming
 * mark and returns the rig to its start position when it leaves the play area.
 */
using UnityEngine;
	// Vector3.forwardは(0,0,1)。

public class MoveCamera : MonoBehaviour 
{
	/// <summary>
	/// Distance from the rig to targetPockle, where 0 means no target; values in (0, 1] slow both
	/// hold and swipe movement.
	/// </summary>
	public float distanceToPockle;
	/// <summary>
	/// Divisor applied to Time.deltaTime throughout, so a larger value slows every timed movement,
	/// fade and easing.
	/// </summary>
	public float timeSpeed;

	public GameObject COMMON;
	Vector3 touchDownPos;
	float swipeDistanceX;
	float swipeDistanceY;

	/// <summary>
	/// Hold time scaled by timeSpeed; reaching holdTime switches the press into hold mode.
	/// </summary>
	float holdCountTimer;
	/// <summary>
	/// Opacity of the hold mark; set to 1 on entering hold mode and lowered on each HoldMove frame.
	/// </summary>
	float arrowAlpha;
	public float holdTime;

	public bool boolHold;
	/// <summary>
	/// True between OnCollisionEnter and OnCollisionExit; it switches movement from Translate to
	/// rigidbody velocity.
	/// </summary>
	public bool boolHit;
	/// <summary>
	/// Copy of DataManager.isSetting_Operation taken when hold mode starts; the value 0 makes hold
	/// mode push the rig forward on its own.
	/// </summary>
	public int isOperationPro;
	
	//タッチに合わせて画面上に表示されるオブジェクトたち
	public GameObject touchMark;
	public GameObject holdMark;
	public GameObject aimingMark;
	public GameObject aimingOffBtn;
	public GameObject touchTvMark;

	public AudioClip	AudioClip01;
	public GameObject MainCamera;
	public GameObject targetPockle;	//注目ポイック
	public float cameraAngle;		//カメラの角度
	public Camera Camera2D;	//タッチした座標を取るために使用するカメラを手動でセットする用
	
	//ポイックに近づいたときにはスピードを減らしたいから
	//ポイックから近いかどうかでスピードを調整したいので
	public float moveSpeed;
	
	//カメラの位置を瞬時に移動させてオブジェを目立たせる
	public Vector3 instantPos;
	
	// Use this for initialization
	void Start () 
	{
		// The layers are looked up by name so that physics ignores contacts between the rig and
		// the Pockle characters.
		int camLayerNumber = LayerMask.NameToLayer("Camera");
		int pockleLayerNumber = LayerMask.NameToLayer("Pockle");
		
		//Camera layerとPockle layer同士は当たり判定しない、判定を無視する
		Physics.IgnoreLayerCollision(camLayerNumber,pockleLayerNumber);
		
		//目印は非表示にし、再生プレイ時に初めてアクティブにする
		holdMark.SetActive(false);
		touchMark.SetActive(false);
		aimingMark.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		//特定の場所を向きたい
		if(instantPos != new Vector3(0f, 0f, 0f))
		{
			// Using deltaTime as the Slerp fraction closes a share of the remaining gap each
			// frame, so the approach slows near the goal; the zero vector means no goal, which is
			// why it is reset within 0.01.
			transform.position = Vector3.Slerp(transform.position, instantPos, Time.deltaTime);
			if(Vector3.Distance(transform.position, instantPos) <= 0.01f)
			{
				instantPos = new Vector3(0f, 0f, 0f);	//初期化
			}
		}
		
		//mousePositionのx, yからアクションゲームのように動かしてみよう
		if(Input.GetMouseButtonDown(0))
		{
			//タッチした位置をキープ
			touchDownPos = Input.mousePosition;
			//hold用のタイマーをリセットし、0から計りはじめる
			holdCountTimer = 0.0f;
			
			//目印を表示
			touchMark.SetActive(true);
			
			//タッチした位置にタッチマークを持ってくる
			Vector3 originalPos = Camera2D.ScreenToWorldPoint(touchDownPos);
			touchMark.transform.position = originalPos;
		}
		
		//UIをタッチしている時は操作しない
		if(COMMON.GetComponent<TouchObj>().isTouchUI == false)
		{
			//触ったままだったら
			if(Input.GetMouseButton(0))
			{
				//と同時に元の位置から違い過ぎないかも見つつ
				if(Vector3.Distance(touchDownPos, Input.mousePosition) <= 10.0f && holdCountTimer < holdTime)
				{
					// The timer only grows while the pointer stays within 10 pixels of the press,
					// and moving farther freezes it without resetting it. For example, with
					// holdTime 0.5 and timeSpeed 1, hold mode starts after about half a second of
					// keeping still.
					holdCountTimer += Time.deltaTime / timeSpeed;
					
					//ここに該当するframeは1箇所！！！！！！！！！
					if(holdCountTimer >= holdTime)
					{
						// The timer stops growing once it reaches holdTime, so this branch runs in
						// only one frame per press.
						boolHold = true;
						
						//現在の設定動作を取得
						isOperationPro = COMMON.GetComponent<DataManager>().isSetting_Operation;
						
						//長押しマークを表示。「押し続けてね！」
						holdMark.SetActive(true);
						arrowAlpha = 1.0f;	//アルファ値は1から徐々に透明にさせる
						
						//タッチマークは隠す
						touchMark.SetActive(false);
					}
				}
			
				// Offsets are measured from the press point and not from the previous frame, so
				// holding the finger at one offset keeps producing the same speed every frame.
				swipeDistanceX = Input.mousePosition.x - touchDownPos.x;
				swipeDistanceY = Input.mousePosition.y - touchDownPos.y;
				
				if(boolHold == true)
				{
					//ポイックとの距離が0.99〜0.01になったら減速する
					if(distanceToPockle > 0.00f && distanceToPockle <= 1.0f)
					{
						// Cubing the distance brakes hard near the target: at distance 0.5
						// moveSpeed is 0.125, and at 0.2 it is 0.008.
						moveSpeed = Mathf.Pow(distanceToPockle, 3.0f);
					
					}else
					{
						moveSpeed = 1.0f;	//本来のスピードに戻す
					}

					//カメラの移動を全て関数にまとめた
					HoldMove();
				
				}else{//すべらせた方向に移動
					
					//ポイックに注目している時、
					//近づくと下方向にスイプしてもスピードを落とす
					//ポイックとの距離が0.14以上程度ならば、ポイックを注目している時に移動加速させられる
					if(distanceToPockle != 0.0f && swipeDistanceY > 0.0f && distanceToPockle <= 1.0f)
					{
						//0.15以下は近すぎるので停止
						if(distanceToPockle <= 0.15)
						{
							// Only upward swipes are damped, and within 0.15 of the target they
							// are cancelled.
							swipeDistanceY = 0.0f;
						
						}else{
							// Squaring scales the swipe by closeness: at distance 0.5, a 100-pixel
							// swipe counts as 25.
							swipeDistanceY = swipeDistanceY * Mathf.Pow(distanceToPockle, 2.0f);
						}
					}

					SlideMove();
				}
				
				// With no target, the rig yaws in place at one degree per frame for each 200
				// pixels. With a target, it orbits the target's up axis at a rate multiplied by
				// 0.1 / distance, so it turns faster as it gets closer.
				if(targetPockle == null){
					//ふだん
					transform.Rotate(0, swipeDistanceX/200, 0);
				}else{
					//タッチ移動していて
					if(distanceToPockle != 0.0f){
					//近付くほど回転率を上げて加速する
						float rotationPower = 0.1f / distanceToPockle;
						
					//動かしたい先を注目している時
					transform.RotateAround(targetPockle.transform.position, targetPockle.transform.up, -swipeDistanceX* Time.deltaTime / timeSpeed * rotationPower);
				}
				}
			}
		}//UIをタッチしてない状況
		
		//長押しマーク周りのUIを隠す
		if(Input.GetMouseButtonUp(0))
		{
			// Restoring full opacity before hiding leaves the widget opaque the next time it is
			// shown.
			if(boolHold == true)
			{
				boolHold = false;
				holdMark.GetComponent<UIWidget>().color = new Color(1f,1f,1f,1f);
				holdMark.SetActive(false);
			}
			// Clearing velocity on release stops drift left over from velocity-based movement.
			rigidbody.velocity = Vector3.zero;
			touchMark.SetActive(false);//ま、動かしたところ目印はいらないんだが
		}
		 
		
		// Measured after all of Update's movement, so this frame's LateUpdate and the next Update
		// read the current distance.
		if(targetPockle)
		{
			//一番頻繁に変化する.移動も回転もスライドもする値だから一番位置が適切
			distanceToPockle = Vector3.Distance(transform.position, targetPockle.transform.position);
		}else{
			distanceToPockle = 0.0f;
		}
	}
	
	//hold時の移動
	//前進後退について
	void HoldMove()
	{
		if(boolHit == true)//押し続けてるなら壁に触れてる時はスイプで前が走る
		{
			if(isOperationPro == 0){
				// In contact, movement goes through the rigidbody: the vertical swipe lifts or
				// lowers the rig, and in operation mode 0 a forward push scaled by moveSpeed is
				// added.
				rigidbody.velocity = transform.up * Time.deltaTime / timeSpeed * swipeDistanceY/5 + transform.forward * Time.deltaTime / timeSpeed *50 * moveSpeed;
			}else{
				rigidbody.velocity = transform.up * Time.deltaTime / timeSpeed * swipeDistanceY/5;
			}
		}else{//押し続けて壁に触れてない時の移動
			// Out of contact, velocity is cleared and the transform moves directly, with 5000
			// pixels of swipe giving one unit of height per frame.
			rigidbody.velocity = Vector3.zero;
				
			//上下の移動
			transform.Translate(0, swipeDistanceY/5000, 0);
				
			//通常時は押し続けると勝手に前進
			if(isOperationPro == 0){
				transform.Translate(0, 0, 1.50f * Time.deltaTime / timeSpeed * moveSpeed);
			}
		}
			
		//ホールド目印のアルファ値を下げていく
		arrowAlpha -= 1.0f * Time.deltaTime / timeSpeed;
			
		//アルファのカラー情報を取得して値を変更してから戻す（色情報は変えられない、参照しているだけでプロパティーは存在しない）
		holdMark.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, arrowAlpha);
	}
	
	//タッチ時のスライド移動
	//カメラを手動で動かせるバージョン
	void SlideMove()
	{
		//注目目標がいないなら
		if(targetPockle == null){
					
			// With no target, the vertical swipe drives forward or backward motion. With a target,
			// the rig instead steps toward a point 0.1 above it, moving at most 0.01 per frame for
			// a 100-pixel swipe, and a negative swipe moves it away.
			if(boolHit == true){
				rigidbody.velocity = transform.forward * Time.deltaTime / timeSpeed * swipeDistanceY/2;
			}else{
				rigidbody.velocity = Vector3.zero;
				transform.Translate(0, 0, 1.0f * Time.deltaTime / timeSpeed * swipeDistanceY/100);
			}
		}else{
			//注目目標がいるなら、
			//注目目標から真上0.1移動したポジションを目指す
			transform.position = Vector3.MoveTowards(transform.position , targetPockle.transform.position + Vector3.up * 0.1f, swipeDistanceY/10000);
		}
	}
	
	
	
	
	void LateUpdate()
	{
		//カメラの角度決める
		if(targetPockle == null){
			// With no target, MainCamera pitches by the rig's local height times cameraAngle,
			// while the rig eases back to yaw only, losing any pitch or roll.
			MainCamera.transform.rotation = Quaternion.Slerp(MainCamera.transform.rotation, Quaternion.Euler(transform.localPosition.y * cameraAngle, MainCamera.transform.eulerAngles.y, MainCamera.transform.eulerAngles.z), Time.deltaTime / timeSpeed * 2.0f);	//真下見てない時
			//高さに合わせてアングルが変わる
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, transform.localEulerAngles.y, 0), Time.deltaTime / timeSpeed * 2.0f);	//真下見てない時
		}else{
			// With a target, the rig turns toward the camTarget child on the target's head bone,
			// while MainCamera's local rotation eases back to zero.
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation((targetPockle.transform.Find("metarig/hips/spine/neck/head/camTarget").gameObject.transform.position - transform.position)), Time.deltaTime / timeSpeed * 3.0f);//ポイックを見てる時
			MainCamera.transform.localRotation = Quaternion.Slerp(MainCamera.transform.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime / timeSpeed * 2.0f);
		}
		
		//二次元配置にされるAimingマーク
		if(targetPockle == null)
		{
			aimingMark.SetActive(false);
			aimingOffBtn.SetActive(false);
		}else{
			//ポイックにフォーカスした時にマークを表示させる
			aimingOffBtn.SetActive(true);
			
			// The aiming mark is hidden when closer than 0.30.
			if(distanceToPockle <= 0.30f || distanceToPockle == 0.00f)
			{
				aimingMark.SetActive(false);
			}else{
				aimingMark.SetActive(true);
				
				//ポイックとの距離が1.00の時に、マークのアルファ値を0.20にして半透明にする
				float markAlpha = distanceToPockle / 2.0f - 0.30f;
				aimingMark.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, markAlpha);
				
				//AimingMarkTargetは図形として設定していない。アニメーション化しています
				Transform aimingMarkSet = targetPockle.transform.Find("metarig/hips/spine/neck/head/aimingTarget").gameObject.transform;
				
				//ワールド座標をビューポート座標に変換
				Vector3 whenReturnScreen = Camera.main.WorldToViewportPoint( aimingMarkSet.position );
				
				//ViewPort2World。表示している全体画面Viewportを2Dのworldに合わせて変換
				//手動でカメラを決めてあげないと、アクティブなカメラになってしまう
				Vector3 targetSet = Camera2D.ViewportToWorldPoint( whenReturnScreen );
				
				//ポイックに被らないように0.12上にずらす
				targetSet.y += 0.12f;
				// Setting z to zero keeps the mark on the 2D UI plane.
				targetSet.z = 0.0f;
				
				aimingMark.transform.position = targetSet;
				
			}
		}
		
		
		
		//範囲外に出たら初期位置に戻す
		if(transform.position.z >= 10.2f || transform.position.z <= -10.2f || transform.position.x >= 7.2f || transform.position.x <= -7.2f)
		{
		// Leaving x within ±7.2 or z within ±10.2 snaps the rig back to the centre at height 5.
		transform.localPosition = new Vector3(0.00f, 5, 0.00f);	//またたき
		}
	}
	
	
	void OnCollisionEnter(Collision col)
	{
		boolHit = true;
		//衝突に使った効果音が設定されている場合は再生
		if(audio){
			
		//何かぶつかったら音の再生
		audio.clip = AudioClip01;
		audio.Play();
		}
		
		//衝突した時にタッチ初期位置を現在のタッチ位置に置く
		if(col.gameObject.tag == "Floor" || col.gameObject.tag == "ResetArea")
		{
			//タッチした位置にタッチマークを持ってくる
			Vector3 originalPos = Camera2D.ScreenToWorldPoint(Input.mousePosition);
			// Moving the reference height to the current pointer after touching the floor or a
			// reset area zeroes the vertical swipe, so movement stops until the finger moves
			// again.
			touchMark.transform.position = originalPos;

			//垣根を越えた時にマークを初期位置にする
			touchDownPos.y = Input.mousePosition.y;
		}
	}
	

	
	void OnCollisionExit(Collision col)
	{
		// Any exit clears the contact flag.
		boolHit = false;
	}
	
	void OnTriggerStay(Collider col)
	{
		// Inside the TvAdArea trigger, a local yaw in (0, 180] shows the TV touch mark and enables
		// the TvScreen collider, and any other yaw turns both off.
		if(col.gameObject.name == "TvAdArea")
		{
			//壁に投影されているテレビの画面の境界エリアにきたら
			//タッチ用の画面に移行
			
			//向いている方向が、境界箇所から見て裏側正面を向いた時
			
			if(transform.localEulerAngles.y > 0.0f && transform.localEulerAngles.y <= 180.0f){
				touchTvMark.SetActive(true);
				
				//テレビ用タッチ画面のcolliderをonにする
				GameObject.Find("TvScreen").collider.enabled = true;
			}else{
				//逆テレビ見てないよ
				touchTvMark.SetActive(false);
				GameObject.Find("TvScreen").collider.enabled = false;
			}
		}
	}
	
	//エリアから出たら画面を消します
	void OnTriggerExit(Collider col)
	{
				//テレビ画面から出たら表示を消す
				touchTvMark.SetActive(false);

				//テレビ用画面のタッチのcolliderをoffにする
				GameObject.Find("TvScreen").collider.enabled = false;
	}
}
