/*
 * Handles tutorial touch input. A press is sorted into a UI hit (a Camera2D raycast), a drag
 * (moved over 5 pixels) or a tap. Drags that began over UI collect Heart objects, and reaching
 * nine hearts reports to TutorialScript. A plain tap raycasts from the main camera and, on a BODY
 * collider, raises the parent's touchCount. TouchPockle maps that count to a scripted series of
 * sounds, particles and TutorialScript steps, which ends with the pockle removed and hearts
 * spawned.
 */
using UnityEngine;

public class TutorialTouchObj : MonoBehaviour
{
	
	public GameObject POCKLE;
	public GameObject Camera2D;
	public GameObject selectedGameObject;
	public Vector3 touchDownPos;
	/// <summary>
	/// Set once the pointer has moved more than 5 pixels from touchDownPos during a press, and
	/// cleared on release so the next tap can register.
	/// </summary>
	bool moving;
	/// <summary>
	/// True when the press began over a collider seen by Camera2D. It blocks the tap path and
	/// allows heart collecting until release.
	/// </summary>
	public bool isTouchUI;

  // sound
  public AudioClip Duck0;
  public AudioClip Duck1;
  public AudioClip Duck2;
  public AudioClip Duck3;
  public AudioClip Duck4;
  public AudioClip Delete1;
  public AudioClip Delete2;
  public AudioClip Delete3;
  public AudioClip spray;

  // Particle_shock
  public GameObject Particle_shock;
  public GameObject Particle_sweat;
  public GameObject Particle_smoke;
  public GameObject Particle_spray;

  // Heart
  public GameObject Heart_prefab;
  public GameObject heartArea;

  // ハートゲット用
  public int GetHeartCount;

	void Update () {

    /* touch */
    if(Input.GetMouseButtonDown(0)){
      touchDownPos = Input.mousePosition;

      // UI被りのチェック
		  RaycastHit hit;
			Ray ray = Camera2D.camera.ScreenPointToRay(Input.mousePosition);
			// Any hit within 100 units through Camera2D counts as UI, whatever the collider.
			if (Physics.Raycast(ray, out hit, 100)) {
        isTouchUI = true;
      }
    }

    // Heart
    if(Input.GetMouseButton(0)){
      if(Vector3.Distance(touchDownPos, Input.mousePosition) > 5){ moving = true; }

      if(isTouchUI){
  		  RaycastHit hit;
  			Ray ray = Camera2D.camera.ScreenPointToRay(Input.mousePosition);
  			if (Physics.Raycast(ray, out hit, 100)) {
          GameObject touchObj = hit.collider.gameObject;
          if(touchObj.tag == "Heart"){
            // The collider is disabled before DeleteHeart so the same heart is not counted again
            // on later frames of the drag.
            touchObj.collider.enabled = false;
            touchObj.SendMessage("DeleteHeart");
			// GetHeartCount is never reset here, so GetAllHeart is called on the ninth heart and
			// again on every later one.
			GetHeartCount++;
			if( GetHeartCount >= 9 ){
				GetComponent<TutorialScript>().GetAllHeart();
			}
          }
        }
      }
    }

    /* touchEnd */
    if(Input.GetMouseButtonUp(0)){
  		// Taps are handled only on release, and only if the press neither moved nor began over UI.
  		if(!moving && !isTouchUI){ GetClickObj(); }
      moving = false;
      isTouchUI = false;
    }
	}


  /* ClickObject */
	void GetClickObj() {
    Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
    RaycastHit hit;
    if( Physics.Raycast(ray, out hit, 100) ){
      selectedGameObject = hit.collider.gameObject;

      // touch pockle check
      if(selectedGameObject.name == "BODY"){ TouchPockle(); }
    }else {
      selectedGameObject = null;
    }
	}

	void LookAtCam(){
		float ObjY = selectedGameObject.transform.eulerAngles.y;
		float CamY = Camera.main.transform.eulerAngles.y;
		// Turn needed to face the camera, wrapped to at most 180. For example, object yaw 30 and
		// camera yaw 90 give 180 - 30 + 90 = 240, which is stored as -120.
		float ToCamY = 180 - ObjY + CamY;
		if(ToCamY > 180){
			ToCamY -= 360;
		}
		GameObject parentObj = selectedGameObject.transform.parent.gameObject;
		// Speed is zeroed and direction is set to that turn on the parent's motion component.
		parentObj.GetComponent<TutorialCharacterMotion>().speed = 0;
		parentObj.GetComponent<TutorialCharacterMotion>().direction = ToCamY;
	}

