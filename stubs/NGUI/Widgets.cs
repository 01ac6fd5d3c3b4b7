// Replacement for the NGUI widgets the scripts use (UISprite, UILabel, UIButton, UIToggle, UIPanel,
// UIScrollView, UIAtlas, NGUITools), written from their callers. Nothing is drawn.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public int depth;
	public Color color = new Color (1, 1, 1, 1);
	float mFill = 1f;

	// Kept within 0..1: GamePlay waits for a drained cooldown bar to read exactly 0.
	public float fillAmount {
		get { return mFill; }
		set { mFill = value < 0f ? 0f : value > 1f ? 1f : value; }
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public System.Action onClick;

	// A click does nothing while the button is disabled.
	void OnClick ()
	{
		if (enabled && onClick != null) onClick ();
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
	public System.Action onChange;

	void OnClick ()
	{
		value = !value;
		if (onChange != null) onChange ();
	}
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public Vector2 GetViewSize () { return new Vector2 (Screen.width, Screen.height); }
}

public class UIScrollView : MonoBehaviour
{
}

public static class NGUITools
{
	// Both ends included.
	public static int RandomRange (int min, int max) { return Random.Range (min, max + 1); }
}
