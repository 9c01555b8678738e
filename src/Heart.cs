/*
 * Parents each heart to the HeartArea object at its local origin on Awake; DeleteHeart later adds
 * a point and destroys it.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
	void Awake()
	{
		// createHeartが動かす位置はHeartAreaの中のローカル座標
		transform.parent = GameObject.Find("HeartArea").transform;
		transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	// ハートをとったら10pt加算して消える
	void DeleteHeart()
	{
		GameObject.Find("Common").GetComponent<DataManager>().AddPoint();
		Destroy(gameObject);
	}
}
