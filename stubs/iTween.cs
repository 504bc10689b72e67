// Stand-in for the iTween tweening library: only the members this game's scripts call, written
// from those callers.
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween, added to its target by MoveTo, ValueTo or ShakeRotation. A new tween of the
/// same kind on the same object takes over from the older one. A tween that does not loop
/// destroys itself when it ends.
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutElastic }
	public enum LoopType { none, pingPong }

	enum Kind { Move, Value, Shake }

	Kind kind;
	float time = 1f;
	float elapsed;
	EaseType easeType = EaseType.linear;
	LoopType loopType = LoopType.none;
	bool forward = true;
	bool begun;
	bool paused;
	// Set once this tween has been stopped or replaced (and its Destroy requested): Destroy only
	// takes effect at the end of the frame, so until then Update must do nothing.
	bool stopped;

	bool isLocal;
	Vector3 startPosition, endPosition;

	Color fromColor, toColor;
	string onUpdate, onComplete;

	Vector3 shakeAmount;
	Quaternion shakeRestore;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves to "position" over "time"; "islocal" moves localPosition.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = Launch(target, Kind.Move, args);
		tween.endPosition = (Vector3)args["position"];
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
	}

	/// <summary>Sends "onupdate" with the colour between "from" and "to" each frame, and "oncomplete" at the end of each leg.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		iTween tween = Launch(target, Kind.Value, args);
		tween.fromColor = (Color)args["from"];
		tween.toColor = (Color)args["to"];
		tween.onUpdate = args["onupdate"] as string;
		tween.onComplete = args["oncomplete"] as string;
	}

	/// <summary>Shakes the local rotation by up to amount degrees, fading out over time, then restores it.</summary>
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) {
		iTween tween = Launch(target, Kind.Shake, Hash("time", time));
		tween.shakeAmount = amount;
		tween.shakeRestore = target.transform.localRotation;
	}

	public static void Pause(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) tween.paused = true;
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Finish();
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args) {
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) old.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		if (args.Contains("time")) tween.time = System.Convert.ToSingle(args["time"]);
		if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
		return tween;
	}

	void Finish() {
		if (stopped) return;
		stopped = true;
		Destroy(this);
	}

	void Update() {
		if (stopped || paused) return;
		if (!begun) {
			begun = true;
			startPosition = isLocal ? transform.localPosition : transform.position;
		}

		elapsed += Time.deltaTime;
		bool legDone = time <= 0f || elapsed >= time;
		float t = legDone ? 1f : elapsed / time;
		float e = legDone ? 1f : Ease(t);
		// Position between the start and end values; a ping-pong leg going back runs end to start.
		float k = forward ? e : 1f - e;

		if (kind == Kind.Move) {
			Vector3 p = startPosition * (1f - k) + endPosition * k;
			if (isLocal) transform.localPosition = p;
			else transform.position = p;
		} else if (kind == Kind.Value) {
			Color c = new Color(
				fromColor.r * (1f - k) + toColor.r * k,
				fromColor.g * (1f - k) + toColor.g * k,
				fromColor.b * (1f - k) + toColor.b * k,
				fromColor.a * (1f - k) + toColor.a * k);
			if (onUpdate != null) gameObject.SendMessage(onUpdate, c);
		} else if (legDone) {
			transform.localRotation = shakeRestore;
		} else {
			float fade = 1f - t;
			Vector3 offset = new Vector3(
				Random.Range(-1f, 1f) * shakeAmount.x * fade,
				Random.Range(-1f, 1f) * shakeAmount.y * fade,
				Random.Range(-1f, 1f) * shakeAmount.z * fade);
			transform.localRotation = shakeRestore * Quaternion.Euler(offset);
		}

		if (!legDone) return;
		if (loopType == LoopType.none || kind == Kind.Shake) {
			Finish();
		} else {
			elapsed = time > 0f ? elapsed - time : 0f;
			forward = !forward;
		}
		// Sent last: the receiver may destroy this tween or start a new one.
		if (onComplete != null) gameObject.SendMessage(onComplete);
	}

	float Ease(float t) {
		if (easeType == EaseType.linear) return t;
		// easeOutElastic overshoots and settles: a sine wave of period 0.3 fading as 2^(-10t).
		if (t <= 0f) return 0f;
		if (t >= 1f) return 1f;
		return (float)System.Math.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
	}
}
