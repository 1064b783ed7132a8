// Stand-in for Behavior Designer (Opsive): no task tree runs here, so an event sent to a BehaviorTree changes nothing.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public abstract class Behavior : MonoBehaviour
	{
		public void SendEvent<T>(string name, T arg1)
		{
		}
	}

	public class BehaviorTree : Behavior { }
}