	void TouchPockle(){
		GameObject parentObj = selectedGameObject.transform.parent.gameObject;
		Camera.main.transform.parent.gameObject.GetComponent<TutorialMoveCamera>().targetPockle = parentObj;
    parentObj.GetComponent<TutorialCharacterMotion>().touchCount++;

    int heartPoint = parentObj.GetComponent<TutorialCharacterMotion>().myPockleHeart;

    // touchCount picks the step. Counts 1 to 4 react with sounds, particles and moves. 5 moves the
    // pockle to a fixed spot. 6 faces the camera and starts the second-pockle step. 7 and 8 spray.
    // 9 spawns myPockleHeart hearts and destroys the pockle. Counts above 9 match no case and do
    // nothing.
    switch(parentObj.GetComponent<TutorialCharacterMotion>().touchCount){
      case 1 :
			GetComponent<TutorialScript>().PickPockle_1();
      		audio.clip = Duck1;
      		audio.Play();
			createParticle(Particle_shock, parentObj, 1);

			iTween.ShakeScale(parentObj, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.8f)); 
			parentObj.GetComponent<TutorialCharacterMotion>().locomotion.Do( 0, -120 );
			break;
      case 2 :
			parentObj.GetComponent<TutorialCharacterMotion>().locomotion.Do( 0, -90 );
			createParticle(Particle_sweat, parentObj, 15);
			GetComponent<TutorialScript>().PickPockle_2();
      		audio.clip = Duck4;
      		audio.Play();
			iTween.ShakeScale(parentObj, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.8f));
			break;
      case 3 :
			parentObj.GetComponent<TutorialCharacterMotion>().locomotion.Do( 0, 140 );
			createParticle(Particle_sweat, parentObj, 30);
			GetComponent<TutorialScript>().PickPockle_2();
      		audio.clip = Duck4;
      		audio.Play();
			iTween.ShakeScale(parentObj, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.8f));
			break;
      case 4 :
			parentObj.GetComponent<TutorialCharacterMotion>().locomotion.Do( 0, -140 );
			createParticle(Particle_sweat, parentObj, 50);
			GetComponent<TutorialScript>().PickPockle_2();
      		audio.clip = Duck4;
      		audio.Play();
      		iTween.ShakeScale(parentObj, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.8f));
      		break;
      case 5 :
			GetComponent<TutorialScript>().PickPockle_3();
			audio.clip = Delete1;
			audio.Play();
			createParticle(Particle_smoke, parentObj, 1);
			// After the fifth touch, the pockle is placed at a fixed local position with zero
			// rotation, and the camera's targetPockle is cleared.
			parentObj.transform.localPosition = new Vector3(6.94f, 3, 2.06f);
			parentObj.transform.localEulerAngles = new Vector3(0, 0, 0);
			selectedGameObject = null;
			Camera.main.transform.parent.gameObject.GetComponent<TutorialMoveCamera>().targetPockle = null;
			break;
		  case 6 :
			LookAtCam();
			audio.clip = Duck1;
			audio.Play();
			GetComponent<TutorialScript>().isHandTutorial = false;
			GetComponent<TutorialScript>().Found2ndPockle();
			break; 
		  case 7 :
		  case 8 :
			audio.clip = spray;
			audio.Play();
			createParticle(Particle_spray, parentObj, 20);
			iTween.ShakeScale(parentObj, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.8f));
			break;
      case 9 :
			audio.clip = Delete1;
			audio.Play();
			createParticle(Particle_smoke, parentObj, 1);
			createHeart(Heart_prefab, heartPoint);
			// Hearts are spawned before the parent is destroyed, using the heartPoint read at the
			// start of this call.
			Destroy(parentObj);
			selectedGameObject = null;
			Camera.main.transform.parent.gameObject.GetComponent<TutorialMoveCamera>().targetPockle = null;
			GetComponent<TutorialScript>().CompleteMission();
      		break;
    }
	}

	/* Particle */
	public void createParticle( GameObject particle_obj, GameObject parent_obj, int value ){
		// Places a copy 0.1 units above the parent, starts it, and caps its particle count at
		// value; the sweat effects on touches 2 to 4 use 15, 30 and 50.
		GameObject stars = (GameObject)Object.Instantiate(particle_obj);
		stars.transform.position = parent_obj.transform.position + Vector3.up*0.1f;
		stars.particleSystem.Simulate(0);
		stars.particleSystem.Play();
		stars.GetComponent<ParticleSystem>().maxParticles = value;
	}

	void createHeart( GameObject heart_prefab, int value ){
		// Spawns value hearts, each tweened to a random local point inside heartArea's sprite size
		// and shifted 50 units down. A 200x100 area gives x in -100..100 and y in -100..0.
		for( int i = 1; i <= value; ++i ){
			GameObject heart = (GameObject)Object.Instantiate(heart_prefab);

			float mwidth = heartArea.GetComponent<UISprite>().width;
			float mheight = heartArea.GetComponent<UISprite>().height;
			float x = Random.Range( -mwidth/2, mwidth/2 );
			float y = Random.Range( -mheight/2, mheight/2 ) - 50;
			iTween.MoveTo( heart, iTween.Hash("x", x, "y", y, "easeType", "easeInOutQuad", "Time", 0.5, "islocal", true));
			iTween.ShakeScale(heart, iTween.Hash("amount", Vector3.one * 1.0f)); 
		}
	}

}
