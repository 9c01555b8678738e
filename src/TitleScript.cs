/*
 * Sets up the title scene and leaves it for the tutorial or the main game. Awake sets the frame
 * rate, reads the stored play count and picks Japanese or English localization. TransitionScean
 * saves the WebText texts, stores a language code, and then either waits on the Chinese-variant
 * popup or shrinks the transition mark over one second before loading a level.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour
{
	public const string JP = "Japanese";
	public const string EN = "English";
	int playCount;
	public GameObject transitMark;
	public GameObject ChineseSetting;

	void Awake()
	{
		Debug.Log("タイトルのAwake");
		Application.targetFrameRate = 60;
		playCount = PlayerPrefs.GetInt("KEY_PLAY_COUNT");
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			Localization.language = JP;
		} else {
			Localization.language = EN;
		}
	}

	void Start()
	{
		Debug.Log("タイトルのStart");
	}

	void TransitionScean()
	{
		// 広告・敵のプレイヤーデータに変更があるかチェック
		if (PlayerPrefs.GetString("TEXT_AD") != GetComponent<WebText>().text_ad) {
			PlayerPrefs.SetString("TEXT_AD", GetComponent<WebText>().text_ad);
		}
		if (PlayerPrefs.GetString("TEXT_GOD") != GetComponent<WebText>().text_god) {
			PlayerPrefs.SetString("TEXT_GOD", GetComponent<WebText>().text_god);
		}

		// ローカライズ言語を考慮した言語の設定
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			PlayerPrefs.SetInt("KEY_LANGUAGE", 1);
		} else if (Application.systemLanguage == SystemLanguage.Chinese) {
			// Codes 3 and 4 are written only by SetTaiwanese and SetChinese, so once a variant is
			// chosen the popup is not shown again.
			if (PlayerPrefs.GetInt("KEY_LANGUAGE") != 3 && PlayerPrefs.GetInt("KEY_LANGUAGE") != 4) {
				ChineseSetting.SetActive(true);
			}
		} else {
			PlayerPrefs.SetInt("KEY_LANGUAGE", 2);
		}

		// チャイニーズポップアップが出ていない場合は実行可能
		if (!ChineseSetting.activeSelf) {
			// Zero, which is also what GetInt returns for a missing key, leads to the tutorial
			// without changing the count.
			if (playCount == 0) {
				TransitionTutorial ();
			} else {
				playCount ++;
				PlayerPrefs.SetInt("KEY_PLAY_COUNT", playCount);
				TransitionMain();
			}
		}
	}

	// チュートリアル
	void TransitionTutorial()
	{
		transitMark.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(
			transitMark,
			iTween.Hash("x",0,
				"y",0,
				"time",1.0f,
				"easetype",iTween.EaseType.easeInOutQuad));
		// The one-second delay matches the tween time, so the level loads once the mark has
		// shrunk.
		Invoke("TransitionTutorial2",1.0f);
	}
	void TransitionTutorial2()
	{
		Application.LoadLevel("Tutorial");
	}

	// メイン
	void TransitionMain()
	{
		transitMark.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(
			transitMark,
			iTween.Hash("x",0,
				"y",0,
				"time",1.0f,
				"easetype",iTween.EaseType.easeInOutQuad));
		Invoke("TransitionMain2",1.0f);
	}
	void TransitionMain2()
	{
		Application.LoadLevel("Main");
	}

	// MIVANIXのサイトに飛ぶ
	void OpenMivanixSite()
	{
		Application.OpenURL("http://mivanix.example/");
	}

	// 中国語のセット
	public void	SetTaiwanese()
	{
		PlayerPrefs.SetInt("KEY_LANGUAGE", 3);
		ChineseSetting.SetActive(false);
		TransitionScean();
	}
	public void	SetChinese()
	{
		PlayerPrefs.SetInt("KEY_LANGUAGE", 4);
		ChineseSetting.SetActive(false);
		TransitionScean();
	}
}
