using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FOM.GameServer;
using ShareLogic;
using SyleRen.Network.Http;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.DataSerializer;
using SyleRen.Network.Packet.Headers;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Xunit;

namespace FOMClient.Tests
{
	public class RequesterTests
	{
		/// <summary>
		/// The serializers are static and shared by every test: the request model encodes what the
		/// client sends and the response model decodes replies, for both the TCP and HTTP
		/// requesters.
		/// </summary>
		static readonly ProtoBufSerializerWithTypeModel RequestModel = new ProtoBufSerializerWithTypeModel(ClientPacketCompiler.ExportTypeModelRequest());
		static readonly ProtoBufSerializerWithTypeModel ResponseModel = new ProtoBufSerializerWithTypeModel(ClientPacketCompiler.ExportTypeModelResponse());

		/// <summary>
		/// xUnit builds a new instance per test, so these lists start empty in each test; the
		/// requester's error callback appends to errors and its token callback appends each issued
		/// token.
		/// </summary>
		readonly List<FOMTcpRequester.FOMTcpRequesterError> errors = new List<FOMTcpRequester.FOMTcpRequesterError>();
		readonly List<string> tokens = new List<string>();

		FOMTcpRequester CreateTcpRequester(int port)
		{
			// Every TCP requester targets loopback on the given port, pairs a binary-header packet
			// serializer with each model, and ignores the system error argument of the error
			// callback.
			return new FOMTcpRequester("127.0.0.1", port, 1024, 8192, 3.0, 0.05, 2, 5.0,
				new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), RequestModel),
				new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), ResponseModel),
				(error, systemError) => errors.Add(error), (userKey, userToken) => tokens.Add(userToken));
		}

		// steps frames with the real time that passed, as the player loop does
		static void Pump(Action<double> update, Func<bool> done)
		{
			var watch = Stopwatch.StartNew();
			TimeSpan last = TimeSpan.Zero;
			while (!done())
			{
				// Bounds every pump loop at 20 seconds, so a requester that never finishes fails
				// the test instead of hanging it.
				Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
				TimeSpan now = watch.Elapsed;
				// Passes the seconds since the previous iteration, so requester timers advance by
				// real time; the first delta counts from the stopwatch start.
				update((now - last).TotalSeconds);
				last = now;
				Thread.Sleep(5);
			}
		}

		[Fact]
		public void TcpRequestGetsItsTypedResponseThroughXor()
		{
			using (var server = new GameServerStandIn(0, 0))
			{
				FOMTcpRequester requester = CreateTcpRequester(server.TcpPort);
				NickAndTownNameCheckResponse? answer = null;
				requester.Send<NickAndTownNameCheckRequest, NickAndTownNameCheckResponse>(new NickAndTownNameCheckRequest { NickName = "momo", TownName = "sunny" }, packet => answer = packet.Data);

				Pump(requester.Update, () => answer != null);
				// One tuple assertion checks that the response carries result 0 and the same names
				// that were sent.
				Assert.Equal((0, "momo", "sunny"), (answer.Value.ResultNumber, answer.Value.NickName, answer.Value.TownName));
				Assert.Empty(errors);
			}
		}

		[Fact]
		public void ServerBusyIsRetriedThenAnswered()
		{
			using (var server = new GameServerStandIn(0, 0))
			{
				FOMTcpRequester requester = CreateTcpRequester(server.TcpPort);
				server.QueueSystemError(702);
				ServerTimeResponse? answer = null;
				requester.Send<ServerTimeRequest, ServerTimeResponse>(new ServerTimeRequest(), packet => answer = packet.Data);

				Pump(requester.Update, () => answer != null);
				Assert.Equal(2, server.Received.Count);
				Assert.Empty(errors);
			}
		}

		[Fact]
		public void InvalidTokenIsRefreshedAndTheRequestResentWithTheNewToken()
		{
			using (var server = new GameServerStandIn(0, 0))
			{
				FOMTcpRequester requester = CreateTcpRequester(server.TcpPort);
				requester.SetUserAccessInfo(7, "uuid-7");
				// Waiting for one issued token and an empty reserved queue ensures the later send
				// starts with that first token.
				Pump(requester.Update, () => tokens.Count == 1 && !requester.IsRservedRequestQueue);
				Assert.Equal(tokens[0], requester.UserToken);

				// Queues error 105; the test expects a second, different token to be fetched and
				// the request to be resent.
				server.QueueSystemError(105);
				CashShopEventListResponse? answer = null;
				requester.Send<CashShopEventListRequest, CashShopEventListResponse>(new CashShopEventListRequest { TransactionSerial = 41, UserKey = 7 }, packet => answer = packet.Data);

				Pump(requester.Update, () => answer != null);
				Assert.Equal(2, tokens.Count);
				Assert.NotEqual(tokens[0], tokens[1]);
				var sent = server.Received.OfType<CashShopEventListRequest>().ToList();
				Assert.Equal(new[] { tokens[0], tokens[1] }, sent.Select(r => r.UserToken));
				Assert.Equal(41, answer.Value.TransactionSerial);
			}
		}

		[Fact]
		public void NothingListeningEndsInTheErrorCallbackAfterTheRetries()
		{
			// Binding port 0 and then stopping the listener yields a loopback port with nothing
			// listening on it.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			FOMTcpRequester requester = CreateTcpRequester(port);
			bool answered = false;
			requester.Send<ServerTimeRequest, ServerTimeResponse>(new ServerTimeRequest(), packet => answered = true);

			Pump(requester.Update, () => errors.Count > 0);
			// Exactly one FAILED_CONNECT is reported, the success callback never runs, and no
			// request is left reserved.
			Assert.Equal(new[] { FOMTcpRequester.FOMTcpRequesterError.FAILED_CONNECT }, errors);
			Assert.False(answered);
			Assert.False(requester.IsRservedRequestQueue);
		}

		[Fact]
		public void FriendPageAnswersThroughFomHttpRequester()
		{
			using (var server = new GameServerStandIn(0, 0))
			{
				var requester = new FOMHttpRequester(7, "token", string.Format("http://127.0.0.1:{0}", server.HttpPort), RequestModel, ResponseModel);
				FriendUserMyFriendResponse? answer = null;
				requester.SendRequestCallback<FriendUserMyFriendRequest, FriendUserMyFriendResponse>("FriendMyFriendList", new FriendUserMyFriendRequest { TransactionSerial = 9 }, response => answer = response);

				Pump(requester.Update, () => answer != null);
				Assert.Equal(0, answer.Value.ResultNumber);
				// Single also proves the friend request arrived exactly once, carrying serial 9.
				Assert.Equal(9, server.Received.OfType<FriendUserMyFriendRequest>().Single().TransactionSerial);
			}
		}

		[Fact]
		public void HttpRequesterForClientPostsBase64AndDispatchesTheResponse()
		{
			using (var server = new GameServerStandIn(0, 0))
			{
				var requester = new HttpRequesterForClient<FixedSizeHttpBinaryHeader>(string.Format("http://127.0.0.1:{0}", server.HttpPort), null,
					new HttpBasicSerializer(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(new FixedSizeHttpBinaryHeaderSerializer(), RequestModel)),
					new HttpBasicSerializer(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(new FixedSizeHttpBinaryHeaderSerializer(), ResponseModel)), 3);
				// Registers the request type under the name NickAndTownNameCheckRequest before
				// sending it.
				requester.Bind<NickAndTownNameCheckRequest>("NickAndTownNameCheckRequest");
				NickAndTownNameCheckResponse? answer = null;
				// The string state comes back to the success callback unchanged, the failure
				// callback fails the test, and the timeout is five seconds.
				requester.Request<NickAndTownNameCheckRequest, NickAndTownNameCheckResponse, string>(new NickAndTownNameCheckRequest { NickName = "momo" }, "delivered",
					(response, delivery) => { Assert.Equal("delivered", delivery); answer = response; }, (state, message) => Assert.Fail(message), TimeSpan.FromSeconds(5), 0, false);

				// This requester's Update takes a TimeSpan, so the pump's seconds are converted.
				Pump(dt => requester.Update(TimeSpan.FromSeconds(dt)), () => answer != null);
				Assert.Equal("momo", answer.Value.NickName);
			}
		}

		[Fact]
		public void CustomCertificateCallbackAcceptsOnlyACertificateWithoutErrors()
		{
			// The flag is static, so setting it changes ServicePointManager's callback for the
			// whole process.
			HttpsCertificateSupport.IsUseCustomCertificateValidationCallback = true;
			try
			{
				// Picks from the invocation list the one delegate declared by
				// HttpsCertificateSupport, ignoring any other handlers.
				var check = ServicePointManager.ServerCertificateValidationCallback.GetInvocationList().Cast<System.Net.Security.RemoteCertificateValidationCallback>()
					.Single(callback => callback.Method.DeclaringType == typeof(HttpsCertificateSupport));
				// Called with null sender, certificate and chain, the check accepts
				// SslPolicyErrors.None and rejects chain errors.
				Assert.True(check(null, null, null, System.Net.Security.SslPolicyErrors.None));
				Assert.False(check(null, null, null, System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors));
			}
			finally
			{
				// Reset in finally so a failed assertion does not leave the process-wide hook
				// enabled for later tests.
				HttpsCertificateSupport.IsUseCustomCertificateValidationCallback = false;
			}
		}
	}
}
