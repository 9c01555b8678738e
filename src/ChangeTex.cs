using UnityEngine;

/// <summary>
/// Dresses a creature model as number no: the texture on its BODY and, for numbers with a head
/// model, that head under the head bone.
/// </summary>
public class ChangeTex : MonoBehaviour
{
	public Texture[] tex;
	public GameObject[] head;

	public void SelectTexture(GameObject model, int no)
	{
		model.transform.FindChild("BODY").renderer.material.mainTexture = tex[no];

		//かぶりもの
		if(head[no] != null)
		{
			GameObject newHead = (GameObject)Instantiate(head[no]);
			newHead.transform.FindChild("BODY").renderer.material.mainTexture = tex[no];
			newHead.transform.parent = model.transform.Find("metarig/hips/spine/neck/head").gameObject.transform;
			newHead.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			newHead.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}

	public void SelectTextureFor2DCamera(GameObject model, int no)
	{
		SelectTexture(model, no);

		// 図鑑のカメラに頭も映るように、すべてモデルと同じレイヤーにする
		foreach(Transform child in model.transform.GetComponentsInChildren<Transform>())
		{
			child.gameObject.layer = model.layer;
		}
	}
}
