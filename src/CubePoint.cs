/*
 * Marks a scene position with a cubemap and a name, and draws it in the editor as an icon.
 */
using UnityEngine;


public class CubePoint : MonoBehaviour {
	
	/*キューブマップ*/
	public Cubemap cubemaps; 
	
	/*キューブマップポイントの名前*/
	public string cubePointName = "Name";
	
	/*ポイントのビジュアルエディター*/
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position, "../cubeGen/Gizmos/cGizmo.png");
	}
}
