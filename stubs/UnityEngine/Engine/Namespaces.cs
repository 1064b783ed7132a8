// Stand-in for UnityEngine (Unity engine): namespaces the scripts import without using their types (uGUI, SocialPlatforms), each with one type so the imports resolve.
namespace UnityEngine.UI
{
	public class CanvasScaler : Behaviour { }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(System.Action<bool> callback);
	}
}
