/*
 * Checks NetworkManager against the fake server of a GameWorld: typed Send, HttpSend, the resource
 * server's state and version reads, and failure once the server is disposed. Each test starts a
 * call, steps the world until its callback or an error log arrives, and then checks the result.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Xunit;

namespace FOMClient.Tests
{
	[Collection("Engine")]
	public class NetworkManagerTests
	{
		[Fact]
		public void SendCallsItsHandlerOnTheMainThreadWithTheTypedResponse()
		{
			// Send returns true when it accepts the request; the answer echoes the nickname, and
			// the handler must run on the test's own thread, which steps the world.
			using (new GameWorld(false))
			{
				NickAndTownNameCheckResponse? answer = null;
				int handlerThread = 0;
				Assert.True(Undisposables.m_NetworkManager.Send<NickAndTownNameCheckRequest, NickAndTownNameCheckResponse>(new NickAndTownNameCheckRequest { NickName = "momo" },
					arg_Packet => { answer = arg_Packet.Data; handlerThread = Thread.CurrentThread.ManagedThreadId; }));

				GameWorld.Step(() => answer != null);
				Assert.Equal("momo", answer.Value.NickName);
				Assert.Equal(Thread.CurrentThread.ManagedThreadId, handlerThread);
			}
		}

		[Fact]
		public void HttpSendAnswersAFriendPage()
		{
			using (var world = new GameWorld(false))
			{
				FriendUserMyFriendResponse? answer = null;
				// HttpSend takes the name "FriendMyFriendList" and a typed request; the test
				// checks result 0 and that the request reached the server.
				Undisposables.m_NetworkManager.HttpSend<FriendUserMyFriendRequest, FriendUserMyFriendResponse>("FriendMyFriendList", new FriendUserMyFriendRequest { TransactionSerial = 5 }, arg_Response => answer = arg_Response);

				GameWorld.Step(() => answer != null);
				Assert.Equal(0, answer.Value.ResultNumber);
				Assert.Contains(world.Server.Received, arg_Request => arg_Request is FriendUserMyFriendRequest);
			}
		}

		[Fact]
		public void ServerStateAndVersionComeFromTheResourceServer()
		{
			using (var world = new GameWorld(false))
			{
				world.Server.ServerState = "Maintenance_Normal";
				object[] state = null;
				Undisposables.m_NetworkManager.ValidateServerState((arg_Result, arg_Params) => state = arg_Params);
				GameWorld.Step(() => state != null);
				// The first callback parameter is a JSON string whose "State" field is the state
				// the server was given.
				Assert.Equal("Maintenance_Normal", SimpleJSON.JSON.Parse((string)state[0])["State"].Value);

				bool? versionRead = null;
				// Once the server is disposed, the version read must report false.
				world.Server.Dispose();
				Undisposables.m_NetworkManager.ValidateVersion((arg_Result, arg_Params) => versionRead = arg_Result);
				GameWorld.Step(() => versionRead != null);
				Assert.False(versionRead.Value);
			}
		}

		[Fact]
		public void WithNoServerTheErrorCallbackFiresAfterTheRetries()
		{
			using (var world = new GameWorld(false))
			{
				world.Server.Dispose();
				var errors = new List<string>();
				// Collects error logs; the handler is removed right after the wait so it does not
				// keep catching logs from later tests.
				Application.LogCallback log = (arg_Text, arg_Stack, arg_Type) => { if (arg_Type == LogType.Error) errors.Add(arg_Text); };
				Application.logMessageReceived += log;
				bool answered = false;
				Undisposables.m_NetworkManager.Send<ServerTimeRequest, ServerTimeResponse>(new ServerTimeRequest(), arg_Packet => answered = true);

				// The call is retried before it fails, so the wait passes 30f to leave room for
				// the retries; the first error must name FAILED_CONNECT and the packet handler
				// must never run.
				GameWorld.Step(() => errors.Count > 0, 30f);
				Application.logMessageReceived -= log;
				Assert.Contains("FAILED_CONNECT", errors[0]);
				Assert.False(answered);
			}
		}
	}
}
