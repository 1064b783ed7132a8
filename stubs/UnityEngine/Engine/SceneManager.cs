// Stand-in for UnityEngine.SceneManagement (Unity engine): LoadScene/LoadSceneAsync take effect at the next frame: the old scene's
// objects (less DontDestroyOnLoad) are destroyed and PlayerLoopStandIn.SceneLoader builds the new one. Build index = the name's leading number.

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;
		internal int m_BuildIndex;

		public string name => m_Name;
		public int buildIndex => m_BuildIndex;
	}

	public static class SceneManager
	{
		static Scene s_Active = new Scene { m_Name = "Untitled", m_BuildIndex = -1 };
		static string s_Pending;
		static AsyncOperation s_PendingOp;

		public static Scene GetActiveScene() => s_Active;

		/// <summary>
		/// Any name is accepted here and loaded at the next ProcessPending, while Unity logs an
		/// error for a scene that is not in the build settings.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			s_Pending = sceneName;
			s_PendingOp = null;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			s_Pending = sceneName;
			s_PendingOp = new AsyncOperation { m_Progress = 0.9f };
			return s_PendingOp;
		}

		internal static void ProcessPending()
		{
			if (s_Pending == null || (s_PendingOp != null && !s_PendingOp.allowSceneActivation))
				return;
			string sceneName = s_Pending;
			AsyncOperation op = s_PendingOp;
			s_Pending = null;
			s_PendingOp = null;
			EngineCore.DestroyScene(false);
			s_Active = new Scene { m_Name = sceneName, m_BuildIndex = BuildIndexOf(sceneName) };
			Debug.Log(string.Format("[Scene] {0}", sceneName));
			PlayerLoopStandIn.SceneLoader?.Invoke(sceneName);
			op?.Complete();
		}

		internal static void ResetState()
		{
			s_Active = new Scene { m_Name = "Untitled", m_BuildIndex = -1 };
			s_Pending = null;
			s_PendingOp = null;
		}

		static int BuildIndexOf(string sceneName)
		{
			int i = 0, n = 0;
			while (i < sceneName.Length && char.IsDigit(sceneName[i]))
				n = n * 10 + (sceneName[i++] - '0');
			return i > 0 ? n : -1;
		}
	}
}
