/*
 * Round-trips client and server packets through the protobuf type-model serializers and the two
 * binary header formats. The first test writes a request with the request model and a response
 * with the response model, and shows that the response model refuses request types. The second
 * writes a TCP packet as header then payload, then reads the total size, the header fields and the
 * payload back from the same bytes. The third checks that an HTTP body is the Base64 of a 10-byte
 * fixed header followed by the payload, and that it decodes back.
 */
using System.IO;
using SyleRen.Network.Http;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.DataSerializer;
using SyleRen.Network.Packet.Headers;
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Xunit;

namespace FOMClient.Tests
{
	public class PacketSerializationTests
	{
		[Fact]
		public void RegisteredRequestAndResponseRoundTripThroughTheRegistersModels()
		{
			// requests get their own type model; responses are built from a separate one below.
			var request = new ProtoBufSerializerWithTypeModel(ClientPacketCompiler.ExportTypeModelRequest());
			var sent = new CreateAccountRequest { NickName = "momo", TownName = "town", Gender = CharacterGender.FEMALE, HairType = 3, LanguageNumber = 2 };
			var stream = new MemoryStream();
			request.Serialize(stream, ref sent);
			// rewind, or reading would start where writing stopped, past the data.
			stream.Position = 0;
			CreateAccountRequest readRequest = request.Deserialize<CreateAccountRequest>(stream);
			Assert.Equal(("momo", "town", CharacterGender.FEMALE, 3, 2), (readRequest.NickName, readRequest.TownName, readRequest.Gender, readRequest.HairType, readRequest.LanguageNumber));

			var response = new ProtoBufSerializerWithTypeModel(ClientPacketCompiler.ExportTypeModelResponse());
			// the response model knows response types only, so a request type is not serializable
			// with it.
			Assert.True(response.IsSerializable<LoginAccountResponse>());
			Assert.False(response.IsSerializable<CreateAccountRequest>());
			var answer = new LoginAccountResponse { ResultNumber = 1, UserKey = 77, UUID = "uuid", AccessServerAddress = "127.0.0.1:9000" };
			// a fresh stream, so the answer's bytes do not follow the request's.
			stream = new MemoryStream();
			response.Serialize(stream, ref answer);
			stream.Position = 0;
			LoginAccountResponse readAnswer = response.Deserialize<LoginAccountResponse>(stream);
			// the key literal is a long, so the expected tuple has the same element types as the
			// one read back.
			Assert.Equal((1, 77L, "uuid", "127.0.0.1:9000"), (readAnswer.ResultNumber, readAnswer.UserKey, readAnswer.UUID, readAnswer.AccessServerAddress));
		}

		[Fact]
		public void TcpHeaderRoundTripsWithTotalPacketSize()
		{
			// the TCP serializer pairs a header serializer with the data serializer that writes
			// the payload.
			var serializer = new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), new ProtoBufSerializerWithTypeModel(ClientPacketCompiler.ExportTypeModelResponse()));
			// the header's packet id is taken from an instance of the payload type, so header and
			// payload agree.
			var packet = new BinaryPacket<VersionCheckResponse>(
				new PacketBinaryHeader { m_EncriptType = 1, m_EntriptKey = 200, m_LogicVersion = 7, m_ContentsVersion = 9, m_PacketId = new VersionCheckResponse().packet_id },
				new VersionCheckResponse { ResultNumber = 108, AccessServerAddress = "host:1" });
			var stream = new MemoryStream();
			packet.Serialize(serializer, stream);

			byte[] bytes = stream.ToArray();
			// the size field counts the whole packet, header included, so it equals the buffer
			// length.
			Assert.Equal(bytes.Length, PacketBinaryHeaderSerializer.GetPacketSize(bytes, 0, bytes.Length));
			PacketBinaryHeader header = new PacketBinaryHeaderSerializer().Deserialize(bytes, 0);
			// m_PacketSize was never set on the header object, so it is filled in when the packet
			// is written; the byte casts keep the tuple types equal.
			Assert.Equal((bytes.Length, (byte)1, (byte)200, 7, 9, packet.Header.m_PacketId), (header.m_PacketSize, header.m_EncriptType, header.m_EntriptKey, header.m_LogicVersion, header.m_ContentsVersion, header.m_PacketId));

			// the payload starts right after the fixed-size header.
			var read = new MemoryStream(bytes) { Position = PacketBinaryHeader.HEADER_SIZE };
			Assert.Equal("host:1", serializer.DataSerializer.Deserialize<VersionCheckResponse>(read).AccessServerAddress);
		}

		[Fact]
		public void HttpBodyIsBase64OfTenByteHeaderAndPayload()
		{
			var model = new ProtoBufSerializerWithTypeModel(ClientPacketCompiler.ExportTypeModelResponse());
			// this HTTP header carries no packet size field.
			var http = new HttpBasicSerializer(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(new FixedSizeHttpBinaryHeaderSerializer(), model));
			var header = new FixedSizeHttpBinaryHeader { encriptType = 2, entriptKey = 5, logicVersion = 11, contentsVersion = 12 };

			string body = http.Serializer(header, new SystemError { ResultNumber = 702, ExternString = "busy" });
			// 10 bytes are encriptType (1), entriptKey (1), logicVersion as 4 little-endian bytes
			// (11,0,0,0) and contentsVersion the same way (12,0,0,0).
			Assert.Equal(new byte[] { 2, 5, 11, 0, 0, 0, 12, 0, 0, 0 }, System.Convert.FromBase64String(body)[..10]);

			FixedSizeHttpBinaryHeader readHeader;
			// the header comes back through the out parameter and the payload as the return value.
			SystemError error = http.Deserializer<SystemError>(body, out readHeader);
			Assert.Equal((702, "busy", 11, 12), (error.ResultNumber, error.ExternString, readHeader.logicVersion, readHeader.contentsVersion));
		}
	}
}
