/*
 * Signs the player in with an SNS account and hands the delegate the outcome, the account type and
 * a token (null on failure). Google Play goes through Social.localUser, Facebook logs in through
 * the Facebook SDK, and any other type fails at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using VELROVIK;

// SNS 계정 (구글 플레이, 페이스북) 으로 로그인하고 토큰을 넘겨준다.
public static class SNSHelper
{
	public delegate void AuthenticateDelegate(bool arg_Success, BenderTypes arg_Type, string arg_Token);

	public static void Authenticate(BenderTypes arg_Type, AuthenticateDelegate arg_Delegate)
	{
		switch (arg_Type)
		{
		case BenderTypes.GOOGLE_PLUS_ACCOUNT:
			Social.localUser.Authenticate((bool arg_Success) =>
			{
				arg_Delegate(arg_Success, arg_Type, arg_Success ? Social.localUser.id : null);
			});
			break;
		case BenderTypes.FACEBOOK_ACCOUNT:
			// When the SDK is not initialised yet, the login runs from FB.Init's callback.
			if (FB.IsInitialized)
				LoginFacebook(arg_Delegate);
			else
				FB.Init(() => LoginFacebook(arg_Delegate));
			break;
		default:
			DebugHelper.Log("[SNSHelper] {0} login is not supported", arg_Type);
			arg_Delegate(false, arg_Type, null);
			break;
		}
	}

	static void LoginFacebook(AuthenticateDelegate arg_Delegate)
	{
		FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, (ILoginResult arg_Result) =>
		{
			// Success needs no cancel, no error text and a non-null access token.
			bool success = !arg_Result.Cancelled && string.IsNullOrEmpty(arg_Result.Error) && arg_Result.AccessToken != null;
			arg_Delegate(success, BenderTypes.FACEBOOK_ACCOUNT, success ? arg_Result.AccessToken.TokenString : null);
		});
	}
}
