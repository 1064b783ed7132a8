// Stand-in for UnityEngine (Unity engine): Object.Instantiate: a deep copy of a GameObject tree and its components, copying serialized fields
// (public or [SerializeField]) and pointing references inside the copied tree at their copies, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags k_Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			switch (original)
			{
				case GameObject go:
					return CloneTree(go, map);
				case Component c:
					CloneTree(c.gameObject, map);
					return (Object)map[c];
				default:
					var copy = (Object)NewInstance(original.GetType());
					CopyFields(original, copy, map, 0);
					copy.name = original.name + "(Clone)";
					return copy;
			}
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject root = CreateCopies(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, pair.Value, map, 0);
			EngineCore.Refresh(root);
			return root;
		}

		static GameObject CreateCopies(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, dt = go.transform;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				EngineCore.RemoveRoot(go);
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			map[src] = go;
			map[st] = dt;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || !c.IsAlive)
					continue;
				Component copy = EngineCore.AddComponent(go, c.GetType(), false);
				if (c is Behaviour b)
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				map[c] = copy;
			}
			foreach (Transform child in st.m_Children)
				if (child.IsAlive)
					CreateCopies(child.gameObject, dt, map);
			return go;
		}

		static bool IsEngineBase(Type t) =>
			t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
			|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);

		// Fields declared in this stand-in assembly are all copied (they stand for Unity's native state); the scripts' fields
		// are copied when Unity would serialize them.
		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(k_Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)))
						continue;
					if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField)))
						continue;
					if (!IsSerializable(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map, depth));
				}
			}
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			// Lists and arrays of lists or arrays pass this check and get copied here. Unity does
			// not serialize such nested containers and does not carry them into the clone.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer)
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object Remap(object value, Dictionary<object, object> map, int depth)
		{
			switch (value)
			{
				// Null stays null here for every field. Unity's serializer cannot keep null in a
				// field of a serializable plain class and gives the copy a new instance instead.
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out object mapped) ? mapped : o;
				case string _:
					return value;
				case Array a:
				{
					Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++)
						copy.SetValue(Remap(a.GetValue(i), map, depth), i);
					return copy;
				}
				case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
				{
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
						copy.Add(Remap(item, map, depth));
					return copy;
				}
			}
			Type type = value.GetType();
			if (type.IsValueType)
				return value;
			// Plain nested objects deeper than seven levels become null here, while Unity's
			// serializer stops at a depth of ten.
			if (depth >= 7)
				return null;
			object obj = NewInstance(type);
			CopyFields(value, obj, map, depth + 1);
			return obj;
		}

		static object NewInstance(Type type) =>
			type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
	}
}
