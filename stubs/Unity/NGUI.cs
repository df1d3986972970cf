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
	internal bool placeholder;

	/// <summary>A widget that a tween added before the scene's own one was asked for gives way to it.</summary>
	public virtual void Awake()
	{
		UIRect stand = (UIRect)gameObject.GetComponents(typeof(UIRect)).FirstOrDefault(r => ((UIRect)r).placeholder && r != this);
		if (stand != null) {
			alpha = stand.alpha;
			gameObject.components.Remove(stand);
			stand.destroyed = true;
		}
	}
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
		tween.elapsed = -1f;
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
			if (!gameObject.TryGetComponent(out found)) {
				found = gameObject.AddComponent<UIWidget>();
				found.placeholder = true;
			}
			return found;
		}
	}
}

/// <summary>A tween of one kind of value, from where the value stands to the target.</summary>
public abstract class UITweener<T> : UITweener
{
	public T from, to;

	protected abstract T value { get; set; }

	protected abstract T Blend(float factor);

	protected override void Sample(float factor) { value = Blend(factor); }

	protected static TTween Begin<TTween>(GameObject go, float duration, T target) where TTween : UITweener<T>
	{
		TTween tween = Prepare<TTween>(go, duration);
		tween.from = tween.value;
		tween.to = target;
		return Launch(tween);
	}
}

public class TweenAlpha : UITweener<float>
{
	protected override float value { get { return rect.alpha; } set { rect.alpha = value; } }

	protected override float Blend(float factor) { return from + (to - from) * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) { return Begin<TweenAlpha>(go, duration, alpha); }
}

public class TweenPosition : UITweener<Vector3>
{
	protected override Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override Vector3 Blend(float factor) { return Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}

public class TweenScale : UITweener<Vector3>
{
	protected override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override Vector3 Blend(float factor) { return Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}

public class TweenRotation : UITweener<Quaternion>
{
	protected override Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override Quaternion Blend(float factor) { return Quaternion.Lerp(from, to, factor); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) { return Begin<TweenRotation>(go, duration, rot); }
}

public class TweenHeight : UITweener<int>
{
	protected override int value { get { return GetComponent<UIWidget>().height; } set { GetComponent<UIWidget>().height = value; } }

	protected override int Blend(float factor) { return (int)Math.Round(from + (to - from) * factor); }

	public static TweenHeight Begin(UIWidget widget, float duration, int height) { return Begin<TweenHeight>(widget.gameObject, duration, height); }
}

public class TweenWidth : UITweener<int>
{
	protected override int value { get { return GetComponent<UIWidget>().width; } set { GetComponent<UIWidget>().width = value; } }

	protected override int Blend(float factor) { return (int)Math.Round(from + (to - from) * factor); }

	public static TweenWidth Begin(UIWidget widget, float duration, int width) { return Begin<TweenWidth>(widget.gameObject, duration, width); }
}

public class TweenColor : UITweener<Color>
{
	protected override Color value { get { return GetComponent<UIWidget>().color; } set { GetComponent<UIWidget>().color = value; } }

	protected override Color Blend(float factor) { return Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color) { return Begin<TweenColor>(go, duration, color); }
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
