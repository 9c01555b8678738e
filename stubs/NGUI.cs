// Stand-in for NGUI (the UI plug-in, not NGUI itself): the widgets and members the scripts use.
// NGUI's OnClick is sent by the host, which plays UICamera's part.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int depth;
	public int width = 100, height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 32;
	public UIFont bitmapFont;
	public Font trueTypeFont;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIFont : Object { }

// Lays out its active children in a column.
public class UIGrid : MonoBehaviour
{
	const float cellHeight = 100f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in GetComponentsInChildren<Transform>())
		{
			if (child.parent != transform || !child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0, -cellHeight * i++, 0);
		}
	}
}

public static class Localization
{
	public static string language = "English";
}
