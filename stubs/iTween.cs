// Stand-in for the iTween plug-in: Hash, and MoveTo that moves an object to the x, y, z given in
// the hash over "time" seconds, frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args){
		iTween tween = target.AddComponent<iTween>();
		tween.from = tween.to = target.transform.position;
		if(args.Contains("x")) tween.to.x = Convert.ToSingle(args["x"]);
		if(args.Contains("y")) tween.to.y = Convert.ToSingle(args["y"]);
		if(args.Contains("z")) tween.to.z = Convert.ToSingle(args["z"]);
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
	}

	void Update(){
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, elapsed / time);
		if(elapsed >= time)
			Destroy(this);
	}
}
