// Stand-in for iTween (Pixelplacement's tween library): MoveTo/RotateTo/ScaleTo/PunchScale move the target evenly over "time" (after "delay")
// on Update, end exactly on the goal and then SendMessage "oncomplete" to "oncompletetarget" (default: the target); easing is not modelled.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack,
		easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	enum Kind { Move, Rotate, Scale, PunchScale }

	Kind m_Kind;
	Hashtable m_Args;
	bool m_Local;
	float m_Time = 1f, m_Delay, m_Elapsed;
	bool m_Began;
	Vector3 m_From, m_To;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);
	public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, Kind.PunchScale);

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			Destroy(t);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null)
			return;
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.m_Kind == kind)
				Destroy(old);
		var t = target.AddComponent<iTween>();
		t.m_Kind = kind;
		t.m_Args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		t.m_Local = t.m_Args["islocal"] is bool b && b;
		// Only "time" sets the duration here; a "speed" argument, which iTween turns into a
		// duration, is ignored, and the tween then takes 1 s.
		if (t.m_Args.ContainsKey("time"))
			t.m_Time = Convert.ToSingle(t.m_Args["time"]);
		if (t.m_Args.ContainsKey("delay"))
			t.m_Delay = Convert.ToSingle(t.m_Args["delay"]);
	}

	Vector3 Current
	{
		get
		{
			switch (m_Kind)
			{
				case Kind.Move: return m_Local ? transform.localPosition : transform.position;
				case Kind.Rotate: return m_Local ? transform.localEulerAngles : transform.eulerAngles;
				default: return transform.localScale;
			}
		}
		set
		{
			switch (m_Kind)
			{
				case Kind.Move: if (m_Local) transform.localPosition = value; else transform.position = value; break;
				case Kind.Rotate: if (m_Local) transform.localEulerAngles = value; else transform.eulerAngles = value; break;
				default: transform.localScale = value; break;
			}
		}
	}

	void Begin()
	{
		m_Began = true;
		m_From = Current;
		// Goals are read only as Vector3. iTween also accepts a Transform for "position" and
		// similar keys, which here is not recognised, so the goal falls back to "amount" or to the
		// start value.
		Vector3 goal = m_Args["position"] is Vector3 p && m_Kind == Kind.Move ? p
			: m_Args["scale"] is Vector3 s && m_Kind == Kind.Scale ? s
			: m_Args["rotation"] is Vector3 r && m_Kind == Kind.Rotate ? r
			: m_Args["amount"] is Vector3 a ? a
			: m_Kind == Kind.PunchScale ? Vector3.zero : m_From;
		if (m_Args.ContainsKey("x")) goal.x = Convert.ToSingle(m_Args["x"]);
		if (m_Args.ContainsKey("y")) goal.y = Convert.ToSingle(m_Args["y"]);
		if (m_Args.ContainsKey("z")) goal.z = Convert.ToSingle(m_Args["z"]);
		m_To = goal;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed < m_Delay)
			return;
		if (!m_Began)
			Begin();
		float f = m_Time <= 0f ? 1f : Mathf.Clamp01((m_Elapsed - m_Delay) / m_Time);
		if (m_Kind == Kind.PunchScale)
			Current = m_From + m_To * (Mathf.Sin(f * Mathf.PI * 4f) * (1f - f));
		else
			Current = Vector3.LerpUnclamped(m_From, m_To, f);
		if (f < 1f)
			return;
		Current = m_Kind == Kind.PunchScale ? m_From : m_To;
		Destroy(this);
		// Only oncomplete is sent; iTween's onstart and onupdate callbacks are never called in
		// this stub.
		if (m_Args["oncomplete"] is string method && method.Length > 0)
		{
			GameObject receiver = m_Args["oncompletetarget"] as GameObject ?? gameObject;
			if (receiver != null)
				receiver.SendMessage(method, m_Args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
