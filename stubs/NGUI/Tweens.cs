// Stand-in for NGUI's tweens: Begin adds or reuses the tween on the object and moves the value to
// its target over the duration (0: at once), in real time as NGUI's tweens do by default.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	float elapsed;

	protected abstract void Sample(float factor);

	protected void Play(float newDuration)
	{
		duration = newDuration;
		elapsed = 0f;
		if (duration <= 0f)
		{
			Sample(1f);
			enabled = false;
		}
		else enabled = true;
	}

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		float factor = Mathf.Clamp01(elapsed / duration);
		Sample(factor);
		if (factor >= 1f) enabled = false;
	}

	protected static T Get<T>(GameObject go) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		return tween != null ? tween : go.AddComponent<T>();
	}
}

/// <summary>Fades a widget's alpha, or else a renderer's material colour alpha.</summary>
public class TweenAlpha : UITweener
{
	public float from, to;

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			Renderer r = GetComponent<Renderer>();
			return r != null ? r.material.color.a : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			Renderer r = GetComponent<Renderer>();
			if (r != null) { Color c = r.material.color; c.a = value; r.material.color = c; }
		}
	}

	protected override void Sample(float factor) => value = Mathf.Lerp(from, to, factor);

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Get<TweenAlpha>(go);
		tween.from = tween.value;
		tween.to = alpha;
		tween.Play(duration);
		return tween;
	}
}

/// <summary>Moves a vector of the object, from where it is now.</summary>
public abstract class TweenVector : UITweener
{
	public Vector3 from, to;

	protected abstract Vector3 Value { get; set; }

	protected override void Sample(float factor) => Value = Vector3.Lerp(from, to, factor);

	protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : TweenVector
	{
		T tween = Get<T>(go);
		tween.from = tween.Value;
		tween.to = target;
		tween.Play(duration);
		return tween;
	}
}

public class TweenScale : TweenVector
{
	protected override Vector3 Value { get => transform.localScale; set => transform.localScale = value; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) => Begin<TweenScale>(go, duration, scale);
}

/// <summary>Moves the object's local position.</summary>
public class TweenPosition : TweenVector
{
	protected override Vector3 Value { get => transform.localPosition; set => transform.localPosition = value; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) => Begin<TweenPosition>(go, duration, pos);
}
