/*
 * Shop item button. On start it grays itself out and shows SoldOut if the player's compass or wand
 * rank already reaches this item's rank. On click it enlarges itself, shrinks the two sibling
 * items and passes its details to ShopScript.
 */
using UnityEngine;

public class SelectItem : MonoBehaviour {

	public GameObject COMMON;

	//アイテムの情報
	public string	thisName;		//アイテムの名前
	public int		thisPrice;		//アイテムの値段
	public int		thisNovelNo;	//アイテムの説明
	public int		thisCategory;	//アイテムの種類　1.コンパス 2.杖
	public int		thisRank;		//アイテムの先輩・後輩

	public GameObject item1;
	public GameObject item2;

	// Use this for initialization
	void Start () {
	
		//コンパスか杖を取得して
		int myCategoryRank = 0;
		// Categories other than 1 and 2 leave the rank at 0, which grays out only items with rank
		// 0 or below.
		switch(thisCategory)
		{
		case 1:
			myCategoryRank = COMMON.GetComponent<DataManager>().my_Compass_Rank;
			break;
		case 2:
			myCategoryRank = COMMON.GetComponent<DataManager>().my_Wand_Rank;
			break;
		}

		//もうダメってことだから後輩も当然更新されないよね
		if(myCategoryRank >= thisRank)
		{
			Color grayOut = new Color(124f/255f,124f/255f,124f/255f);
			transform.FindChild("Background").GetComponent<UISprite>().color = grayOut;
			transform.FindChild("SoldOut").GetComponent<UISprite>().enabled = true;
		}
	}
	

	/// <summary>
	/// Ignored while this item is already the shop's selection. Otherwise this item gets depth 1
	/// and scale 1.1, while item1 and item2 return to depth 0 and scale 1 over 0.4 s.
	/// </summary>
	void OnClick()
	{
		if( COMMON.GetComponent<ShopScript>().itemName != thisName)
		{
			string itemImageName = transform.FindChild("Background").GetComponent<UISprite>().spriteName;
			item1.transform.FindChild("Background").GetComponent<UISprite>().depth = 0;
			iTween.ScaleTo(item1,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
			item2.transform.FindChild("Background").GetComponent<UISprite>().depth = 0;
			iTween.ScaleTo(item2,iTween.Hash("x",1,"y",1,"z",1,"time",0.4));
			GetComponentInChildren<UISprite>().depth = 1;
			iTween.ScaleTo(gameObject,iTween.Hash("x",1.1,"y",1.1,"z",1,"time",0.4));

			COMMON.GetComponent<ShopScript>().SpeakAboutItem(thisName, thisPrice, thisNovelNo, itemImageName , thisCategory, thisRank);
		}
	}

}
