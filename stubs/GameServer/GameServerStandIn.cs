// Stand-in for the game's servers: not the real server. It answers every request with its paired
// response (ResultNumber 0, TransactionSerial echoed, same-named request fields echoed; a user key,
// UUID, token and its own "host:port" where the response has them), over the client's own protocols:
// TCP (18-byte header, XOR payload, protobuf) and HTTP (friend .aspx pages; the SyleRen base64 path).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ProtoBuf.Meta;
using SyleRen.Encript.StaticSizeEncripter;
using SyleRen.Network;
using SyleRen.Network.Http;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.DataSerializer;
using SyleRen.Network.Packet.Headers;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.Constants;

namespace FOM.GameServer
{
	public sealed class GameServerStandIn : IDisposable
	{
		// friend pages that the client calls, and the request each page reads
		static readonly Dictionary<string, string> PageRequests = new Dictionary<string, string>
		{
			{ "FriendMyFriendList", "FriendUserMyFriendRequest" },
			{ "FriendSearchList", "FriendUserSearchRequest" },
			{ "FriendSearchNominationList", "FriendUserSearchNominationRequest" },
			{ "FriendTownList_V1", "FriendUserTownInfoRequest" },
			{ "FriendAcceptHelpCheckList", "FriendUserMandAcceptHelpCheckListRequest" },
			{ "FriendGuestBookList", "FriendUserSearchGuestBookRequest" },
			{ "FriendGuestBookRemove", "FriendUserRemoveGuestBookRequest" },
			{ "FriendUserInfo", "FriendUserInfoRequest" },
			{ "FriendGuestBookCount", "FriendUserSearchGuestBookCountRequest" },
		};

		readonly TypeModel requestModel = ClientPacketCompiler.ExportTypeModelRequest();
		readonly TypeModel responseModel = ClientPacketCompiler.ExportTypeModelResponse();
		readonly Dictionary<int, Type> requestTypes = new Dictionary<int, Type>();
		readonly Dictionary<string, Type> responseTypes = new Dictionary<string, Type>();
		readonly XORStaticSizeEncripter requestDecripter = new XORStaticSizeEncripter(ClientShareEncriptKeys.PACKET_ENCRIPT_XOR_CLIENT_SEND_KEY_LIST);
		readonly XORStaticSizeEncripter responseEncripter = new XORStaticSizeEncripter(ClientShareEncriptKeys.PACKET_DECRIPT_XOR_CLIENT_RECV_KEY_LIST);
		readonly ConcurrentQueue<int> systemErrors = new ConcurrentQueue<int>();
		readonly TcpListener tcpListener;
		readonly HttpListener httpListener;
		readonly CancellationTokenSource stop = new CancellationTokenSource();
		long nextUserKey = 1000;

		/// requests received, in order (the request objects as read)
		public readonly ConcurrentQueue<object> Received = new ConcurrentQueue<object>();
		public int TcpPort { get; private set; }
		/// the server state and version the resource server reports ("State", "Version"), and the maintenance messages
		/// beside the state ("msg_Normal", "msg_DueTime", "msg_Emergency")
		public string ServerState = "Pass";
		public string MaintenanceMessage = "The servers are under maintenance.";
		public string MaintenanceDueTime = "Back soon";
		public string EmergencyMessage = "The servers are under emergency maintenance.";
		public string Version = "1.0.0";
		/// the folder served under /Patch/ (the patch list and the bundles)
		public string PatchFolder = FindPatchFolder();
		public int HttpPort { get; private set; }

		public GameServerStandIn(int tcpPort, int httpPort)
		{
			foreach (Type type in typeof(ClientPacketCompiler).Assembly.GetTypes().Where(t => typeof(IPacketData).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract))
			{
				if (type.Namespace == "VELROVIK.ClientServerPacket.ToServer")
					requestTypes[((IPacketData)Activator.CreateInstance(type)).packet_id] = type;
				else if (type.Namespace == "VELROVIK.ClientServerPacket.ToClient")
					responseTypes[type.Name] = type;
			}

			tcpListener = new TcpListener(IPAddress.Loopback, tcpPort);
			tcpListener.Start();
			TcpPort = ((IPEndPoint)tcpListener.LocalEndpoint).Port;

			httpListener = new HttpListener();
			HttpPort = httpPort != 0 ? httpPort : FreePort();
			httpListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", HttpPort));
			httpListener.Start();

			Task.Run(AcceptTcp);
			Task.Run(AcceptHttp);
		}

