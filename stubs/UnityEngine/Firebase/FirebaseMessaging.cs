// Stand-in for the Firebase Unity SDK (Messaging): there is no push service, so no token and no message ever arrive; topic calls are logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Messaging
{
	public class FirebaseMessage
	{
		public IDictionary<string, string> Data { get; set; }
		public string MessageType { get; set; }
		public string RawData { get; set; }
		public string To { get; set; }
		public string Error { get; set; }
	}

	public sealed class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; private set; }

		public TokenReceivedEventArgs(string token) { Token = token; }
	}

	public sealed class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }

		public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
	}

	public static class FirebaseMessaging
	{
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

		public static void Subscribe(string topic) => Debug.Log("[FirebaseMessaging] subscribe " + topic);
		public static void Unsubscribe(string topic) => Debug.Log("[FirebaseMessaging] unsubscribe " + topic);
	}
}
