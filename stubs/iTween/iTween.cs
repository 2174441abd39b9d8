// Stand-in for the iTween tweening library, written for this project: the calls this game makes
// (MoveTo, RotateTo, LookTo, LookUpdate, Stop, Count, Hash), each tween a component on the moved
// object that eases it to its target, or along its "path" of nodes, over the given time and then
// sends "oncomplete".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeInOutCubic, easeOutCubic, easeOutExpo }

	Hashtable m_args;
	bool m_rotate;
	Vector3 m_from, m_to;
	Vector3[] m_path;
	float m_time, m_elapsed;
	EaseType m_ease;
	bool m_realTime;
	float m_lastRealTime;
	bool m_done;

	/// <summary>Pairs of key and value into a Hashtable.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		// With an odd number of arguments the last key is dropped silently; iTween itself logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, false);
		if (args.Contains("path"))
		{
			Vector3[] nodes = (Vector3[])args["path"];
			tween.m_path = new Vector3[nodes.Length + 1];
			tween.m_path[0] = tween.m_from;
			nodes.CopyTo(tween.m_path, 1);
			tween.m_to = nodes[nodes.Length - 1];
		}
		else
			tween.m_to = PointOf(args["position"]);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, true);
		// A Transform given as "rotation", which iTween accepts, fails this cast.
		Vector3 to = args.Contains("rotation") ? (Vector3)args["rotation"] : tween.m_from;
		if (args.Contains("x")) to.x = ToFloat(args["x"]);
		if (args.Contains("y")) to.y = ToFloat(args["y"]);
		if (args.Contains("z")) to.z = ToFloat(args["z"]);
		tween.m_to = to;
	}

	public static void LookTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, true);
		tween.m_to = Quaternion.LookRotation(PointOf(args["looktarget"]) - target.transform.position).eulerAngles;
	}

	public static void LookUpdate(GameObject target, Vector3 looktarget, float time)
	{
		LookUpdate(target, Hash("looktarget", looktarget, "time", time));
	}

	/// <summary>One frame's step of turning toward "looktarget", damped over "time" seconds; "axis" keeps to one axis.</summary>
	public static void LookUpdate(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = t.eulerAngles;
		Vector3 goal = Quaternion.LookRotation(PointOf(args["looktarget"]) - t.position).eulerAngles;
		float step = Mathf.Clamp01(Time.deltaTime / (args.Contains("time") ? ToFloat(args["time"]) : 1f));
		Vector3 to = new Vector3(Mathf.LerpAngle(from.x, goal.x, step), Mathf.LerpAngle(from.y, goal.y, step), Mathf.LerpAngle(from.z, goal.z, step));
		string axis = args["axis"] as string;
		if (axis == "x") to = new Vector3(to.x, from.y, from.z);
		else if (axis == "y") to = new Vector3(from.x, to.y, from.z);
		else if (axis == "z") to = new Vector3(from.x, from.y, to.z);
		t.eulerAngles = to;
	}

	/// <summary>Number of tweens running on the object.</summary>
	public static int Count(GameObject target)
	{
		int count = 0;
		foreach (iTween tween in target.GetComponents<iTween>())
			if (!tween.m_done) count++;
		return count;
	}

	/// <summary>Stops every tween on the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Finish();
	}

	/// <summary>
	/// Launch reads only time, easetype and ignoretimescale. Other keys iTween honours, such as
	/// delay, islocal or oncompleteparams, are ignored, and oncomplete is sent without a parameter.
	/// </summary>
	static iTween Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_args = args;
		tween.m_rotate = rotate;
		tween.m_from = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.m_time = args.Contains("time") ? ToFloat(args["time"]) : 1f;
		// Only an EaseType value works here; iTween also takes the ease as a string name, which
		// this cast rejects.
		tween.m_ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.m_realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.m_lastRealTime = Time.realtimeSinceStartup;
		return tween;
	}

	static Vector3 PointOf(object value)
	{
		return value is Transform ? ((Transform)value).position : (Vector3)value;
	}

	static float ToFloat(object value)
	{
		return System.Convert.ToSingle(value);
	}

	void Update()
	{
		if (m_done)
			return;
		m_elapsed += m_realTime ? Time.realtimeSinceStartup - m_lastRealTime : Time.deltaTime;
		m_lastRealTime = Time.realtimeSinceStartup;
		float t = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
		float e = Ease(t);
		if (m_rotate)
			transform.eulerAngles = new Vector3(Mathf.LerpAngle(m_from.x, m_to.x, e), Mathf.LerpAngle(m_from.y, m_to.y, e), Mathf.LerpAngle(m_from.z, m_to.z, e));
		else
		{
			transform.position = m_path != null ? PathPoint(e) : Vector3.Lerp(m_from, m_to, e);
			if (m_args.Contains("looktarget"))
				transform.LookAt(PointOf(m_args["looktarget"]));
		}
		if (t >= 1f)
		{
			Finish();
			if (m_args.Contains("oncomplete"))
			{
				GameObject receiver = m_args.Contains("oncompletetarget") ? (GameObject)m_args["oncompletetarget"] : gameObject;
				receiver.SendMessage((string)m_args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>The point at fraction f of the path's length, on straight segments between its nodes.</summary>
	Vector3 PathPoint(float f)
	{
		float length = 0f;
		for (int i = 1; i < m_path.Length; i++) length += Vector3.Distance(m_path[i - 1], m_path[i]);
		float left = f * length;
		for (int i = 1; i < m_path.Length; i++)
		{
			float segment = Vector3.Distance(m_path[i - 1], m_path[i]);
			// Straight segments here, whereas iTween moves along a curve through the path's nodes.
			if (left <= segment && segment > 0f) return Vector3.Lerp(m_path[i - 1], m_path[i], left / segment);
			left -= segment;
		}
		return m_to;
	}

	void Finish()
	{
		m_done = true;
		Destroy(this);
	}

	float Ease(float t)
	{
		switch (m_ease)
		{
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)System.Math.Pow(2.0, -10.0 * t);
			default: return t;
		}
	}
}
