// Stand-in for UnityEngine (Unity engine): UnityEngine.Object with Unity's "destroyed equals null" rule, Instantiate (deep copy of the tree), Destroy, DontDestroyOnLoad.
using System;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;

		readonly int m_InstanceID = Interlocked.Increment(ref s_NextId);
		string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name { get => m_Name; set => m_Name = value ?? string.Empty; }

		internal bool IsAlive => !m_Destroyed;

		public static implicit operator bool(Object o) => !(o is null) && !o.m_Destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_Destroyed, bNull = b is null || b.m_Destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other)
		{
			if (other == null)
				return m_Destroyed;
			return other is Object o && this == o;
		}

		public override int GetHashCode() => m_InstanceID;

		public override string ToString() => string.Format("{0} ({1})", name, GetType().FullName);

		public static Object Instantiate(Object original) => Cloner.Clone(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) EngineCore.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) EngineCore.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored here, while in Unity an asset is only destroyed when it
		/// is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
}
