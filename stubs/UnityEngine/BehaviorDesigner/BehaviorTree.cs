// Stand-in for Behavior Designer (Opsive): no task tree runs here; a BehaviorTree keeps the last event sent to it (name and argument)
// so that the state a script asked for can be read.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public abstract class Behavior : MonoBehaviour
	{
		public string m_LastEventName;
		public object m_LastEventArgument;

		public void SendEvent<T>(string name, T arg1)
		{
			m_LastEventName = name;
			m_LastEventArgument = arg1;
		}
	}

	public class BehaviorTree : Behavior { }
}
