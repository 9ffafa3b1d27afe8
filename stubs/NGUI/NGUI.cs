// Stand-in for NGUI: widgets, labels, sprites, sliders, tweeners and NGUITools.
using System.Linq;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	float fill = 1f;

	public float fillAmount
	{
		get => fill;
		set => fill = Mathf.Clamp01(value);
	}
}

/// <summary>
/// A change of value is sent to functionName on eventReceiver.
/// </summary>
public class UISlider : MonoBehaviour
{
	float current;
	public GameObject eventReceiver;
	public string functionName;

	public float value
	{
		get => current;
		set
		{
			float old = current;
			current = Mathf.Clamp01(value);
			if (current != old && eventReceiver != null)
				eventReceiver.SendMessage(functionName, current);
		}
	}

	public float sliderValue
	{
		get => value;
		set => this.value = value;
	}
}

/// <summary>
/// Plays while enabled and disables itself at the end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	Direction direction = Direction.Forward;
	float factor;

	public void ResetToBeginning()
	{
		factor = direction == Direction.Forward ? 0f : 1f;
		Sample(factor);
	}

	public void Play(bool forward = true)
	{
		direction = forward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	public void PlayForward() => Play(true);

	void Update()
	{
		factor = Mathf.Clamp01(factor + (int)direction * Time.deltaTime / duration);
		Sample(factor);
		if (factor == (direction == Direction.Forward ? 1f : 0f))
			enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float factor) => GetComponent<UIWidget>().alpha = from + (to - from) * factor;
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public static class NGUITools
{
	public static Camera FindCameraForLayer(int layer)
	{
		return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && (c.cullingMask & (1 << layer)) != 0);
	}
}
