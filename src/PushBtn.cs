/*
 * On click, opens the ZukanScript detail view for PockleNo, but only when its stored count is
 * positive.
 */
using UnityEngine;

public class PushBtn : MonoBehaviour {
	public GameObject COMMON;
	public int PockleNo;

	void OnClick(){
		int value = COMMON.GetComponent<DataManager>().pockleData[PockleNo];
		if(value > 0){
			COMMON.GetComponent<ZukanScript>().DisplayPockle(PockleNo);
		}
	}
}
