// Stand-in for UnityEngine (Unity engine): the engine's inside: live objects, lifecycle calls (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy found by reflection), Invoke timers, coroutines, Destroy and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class LifecycleMethods
	{
		public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationQuit;
	}

	internal static class EngineCore
	{
		const BindingFlags k_Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Name;
			public MethodInfo Method;
			public float Due;
		}

		sealed class PendingDestroy
		{
			public Object Target;
			public float Due;
		}

		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly Dictionary<Type, LifecycleMethods> s_MethodCache = new Dictionary<Type, LifecycleMethods>();
		internal static bool s_InEndOfFrame;
		internal static bool s_InFrame;

		// ---------------- roots and lookups

		internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
		internal static void RemoveRoot(GameObject go) => s_Roots.Remove(go);
		internal static GameObject[] Roots() => s_Roots.ToArray();

		internal static IEnumerable<Transform> Subtree(Transform t)
		{
			yield return t;
			foreach (Transform c in t.m_Children.ToArray())
				foreach (Transform d in Subtree(c))
					yield return d;
		}

		// ---------------- components and lifecycle

		internal static LifecycleMethods Methods(Type type)
		{
			lock (s_MethodCache)
			{
				if (s_MethodCache.TryGetValue(type, out LifecycleMethods m))
					return m;
				m = new LifecycleMethods
				{
					Awake = Find(type, "Awake"), Start = Find(type, "Start"), Update = Find(type, "Update"),
					LateUpdate = Find(type, "LateUpdate"), FixedUpdate = Find(type, "FixedUpdate"),
					OnEnable = Find(type, "OnEnable"), OnDisable = Find(type, "OnDisable"), OnDestroy = Find(type, "OnDestroy"),
					OnApplicationQuit = Find(type, "OnApplicationQuit"),
				};
				s_MethodCache[type] = m;
				return m;
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(name, k_Flags, null, Type.EmptyTypes, null);
				if (mi != null && !mi.IsAbstract && !mi.ContainsGenericParameters)
					return mi;
			}
			return null;
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(k_Flags))
				{
					if (mi.Name != name || mi.ContainsGenericParameters)
						continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 0)
						return mi;
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType || ps[0].IsOptional : ps[0].ParameterType.IsInstanceOfType(arg)))
						return mi;
				}
			return null;
		}

		internal static Component AddComponent(GameObject go, Type type, bool runLifecycle)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError(string.Format("AddComponent: {0} is not a component type.", type));
				return null;
			}
			if (type == typeof(Transform))
				return go.transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb)
			{
				mb.m_Methods = Methods(type);
				s_Behaviours.Add(mb);
				if (runLifecycle && go.activeInHierarchy)
					Reconcile(mb);
			}
			return c;
		}

		// Brings the Awake/OnEnable/OnDisable state of every behaviour under go in line with its active and enabled flags.
		internal static void Refresh(GameObject go)
		{
			foreach (Transform t in Subtree(go.transform))
				foreach (Component c in t.gameObject.m_Components.ToArray())
					if (c is MonoBehaviour mb && mb.IsAlive)
						Reconcile(mb);
		}

		static void Reconcile(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			if (go == null || !mb.IsAlive)
				return;
			bool active = go.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, mb.m_Methods.Awake);
				if (!mb.IsAlive)
					return;
				active = go.activeInHierarchy;
			}
			bool shouldBeEnabled = active && mb.m_Enabled && mb.m_Awoken;
			if (shouldBeEnabled && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Call(mb, mb.m_Methods.OnEnable);
			}
			else if (!shouldBeEnabled && mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Call(mb, mb.m_Methods.OnDisable);
			}
			if (!go.activeInHierarchy)
				StopCoroutines(mb, c => true);
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, params object[] args)
		{
			if (m == null)
				return null;
			try
			{
				return m.Invoke(mb, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, mb);
			}
			return null;
		}

		internal static bool SendMessage(GameObject go, string methodName, object value)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || !mb.IsAlive)
					continue;
				MethodInfo m = FindMethod(mb.GetType(), methodName, value);
				if (m == null)
					continue;
				any = true;
				object result = Call(mb, m, m.GetParameters().Length == 0 ? Array.Empty<object>() : new[] { value });
				if (result is IEnumerator routine)
					StartCoroutine(mb, routine, methodName);
			}
			return any;
		}

		// ---------------- frame phases

		internal static void RunStarts()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !mb.m_Awoken || !mb.IsAlive || !mb.isActiveAndEnabled)
						continue;
					mb.m_Started = true;
					any = true;
					if (Call(mb, mb.m_Methods.Start) is IEnumerator routine)
						StartCoroutine(mb, routine, "Start");
				}
				if (!any)
					return;
			}
		}

		internal static void RunUpdates(Func<LifecycleMethods, MethodInfo> pick)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				MethodInfo m = pick(mb.m_Methods);
				if (m != null && mb.m_Started && mb.IsAlive && mb.isActiveAndEnabled)
					Call(mb, m);
			}
		}

		internal static void BroadcastQuit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.IsAlive && mb.m_Awoken)
					Call(mb, mb.m_Methods.OnApplicationQuit);
		}

		// ---------------- Invoke

		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null);
			if (m == null || m.GetParameters().Length != 0)
			{
				Debug.LogError(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", mb.GetType().Name, name));
				return;
			}
			s_Invokes.Add(new InvokeEntry { Owner = mb, Name = name, Method = m, Due = Time.time + Math.Max(0f, time) });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name) => s_Invokes.RemoveAll(e => e.Owner == (object)mb && (name == null || e.Name == name));

		internal static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e))
					continue;
				if (!e.Owner.IsAlive)
				{
					s_Invokes.Remove(e);
					continue;
				}
				if (Time.time < e.Due)
					continue;
				s_Invokes.Remove(e);
				Call(e.Owner, e.Method);
			}
		}

		// ---------------- coroutines

		static readonly object s_NextFrame = new object();

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", mb.name));
				return null;
			}
			var c = new Coroutine { m_Owner = mb, m_Root = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)mb && match(c))
					Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Stack.Clear();
			s_Coroutines.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			if (c.m_Running)
				return;
			c.m_Running = true;
			try
			{
				while (!c.m_Done)
				{
					if (!c.m_Owner.IsAlive)
					{
						Finish(c);
						return;
					}
					IEnumerator top = c.m_Stack.Peek();
					bool moved;
					try
					{
						moved = top.MoveNext();
					}
					catch (Exception e)
					{
						Debug.LogException(e, c.m_Owner);
						Finish(c);
						return;
					}
					if (c.m_Done)
						return;
					if (!moved)
					{
						c.m_Stack.Pop();
						if (c.m_Stack.Count == 0)
						{
							Finish(c);
							foreach (Coroutine waiter in s_Coroutines.ToArray())
								if (waiter.m_Wait == c && s_InFrame && !s_InEndOfFrame)
									Advance(waiter);
							return;
						}
						continue;
					}
					object y = top.Current;
					if (y is IEnumerator nested && !(y is Coroutine))
					{
						c.m_Stack.Push(nested);
						continue;
					}
					SetWait(c, y);
					return;
				}
			}
			finally
			{
				c.m_Running = false;
			}
		}

		static void SetWait(Coroutine c, object y)
		{
			c.m_WaitFrame = Time.frameCount;
			switch (y)
			{
				case WaitForSeconds w:
					c.m_Wait = w;
					c.m_WaitUntilTime = Time.time + w.m_Seconds;
					break;
				case WaitForEndOfFrame _:
					c.m_Wait = y;
					if (!s_InFrame || s_InEndOfFrame)
						c.m_WaitFrame = Time.frameCount + 1;
					break;
				case Coroutine _:
				case AsyncOperation _:
					c.m_Wait = y;
					break;
				default:
					c.m_Wait = s_NextFrame;
					break;
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.m_Wait)
			{
				case WaitForSeconds _: return Time.time >= c.m_WaitUntilTime;
				case WaitForEndOfFrame _: return false;
				case Coroutine other: return other.m_Done;
				case AsyncOperation op: return op.isDone;
				default: return Time.frameCount > c.m_WaitFrame;
			}
		}

		internal static void RunCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && Ready(c))
					Advance(c);
		}

		internal static void RunEndOfFrameCoroutines()
		{
			s_InEndOfFrame = true;
			try
			{
				foreach (Coroutine c in s_Coroutines.ToArray())
					if (!c.m_Done && c.m_Wait is WaitForEndOfFrame && c.m_WaitFrame <= Time.frameCount)
						Advance(c);
			}
			finally
			{
				s_InEndOfFrame = false;
			}
		}

		// ---------------- Destroy

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
				return;
			}
			s_Destroys.Add(new PendingDestroy { Target = obj, Due = Time.time + delay });
		}

		internal static void RunDestroys(bool all)
		{
			foreach (PendingDestroy d in s_Destroys.ToArray())
			{
				if (!all && d.Due > Time.time)
					continue;
				s_Destroys.Remove(d);
				if (d.Target)
					DestroyNow(d.Target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			switch (obj)
			{
				case GameObject go:
					DestroyGameObject(go);
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
					break;
				case Component c:
					DestroyComponent(c);
					c.m_GameObject?.m_Components.Remove(c);
					break;
				default:
					obj.m_Destroyed = true;
					break;
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed)
				return;
			var all = new List<Transform>(Subtree(go.transform));
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.m_Components.ToArray())
					if (c is MonoBehaviour mb && mb.IsAlive && mb.m_OnEnableCalled)
					{
						mb.m_OnEnableCalled = false;
						Call(mb, mb.m_Methods.OnDisable);
					}
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.m_Components.ToArray())
					if (!(c is Transform))
						DestroyComponent(c);
			Transform tr = go.transform;
			if (tr.m_Parent != null)
				tr.m_Parent.m_Children.Remove(tr);
			else
				RemoveRoot(go);
			foreach (Transform t in all)
			{
				t.m_Destroyed = true;
				t.gameObject.m_Destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed)
				return;
			if (c is MonoBehaviour mb)
			{
				if (mb.m_OnEnableCalled)
				{
					mb.m_OnEnableCalled = false;
					Call(mb, mb.m_Methods.OnDisable);
				}
				if (mb.m_Awoken)
					Call(mb, mb.m_Methods.OnDestroy);
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		// Destroys every root (all of them, or all but the DontDestroyOnLoad ones), as a scene change does.
		internal static void DestroyScene(bool includePersistent)
		{
			foreach (GameObject go in Roots())
				if (includePersistent || !go.m_DontDestroyOnLoad)
					DestroyGameObject(go);
		}

		internal static void ResetAll()
		{
			DestroyScene(true);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
		}
	}
}
