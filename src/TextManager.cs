/*
 * Shows dialogue rows from NovelFile one character at a time in a panel. DisplayText chooses a
 * range of rows on the sheet that Awake picked by scene name, then calls NextText. NextText reads
 * the row's method, speaker and localized text, places the box and starts the reveal. Update then
 * adds one character every 0.04 seconds, and when the line is complete it shows the arrow and
 * advances textNo. Calling NextText while a line is still revealing jumps to its end instead of
 * advancing. The language index is read from PlayerPrefs key KEY_LANGUAGE.
 */
using UnityEngine;

public class TextManager : MonoBehaviour
{
	public const string JP = "Japanese";
	public const string EN = "English";
	public const string TW = "Taiwanese";
	public const string CN = "Chinese";

	public Entity_Novel NovelFile;

	public GameObject NovelPanel;
	public GameObject NovelName_satoko;
	public GameObject NovelName_pockle;
	public GameObject NovelText;
	public GameObject NovelBackground;
	public GameObject NovelArrow;

	/// <summary>
	/// startNo is the first row of the range, textNo the row to show next and endNo the last row,
	/// inclusive.
	/// </summary>
	public int startNo, textNo, endNo;
	public string nextName, nextText, nextMethod;

	public int textLength;
	public bool IsShowingText = false;

	float timer;

	public int sheetNo = 0;

	//フォント
	public Font Font_MPlus;
	public UIFont Font_Himaji;

	void Awake()
	{
		// A scene with any other name keeps the sheetNo set in the inspector.
		if(Application.loadedLevelName == "Tutorial") sheetNo = 0;
		else if(Application.loadedLevelName == "Main") sheetNo = 1;
		else if(Application.loadedLevelName == "Shop") sheetNo = 2;

		// The panel stays hidden until DisplayText or DirectDeisplayText activates it.
		NovelPanel.SetActive( false );
	}

