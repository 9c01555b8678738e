/*
 * Spins this object around Y while the player drags after pressing on a collider named BODY. Once
 * released, it eases back toward zero yaw.
 */
using UnityEngine;

public class RotateObj : MonoBehaviour {

    public Vector3 touchDownPos;
    public float swipeDistanceX;
    public bool rotatng = false;
	void Update () {

		if (Input.GetMouseButtonDown(0)) {
			Ray ray;
			RaycastHit hit;
			GameObject Camera = GameObject.Find("Camera");
			ray = Camera.camera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100)) {
				if(hit.collider.gameObject.name == "BODY"){
		            touchDownPos = Input.mousePosition;
					this.rotatng = true;
		            Debug.Log("rotatng = true");
				}
        	}
		}
        if(this.rotatng && Input.GetMouseButton(0)){
            this.swipeDistanceX = Input.mousePosition.x - touchDownPos.x;
            // The turn per frame is the total drag offset since the press divided by 50, so
            // holding 100 px to the right turns -2 degrees on every frame.
            this.transform.Rotate(0, -this.swipeDistanceX/50f, 0);
        }
		if(Input.GetMouseButtonUp(0)){
			this.rotatng = false;
            Debug.Log("rotatng = false");
		}
        
        if(this.rotatng == false){
            // Steps 2 degrees per frame toward 0. Angles within 1 degree of zero are left alone,
            // so yaw 1.5 goes to 359.5 and then stops.
            if(this.transform.eulerAngles.y > 1 && this.transform.eulerAngles.y <= 180){
                this.transform.Rotate(0, -2f, 0);
            }else if(this.transform.eulerAngles.y > 180){
                if(this.transform.eulerAngles.y < 359){
                    this.transform.Rotate(0, 2f, 0);
                }
            }
        }
	}
}
