/*
 * Lets a caller of GetFood award a point through the DataManager on the scene's Common object,
 * then removes the food.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
	// 食べたらポイント加算して消える
	public void GetFood()
	{
		GameObject.Find("Common").GetComponent<DataManager>().AddPoint();
		Destroy(gameObject);
	}
}
