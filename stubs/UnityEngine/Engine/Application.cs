// Stand-in for UnityEngine (Unity engine): Application, SystemInfo, Screen, Input and Debug (to the console, with Application.logMessageReceived).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		public static event LogCallback logMessageReceived;

		public static string persistentDataPath => PlayerLoopStandIn.PersistentDataPath;
		public static RuntimePlatform platform => PlayerLoopStandIn.Platform;
		public static SystemLanguage systemLanguage => PlayerLoopStandIn.Language;
		public static string version => PlayerLoopStandIn.Version;
		/// <summary>
		/// Always reports a local-area connection here. Unity reports the device's actual
		/// reachability, including NotReachable when offline.
		/// </summary>
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void Quit()
		{
			PlayerLoopStandIn.QuitRequested = true;
			EngineCore.BroadcastQuit();
		}

		/// <summary>
		/// Only logs the URL here, while Unity opens it in the system browser or app.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("[OpenURL] " + url);

		/// <summary>
		/// Only logs the file name and writes no image, unlike Unity, which saves a PNG screenshot.
		/// </summary>
		public static void CaptureScreenshot(string filename) => Debug.Log("[CaptureScreenshot] " + filename);

		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
		{
			callback?.Invoke(string.Empty, false, "Advertising identifier is not available.");
			return false;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
	}

	public static class SystemInfo
	{
		public static string deviceModel => "StandIn";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280×720 and settable here, while Unity's Screen.width and height are read-only
		/// and report the real display.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// No device: nothing is pressed unless a test sets it.
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static float GetAxis(string axisName) => 0f;
	}

	public static class Debug
	{
		static readonly object s_Lock = new object();

		public static void Log(object message) => Write(LogType.Log, message, null);
		public static void Log(object message, Object context) => Write(LogType.Log, message, null);
		public static void LogWarning(object message) => Write(LogType.Warning, message, null);
		public static void LogError(object message) => Write(LogType.Error, message, null);
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
		public static void LogException(Exception exception, Object context) => LogException(exception);

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message is Object o && !o ? "null" : message.ToString();
			if (type == LogType.Log ? PlayerLoopStandIn.LogToConsole : PlayerLoopStandIn.LogErrorsToConsole)
				lock (s_Lock)
				{
					if (type == LogType.Log)
						Console.Out.WriteLine(text);
					else
						Console.Error.WriteLine(string.Format("[{0}] {1}{2}", type, text, stackTrace != null ? Environment.NewLine + stackTrace : string.Empty));
				}
			Application.RaiseLog(text, stackTrace ?? string.Empty, type);
		}
	}
}
