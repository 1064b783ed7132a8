// Stand-in for UnityEngine (Unity engine): MonoBehaviour with Invoke timers and coroutines, run by PlayerLoopStandIn; ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;
		internal LifecycleMethods m_Methods;

		public void Invoke(string methodName, float time) => EngineCore.AddInvoke(this, methodName, time);
		public void CancelInvoke() => EngineCore.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => EngineCore.CancelInvoke(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => EngineCore.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineCore.FindMethod(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError(string.Format("Coroutine '{0}' couldn't be started!", methodName));
				return null;
			}
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return EngineCore.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) => EngineCore.StopCoroutines(this, c => c.m_Root == routine);
		public void StopCoroutine(Coroutine routine) => EngineCore.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => EngineCore.StopCoroutines(this, c => c.m_MethodName == methodName);
		public void StopAllCoroutines() => EngineCore.StopCoroutines(this, c => true);
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Unity calls a ScriptableObject's Awake and OnEnable when CreateInstance makes it, but
		/// this stub only runs the type's constructor (a non-public one too) and sets the name to
		/// empty, so neither method is called.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = string.Empty;
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame;
		internal float m_WaitUntilTime;
		internal bool m_Done;
		internal bool m_Running;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }


	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal volatile bool m_IsDone;
		internal float m_Progress;

		public bool isDone => m_IsDone;
		public float progress => m_IsDone ? 1f : m_Progress;
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			m_IsDone = true;
			completed?.Invoke(this);
		}
	}

	public static class Time
	{
		internal static float s_Time, s_UnscaledTime, s_DeltaTime, s_UnscaledDeltaTime, s_FixedTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float time => s_Time;
		public static float unscaledTime => s_UnscaledTime;
		public static float deltaTime => s_DeltaTime;
		public static float unscaledDeltaTime => s_UnscaledDeltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount => s_FrameCount;
		public static float timeScale { get => s_TimeScale; set => s_TimeScale = Math.Max(0f, value); }
	}
}