		readonly ConcurrentDictionary<Type, Func<object, object>> answers = new ConcurrentDictionary<Type, Func<object, object>>();

		/// requests of type REQUEST are answered by arg_Answer (given the request and the paired answer) instead of the paired answer
		public void On<REQUEST>(Func<REQUEST, object, object> arg_Answer)
		{
			answers[typeof(REQUEST)] = request => arg_Answer((REQUEST)request, Answer(request));
		}

		/// the next TCP request is answered with SystemError{ResultNumber = resultNumber}
		public void QueueSystemError(int resultNumber)
		{
			systemErrors.Enqueue(resultNumber);
		}

		static string FindPatchFolder()
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string folder = Path.Combine(dir.FullName, "004_Assets", "src", "AssetBundle", "Patch");
				if (Directory.Exists(folder))
					return folder;
			}
			return null;
		}

		static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		async Task AcceptTcp()
		{
			while (!stop.IsCancellationRequested)
			{
				TcpClient client;
				try { client = await tcpListener.AcceptTcpClientAsync(stop.Token); }
				catch (Exception) { return; }
				_ = Task.Run(() => ServeTcp(client));
			}
		}

		void ServeTcp(TcpClient client)
		{
			var headerSerializer = new PacketBinaryHeaderSerializer();
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				byte[] headerBytes = new byte[PacketBinaryHeader.HEADER_SIZE];
				while (ReadFully(stream, headerBytes, headerBytes.Length))
				{
					PacketBinaryHeader header = headerSerializer.Deserialize(headerBytes, 0);
					byte[] payload = new byte[header.m_PacketSize - PacketBinaryHeader.HEADER_SIZE];
					if (!ReadFully(stream, payload, payload.Length))
						return;
					if (header.m_EncriptType != 0)
						requestDecripter.Decript(payload, 0, payload.Length, header.m_EntriptKey);

					object request = requestModel.Deserialize(new MemoryStream(payload), null, requestTypes[header.m_PacketId]);
					Received.Enqueue(request);

					int systemError;
					object response = systemErrors.TryDequeue(out systemError) ? new SystemError { ResultNumber = systemError } : AnswerOf(request);
					byte[] answer = SerializeTcp(response, header);
					stream.Write(answer, 0, answer.Length);
				}
			}
		}

		static bool ReadFully(Stream stream, byte[] buffer, int length)
		{
			int read = 0;
			while (read < length)
			{
				int n;
				try { n = stream.Read(buffer, read, length - read); }
				catch (IOException) { return false; }
				if (n <= 0)
					return false;
				read += n;
			}
			return true;
		}

		byte[] SerializeTcp(object response, PacketBinaryHeader requestHeader)
		{
			var payload = new MemoryStream();
			responseModel.Serialize(payload, response);
			byte[] data = payload.ToArray();
			byte key = (byte)Random.Shared.Next(0, 255);
			responseEncripter.Encript(data, 0, data.Length, key);

			var header = new PacketBinaryHeader
			{
				m_PacketSize = PacketBinaryHeader.HEADER_SIZE + data.Length,
				m_EncriptType = 1,
				m_EntriptKey = key,
				m_LogicVersion = requestHeader.m_LogicVersion,
				m_ContentsVersion = requestHeader.m_ContentsVersion,
				m_PacketId = ((IPacketData)response).packet_id,
			};
			byte[] bytes = new byte[header.m_PacketSize];
			new PacketBinaryHeaderSerializer().Serialize(header, bytes, 0);
			Buffer.BlockCopy(data, 0, bytes, PacketBinaryHeader.HEADER_SIZE, data.Length);
			return bytes;
		}

		object AnswerOf(object request)
		{
			Func<object, object> answer;
			return answers.TryGetValue(request.GetType(), out answer) ? answer(request) : Answer(request);
		}

		/// the paired response: same-named fields echoed, identity fields filled
		object Answer(object request)
		{
			string name = request.GetType().Name;
			int at = name.LastIndexOf("Request", StringComparison.Ordinal);
			Type responseType = responseTypes[name.Substring(0, at) + "Response" + name.Substring(at + "Request".Length)];
			object response = Activator.CreateInstance(responseType);

			foreach (MemberInfo member in Members(responseType))
			{
				MemberInfo source = Members(request.GetType()).FirstOrDefault(m => m.Name == member.Name && ValueType(m) == ValueType(member));
				object value = source != null ? Get(source, request) : null;
				switch (member.Name)
				{
					case "UserKey": value = value != null && (long)value != 0 ? value : Interlocked.Increment(ref nextUserKey); break;
					case "UUID":
					case "AccountUUID": value = value ?? Guid.NewGuid().ToString("N"); break;
					case "UserToken": value = Guid.NewGuid().ToString("N"); break;
					case "AccessServerAddress": value = string.Format("127.0.0.1:{0}", TcpPort); break;
				}
				if (value != null)
					Set(member, response, value);
			}
			return response;
		}

		static IEnumerable<MemberInfo> Members(Type type)
		{
			return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
				.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite));
		}

		static Type ValueType(MemberInfo member)
		{
			return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
		}

		static object Get(MemberInfo member, object target)
		{
			return member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target);
		}

		static void Set(MemberInfo member, object target, object value)
		{
			if (member is FieldInfo)
				((FieldInfo)member).SetValue(target, value);
			else
				((PropertyInfo)member).SetValue(target, value);
		}

		async Task AcceptHttp()
		{
			while (!stop.IsCancellationRequested)
			{
				HttpListenerContext context;
				try { context = await httpListener.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => ServeHttp(context));
			}
		}

		void ServeHttp(HttpListenerContext context)
		{
			using (HttpListenerResponse reply = context.Response)
			{
				string page = string.Join("/", context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries));
				if (context.Request.HttpMethod == "GET")
				{
					byte[] file = ServeFile(page);
					if (file == null)
						reply.StatusCode = 404;
					else
						reply.OutputStream.Write(file, 0, file.Length);
					return;
				}
				var body = new MemoryStream();
				context.Request.InputStream.CopyTo(body);
				byte[] answer;

				if (page.EndsWith(".aspx"))
				{
					// FOMHttpRequester: [key][xor protobuf] both ways
					string requestName;
					if (!PageRequests.TryGetValue(page.Substring(0, page.Length - 5), out requestName))
					{
						reply.StatusCode = 404;
						return;
					}
					byte[] received = body.ToArray();
					requestDecripter.Decript(received, 1, received.Length - 1, received[0]);
					object request = requestModel.Deserialize(new MemoryStream(received, 1, received.Length - 1), null, requestTypes.Values.First(t => t.Name == requestName));
					Received.Enqueue(request);

					var payload = new MemoryStream();
					payload.WriteByte((byte)Random.Shared.Next(0, 255));
					responseModel.Serialize(payload, AnswerOf(request));
					answer = payload.ToArray();
					responseEncripter.Encript(answer, 1, answer.Length - 1, answer[0]);
				}
				else
				{
					// HttpRequesterForClient: base64(10-byte header + protobuf), the page named as the request type
					Type requestType = requestTypes.Values.FirstOrDefault(t => t.Name == page);
					if (requestType == null)
					{
						reply.StatusCode = 404;
						return;
					}
					var headerSerializer = new FixedSizeHttpBinaryHeaderSerializer();
					var read = new MemoryStream(Convert.FromBase64String(Encoding.UTF8.GetString(body.ToArray())));
					FixedSizeHttpBinaryHeader header = headerSerializer.Deserialize(read);
					object request = requestModel.Deserialize(read, null, requestType);
					Received.Enqueue(request);

					var write = new MemoryStream();
					headerSerializer.Serialize(write, header);
					responseModel.Serialize(write, AnswerOf(request));
					answer = Encoding.UTF8.GetBytes(Convert.ToBase64String(write.ToArray()));
				}
				reply.OutputStream.Write(answer, 0, answer.Length);
			}
		}

		/// the resource server: server state and version as JSON, the patch files from PatchFolder
		byte[] ServeFile(string arg_Path)
		{
			if (arg_Path.EndsWith("ServerState.cfg"))
				return System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, string> { { "State", ServerState },
					{ "msg_Normal", MaintenanceMessage }, { "msg_DueTime", MaintenanceDueTime }, { "msg_Emergency", EmergencyMessage } });
			if (arg_Path.EndsWith("Version.cfg"))
				return Encoding.UTF8.GetBytes(string.Format("{{\"Version\":\"{0}\"}}", Version));
			if (PatchFolder == null || !arg_Path.StartsWith("Patch/"))
				return null;
			string file = Path.Combine(PatchFolder, arg_Path.Substring("Patch/".Length));
			return File.Exists(file) ? File.ReadAllBytes(file) : null;
		}

		public void Dispose()
		{
			stop.Cancel();
			tcpListener.Stop();
			httpListener.Close();
		}
	}
}
