/*
 * Bobs the object vertically around its Start position; Sin(Time.time) repeats about every 6.28
 * seconds of game time.
 */
using UnityEngine;

public class GodFloatSky : MonoBehaviour
{
	public float floatValue;
	Vector3 startPos;

	void Start()
	{
		startPos = transform.position;
	}

	// 開始時の高さを中心に、floatValueだけ上下にふわふわ浮く
	void Update()
	{
		transform.position = startPos + Vector3.up * Mathf.Sin(Time.time) * floatValue;
	}
}
