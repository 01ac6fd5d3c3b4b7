// Replacement for the iTween tweening library, written from its callers: MoveTo, PunchScale and
// ShakePosition run as a component on the target, linear, on scaled time (Time.deltaTime).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Punch, Shake }

	Kind kind;
	Vector3 from, to;
	float duration, elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// To "position" over "time" seconds, or at "speed" units a second.
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Vector3 to = (Vector3)args["position"];
		float time = args.ContainsKey ("time") ? System.Convert.ToSingle (args["time"])
			: Vector3.Distance (target.transform.position, to) / System.Convert.ToSingle (args["speed"]);
		Begin (target, Kind.Move, target.transform.position, to, time);
	}

	// Swells the scale by "amount" and brings it back over "time".
	public static void PunchScale (GameObject target, Hashtable args)
	{
		Begin (target, Kind.Punch, target.transform.localScale, (Vector3)args["amount"], System.Convert.ToSingle (args["time"]));
	}

	// Jitters the position within amount for time seconds, then puts it back.
	public static void ShakePosition (GameObject target, Vector3 amount, float time)
	{
		Begin (target, Kind.Shake, target.transform.position, amount, time);
	}

	static void Begin (GameObject target, Kind kind, Vector3 from, Vector3 to, float duration)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float f = duration > 0 && elapsed < duration ? elapsed / duration : 1f;
		if (kind == Kind.Move) {
			transform.position = from + (to - from) * f;
		} else if (kind == Kind.Punch) {
			transform.localScale = from + to * (float)System.Math.Sin (System.Math.PI * f);
		} else {
			transform.position = f < 1f ? from + new Vector3 (Random.Range (-to.x, to.x), Random.Range (-to.y, to.y), Random.Range (-to.z, to.z)) : from;
		}
		if (f >= 1f) Destroy (this);
	}
}
