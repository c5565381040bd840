// Stand-in for the iTween library: ValueTo tweens a value linearly and sends it to the onupdate method each frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	float from, to, time, end;
	string onupdate;
	bool done;

	public static Hashtable Hash(params object[] args){
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2){ hash[args[i]] = args[i + 1]; }
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args){
		var tween = target.AddComponent<iTween>();
		tween.from = (float)args["from"];
		tween.to = (float)args["to"];
		tween.time = (float)args["time"];
		tween.onupdate = (string)args["onupdate"];
		tween.end = Time.time + tween.time;
	}

	void Update(){
		if (done){ return; }
		done = Time.time >= end;
		gameObject.SendMessage(onupdate, done ? to : from + (to - from) * (1f - (end - Time.time) / time));
	}
}
