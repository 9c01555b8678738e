/*
 * Shows this pointer and aims it at targetPockle, and deactivates itself when the target is gone
 * or is already the one MoveCamera focuses on.
 */
using UnityEngine;

public class PointToPockle : MonoBehaviour 
{
	public GameObject targetPockle;
	
	void Update()
	{
		if(targetPockle)
		{
			renderer.enabled = true;
			transform.LookAt(targetPockle.transform);
		}else{
			//ターゲットが不在ならば、非表示にする
			targetPockle = null;
			gameObject.SetActive(false);
		}
		
		
		// Reads the focus target from a MoveCamera on Camera.main or on one of its parents.
		if(Camera.main.GetComponentInParent<MoveCamera>().targetPockle == targetPockle){
			targetPockle = null;
			gameObject.SetActive(false);
		}
			
	}
}
