using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FOM.Host
{
	/// <summary>
	/// Plays the Unity player's part: loads the first scene, steps frames and follows SceneManager.LoadScene.
	/// Scenes are not written: each scene gets one root object with the scene's own script.
	/// </summary>
	public static class Player
	{
		public static readonly Dictionary<string, string> SceneScripts = new Dictionary<string, string>
		{
			{ "0_Logo", "SceneManager_Logo" },
			{ "1_Update", "SceneManager_Update" },
			{ "2_Title", "SceneManager_Title" },
			{ "3_Character", "rootview_CharacterCreator" },
			{ "4_GamePlay", "sschd_City" },
			{ "5_Friend", "StartFriend" },
			{ "EmptyScene", "EmptyScene" },
		};

		/// the scene the host could not build, null while every scene loaded
		public static string MissingScene { get; private set; }

		public static void Start(string firstScene)
		{
			MissingScene = null;
			PlayerLoopStandIn.SceneLoader = LoadScene;
			SceneManager.LoadScene(firstScene);
		}

		public static void LoadScene(string sceneName)
		{
			string scriptName;
			Type script = SceneScripts.TryGetValue(sceneName, out scriptName) ? Type.GetType(scriptName + ", FOMClient") : null;
			if (script == null)
			{
				Console.WriteLine("scene {0}: its script {1} is not in the build yet", sceneName, scriptName ?? "(unknown)");
				MissingScene = sceneName;
				return;
			}
			new GameObject(scriptName).AddComponent(script);
		}

		static int Main(string[] args)
		{
			Start(args.Length > 0 ? args[0] : "0_Logo");

			// run until a scene cannot be built, the game quits, or nothing has moved on for a while
			float idleSeconds = args.Length > 1 ? float.Parse(args[1]) : 30f;
			string scene = null;
			float since = 0f;
			PlayerLoopStandIn.RunUntil(() =>
			{
				if (SceneManager.GetActiveScene().name != scene)
				{
					scene = SceneManager.GetActiveScene().name;
					since = Time.time;
				}
				return MissingScene != null || PlayerLoopStandIn.QuitRequested || Time.time - since > idleSeconds;
			}, float.MaxValue);

			Console.WriteLine("host: stopped in scene {0}{1}", scene, MissingScene != null ? " (its script is not in the build)" : PlayerLoopStandIn.QuitRequested ? " (the game quit)" : string.Format(" (no scene change for {0} s: the scene's objects are not written)", idleSeconds));
			return 0;
		}
	}
}
