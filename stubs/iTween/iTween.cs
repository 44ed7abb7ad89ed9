// Replacement for iTween (not the plug-in): MoveTo and ScaleTo with the keys the game uses
// (position, scale, time, delay, oncomplete, oncompletetarget); easing and speed are ignored. The
// transform reaches the target over the time, then oncomplete is sent to the target object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	bool scale;
	bool begun;
	Vector3 from, to;
	float elapsed;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
		tween.to = (Vector3)args[scale ? "scale" : "position"];
	}

	float Number(string key) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0; }

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed - Number("delay");
		if(t < 0) return;
		if(!begun) { begun = true; from = scale ? transform.localScale : transform.position; }
		float time = Number("time");
		float k = time <= 0 ? 1 : Mathf.Clamp01(t / time);
		Vector3 now = from + (to - from) * k;
		if(scale) transform.localScale = now; else transform.position = now;
		if(k < 1) return;
		Destroy(this);
		if(args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], null);
		}
	}
}
