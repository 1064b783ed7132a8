/*
 * Converts friend, sudden-event, wandering-merchant and treasure-hall response objects to and from
 * the protobuf wire format, using protobuf-net's ProtoWriter and ProtoReader directly instead of
 * reflection. Each Write emits fields in ascending field-number order and leaves out any scalar
 * that holds its default (0, false, TimeSpan.Zero or the enum member mapped to 0), so those fields
 * are absent on the wire. Each Read fills the object it is given, so any field missing from the
 * stream keeps whatever value that object already had. Nested records and list elements are handed
 * to the matching Write or Read overload in this partial class, wrapped in StartSubItem/EndSubItem
 * so they travel as length-prefixed sub-messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel {
	/// <summary>
	/// Reads header by header until ReadFieldHeader returns 0, which marks the end of the current
	/// message or sub-item. Field 1 is ResultNumber, 2 TransactionSerial, 3 NominationCount, 4 the
	/// repeated reward list and 5 the isNominationUse flag. Any other field number is skipped, so
	/// newer senders can add fields without breaking this reader.
	/// </summary>
	private static FriendUserNominationCheckResponse Read(FriendUserNominationCheckResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			// The empty then-blocks only fall through to the next field test; each matched field
			// ends with continue, so the loop goes straight on to the next header.
			if (num != 1) {
			}
			else {
				// If the same scalar field appears twice in the stream, the later value overwrites
				// the earlier one.
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num != 2) {
			}
			else {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			if (num != 3) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.NominationCount = num2;
				continue;
			}
			if (num == 4) {
				// list2 keeps the list the object already had, so that the code can later tell
				// whether a new list was created here.
				List<global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList> list = obj.NominationRewardList;
				List<global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList> list2 = list;
				// When the object has no list yet, a new one is made; an existing list is appended
				// to in place rather than replaced.
				if (list == null) {
					list = new List<global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList>();
				}
				// num2 is reused to hold the current field number (4), which TryReadFieldHeader
				// compares against to keep consuming consecutive repeats of this field.
				num2 = reader.FieldNumber;
				// Each element arrives as its own field-4 entry holding a length-prefixed
				// sub-message; the loop reads one per pass for as long as the next header is field
				// 4 again.
				do {
					List<global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList> items = list;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Passing null makes the nested Read produce a separate element each pass
					// instead of merging into a previous one.
					global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList value = FOMClientPacketDataSerializerResponse.Read((global::VELROVIK.ShareDataFormat.UserFriendNominationRewardList)null, reader);
					ProtoReader.EndSubItem(token, reader);
					items.Add(value);
				}
				while (reader.TryReadFieldHeader(num2));
				// Worked case: if obj.NominationRewardList was null, list2 is null and list is the
				// new list, so list2 becomes that list and is assigned back. If the object already
				// had a list, list2 == list, list2 becomes null and nothing is assigned, because
				// the items were already added to the existing list.
				list2 = ((list2 == list) ? null : list);
				if (list2 != null) {
					obj.NominationRewardList = list2;
				}
			}
			else if (num != 5) {
				// Unknown field numbers are consumed and dropped so the reader stays aligned with
				// the next header.
				reader.SkipField();
			}
			else {
				// Field 5 is the only boolean here; a sender that omitted it because it was false
				// leaves the object's current value untouched.
				bool flag = reader.ReadBoolean();
				obj.isNominationUse = flag;
			}
		}
		// The same instance that was passed in is returned, filled with whatever fields were
		// present.
		return obj;
	}
	/// <summary>
	/// ResultNumber and TransactionSerial go out first as fields 1 and 2, then every reward entry
	/// as a repeated field 3.
	/// </summary>
	private static void Write(FriendUserNominationGetItemResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		// A zero result is not written; protobuf readers treat a missing varint as 0. When
		// written, field 1 with wire type Variant gives the header byte (1 << 3) | 0 = 8.
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		// With a null list, field 3 is simply left out; the early return is safe only because this
		// is the last field written.
		List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> rewardUnitList = obj.RewardUnitList;
		if (rewardUnitList == null) {
			return;
		}
		List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> list = rewardUnitList;
		// An empty list writes nothing, so on the wire it looks the same as a null list.
		using (List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>.Enumerator enumerator = list.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit current = enumerator.Current;
				// Each element gets its own header (non-packed repeated field); field 3 with wire
				// type String gives the header byte (3 << 3) | 2 = 26.
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				// StartSubItem opens a length-prefixed block that EndSubItem closes after the
				// element's own fields are written into it.
				SubItemToken token = ProtoWriter.StartSubItem(current, dest);
				FOMClientPacketDataSerializerResponse.Write(current, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
	}
	/// <summary>
	/// Mirror of the Write above: fields 1 and 2 are scalars, field 3 is the repeated reward list,
	/// and everything else is skipped.
	/// </summary>
	private static FriendUserNominationGetItemResponse Read(FriendUserNominationGetItemResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num != 2) {
			}
			else {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			// The list is read using the same scheme as the nomination reward list: new list only
			// when none exists, consecutive field-3 entries read in one do/while.
			if (num == 3) {
				List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> list = obj.RewardUnitList;
				List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> list2 = list;
				if (list == null) {
					list = new List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>();
				}
				num2 = reader.FieldNumber;
				do {
					List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> items = list;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit value = FOMClientPacketDataSerializerResponse.Read((global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit)null, reader);
					ProtoReader.EndSubItem(token, reader);
					items.Add(value);
				}
				while (reader.TryReadFieldHeader(num2));
				// Assigns the list back only when it was created in this call; an existing list
				// has already been filled in place.
				list2 = ((list2 == list) ? null : list);
				if (list2 != null) {
					obj.RewardUnitList = list2;
				}
			}
			else {
				// This branch also catches duplicate or out-of-order headers that are not field 3,
				// so unknown data never aborts the read.
				reader.SkipField();
			}
		}
		return obj;
	}
	/// <summary>
	/// Carries only the result and transaction serial; either one is omitted when zero, so an
	/// all-zero response encodes as an empty message.
	/// </summary>
	private static void Write(FriendUserRemoveResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial == 0L) {
		}
		else {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
	}
	/// <summary>
	/// Reads the two scalar fields and skips anything else; with an empty message the object comes
	/// back unchanged.
	/// </summary>
	private static FriendUserRemoveResponse Read(FriendUserRemoveResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			if (num != 1) {
			}
			else {
				int num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num == 2) {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
			}
			else {
				reader.SkipField();
			}
		}
		return obj;
	}
	/// <summary>
	/// Unlike the scalar fields, the two currency records (fields 3 and 4) are written every time,
	/// with no default check before them.
	/// </summary>
	private static void Write(FriendUserGuestBookWriteResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		global::VELROVIK.ShareDataFormat.UserCost usedCurrency = obj.UsedCurrency;
		// Field 3 with wire type String: header byte (3 << 3) | 2 = 26, followed by the
		// length-prefixed UserCost body.
		ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
		// The instance argument here is null, whereas the list writer above passes the element
		// itself.
		SubItemToken token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
		// ChangedCurrency follows as field 4 (header byte 34) in the same length-prefixed form.
		global::VELROVIK.ShareDataFormat.UserCost changedCurrency = obj.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
		token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
	}
	/// <summary>
	/// Scalar fields overwrite; currency sub-messages are read through the UserCost Read overload.
	/// </summary>
	private static FriendUserGuestBookWriteResponse Read(FriendUserGuestBookWriteResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			long num3;
			if (num != 2) {
			}
			else {
				num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			SubItemToken token;
			global::VELROVIK.ShareDataFormat.UserCost value;
			if (num != 3) {
			}
			else {
				// The current UsedCurrency is handed to the nested Read, and whatever it returns
				// becomes the new value, so a repeated field 3 is read on top of the previous
				// result.
				global::VELROVIK.ShareDataFormat.UserCost usedCurrency = obj.UsedCurrency;
				token = ProtoReader.StartSubItem(reader);
				// The token from StartSubItem limits the nested Read to this sub-message's length;
				// EndSubItem then checks that it ended where the length said.
				global::VELROVIK.ShareDataFormat.UserCost obj2 = FOMClientPacketDataSerializerResponse.Read(usedCurrency, reader);
				ProtoReader.EndSubItem(token, reader);
				value = obj2;
				obj.UsedCurrency = value;
				continue;
			}
			if (num == 4) {
				global::VELROVIK.ShareDataFormat.UserCost changedCurrency = obj.ChangedCurrency;
				token = ProtoReader.StartSubItem(reader);
				global::VELROVIK.ShareDataFormat.UserCost obj3 = FOMClientPacketDataSerializerResponse.Read(changedCurrency, reader);
				ProtoReader.EndSubItem(token, reader);
				value = obj3;
				obj.ChangedCurrency = value;
			}
			else {
				reader.SkipField();
			}
		}
		return obj;
	}
	/// <summary>
	/// Same layout as the guest-book response, except field 3 holds the acquired currency: two
	/// optional scalars followed by two always-written UserCost sub-messages.
	/// </summary>
	private static void Write(FriendUserMandGiveHelpResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		// AcquireCurrency is written even when its contents are all defaults, so field 3 is always
		// present in this message.
		global::VELROVIK.ShareDataFormat.UserCost acquireCurrency = obj.AcquireCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
		SubItemToken token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(acquireCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
		global::VELROVIK.ShareDataFormat.UserCost changedCurrency = obj.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
		token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
	}
	/// <summary>
	/// Fields 3 and 4 each go through the UserCost reader with the object's current value; fields 1
	/// and 2 are plain scalars.
	/// </summary>
	private static FriendUserMandGiveHelpResponse Read(FriendUserMandGiveHelpResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			long num3;
			if (num != 2) {
			}
			else {
				num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			SubItemToken token;
			global::VELROVIK.ShareDataFormat.UserCost value;
			if (num != 3) {
			}
			else {
				global::VELROVIK.ShareDataFormat.UserCost acquireCurrency = obj.AcquireCurrency;
				token = ProtoReader.StartSubItem(reader);
				global::VELROVIK.ShareDataFormat.UserCost obj2 = FOMClientPacketDataSerializerResponse.Read(acquireCurrency, reader);
				ProtoReader.EndSubItem(token, reader);
				value = obj2;
				obj.AcquireCurrency = value;
				continue;
			}
			if (num == 4) {
				global::VELROVIK.ShareDataFormat.UserCost changedCurrency = obj.ChangedCurrency;
				token = ProtoReader.StartSubItem(reader);
				global::VELROVIK.ShareDataFormat.UserCost obj3 = FOMClientPacketDataSerializerResponse.Read(changedCurrency, reader);
				ProtoReader.EndSubItem(token, reader);
				value = obj3;
				obj.ChangedCurrency = value;
			}
			else {
				reader.SkipField();
			}
		}
		return obj;
	}
	/// <summary>
	/// Writes result, serial, a help time span and a check flag, each omitted when it holds its
	/// default.
	/// </summary>
	private static void Write(FriendUserMandGiveHelpCheckResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		TimeSpan helpTime = obj.HelpTime;
		// A zero TimeSpan is not written. When present, BclHelpers encodes the span as a nested
		// message, which is why the header uses wire type String rather than Variant.
		if (!(helpTime == TimeSpan.Zero)) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			BclHelpers.WriteTimeSpan(helpTime, dest);
		}
		else {
		}
		bool isHelpCheck = obj.IsHelpCheck;
		// A false flag is omitted, so readers see an absent field 4 as false on a fresh object.
		if (isHelpCheck) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isHelpCheck, dest);
		}
		else {
		}
	}
	/// <summary>
	/// Field 3 is decoded by BclHelpers from its nested form back into a TimeSpan; other unknown
	/// fields are skipped.
	/// </summary>
	private static FriendUserMandGiveHelpCheckResponse Read(FriendUserMandGiveHelpCheckResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			if (num != 1) {
			}
			else {
				int num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num != 2) {
			}
			else {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			if (num != 3) {
			}
			else {
				// ReadTimeSpan consumes the whole length-prefixed span, so no separate
				// StartSubItem is needed here.
				TimeSpan helpTime = BclHelpers.ReadTimeSpan(reader);
				obj.HelpTime = helpTime;
				continue;
			}
			if (num == 4) {
				bool isHelpCheck = reader.ReadBoolean();
				obj.IsHelpCheck = isHelpCheck;
			}
			else {
				reader.SkipField();
			}
		}
		return obj;
	}
	/// <summary>
	/// Same field layout as the give-help response: acquired and changed currency always written as
	/// sub-messages 3 and 4.
	/// </summary>
	private static void Write(FriendUserMandAcceptHelpResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		global::VELROVIK.ShareDataFormat.UserCost acquireCurrency = obj.AcquireCurrency;
		ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
		SubItemToken token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(acquireCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
		global::VELROVIK.ShareDataFormat.UserCost changedCurrency = obj.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
		token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
	}
	/// <summary>
	/// Fields 3 and 4 are read on top of the currency objects already on obj and stored back;
	/// fields 1 and 2 overwrite.
	/// </summary>
	private static FriendUserMandAcceptHelpResponse Read(FriendUserMandAcceptHelpResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			long num3;
			if (num != 2) {
			}
			else {
				num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			SubItemToken token;
			global::VELROVIK.ShareDataFormat.UserCost value;
			if (num != 3) {
			}
			else {
				global::VELROVIK.ShareDataFormat.UserCost acquireCurrency = obj.AcquireCurrency;
				token = ProtoReader.StartSubItem(reader);
				global::VELROVIK.ShareDataFormat.UserCost obj2 = FOMClientPacketDataSerializerResponse.Read(acquireCurrency, reader);
				ProtoReader.EndSubItem(token, reader);
				value = obj2;
				obj.AcquireCurrency = value;
				continue;
			}
			if (num == 4) {
				global::VELROVIK.ShareDataFormat.UserCost changedCurrency = obj.ChangedCurrency;
				token = ProtoReader.StartSubItem(reader);
				global::VELROVIK.ShareDataFormat.UserCost obj3 = FOMClientPacketDataSerializerResponse.Read(changedCurrency, reader);
				ProtoReader.EndSubItem(token, reader);
				value = obj3;
				obj.ChangedCurrency = value;
			}
			else {
				reader.SkipField();
			}
		}
		return obj;
	}
	/// <summary>
	/// Five optional scalars: result, serial, current friend count, friend limit and a 64-bit
	/// nomination key, each left out when zero.
	/// </summary>
	private static void Write(FriendUserNowInfoResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		int nowFriendCount = obj.NowFriendCount;
		if (nowFriendCount != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(nowFriendCount, dest);
		}
		else {
		}
		int maxFriendCount = obj.MaxFriendCount;
		if (maxFriendCount != 0) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(maxFriendCount, dest);
		}
		else {
		}
		// The key uses WriteInt64 because it is a long; field 5 as a varint gives header byte (5
		// << 3) | 0 = 40.
		long nominationKey = obj.NominationKey;
		if (nominationKey == 0L) {
		}
		else {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt64(nominationKey, dest);
		}
	}
	/// <summary>
	/// Each of the five fields maps back to the member it came from; num2 carries the int fields
	/// and num3 the long fields.
	/// </summary>
	private static FriendUserNowInfoResponse Read(FriendUserNowInfoResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			long num3;
			if (num != 2) {
			}
			else {
				num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			if (num != 3) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.NowFriendCount = num2;
				continue;
			}
			if (num != 4) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.MaxFriendCount = num2;
				continue;
			}
			if (num != 5) {
			}
			else {
				num3 = reader.ReadInt64();
				obj.NominationKey = num3;
				continue;
			}
			// Reached only for field numbers other than 1 to 5, which are skipped without changing
			// the object.
			reader.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// An EventOpenId of 0 is not written, so a reader cannot tell an explicit 0 from an absent
	/// field.
	/// </summary>
	private static void Write(SuddenEventOpenResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		int eventOpenId = obj.EventOpenId;
		if (eventOpenId == 0) {
		}
		else {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(eventOpenId, dest);
		}
	}
	/// <summary>
	/// Reads the three int/long fields back, with unknown fields skipped.
	/// </summary>
	private static SuddenEventOpenResponse Read(SuddenEventOpenResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num != 2) {
			}
			else {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			if (num != 3) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.EventOpenId = num2;
				continue;
			}
			reader.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Field 3 is written only when isOpen is true; a closed state produces no field 3 at all.
	/// </summary>
	private static void Write(SuddenEventIsOpenCheckResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		// Header for field 3 as a varint is (3 << 3) | 0 = 24, followed by a single 1 byte for
		// true.
		bool isOpen = obj.isOpen;
		if (isOpen) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isOpen, dest);
		}
		else {
		}
	}
	/// <summary>
	/// A missing field 3 leaves isOpen as it was on the passed object, which is false for a freshly
	/// created one.
	/// </summary>
	private static SuddenEventIsOpenCheckResponse Read(SuddenEventIsOpenCheckResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			if (num != 1) {
			}
			else {
				int num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num != 2) {
			}
			else {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			if (num == 3) {
				bool isOpen = reader.ReadBoolean();
				obj.isOpen = isOpen;
			}
			else {
				reader.SkipField();
			}
		}
		return obj;
	}
	/// <summary>
	/// Besides the common fields, writes an optional arrival time span and an open-type enum
	/// translated to fixed wire numbers.
	/// </summary>
	private static void Write(MerchantWandererComingCheckResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		TimeSpan merchantWandererComeTime = obj.MerchantWandererComeTime;
		if (!(merchantWandererComeTime == TimeSpan.Zero)) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			BclHelpers.WriteTimeSpan(merchantWandererComeTime, dest);
		}
		else {
		}
		MerchantWandererOpenTypes merchantWandereOpenType = obj.MerchantWandereOpenType;
		// NOW_COMING stands for wire value 0 and, like other defaults, is not written.
		if (merchantWandereOpenType != MerchantWandererOpenTypes.NOW_COMING) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			// The enum is written by an explicit member-to-number table, not by casting. Example:
			// LEVEL_UP becomes header byte (4 << 3) | 0 = 32 followed by varint 3.
			if (merchantWandereOpenType == MerchantWandererOpenTypes.EVENT) {
				ProtoWriter.WriteInt32(1, dest);
			}
			else if (merchantWandereOpenType == MerchantWandererOpenTypes.LAST_OPEN_TIME) {
				ProtoWriter.WriteInt32(2, dest);
			}
			else if (merchantWandereOpenType == MerchantWandererOpenTypes.LEVEL_UP) {
				ProtoWriter.WriteInt32(3, dest);
			}
			else if (merchantWandereOpenType == MerchantWandererOpenTypes.TODAY_CONNECTION) {
				ProtoWriter.WriteInt32(4, dest);
			}
			else if (merchantWandereOpenType == MerchantWandererOpenTypes.NOW_COMING_END_QUEST) {
				ProtoWriter.WriteInt32(5, dest);
			}
			else {
				// Any member outside this table raises an enum error, so a new enum member needs a
				// matching entry here and in Read.
				ProtoWriter.ThrowEnumException(dest, merchantWandereOpenType);
			}
		}
	}
	/// <summary>
	/// Decodes the same fields; field 4 is turned back into an enum member through the reverse of
	/// the Write table.
	/// </summary>
	private static MerchantWandererComingCheckResponse Read(MerchantWandererComingCheckResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num != 2) {
			}
			else {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			if (num != 3) {
			}
			else {
				TimeSpan merchantWandererComeTime = BclHelpers.ReadTimeSpan(reader);
				obj.MerchantWandererComeTime = merchantWandererComeTime;
				continue;
			}
			if (num != 4) {
			}
			else {
				// The wire number is matched explicitly: 0 to NOW_COMING, 1 EVENT, 2
				// LAST_OPEN_TIME, 3 LEVEL_UP, 4 TODAY_CONNECTION, 5 NOW_COMING_END_QUEST.
				num2 = reader.ReadInt32();
				MerchantWandererOpenTypes merchantWandereOpenType;
				// An explicit 0 is accepted as NOW_COMING even though this class's own Write never
				// sends it.
				if (num2 == 0) {
					merchantWandereOpenType = MerchantWandererOpenTypes.NOW_COMING;
				}
				else if (num2 == 1) {
					merchantWandereOpenType = MerchantWandererOpenTypes.EVENT;
				}
				else if (num2 == 2) {
					merchantWandereOpenType = MerchantWandererOpenTypes.LAST_OPEN_TIME;
				}
				else if (num2 == 3) {
					merchantWandereOpenType = MerchantWandererOpenTypes.LEVEL_UP;
				}
				else if (num2 == 4) {
					merchantWandereOpenType = MerchantWandererOpenTypes.TODAY_CONNECTION;
				}
				else {
					// Numbers outside 0 to 5 are reported through the reader's enum error with the
					// offending value.
					if (num2 != 5) {
						reader.ThrowEnumException(typeof(MerchantWandererOpenTypes), num2);
					}
					merchantWandereOpenType = MerchantWandererOpenTypes.NOW_COMING_END_QUEST;
				}
				obj.MerchantWandereOpenType = merchantWandereOpenType;
				continue;
			}
			reader.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Writes result, serial, the cash balance and the new friend limit, each omitted when zero.
	/// </summary>
	private static void Write(FriendUserMaxCountPlusResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		int currentCash = obj.CurrentCash;
		if (currentCash != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(currentCash, dest);
		}
		else {
		}
		int maxFriendCount = obj.MaxFriendCount;
		if (maxFriendCount == 0) {
		}
		else {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(maxFriendCount, dest);
		}
	}
	/// <summary>
	/// Restores the four int/long fields; anything else is skipped.
	/// </summary>
	private static FriendUserMaxCountPlusResponse Read(FriendUserMaxCountPlusResponse obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			int num2;
			if (num != 1) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.ResultNumber = num2;
				continue;
			}
			if (num != 2) {
			}
			else {
				long num3 = reader.ReadInt64();
				obj.TransactionSerial = num3;
				continue;
			}
			if (num != 3) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.CurrentCash = num2;
				continue;
			}
			if (num != 4) {
			}
			else {
				num2 = reader.ReadInt32();
				obj.MaxFriendCount = num2;
				continue;
			}
			reader.SkipField();
		}
		return obj;
	}
	/// <summary>
	/// Writes the two common scalars, then the treasure-hall record and two currency records as
	/// sub-messages 3, 4 and 5, the last three with no default check.
	/// </summary>
	private static void Write(TreasureHallUpgradeStartResponse obj, ProtoWriter dest) {
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(resultNumber, dest);
		}
		else {
		}
		long transactionSerial = obj.TransactionSerial;
		if (transactionSerial != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(transactionSerial, dest);
		}
		else {
		}
		// The treasure-hall data is serialized by its own Write overload inside a length-prefixed
		// block under field 3.
		global::VELROVIK.ShareDataFormat.UserTreasureHallData treasureHall = obj.TreasureHall;
		ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
		SubItemToken token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(treasureHall, dest);
		ProtoWriter.EndSubItem(token, dest);
		// Used and changed currency follow as fields 4 and 5 (header bytes 34 and 42), in the same
		// order as the other responses that carry two currency records.
		global::VELROVIK.ShareDataFormat.UserCost usedCurrency = obj.UsedCurrency;
		ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
		token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(usedCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
		global::VELROVIK.ShareDataFormat.UserCost changedCurrency = obj.ChangedCurrency;
		ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
		token = ProtoWriter.StartSubItem(null, dest);
		FOMClientPacketDataSerializerResponse.Write(changedCurrency, dest);
		ProtoWriter.EndSubItem(token, dest);
	}
}
