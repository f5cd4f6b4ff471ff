// Stand-in for the NGUI widget library: widgets with a colour, labels, sprites, textures, the progress bar, slider,
// toggle and popup list, and the tweens. Nothing is drawn; the widgets keep what the game sets, a bar or slider within
// 0 to 1. The slider, toggle and popup call their onChange callbacks (wired by the scene) as the library does: a slider
// or toggle when its value changes, a popup each time its value is set.
using System;
using System.Collections.Generic;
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
	public string spriteName;
}

public class UITexture : UIWidget { }

public class UIProgressBar : MonoBehaviour
{
	float current;
	public UIWidget foregroundWidget;
	public List<Action> onChange = new List<Action>();

	public float value
	{
		get => current;
		set
		{
			value = Mathf.Clamp(value, 0, 1);
			if (current == value) return;
			current = value;
			onChange.ForEach(a => a());
		}
	}

	/// <summary>Redraws the bar at once; there is nothing to draw here.</summary>
	public void ForceUpdate() { }
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
	bool current;
	public List<Action> onChange = new List<Action>();

	public bool value
	{
		get => current;
		set
		{
			if (current == value) return;
			current = value;
			onChange.ForEach(a => a());
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	string current;
	public List<string> items = new List<string>();
	public List<Action> onChange = new List<Action>();

	public string value
	{
		get => current;
		set
		{
			current = value;
			onChange.ForEach(a => a());
		}
	}
}

/// <summary>Plays on unscaled time while enabled and active, starts again from its beginning when its object is
/// activated, and calls onFinished when it reaches its end.</summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1, tweenFactor;
	public List<Action> onFinished = new List<Action>();
	int direction = 1;
	bool playing;

	void OnEnable()
	{
		direction = 1;
		ResetToBeginning();
		playing = true;
	}

	void Update()
	{
		if (!playing) return;
		tweenFactor = Mathf.Clamp(tweenFactor + direction * Time.unscaledDeltaTime / duration, 0, 1);
		Apply(tweenFactor);
		if (tweenFactor == (direction > 0 ? 1 : 0))
		{
			playing = false;
			onFinished.ForEach(a => a());
		}
	}

	protected virtual void Apply(float factor) { }

	public void PlayForward()
	{
		direction = 1;
		playing = true;
	}

	public void PlayReverse()
	{
		direction = -1;
		playing = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = direction > 0 ? 0 : 1;
		Apply(tweenFactor);
	}
}

/// <summary>Fades the alpha of the widget on its object from from to to.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1, to;

	protected override void Apply(float factor)
	{
		var w = GetComponent<UIWidget>();
		if (w) w.color.a = Mathf.Lerp(from, to, factor);
	}
}
