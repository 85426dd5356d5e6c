// Stand-in for the UI library's widgets: behaviours with enabled and color, and the few members the game uses.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>Lays its active children out in a column on its next update after repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public float cellHeight = 100;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int row = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * row++, 0);
	}
}

/// <summary>Brings a widget's color to the given one over the given time.</summary>
public class TweenColor : MonoBehaviour
{
	Color from, to;
	float duration, elapsed;
	UIWidget widget;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		tween.widget = go.GetComponent<UIWidget>();
		tween.from = tween.widget.color;
		tween.to = color;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		widget.color = Color.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
		if (elapsed >= duration) enabled = false;
	}
}

public static class NGUIDebug
{
	public static void Log(string text) { Debug.Log(text); }
}

/// <summary>A button: a click sends functionName to the target, as the UI library's button message does.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public void OnClick()
	{
		(target ?? gameObject).SendMessage(functionName);
	}
}
