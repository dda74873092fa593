// Stand-in for the iTween library: Hash, MoveTo (key "y"), FadeTo and FadeFrom (key "a", the alpha of
// the target's material colour). Each tween is a component on its target that waits its "delay" and
// then runs for "time" seconds over the frames, in scaled time, easing out exponentially.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	float time, delay, elapsed, from, to;
	bool begun, done;
	Func<float> read;
	Action<float> write;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		var t = target.transform;
		Launch(target, args, Convert.ToSingle(args["y"]), () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z));
	}

	public static void FadeTo(GameObject target, Hashtable args) {
		var m = target.renderer.material;
		Launch(target, args, Convert.ToSingle(args["a"]), () => m.color.a, a => m.color.a = a);
	}

	/// <summary>Sets the alpha to "a" at once and fades back to the alpha it had.</summary>
	public static void FadeFrom(GameObject target, Hashtable args) {
		var m = target.renderer.material;
		float alpha = m.color.a;
		m.color.a = Convert.ToSingle(args["a"]);
		Launch(target, args, alpha, () => m.color.a, a => m.color.a = a);
	}

	static void Launch(GameObject target, Hashtable args, float to, Func<float> read, Action<float> write) {
		var tween = target.AddComponent<iTween>();
		tween.time = Convert.ToSingle(args["time"]);
		tween.delay = Convert.ToSingle(args["delay"]);
		tween.to = to;
		tween.read = read;
		tween.write = write;
	}

	void Update() {
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) { begun = true; from = read(); }
		float t = Mathf.Clamp01((elapsed - delay) / time);
		write(from + (to - from) * (t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t)));
		done = t == 1;
	}
}
