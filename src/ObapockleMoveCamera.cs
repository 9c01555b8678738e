/*
 * Turns swipes into speed and direction for a Locomotion helper that drives the obapockle
 * character's Animator. It also keeps this camera looking at that character from a point pulled
 * toward the world origin. Start finds the character and builds the helper, and Update feeds it on
 * every frame.
 */
using UnityEngine;

public class ObapockleMoveCamera : MonoBehaviour 
{
	public Animator animator;
	public float speed;
	public float direction;
	public Locomotion locomotion;

	public GameObject targetPockle;
	Vector3 touchDownPos;
	float swipeDistanceX;
	float swipeDistanceY;
	
	
		// Use this for initialization
	void Start () 
	{
	//オバポ固定のタッチカメラ
		if(GameObject.Find("obapockle")){
			targetPockle = GameObject.Find("obapockle");
		}
		
		animator = targetPockle.GetComponent<Animator>();
		locomotion = new Locomotion(animator);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			touchDownPos = Input.mousePosition;
		}
		
		//タッチを続けながらフリックの時、数値を代入する
		//代入しなくなくなった時は数値は0.0fのままで、実質標準状態に戻る
		if(Input.GetMouseButton(0))
		{
			swipeDistanceX = Input.mousePosition.x - touchDownPos.x;
			swipeDistanceY = Input.mousePosition.y - touchDownPos.y;
			
			// 50 pixels give one unit, so a 100-pixel upward drag sets speed to 2; release resets
			// both values to 0.
			speed = swipeDistanceY / 50.0f;
			direction = swipeDistanceX / 50.0f;
		}
		
		//タッチを話すと標準時状態に置く
		if(Input.GetMouseButtonUp(0))
		{
			speed = 0.0f;
			direction = 0.0f;
		}
		
		if(locomotion != null)
		{
			locomotion.Do(speed, direction);
		}
	}
	
	void LateUpdate()
	{
		if(targetPockle != null)
		{
			// Scaling the character's position by 0.9 places the camera between the character and
			// the origin, close to the character, and 0.2 higher.
			transform.position = targetPockle.transform.position / 10f * 9 + Vector3.up * 0.2f;
			//高さは手動
			
			transform.LookAt(targetPockle.transform.position + Vector3.up * 0.2f);
		}
	}
}
