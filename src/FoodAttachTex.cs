/*
 * On start, unlocks a food item once the player's level in the Common object's DataManager reaches
 * foodLevel. It then applies foodMat, fills the sibling Name label in the chosen language, and
 * enables the Food component.
 */
using UnityEngine;

public class FoodAttachTex : MonoBehaviour {
	public string foodName;
	public string foodName_en;
	public int foodLevel;
	public Material foodMat;
	// Use this for initialization
	void Start () {
		int userLevel = GameObject.Find("Common").GetComponent<DataManager>().level;
		if(userLevel >= foodLevel){
			this.transform.renderer.material = foodMat;
			// Language values 1 and 3 show foodName; every other value, including an unset key
			// (0), shows foodName_en.
			switch(PlayerPrefs.GetInt("KEY_LANGUAGE")){
				case 1:
				case 3:
					this.transform.parent.FindChild("Name").GetComponent<UILabel>().text = foodName;
					break;
				default:
					this.transform.parent.FindChild("Name").GetComponent<UILabel>().text = foodName_en;
					break;
			}
			this.GetComponent<Food>().enabled = true;
		}
	}
}
