/*
 * Runs the tutorial scene. Start opens the transition mask over one second, shows tutorial rows 0
 * to 2 and starts the first creature moving. Each step method then shows the next row range
 * through TextManager.DisplayText, and Update keeps a hand mark over the creature once
 * PickPockle_3 sets isHandTutorial. GetAllHeart stores a play count of 1 in PlayerPrefs before its
 * rows. TransitionMain closes the mask and loads Main one second later.
 */
using UnityEngine;

/// <summary>
/// The tutorial's steps: each shows its rows of the tutorial sheet. TutorialTouchObj calls them.
/// </summary>
public class TutorialScript : MonoBehaviour
{
	public GameObject transitMask;
	public GameObject tutorialPockle;
	public GameObject HandMark;
	public Camera Camera2D;
	public bool isHandTutorial;

	void Start()
	{
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x",10, "y",10, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		// The parent is hidden after one second, which is when the opening scale ends.
		Invoke("DesappearMark", 1.0f);

		GetComponent<TextManager>().DisplayText(0, 2);
		tutorialPockle.SendMessage("Move");
	}

	void Update()
	{
		// 手のマークでぽっくるの場所を教える
		HandMark.SetActive(isHandTutorial && tutorialPockle);
		if(HandMark.activeSelf)
		{
			// The creature's point in the main camera's 0–1 viewport is mapped to the same screen
			// spot in the 2D camera's world, so the mark sits over the creature on screen.
			Vector3 screenPos = Camera.main.WorldToViewportPoint(tutorialPockle.transform.position);
			Vector3 markPos = Camera2D.ViewportToWorldPoint(screenPos);
			markPos.z = 0.0f;
			HandMark.transform.position = markPos;
		}
	}

	void DesappearMark()
	{
		transitMask.transform.parent.gameObject.SetActive(false);
	}

	public void PickPockle_1()
	{
		GetComponent<TextManager>().DisplayText(3, 4);
	}

	public void PickPockle_2()
	{
		GetComponent<TextManager>().DisplayText(5, 5);
	}

	public void PickPockle_3()
	{
		isHandTutorial = true;
		GetComponent<TextManager>().DisplayText(6, 7);
	}

	public void Found2ndPockle()
	{
		GetComponent<TextManager>().DisplayText(8, 9);
	}

	public void CompleteMission()
	{
		GetComponent<TextManager>().DisplayText(10, 11);
	}

	public void GetAllHeart()
	{
		// メインの初回起動にする
		PlayerPrefs.SetInt("KEY_PLAY_COUNT", 1);
		PlayerPrefs.Save();
		GetComponent<TextManager>().DisplayText(12, 14);
	}

	void TransitionMain()
	{
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask, iTween.Hash("x",0, "y",0, "time", 1.0f, "easetype",iTween.EaseType.easeInOutQuad));
		Invoke("TransitionMain2", 1.0f);
	}

	void TransitionMain2()
	{
		Application.LoadLevel("Main");
	}
}
