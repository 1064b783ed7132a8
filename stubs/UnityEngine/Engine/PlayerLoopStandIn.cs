// Stand-in for UnityEngine (Unity engine): the player loop a host drives: Step(deltaTime) runs one frame (scene change, Start, Update,
// Invoke timers, coroutines, LateUpdate, end-of-frame coroutines, Destroy); SceneLoader builds a scene; the roots of files are set here.
using System;
using System.IO;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerLoopStandIn
	{
		static string s_ContentRoot;
		static string s_PersistentDataPath;
		static readonly SemaphoreSlim s_NetworkSignal = new SemaphoreSlim(0);
		static int s_PendingNetwork;

		// Called with the scene name once the previous scene's objects are gone: builds the new scene's GameObjects.
		public static Action<string> SceneLoader { get; set; }

		// Folder holding 004_Assets/ (Resources are read from 004_Assets/src/Assets/Resources/ below it).
		// Default: $FOM_CONTENT_ROOT, else the nearest folder above the current directory or the program that has 004_Assets/.
		public static string ContentRoot
		{
			get => s_ContentRoot ??= Environment.GetEnvironmentVariable("FOM_CONTENT_ROOT") ?? FindContentRoot();
			set => s_ContentRoot = value;
		}

		public static string ResourcesRoot => Path.Combine(ContentRoot ?? ".", "004_Assets", "src", "Assets", "Resources");

		// Application.persistentDataPath. Default: $FOM_PERSISTENT_DATA_PATH, else <temp>/FOMClient/persistent. Created on first use.
		public static string PersistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
					PersistentDataPath = Environment.GetEnvironmentVariable("FOM_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "FOMClient", "persistent");
				return s_PersistentDataPath;
			}
			set
			{
				s_PersistentDataPath = Path.GetFullPath(value);
				Directory.CreateDirectory(s_PersistentDataPath);
			}
		}

		// The PlayerPrefs file. Default (null): PlayerPrefs.json in PersistentDataPath.
		public static string PlayerPrefsPath { get; set; }

		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage Language { get; set; } = SystemLanguage.Korean;
		public static string Version { get; set; } = "1.0.0";
		public static bool QuitRequested { get; internal set; }

		// Debug.Log goes to stdout, warnings, errors and exceptions to stderr, while these are on; Application.logMessageReceived gets all.
		public static bool LogToConsole { get; set; } = true;
		public static bool LogErrorsToConsole { get; set; } = true;

		public static void Step(float deltaTime)
		{
			if (deltaTime < 0f)
				deltaTime = 0f;
			EngineCore.s_InFrame = true;
			try
			{
				Time.s_UnscaledDeltaTime = deltaTime;
				Time.s_DeltaTime = deltaTime * Time.timeScale;
				Time.s_UnscaledTime += deltaTime;
				Time.s_Time += Time.s_DeltaTime;
				Time.s_FrameCount++;

				SceneManagement.SceneManager.ProcessPending();
				EngineCore.RunStarts();
				for (int i = 0; i < 50 && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time; i++)
				{
					Time.s_FixedTime += Time.fixedDeltaTime;
					EngineCore.RunUpdates(m => m.FixedUpdate);
				}
				if (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
					Time.s_FixedTime = Time.s_Time;
				EngineCore.RunUpdates(m => m.Update);
				EngineCore.RunInvokes();
				EngineCore.RunCoroutines();
				EngineCore.RunUpdates(m => m.LateUpdate);
				EngineCore.RunEndOfFrameCoroutines();
				EngineCore.RunDestroys(false);
			}
			finally
			{
				EngineCore.s_InFrame = false;
			}
		}

		// Steps frames of deltaTime until condition is true; while WWW requests are in flight a frame waits for them
		// up to deltaTime of real time, so game time does not outrun the network. False when timeoutSeconds of game time pass.
		public static bool RunUntil(Func<bool> condition, float timeoutSeconds = 30f, float deltaTime = 1f / 30f)
		{
			float end = Time.unscaledTime + timeoutSeconds;
			while (!condition())
			{
				if (Time.unscaledTime >= end)
					return false;
				if (Volatile.Read(ref s_PendingNetwork) > 0)
					s_NetworkSignal.Wait(TimeSpan.FromSeconds(deltaTime));
				Step(deltaTime);
			}
			return true;
		}

		// Destroys every object (DontDestroyOnLoad ones too), drops timers, coroutines and Resources.Register entries, and sets time back to zero.
		public static void Reset()
		{
			EngineCore.ResetAll();
			Resources.ClearRegistered();
			SceneManagement.SceneManager.ResetState();
			Time.s_Time = Time.s_UnscaledTime = Time.s_DeltaTime = Time.s_UnscaledDeltaTime = Time.s_FixedTime = 0f;
			Time.s_FrameCount = 0;
			Time.timeScale = 1f;
			QuitRequested = false;
		}

		internal static void NetworkStarted() => Interlocked.Increment(ref s_PendingNetwork);

		internal static void NetworkFinished()
		{
			Interlocked.Decrement(ref s_PendingNetwork);
			s_NetworkSignal.Release();
		}

		static string FindContentRoot()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "004_Assets")))
						return d.FullName;
			return null;
		}
	}
}
