// Stand-in for the iTween plugin, written from its callers: a tween is a component on the object
// it moves or scales, stepped each frame, easeType linear or spring, looptype pingPong or none.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private string type;
	private Vector3 from;
	private Vector3 to;
	private float time;
	private float passed;
	private bool spring;
	private bool pingPong;
	private string oncomplete;
	private GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves the object from the given x and y to where it stands now.
	/// </summary>
	public static void MoveFrom(GameObject target, Hashtable args) {
		Vector3 to = target.transform.position;
		iTween tween = start(target, "move", args, to);
		tween.from = new Vector3(value(args, "x", to.x), value(args, "y", to.y), to.z);
		target.transform.position = tween.from;
	}

	/// <summary>
	/// Scales the object from its scale now to the given x and y.
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 from = target.transform.localScale;
		iTween tween = start(target, "scale", args, new Vector3(value(args, "x", from.x), value(args, "y", from.y), from.z));
		tween.from = from;
	}

	/// <summary>
	/// Ends every tween.
	/// </summary>
	public static void Stop() {
		foreach (iTween tween in FindObjectsOfType<iTween>()) {
			tween.end();
		}
	}

	/// <summary>
	/// Ends the tweens of the given type ("move" or "scale") on the object.
	/// </summary>
	public static void Stop(GameObject target, string type) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			if (tween.type == type) {
				tween.end();
			}
		}
	}

	private static iTween start(GameObject target, string type, Hashtable args, Vector3 to) {
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.to = to;
		tween.time = value(args, "time", 1f);
		tween.spring = (string)args["easeType"] == "spring";
		tween.pingPong = (string)args["looptype"] == "pingPong";
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"] ?? target;
		return tween;
	}

	private static float value(Hashtable args, string key, float otherwise) {
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
	}

	private void end() {
		enabled = false;
		Destroy(this);
	}

	void Update() {
		passed += Time.deltaTime;
		float p = Mathf.Clamp01(passed / time);
		if (spring) {
			// Overshoots and settles: a cosine that dies away, exactly 0 at the start and 1 at the end.
			p = 1 - Mathf.Cos(p * 4.5f * Mathf.PI) * Mathf.Exp(-6 * p) * (1 - p);
		}
		Vector3 now = from + (to - from) * p;
		if (type == "move") {
			transform.position = now;
		} else {
			transform.localScale = now;
		}
		if (passed >= time - 0.0001f) {
			if (pingPong) {
				passed = 0;
				Vector3 back = from;
				from = to;
				to = back;
			} else {
				end();
				if (oncomplete != null) {
					oncompletetarget.SendMessage(oncomplete);
				}
			}
		}
	}
}
