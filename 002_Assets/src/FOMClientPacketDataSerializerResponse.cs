/*
 * Converts server-to-client response messages to and from the protobuf wire format through
 * protobuf-net's ProtoWriter and ProtoReader. Each message type has a static Write and Read
 * overload pair, and C# overload resolution picks the pair by parameter type, so nested structures
 * are written by calling the matching overload inside a length-delimited sub-item. Write leaves
 * out zero, false and null scalars, so Read assigns only the fields present on the wire and leaves
 * the other properties of the instance it is given as they were. Read mutates and returns that
 * same instance and skips unknown field numbers. Field numbers belong to each message and must
 * match the peer's numbering.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel
{
    /// <summary>
    /// Static, readonly map keyed by Type with int values, shared by every instance of this model.
    /// </summary>
    static readonly Dictionary<Type, int> knownTypes;

		/// <summary>
		/// Writes fields in ascending number order, each preceded by a header whose varint is
		/// (field &lt;&lt; 3) | wire type. For example, field 1 as Variant encodes as the byte
		/// 0x08, and field 3 as String (length-delimited) encodes as 0x1A.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.SystemError instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			// A zero is not written at all, so the receiver's Read never touches ResultNumber and
			// it keeps whatever the target instance held, which is 0 for a freshly built object. A
			// negative value is sign-extended by WriteInt32, so -1 costs ten bytes on the wire.
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			int externType = instance.ExternType;
			if (externType != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(externType, writer);
			}
			string externString = instance.ExternString;
			// Only null is left out. An empty string is still written, as its header followed by a
			// length of 0.
			if (externString != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(externString, writer);
			}
			byte[] externBuffer = instance.ExternBuffer;
			// WriteBytes writes a varint length and then the raw bytes. An empty array therefore
			// goes out as the header plus a single 0 length byte.
			if (externBuffer != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteBytes(externBuffer, writer);
			}
		}
		/// <summary>
		/// Loops until ReadFieldHeader returns 0, which marks the end of the input or of the
		/// enclosing sub-item. The instance must be non-null, because every case assigns through
		/// result. Fields may arrive in any order, and a repeated scalar field simply overwrites
		/// the earlier value.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.SystemError Read(VELROVIK.ClientServerPacket.ToClient.SystemError instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.SystemError result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							// Unknown field numbers are consumed according to their wire type, so
							// the fields after them stay aligned and a sender with extra fields
							// can still be read.
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							int externType = reader.ReadInt32();
							result.ExternType = externType;
							break;
						}
					case 3:
						{
							string externString = reader.ReadString();
							// The assignment is guarded, so when the check fails the property
							// keeps its previous value instead of being cleared.
							if (externString != null)
							{
								result.ExternString = externString;
							}
							break;
						}
					case 4:
						{
							// AppendBytes concatenates the bytes it reads onto the existing array
							// instead of replacing it. If ExternBuffer already holds 3 bytes and
							// the field carries 2, the result is a new 5-byte array. Two
							// occurrences of field 4 are joined the same way.
							byte[] externBuffer = ProtoBuf.ProtoReader.AppendBytes(result.ExternBuffer, reader);
							if (externBuffer != null)
							{
								result.ExternBuffer = externBuffer;
							}
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// Two fields here: field 1 is a varint result code and field 2 is a length-delimited
		/// string, each written only when non-zero or non-null.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			string accessServerAddress = instance.AccessServerAddress;
			if (accessServerAddress != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(accessServerAddress, writer);
			}
		}
		/// <summary>
		/// Same merge-into-instance loop as the other readers. Field numbers 1 and 2 must match the
		/// order used by the Write overload above.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse Read(VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.VersionCheckResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							string accessServerAddress = reader.ReadString();
							if (accessServerAddress != null)
							{
								result.AccessServerAddress = accessServerAddress;
							}
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// BenderType is not cast to an int. It goes through an explicit switch that maps each
		/// named member to a fixed wire number from 0 to 4, so changing the enum's underlying
		/// values does not change the encoding.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			VELROVIK.BenderTypes benderType = instance.BenderType;
			// Because NONE is filtered out here, the header written next is followed either by one
			// of the values 1 to 4 or by the throw.
			if (benderType != VELROVIK.BenderTypes.NONE)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				switch (benderType)
				{
					default:
						// Any enum value outside the five listed members raises an exception
						// through protobuf-net rather than writing an unmapped number.
						global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, benderType);
						break;
					case VELROVIK.BenderTypes.NONE:
						global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
						break;
					case VELROVIK.BenderTypes.FACEBOOK_ACCOUNT:
						global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
						break;
					case VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT:
						global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
						break;
					case VELROVIK.BenderTypes.KAKAO_ACCOUNT:
						global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
						break;
					case VELROVIK.BenderTypes.NAVER_ACCOUNT:
						global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
						break;
				}
			}
			long userKey = instance.UserKey;
			// Both long fields use varint encoding and are left out at 0L. Their field numbers, 3
			// and 5, differ from the numbers the same-named properties use in other messages here.
			if (userKey != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(userKey, writer);
			}
			string uuid = instance.UUID;
			if (uuid != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(uuid, writer);
			}
			long serviceSerial = instance.ServiceSerial;
			if (serviceSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(serviceSerial, writer);
			}
		}
		/// <summary>
		/// Each case reads one field and assigns it. The enum case decodes the wire number back
		/// through the reverse of the switch used in Write.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse Read(VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.CreateAccountResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							int benderTypeValue = reader.ReadInt32();
							VELROVIK.BenderTypes benderType;
							// Wire values 0 to 4 map back to members. Any other value, such as 7,
							// reaches ThrowEnumException. The NONE assignment after that call
							// exists only so benderType is definitely assigned under C# rules.
							switch (benderTypeValue)
							{
								default:
									reader.ThrowEnumException(typeof(VELROVIK.BenderTypes), benderTypeValue);
									benderType = VELROVIK.BenderTypes.NONE;
									break;
								case 0:
									benderType = VELROVIK.BenderTypes.NONE;
									break;
								case 1:
									benderType = VELROVIK.BenderTypes.FACEBOOK_ACCOUNT;
									break;
								case 2:
									benderType = VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT;
									break;
								case 3:
									benderType = VELROVIK.BenderTypes.KAKAO_ACCOUNT;
									break;
								case 4:
									benderType = VELROVIK.BenderTypes.NAVER_ACCOUNT;
									break;
							}
							result.BenderType = benderType;
							break;
						}
					case 3:
						{
							long userKey = reader.ReadInt64();
							result.UserKey = userKey;
							break;
						}
					case 4:
						{
							string uuid = reader.ReadString();
							if (uuid != null)
							{
								result.UUID = uuid;
							}
							break;
						}
					case 5:
						{
							long serviceSerial = reader.ReadInt64();
							result.ServiceSerial = serviceSerial;
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// Shares property names with CreateAccountResponse but not field numbers: UserKey is field
		/// 2 here and field 3 there, and there is no BenderType. A peer must therefore pick the
		/// right message type before decoding.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			long userKey = instance.UserKey;
			if (userKey != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(userKey, writer);
			}
			string uuid = instance.UUID;
			if (uuid != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(uuid, writer);
			}
			string accessServerAddress = instance.AccessServerAddress;
			if (accessServerAddress != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(accessServerAddress, writer);
			}
			long serviceSerial = instance.ServiceSerial;
			if (serviceSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(serviceSerial, writer);
			}
		}
		/// <summary>
		/// Reads fields 1 to 5 into the given instance. Strings are assigned only when non-null,
		/// and longs are assigned as they are read.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse Read(VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.LoginAccountResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							long userKey = reader.ReadInt64();
							result.UserKey = userKey;
							break;
						}
					case 3:
						{
							string uuid = reader.ReadString();
							if (uuid != null)
							{
								result.UUID = uuid;
							}
							break;
						}
					case 4:
						{
							string accessServerAddress = reader.ReadString();
							if (accessServerAddress != null)
							{
								result.AccessServerAddress = accessServerAddress;
							}
							break;
						}
					case 5:
						{
							long serviceSerial = reader.ReadInt64();
							result.ServiceSerial = serviceSerial;
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// UserToken and AccessServerAddress are both length-delimited strings, written only when
		/// non-null, after the varint result code.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			string userToken = instance.UserToken;
			if (userToken != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(userToken, writer);
			}
			string accessServerAddress = instance.AccessServerAddress;
			if (accessServerAddress != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(accessServerAddress, writer);
			}
		}
		/// <summary>
		/// Fields 2 and 3 are both strings, so the field number alone decides which property
		/// receives the value.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse Read(VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.AccessInfoResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							string userToken = reader.ReadString();
							if (userToken != null)
							{
								result.UserToken = userToken;
							}
							break;
						}
					case 3:
						{
							string accessServerAddress = reader.ReadString();
							if (accessServerAddress != null)
							{
								result.AccessServerAddress = accessServerAddress;
							}
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// Mixes int, long and bool varints. Each is written only when it differs from its default.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.AccountStateResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			long serviceSerial = instance.ServiceSerial;
			if (serviceSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(serviceSerial, writer);
			}
			bool isBlocked = instance.IsBlocked;
			// A bool is written only when true and then encodes as the varint 1. A false value
			// produces no bytes.
			if (isBlocked)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(isBlocked, writer);
			}
			int lastAgreeTermsVersion = instance.LastAgreeTermsVersion;
			if (lastAgreeTermsVersion != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(lastAgreeTermsVersion, writer);
			}
		}
		/// <summary>
		/// An absent field leaves the matching property untouched. A false IsBlocked on the sender
		/// therefore never resets a true value already held by the target instance.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.AccountStateResponse Read(VELROVIK.ClientServerPacket.ToClient.AccountStateResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.AccountStateResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							long serviceSerial = reader.ReadInt64();
							result.ServiceSerial = serviceSerial;
							break;
						}
					case 3:
						{
							// ReadBoolean reads a varint and treats any non-zero value as true.
							bool isBlocked = reader.ReadBoolean();
							result.IsBlocked = isBlocked;
							break;
						}
					case 4:
						{
							int lastAgreeTermsVersion = reader.ReadInt32();
							result.LastAgreeTermsVersion = lastAgreeTermsVersion;
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// Result code plus one version number, both varints, both left out when zero.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			int agreeTermsVersion = instance.AgreeTermsVersion;
			if (agreeTermsVersion != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(agreeTermsVersion, writer);
			}
		}
		/// <summary>
		/// Field 2 goes to AgreeTermsVersion. Any other number besides 1 is skipped.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse Read(VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.AccountAgreeTermsResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							int agreeTermsVersion = reader.ReadInt32();
							result.AgreeTermsVersion = agreeTermsVersion;
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// ExistNickName is written only when true. NickName and TownName are written only when
		/// non-null, at fields 3 and 4.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			bool existNickName = instance.ExistNickName;
			if (existNickName)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(existNickName, writer);
			}
			string nickName = instance.NickName;
			if (nickName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(nickName, writer);
			}
			string townName = instance.TownName;
			if (townName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(townName, writer);
			}
		}
		/// <summary>
		/// The two string fields share the same guarded assignment, so an absent name keeps its
		/// prior value on the instance.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse Read(VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.NickAndTownNameCheckResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							bool existNickName = reader.ReadBoolean();
							result.ExistNickName = existNickName;
							break;
						}
					case 3:
						{
							string nickName = reader.ReadString();
							if (nickName != null)
							{
								result.NickName = nickName;
							}
							break;
						}
					case 4:
						{
							string townName = reader.ReadString();
							if (townName != null)
							{
								result.TownName = townName;
							}
							break;
						}
				}
			}
			return result;
		}
		static void Write(VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			// Unlike the other scalars, the DateTime has no default check and is always written.
			// BclHelpers encodes it as a nested message, which is why the header uses the String
			// (length-delimited) wire type instead of Variant.
			DateTime serviceLocalTime = instance.ServiceLocalTime;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.BclHelpers.WriteDateTime(serviceLocalTime, writer);
		}
		static VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse Read(VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.ServerTimeResponse result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							// ReadDateTime consumes the nested message written by
							// BclHelpers.WriteDateTime and returns the decoded DateTime.
							DateTime serviceLocalTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
							result.ServiceLocalTime = serviceLocalTime;
							break;
						}
				}
			}
			return result;
		}
		/// <summary>
		/// Combines scalar fields, which are skipped at their defaults, with five nested structures
		/// (fields 9, 12, 15, 16 and 19), which are always written, and an unpacked repeated long
		/// list at field 18.
		/// </summary>
		static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2 instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			long transactionSerial = instance.TransactionSerial;
			if (transactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
			}
			VELROVIK.CharacterGender gender = instance.Gender;
			// The comparison is against the enum's zero value, so a value whose underlying number
			// is 0 is not written. Otherwise FEMALE goes out as 1, MALE as 2, and anything else
			// throws.
			if (gender != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				switch (gender)
				{
					default:
						global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, gender);
						break;
					case VELROVIK.CharacterGender.FEMALE:
						global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
						break;
					case VELROVIK.CharacterGender.MALE:
						global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
						break;
				}
			}
			int personalityType = instance.PersonalityType;
			if (personalityType != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(personalityType, writer);
			}
			int cash = instance.Cash;
			if (cash != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(cash, writer);
			}
			int coin = instance.Coin;
			if (coin != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(coin, writer);
			}
			int level = instance.Level;
			if (level != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(level, writer);
			}
			int exp = instance.Exp;
			if (exp != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(exp, writer);
			}
			VELROVIK.ShareDataFormat.UserAvataData avata = instance.Avata;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
			// One token variable serves all five nested fields. This works only because each
			// sub-item is closed by EndSubItem before the next one is opened.
			ProtoBuf.SubItemToken token;
			// StartSubItem reserves space for the length prefix, and the nested Write fills the
			// body. EndSubItem then uses the token to back-fill the length, so every StartSubItem
			// must be paired with an EndSubItem in reverse order.
			token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
			Write(avata, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			int mapPieceCount = instance.MapPieceCount;
			if (mapPieceCount != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(mapPieceCount, writer);
			}
			int mapPiecePageCount = instance.MapPiecePageCount;
			if (mapPiecePageCount != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(mapPiecePageCount, writer);
			}
			VELROVIK.ShareDataFormat.UserTownHallData townHall = instance.TownHall;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
			token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
			Write(townHall, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			string townName = instance.TownName;
			if (townName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(townName, writer);
			}
			string nickName = instance.NickName;
			if (nickName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(nickName, writer);
			}
			VELROVIK.ShareDataFormat.UserTileSize mapSize = instance.MapSize;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
			token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
			Write(mapSize, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			VELROVIK.ShareDataFormat.UserMerchantWandererHouse merchantWandererHouse = instance.MerchantWandererHouse;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
			token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
			Write(merchantWandererHouse, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			string selfIntroduce = instance.SelfIntroduce;
			if (selfIntroduce != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(selfIntroduce, writer);
			}
			List<long> suddenEventOpenList = instance.SuddenEventOpenList;
			// Each element gets its own header (unpacked encoding). Both a null list and an empty
			// list produce no bytes, so the receiver cannot tell them apart.
			if (suddenEventOpenList != null)
			{
				foreach (long suddenEventOpen in suddenEventOpenList)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
					global::ProtoBuf.ProtoWriter.WriteInt64(suddenEventOpen, writer);
				}
			}
			VELROVIK.ShareDataFormat.UserTreasureHallData treasureHall = instance.TreasureHall;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
			token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
			Write(treasureHall, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			int achievemenChoice = instance.AchievemenChoice;
			if (achievemenChoice != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(achievemenChoice, writer);
			}
		}
		/// <summary>
		/// Scalar cases assign directly. Nested cases merge into the existing sub-object. The list
		/// case appends to any list already on the instance.
		/// </summary>
		static VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2 Read(VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2 instance, global::ProtoBuf.ProtoReader reader)
		{
			VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2 result = instance;
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					default:
						{
							reader.SkipField();
							break;
						}
					case 1:
						{
							int resultNumber = reader.ReadInt32();
							result.ResultNumber = resultNumber;
							break;
						}
					case 2:
						{
							long transactionSerial = reader.ReadInt64();
							result.TransactionSerial = transactionSerial;
							break;
						}
					case 3:
						{
							int genderValue = reader.ReadInt32();
							VELROVIK.CharacterGender gender;
							switch (genderValue)
							{
								default:
									// Only wire values 1 and 2 are accepted, so a 0 or a 3 reaches
									// ThrowEnumException. Falling back to result.Gender keeps the
									// variable definitely assigned.
									reader.ThrowEnumException(typeof(VELROVIK.CharacterGender), genderValue);
									gender = result.Gender;
									break;
								case 1:
									gender = VELROVIK.CharacterGender.FEMALE;
									break;
								case 2:
									gender = VELROVIK.CharacterGender.MALE;
									break;
							}
							result.Gender = gender;
							break;
						}
					case 4:
						{
							int personalityType = reader.ReadInt32();
							result.PersonalityType = personalityType;
							break;
						}
					case 5:
						{
							int cash = reader.ReadInt32();
							result.Cash = cash;
							break;
						}
					case 6:
						{
							int coin = reader.ReadInt32();
							result.Coin = coin;
							break;
						}
					case 7:
						{
							int level = reader.ReadInt32();
							result.Level = level;
							break;
						}
					case 8:
						{
							int exp = reader.ReadInt32();
							result.Exp = exp;
							break;
						}
					case 9:
						{
							// The current sub-object is passed into the nested Read so that
							// incoming fields merge into it. StartSubItem limits the reader to the
							// sub-message's length, so the nested loop's ReadFieldHeader returns 0
							// at its end. EndSubItem must follow to return to the outer message.
							VELROVIK.ShareDataFormat.UserAvataData avata = result.Avata;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserAvataData readAvata = Read(avata, reader);
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
							result.Avata = readAvata;
							break;
						}
					case 10:
						{
							int mapPieceCount = reader.ReadInt32();
							result.MapPieceCount = mapPieceCount;
							break;
						}
					case 11:
						{
							int mapPiecePageCount = reader.ReadInt32();
							result.MapPiecePageCount = mapPiecePageCount;
							break;
						}
					case 12:
						{
							VELROVIK.ShareDataFormat.UserTownHallData townHall = result.TownHall;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
							// Same merge and bounds pattern as the avata case. The returned object
							// is stored back, in case the nested Read produced a different
							// instance.
							VELROVIK.ShareDataFormat.UserTownHallData readTownHall = Read(townHall, reader);
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
							result.TownHall = readTownHall;
							break;
						}
					case 13:
						{
							string townName = reader.ReadString();
							if (townName != null)
							{
								result.TownName = townName;
							}
							break;
						}
					case 14:
						{
							string nickName = reader.ReadString();
							if (nickName != null)
							{
								result.NickName = nickName;
							}
							break;
						}
					case 15:
						{
							VELROVIK.ShareDataFormat.UserTileSize mapSize = result.MapSize;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserTileSize readMapSize = Read(mapSize, reader);
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
							result.MapSize = readMapSize;
							break;
						}
					case 16:
						{
							VELROVIK.ShareDataFormat.UserMerchantWandererHouse merchantWandererHouse = result.MerchantWandererHouse;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
							VELROVIK.ShareDataFormat.UserMerchantWandererHouse readMerchantWandererHouse = Read(merchantWandererHouse, reader);
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
							result.MerchantWandererHouse = readMerchantWandererHouse;
							break;
						}
					case 17:
						{
							string selfIntroduce = reader.ReadString();
							if (selfIntroduce != null)
							{
								result.SelfIntroduce = selfIntroduce;
							}
							break;
						}
					case 18:
						{
							// original remembers the list already on the instance, so it is known
							// afterwards whether a new list had to be created.
							List<long> list = result.SuddenEventOpenList;
							List<long> original = list;
							if (list == null)
							{
								list = new List<long>();
							}
							// Accepts both encodings. A Variant header means unpacked values, one
							// header each. A String header means a packed, length-prefixed block
							// of varints.
							if (reader.WireType != ProtoBuf.WireType.String)
							{
								int repeatedField = reader.FieldNumber;
								// TryReadFieldHeader consumes the next header only if it is field
								// 18 again. Consecutive unpacked elements are read in this inner
								// loop, and any other header is left for the outer switch.
								do
								{
									list.Add(reader.ReadInt64());
								}while(reader.TryReadFieldHeader(repeatedField));
							}
							else
							{
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
								// HasSubValue reports whether another varint remains inside the
								// packed block's length. The block is then closed with EndSubItem.
								while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
								{
									list.Add(reader.ReadInt64());
								}
								ProtoBuf.ProtoReader.EndSubItem(token, reader);
							}
							// The property is reassigned only when a new list was created. If the
							// instance already held [7] and the wire carries 9 and 11, the same
							// list object becomes [7, 9, 11] with no assignment.
							original = ((original == list) ? null : list);
							if (original != null)
							{
								result.SuddenEventOpenList = original;
							}
							break;
						}
					case 19:
						{
							VELROVIK.ShareDataFormat.UserTreasureHallData treasureHall = result.TreasureHall;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
							// TreasureHall follows the same merge pattern as the other nested
							// fields, using the UserTreasureHallData overload of Read.
							VELROVIK.ShareDataFormat.UserTreasureHallData readTreasureHall = Read(treasureHall, reader);
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
							result.TreasureHall = readTreasureHall;
							break;
						}
					case 20:
						{
							// AchievemenChoice is the last field of this message. It is read as a
							// plain varint and assigned unconditionally.
							int achievemenChoice = reader.ReadInt32();
							result.AchievemenChoice = achievemenChoice;
							break;
						}
				}
			}
			return result;
		}
		static void Write(VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse instance, global::ProtoBuf.ProtoWriter writer)
		{
			int resultNumber = instance.ResultNumber;
			if (resultNumber != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
			}
			long transactionSerial = instance.TransactionSerial;
			if (transactionSerial != 0L)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(transactionSerial, writer);
			}
			// Each factory entry is written as its own field-3 header followed by a
			// length-delimited sub-item. A null list writes nothing after the transaction serial.
			List<VELROVIK.ShareDataFormat.UserFactoryOnMap> factoriesOnMap = instance.FactoriesOnMap;
			if (factoriesOnMap != null)
			{
				foreach (VELROVIK.ShareDataFormat.UserFactoryOnMap factoryOnMap in factoriesOnMap)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
					// A fresh token is taken for each element and closed by EndSubItem before the
					// next element starts.
					ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(factoryOnMap, writer);
					Write(factoryOnMap, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
}
