/*
 * Keeps an Action's method and, for instance methods, only a weak reference to its target, and
 * invokes the method through reflection.
 */
using System;
using System.Reflection;

namespace SyleRen.Cache
{
	/// <summary>
	/// 대상 객체를 붙잡지 않는 Action, 대상이 수거되면 호출되지 않는다
	/// </summary>
	public class WeakReferenceAction<T1, T2>
	{
		readonly WeakReference target;
		readonly MethodInfo method;
		readonly bool isStatic;

		public WeakReferenceAction(Action<T1, T2> action)
		{
			method = action.Method;
			isStatic = action.Target == null;
			target = isStatic ? null : new WeakReference(action.Target);
		}

		public bool IsAlive
		{
			get { return isStatic || target.IsAlive; }
		}

		public void Invoke(T1 arg1, T2 arg2)
		{
			object instance = isStatic ? null : target.Target;
			// Once the target has been collected, Invoke does nothing and raises no error, while a
			// static method always runs.
			if (!isStatic && instance == null)
				return;

			method.Invoke(instance, new object[] { arg1, arg2 });
		}
	}
}
