/*
 * On start, hides this object if the parent PushBtn's pockle count in DataManager is zero or less.
 * Otherwise it asks ChangeTex on the Common object to texture it for that number.
 */
using UnityEngine;

public class PockleAttachTex : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameObject parentObj = this.transform.parent.gameObject;
		int pockleNo = parentObj.GetComponent<PushBtn>().PockleNo;
		GameObject COMMON = GameObject.Find("Common");
		int value = COMMON.GetComponent<DataManager>().pockleData[pockleNo];
		if(value <= 0){
			this.gameObject.SetActive(false);
		}else{
			COMMON.GetComponent<ChangeTex>().SelectTexture(this.gameObject, pockleNo);
		}
	}
}
