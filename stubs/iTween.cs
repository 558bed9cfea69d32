// Stand-in for the iTween script package, written from GUIScript's calls: ValueTo runs a tween on an
// object over game time and sends the value to a method of that object every frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	private static List<iTween> running = new List<iTween>();
	
	private Hashtable args;
	private float elapsed;
	
	/// <summary>
	/// Pairs of name and value. Names are matched in any case, so "onUpdate" and "onupdate" are one.
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}
	
	/// <summary>
	/// Tweens from "from" to "to" (numbers or Vector3) over "time" seconds, eased by "easeType".
	/// A "pingPong" loopType runs back and forth until stopped; otherwise "oncomplete" is sent at
	/// the end.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		running.Add(tween);
	}
	
	public static void Stop() {
		foreach (iTween tween in running) {
			Destroy(tween);
		}
		running.Clear();
	}
	
	private void Update () {
		elapsed += Time.deltaTime;
		float progress = elapsed / Convert.ToSingle(args["time"]);
		bool complete = false;
		if ("pingPong".Equals(args["loopType"] as string, StringComparison.OrdinalIgnoreCase)) {
			progress = Mathf.PingPong(progress, 1);
		} else if (progress >= 1) {
			progress = 1;
			complete = true;
		}
		float eased = Ease(args["easeType"] as string, progress);
		object value;
		if (args["from"] is Vector3) {
			Vector3 from = (Vector3)args["from"];
			value = from + ((Vector3)args["to"] - from) * eased;
		} else {
			float from = Convert.ToSingle(args["from"]);
			value = from + (Convert.ToSingle(args["to"]) - from) * eased;
		}
		if (args["onupdate"] is string) {
			SendMessage((string)args["onupdate"], value);
		}
		if (complete) {
			running.Remove(this);
			Destroy(this);
			if (args["oncomplete"] is string) {
				SendMessage((string)args["oncomplete"]);
			}
		}
	}
	
	private static float Ease(string easeType, float t) {
		switch (easeType) {
			case "easeOutQuad":
				return t * (2 - t);
			case "easeInOutQuad":
				return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			default:
				return t;
		}
	}
}