	// Use this for initialization
	void Start () {

		// Values 1 to 4 set the label font and the Localization language. Japanese uses the bitmap
		// font and the other three use the TrueType one. Any other value, including 0 when the key
		// is unset, leaves both unchanged.
		switch( PlayerPrefs.GetInt( "KEY_LANGUAGE" ) ){
		case 1:
			NovelText.GetComponent<UILabel>().bitmapFont = Font_Himaji;
			Localization.language = JP;
			break;
		case 2:
			NovelText.GetComponent<UILabel>().trueTypeFont = Font_MPlus;
			Localization.language = EN;
			break;
		case 3:
			NovelText.GetComponent<UILabel>().trueTypeFont = Font_MPlus;
			Localization.language = TW;
			break;
		case 4:
			NovelText.GetComponent<UILabel>().trueTypeFont = Font_MPlus;
			Localization.language = CN;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(IsShowingText)
		{
			timer += Time.deltaTime;
			// This gives about 25 characters per second. Resetting timer to 0 drops any time
			// beyond 0.04.
			if(timer > 0.04){
				textLength++;
				// textLength must not exceed nextText.Length. NextText sets it to at most Length -
				// 1, so one increment here reaches the full line.
				NovelText.GetComponent<UILabel>().text = nextText.Substring(0, textLength);
				timer = 0;

				if(textLength >= nextText.Length)
				{
					// Tutorial lines never show the advance arrow.
					if(nextName != "tutorial") NovelArrow.SetActive( true );
					IsShowingText = false;
					// textNo advances only here, after a full reveal, so the next NextText call
					// reads the following row.
					textNo++;
				}
			}
		}
	}

	public void DisplayText( int _start, int _end )
	{
		startNo = _start;
		textNo = _start;
		endNo = _end;
		NovelPanel.SetActive( true );

		NextText();
	}

	public void NextText()
	{
		// For example, DisplayText(240, 241) shows rows 240 and 241. After row 241 finishes,
		// textNo becomes 242 and the next call closes the panel.
		if(textNo < endNo + 1){

			NovelArrow.SetActive( false );
			// Starts a looping ping-pong tween that moves the arrow 0.03 units down and back.
			iTween.MoveBy( NovelArrow, iTween.Hash("y", -0.03f, "easeType", "easeOutQuad", "loopType", "pingPong", "Time", 0.35f) );

			if(IsShowingText == false){
				//音を出す
				if(textNo != startNo) NovelPanel.audio.Play();

				NovelText.GetComponent<UILabel>().text = string.Empty;

				nextMethod = NovelFile.sheets[sheetNo].list[textNo].Method;
				// A non-empty Method column is the name of a method, invoked through SendMessage
				// on this GameObject before the line is shown.
				if(nextMethod != string.Empty) SendMessage(nextMethod);

				nextName = NovelFile.sheets[sheetNo].list[textNo].Name;

				ChangeNovelName();

				// When the key is unset, the system language decides: Japanese reads Lang_Ja,
				// Chinese reads Lang_Tw and anything else reads Lang_En.
				switch( PlayerPrefs.GetInt( "KEY_LANGUAGE" ) )
				{
				case 1:
					nextText = NovelFile.sheets[sheetNo].list[textNo].Lang_Ja;
					break;
				case 2:
					nextText = NovelFile.sheets[sheetNo].list[textNo].Lang_En;
					break;
				case 3:	
					nextText = NovelFile.sheets[sheetNo].list[textNo].Lang_Tw;
					break;
				case 4:	
					nextText = NovelFile.sheets[sheetNo].list[textNo].Lang_Cn;
					break;
				default:
					if(Application.systemLanguage == SystemLanguage.Japanese) nextText = NovelFile.sheets[sheetNo].list[textNo].Lang_Ja;
					else if(Application.systemLanguage == SystemLanguage.Chinese) nextText = NovelFile.sheets[sheetNo].list[textNo].Lang_Tw;
					else nextText = NovelFile.sheets[sheetNo].list[textNo].Lang_En;
					break;
				}

				//吹き出しの場所
				if(nextName == "tutorial") TextPos(2);
				else if(nextName == "サトコ" || nextName == "神ぽっくる" || nextName == "？？？？") TextPos(1);
				else TextPos(0);

				//次の文章はあるのかないのか
				if(nextText == string.Empty) {
					// An empty text cell ends the sequence early, even before endNo.
					CloseText();
				}
				else{
					textLength = 0;

					// Tutorial lines start at Length - 1, so the next reveal step shows the whole
					// line at once.
					if(nextName == "tutorial") textLength = nextText.Length - 1;

					IsShowingText = true;
				}
			}
			else{
				// A call during a reveal only completes the line on the next tick. textNo is not
				// advanced here, so a second call is needed to move on.
				textLength = nextText.Length - 1;
			}
		}
		//渡された配列の数を超えていたら
		else
		{
			CloseText();
		}
	}


	//吹き出しの場所
	public void TextPos(int tutorial)
	{
		// Case 0 centres the box, case 1 lowers it by 230 and case 2 raises it by 230. Only case 2
		// disables the collider of the object named "Novel". Other values change nothing.
		switch(tutorial)
		{
		case 0:
			NovelPanel.transform.FindChild("NovelBox").transform.localPosition = new Vector3(0f, 0f, 0f);
			GameObject.Find("Novel").collider.enabled = true;
			break;
		case 1:
			NovelPanel.transform.FindChild("NovelBox").transform.localPosition = new Vector3(0f, -230f, 0f);
			GameObject.Find("Novel").collider.enabled = true;
			break;
		case 2:
			NovelPanel.transform.FindChild("NovelBox").transform.localPosition = new Vector3(0f, 230f, 0f);
			GameObject.Find("Novel").collider.enabled = false;
			break;
		}
	}

	//名前
	void ChangeNovelName()
	{
		// Picks the name plate and window sprite for the speaker. "？？？？" ends with both plates
		// hidden but still uses the second window sprite.
		if(nextName == "サトコ")
		{
			NovelName_satoko.SetActive( true );
			NovelName_pockle.SetActive( false );
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window1";
		}
		else if(nextName == "神ぽっくる")
		{
			NovelName_satoko.SetActive( false );
			NovelName_pockle.SetActive( true );
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window2";
		}
		else if(nextName == "？？？？")
		{
			NovelName_satoko.SetActive( false );
			NovelName_pockle.SetActive( true );
			NovelName_pockle.SetActive( false );
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window2";
		}
		else
		{
			NovelName_satoko.SetActive( false );
			NovelName_pockle.SetActive( false );
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window3";
		}
	}

	//閉じる
	void CloseText()
	{
		// IsShowingText is not touched here.
		textLength = 0;
		textNo = 0;
		endNo = 0;
		NovelPanel.SetActive( false );
	}

	public void DirectDeisplayText(string text)
	{
		// An empty string is ignored. While a line is still revealing, the call only activates the
		// panel. textNo is left as it is, yet Update still increments it when this text finishes.
		if(text != string.Empty)
		{
			NovelPanel.SetActive( true );

			if(IsShowingText == false)
			{
				NovelText.GetComponent<UILabel>().text = string.Empty;
				nextName = "神ぽっくる";

				ChangeNovelName();

				nextText = text;

				//吹き出しの場所
				TextPos(1);

				//次の文章はあるのかないのか
				if(nextText == string.Empty) {
					CloseText();
				}
				else{
					textLength = 0;

					if(nextName == "tutorial") textLength = nextText.Length - 1;

					IsShowingText = true;
				}
			}
		}
	}
}
