// Replacement for iTween: each tween is a component of its target that moves or scales it over frames.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	string tweenName, oncomplete;
	bool scale;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args) {
		var h=new Hashtable();
		for(int i=0; i<args.Length; i+=2) h[args[i]]=args[i+1];
		return h;
	}
	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
	public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, false);
	public static void MoveAdd(GameObject target, Vector3 amount, float time) => MoveTo(target, target.transform.position+amount, time);
	public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("scale", scale, "time", time));
	public static void ScaleTo(GameObject target, Hashtable args) => Add(target, args, true);
	public static void StopByName(string name) {
		foreach(var t in Host.scene.SelectMany(g => g.GetComponents<iTween>()).Where(t => t.tweenName==name)) Destroy(t);
	}

	static void Add(GameObject target, Hashtable args, bool scale) {
		var t=target.AddComponent<iTween>();
		t.scale=scale;
		t.tweenName=(string)args["name"];
		t.oncomplete=(string)args["oncomplete"];
		// A missing time makes the tween end on its first Update here, whereas iTween defaults to
		// one second.
		t.time=Convert.ToSingle(args["time"] ?? 0);
		t.from=t.current;
		var end=args[scale ? "scale" : "position"] is Vector3 v ? v : t.from;
		t.to=new Vector3(Axis(args, "x", end.x), Axis(args, "y", end.y), Axis(args, "z", end.z));
	}
	static float Axis(Hashtable args, string key, float value) => args[key]==null ? value : Convert.ToSingle(args[key]);

	Vector3 current {
		get => this.scale ? this.transform.localScale : this.transform.position;
		set { if(this.scale) this.transform.localScale=value; else this.transform.position=value; }
	}

	/// <summary>
	/// Motion here is linear and any EaseType in the hash is ignored, unlike iTween, which eases by
	/// default.
	/// </summary>
	void Update() {
		this.elapsed+=Time.deltaTime;
		float k=this.time>0 ? Math.Min(this.elapsed/this.time, 1) : 1;
		this.current=this.from+(this.to-this.from)*k;
		if(k<1) return;
		Destroy(this);
		if(this.oncomplete!=null) this.gameObject.SendMessage(this.oncomplete);
	}
}
