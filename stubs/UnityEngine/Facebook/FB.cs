// Stand-in for the Facebook SDK for Unity (Facebook.Unity): initialises at once; no one can sign in here, so every login comes back cancelled.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public class AccessToken
	{
		public string TokenString { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			callback?.Invoke(new LoginResult());
		}

		class LoginResult : ILoginResult
		{
			public string Error => null;
			public bool Cancelled => true;
			public AccessToken AccessToken => null;
		}
	}
}
