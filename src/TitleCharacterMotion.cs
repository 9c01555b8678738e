/*
 * Wanders a title-screen character using the same every-60th-frame roll as CharacterMotion but
 * without actions. Start first applies the texture for myPockleNo through ChangeTex, and entering
 * the FLOOR trigger puts the character back at local (0,1,0).
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TitleCharacterMotion : MonoBehaviour {
	protected Animator animator;
	public float speed;
	public float direction;
	
	public Locomotion locomotion;
	public int totalTime;
	
	public int myPockleNo;
	
	public GameObject COMMON;

	private void Start()
	{
		animator = GetComponent<Animator>(); 
		locomotion = new Locomotion(animator);

		COMMON = GameObject.Find ("Common");
		COMMON.GetComponent<ChangeTex>().SelectTexture(gameObject,myPockleNo);
		
		// Overwritten with whole seconds at the first 60th frame.
		totalTime = Random.Range(3,9);
	}

	private void Update () {
		//移動
		if(Time.frameCount %60 ==0)
		{
			totalTime = (int)Time.time;
			if(totalTime % 10 == 0)
			{
				speed = Random.Range(0,7);
				direction = Random.Range(-180,180);
			}
			else
			{
				direction = 0.0f;
			}
		}
		locomotion.Do(speed, direction);
	}

	void OnTriggerEnter(Collider col)
	{
		Debug.Log ("Enter!");
		if(col.gameObject.name == "FLOOR")
		{
			Debug.Log ("落ちたよ");
			gameObject.transform.localPosition = new Vector3(0,1,0);
		}
	}
}
