// Stand-in for the iTween plugin: ValueTo only, eased linearly in scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string onupdate;
	float from, to, time, start;

	// Sends the target's onupdate method a value from "from" to "to" every frame for "time" seconds.
	public static void ValueTo(GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		foreach (DictionaryEntry arg in args) {
			switch (((string)arg.Key).ToLowerInvariant()) {
				case "onupdate": tween.onupdate = (string)arg.Value; break;
				case "from": tween.from = Convert.ToSingle(arg.Value); break;
				case "to": tween.to = Convert.ToSingle(arg.Value); break;
				case "time": tween.time = Convert.ToSingle(arg.Value); break;
			}
		}
		tween.start = Time.time;
	}

	void Update() {
		bool done = Time.time >= start + time;
		gameObject.SendMessage(onupdate, done ? to : from + (to - from) * (Time.time - start) / time);
		if (done) Destroy(this);
	}
}
