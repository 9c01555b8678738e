/*
 * Eases the camera toward facing targetPockle each LateUpdate, covering deltaTime×3 of the
 * remaining turn (0.05 at 60 fps); it does nothing while the target is unset or destroyed.
 */
using UnityEngine;

public class TutorialMoveCamera : MonoBehaviour
{
	public GameObject targetPockle;	//注目ポイック

	void LateUpdate()
	{
		if(targetPockle)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetPockle.transform.position - transform.position), Time.deltaTime * 3.0f);
		}
	}
}
