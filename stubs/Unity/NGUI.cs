// Small working replacement for NGUI, the screens' widget kit, which can't be had here: only what the
// game's scripts call. Widgets keep their values, sliders and toggles tell their listeners, tweens
// really move their values over time, and UICamera.Tap taps an object as a player's touch would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
}

public class UIPanel : UIRect
{
	public float x, y, width, height;

	public void SetRect(float x, float y, float width, float height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

/// <summary>Listeners run when the value changes and once when the widget starts.</summary>
public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set {
			float clamped = Math.Clamp(value, 0f, 1f);
			if (clamped != mValue) {
				mValue = clamped;
				Changed();
			}
		}
	}

	public virtual void Start() { Changed(); }

	private void Changed()
	{
		UIProgressBar previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private bool mValue;

	public bool value
	{
		get { return mValue; }
		set {
			if (value != mValue) {
				mValue = value;
				Changed();
			}
		}
	}

	public virtual void Start() { Changed(); }

	private void Changed()
	{
		UIToggle previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}
}

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate existing = list.FirstOrDefault(d => d.callback == callback);
		if (existing == null) {
			existing = new EventDelegate(callback);
			list.Add(existing);
		}
		return existing;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToList()) {
			d.callback();
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go) { return go.GetComponent<UIEventListener>(); }
}

public static class UICamera
{
	/// <summary>A touch on the object: press, release, then click, as NGUI sends them. A disabled
	/// UIButton or an inactive object takes no tap.</summary>
	public static bool Tap(GameObject go)
	{
		UIButton button;
		UIEventListener listener;
		if (!go.activeInHierarchy || (go.TryGetComponent(out button) && !button.isEnabled)) {
			return false;
		}
		if (go.TryGetComponent(out listener)) {
			listener.onPress?.Invoke(go, true);
			listener.onPress?.Invoke(go, false);
			listener.onClick?.Invoke(go);
		}
		return true;
	}
}

/// <summary>A tween, as placed in a scene it starts disabled; Begin or Play runs it from its
/// beginning after its delay, and on finishing it runs its callbacks with current set to it.</summary>
public abstract class UITweener : MonoBehaviour
{
	public static UITweener current;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float elapsed = -1f;

	protected UITweener() { enabled = false; }

	protected abstract void Sample(float factor);

	protected override void OnEnabled() { elapsed = -1f; }

	public virtual void Update()
	{
		elapsed = elapsed < 0f ? 0f : elapsed + Time.deltaTime;
		if (elapsed < delay) {
			return;
		}
		float factor = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
		Sample(factor);
		if (factor >= 1f) {
			enabled = false;
			UITweener previous = current;
			current = this;
			EventDelegate.Execute(onFinished);
			current = previous;
		}
	}

	public void Play(bool forward) { enabled = true; }

	public void ResetToBeginning()
	{
		elapsed = -1f;
		Sample(0f);
	}

	public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }

	/// <summary>The object's tween of this kind, set to run afresh for the duration.</summary>
	protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		tween.enabled = false;
		tween.delay = 0f;
		tween.duration = duration;
		tween.onFinished.Clear();
		tween.enabled = true;
		return tween;
	}

	/// <summary>With no duration the tween lands at once.</summary>
	protected static T Launch<T>(T tween) where T : UITweener
	{
		if (tween.duration <= 0f) {
			tween.Sample(1f);
			tween.enabled = false;
		}
		return tween;
	}

	protected UIRect rect
	{
		get {
			UIRect found;
			return gameObject.TryGetComponent(out found) ? found : gameObject.AddComponent<UIWidget>();
		}
	}
}

public class TweenAlpha : UITweener
{
	public float from, to;

	protected override void Sample(float factor) { rect.alpha = from + (to - from) * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Prepare<TweenAlpha>(go, duration);
		tween.from = tween.rect.alpha;
		tween.to = alpha;
		return Launch(tween);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Prepare<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return Launch(tween);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Prepare<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return Launch(tween);
	}
}

public class TweenRotation : UITweener
{
	public Quaternion from, to;

	protected override void Sample(float factor) { transform.localRotation = Quaternion.Lerp(from, to, factor); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = Prepare<TweenRotation>(go, duration);
		tween.from = go.transform.localRotation;
		tween.to = rot;
		return Launch(tween);
	}
}

public class TweenHeight : UITweener
{
	public int from, to;

	protected override void Sample(float factor) { GetComponent<UIWidget>().height = (int)Math.Round(from + (to - from) * factor); }

	public static TweenHeight Begin(UIWidget widget, float duration, int height)
	{
		TweenHeight tween = Prepare<TweenHeight>(widget.gameObject, duration);
		tween.from = widget.height;
		tween.to = height;
		return Launch(tween);
	}
}

public class TweenWidth : UITweener
{
	public int from, to;

	protected override void Sample(float factor) { GetComponent<UIWidget>().width = (int)Math.Round(from + (to - from) * factor); }

	public static TweenWidth Begin(UIWidget widget, float duration, int width)
	{
		TweenWidth tween = Prepare<TweenWidth>(widget.gameObject, duration);
		tween.from = widget.width;
		tween.to = width;
		return Launch(tween);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Sample(float factor) { GetComponent<UIWidget>().color = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Prepare<TweenColor>(go, duration);
		tween.from = tween.GetComponent<UIWidget>().color;
		tween.to = color;
		return Launch(tween);
	}
}

public class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	/// <summary>A copy of the prefab, with its components and children, under the parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Host.Clone(prefab, parent.transform);
		child.transform.localPosition = new Vector3(0f, 0f, 0f);
		child.transform.localScale = new Vector3(1f, 1f, 1f);
		return child;
	}

	/// <summary>No sound out here: the clip played is printed.</summary>
	public static void PlaySound(AudioClip clip)
	{
		if (clip != null) {
			Debug.Log("PlaySound " + clip.name + " (" + clip.bytes.Length + " bytes)");
		}
	}
}
