/*
 * On start, labels this button with its pockle number padded to three digits (5 becomes "No.005").
 * It shows the localized name only once the pockle is found and hides the New badge.
 */
using UnityEngine;

public class SetZukan : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameObject COMMON = GameObject.Find("Common");
		int pockleNo = this.GetComponent<PushBtn>().PockleNo;
		this.gameObject.transform.FindChild("Number").GetComponent<UILabel>().text = string.Format("No.{0:D3}", pockleNo);
		int value = COMMON.GetComponent<DataManager>().pockleData[pockleNo];
		if(value > 0){
			string pocklename = COMMON.GetComponent<ZukanScript>().GetPockleName(pockleNo);
			this.gameObject.transform.FindChild("Name").GetComponent<UILabel>().text = pocklename;
		}
		// A count of exactly 1 keeps New visible; 0, or any count above 1, hides it.
		if(value != 1){
			this.gameObject.transform.FindChild("New").gameObject.SetActive(false);
		}
	}
}
