/*
 * Each frame, passes speed and direction to a Locomotion built around the Animator; Move sets the
 * speed to 3.
 */
using UnityEngine;

public class TutorialCharacterMotion : MonoBehaviour{
	protected Animator animator;
	public float speed;
	public float direction;
	public Locomotion locomotion;
	public int touchCount;
	public int myPockleNo;
	public int myPockleHeart;
	public int myPocklePower;
	public GameObject COMMON;

	void Start(){
		animator = GetComponent<Animator> ();
		locomotion = new Locomotion(animator);
		COMMON = GameObject.Find ("Common");
	}

	void Update ()
	{
		locomotion.Do (speed, direction);
		// A direction lasts only one frame unless it is set again.
		direction = 0.0f;
	}

	void Move()
	{
		speed = 3.0f;
		Debug.Log ("動くよ");
	}
}
