// Stand-in for the NGUI UI library: only the members that the game's scripts, the example's scene
// and the tests use, written from those callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A growable list that exposes its size; Remove takes out the first equal item.</summary>
public class BetterList<T> {
	T[] buffer = new T[8];
	public int size = 0;

	public T this[int i] {
		get { return buffer[i]; }
	}

	public void Add(T item) {
		if (size == buffer.Length) System.Array.Resize(ref buffer, buffer.Length * 2);
		buffer[size++] = item;
	}

	public bool Remove(T item) {
		for (int i = 0; i < size; i++) {
			if (!EqualityComparer<T>.Default.Equals(buffer[i], item)) continue;
			size--;
			System.Array.Copy(buffer, i + 1, buffer, i, size - i);
			buffer[size] = default(T);
			return true;
		}
		return false;
	}

	public T[] ToArray() {
		T[] items = new T[size];
		System.Array.Copy(buffer, items, size);
		return items;
	}
}

public static class NGUITools {
	public static void SetActiveSelf(GameObject go, bool state) {
		go.SetActive(state);
	}
}

public class UIWidget : MonoBehaviour {
	public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols);

	/// <summary>Called after the widget has added its geometry, with the index of its first vertex.</summary>
	public OnPostFillCallback onPostFill;

	protected Color mColor = Color.white;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha {
		set { mColor.a = value; }
	}
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 16;
}

public class UISprite : UIWidget {
}

public class UITexture : UISprite {
	/// <summary>The part of the texture shown, in 0..1 UV space.</summary>
	protected Rect mRect = new Rect(0f, 0f, 1f, 1f);
	/// <summary>Pixels trimmed from the left, bottom, right and top edges.</summary>
	public Vector4 border;
	public Texture mainTexture;

	/// <summary>Adds this widget's geometry; the game's texture widget overrides it.</summary>
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) {
	}

	/// <summary>
	/// Adds one quad over the widget's unit square, top edge first (top-right, top-left,
	/// bottom-left, bottom-right), with UVs from the outer rect and four colours of the widget's
	/// colour. A plain quad is not sliced, so inner is not used.
	/// </summary>
	protected void Fill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, Rect outer, Rect inner) {
		verts.Add(new Vector3(1f, 1f, 0f));
		verts.Add(new Vector3(0f, 1f, 0f));
		verts.Add(new Vector3(0f, 0f, 0f));
		verts.Add(new Vector3(1f, 0f, 0f));

		uvs.Add(new Vector2(outer.xMax, outer.yMax));
		uvs.Add(new Vector2(outer.xMin, outer.yMax));
		uvs.Add(new Vector2(outer.xMin, outer.yMin));
		uvs.Add(new Vector2(outer.xMax, outer.yMin));

		Color32 c = mColor;
		for (int i = 0; i < 4; i++) cols.Add(c);
	}
}

public class UISlider : MonoBehaviour {
	public float value;
}

/// <summary>
/// While enabled, the UILabel on the same object shows the key's text from the game's language
/// file, Resources/English.txt ("key = text" lines); a key the file lacks shows as itself.
/// </summary>
public class UILocalize : MonoBehaviour {
	static Dictionary<string, string> texts;
	string mKey;

	public string key {
		set { mKey = value; if (enabled) Localize(); }
	}

	void OnEnable() {
		Localize();
	}

	void Localize() {
		UILabel label = GetComponent<UILabel>();
		if (texts == null) {
			texts = new Dictionary<string, string>();
			foreach (string line in System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "English.txt"))) {
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
		string text;
		if (label != null && mKey != null) label.text = texts.TryGetValue(mKey, out text) ? text : mKey;
	}
}

/// <summary>
/// Moves a factor from 0 to 1 over duration seconds, after delay, and samples the subclass's
/// value at the eased factor. Enabling plays it; Once ends exactly at to, disables itself and
/// then sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseOut }
	public enum Style { Once, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;

	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	int mDirection = 1;
	// Delay is read at the first update after enabling or a reset, so it can be set after
	// PlayForward in the same frame.
	bool mStarted = false;
	float mDelayLeft = 0f;

	/// <summary>Subclasses apply their value at the eased factor (0 = from, 1 = to).</summary>
	protected abstract void Sample(float factor);

	void OnEnable() {
		mStarted = false;
	}

	void Update() {
		float dt = Time.deltaTime;
		if (!mStarted) {
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f) {
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		float step = duration > 0f ? dt / duration : 1f;

		if (style == Style.Once) {
			mFactor += mDirection * step;
			if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f)) {
				mFactor = mDirection > 0 ? 1f : 0f;
				Sample(mFactor);
				enabled = false;
				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
				return;
			}
		} else {
			// Unfolded onto a 0..2 cycle: the first half runs forward, the second back.
			float u = mDirection > 0 ? mFactor : 2f - mFactor;
			u += step;
			u -= 2f * (float)System.Math.Floor(u / 2f);
			if (u <= 1f) {
				mFactor = u;
				mDirection = 1;
			} else {
				mFactor = 2f - u;
				mDirection = -1;
			}
		}
		Sample(Ease(mFactor));
	}

	float Ease(float f) {
		return method == Method.EaseOut ? Mathf.Sin(f * Mathf.PI * 0.5f) : f;
	}

	/// <summary>Back to factor 0 (playing forward) showing from; the delay starts again.</summary>
	public void ResetToBeginning() {
		mFactor = 0f;
		mDirection = 1;
		mStarted = false;
		Sample(0f);
	}

	public void PlayForward() {
		Play();
	}

	public void Play() {
		mDirection = 1;
		enabled = true;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) {
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) {
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

public class TweenRotation : UITweener {
	/// <summary>Euler angles in degrees.</summary>
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) {
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}

/// <summary>Fades the UIWidget on the same object.</summary>
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	UIWidget mWidget;

	protected override void Sample(float factor) {
		if (mWidget == null) mWidget = GetComponent<UIWidget>();
		if (mWidget != null) mWidget.alpha = from * (1f - factor) + to * factor;
	}
}
