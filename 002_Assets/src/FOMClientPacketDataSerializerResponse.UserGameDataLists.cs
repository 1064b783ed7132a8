/*
 * Encodes and decodes nine game-data response messages in protobuf wire format, each through a
 * paired static Write and Read overload on this partial TypeModel. Every message uses field 1 for
 * a 32-bit result number and field 2 for a 64-bit transaction serial. Higher field numbers hold
 * either repeated 64-bit numbers or repeated nested messages, whose bodies are handled by the
 * Write and Read overloads chosen by the element type. Write emits fields in ascending number
 * order and leaves out zero scalars and null lists. Read loops over field headers until the reader
 * reports none, fills the object it was given, skips unknown fields and returns that same object.
 */
using VELROVIK.ShareDataFormat;
using System.Collections.Generic;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;
using ProtoBuf.Meta;

public sealed partial class FOMClientPacketDataSerializerResponse : TypeModel {
    /// <summary>
    /// Writes the shop unlock response: the two scalars, then four repeated 64-bit lists on fields
    /// 3 to 6. Each list element gets its own field header with Variant wire type, which is the
    /// unpacked encoding, so there is no length prefix. A null or empty list writes nothing, so the
    /// reader cannot tell an empty list from a missing one.
    /// </summary>
    private static void Write(UserGameDataShopUnlockBookResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        // Zero is the protobuf default and is skipped. A reader then finds no field 1 and keeps
        // whatever value its target object already had. A negative result number is still written,
        // and as a varint it takes ten bytes.
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<long> houseUnlockBook = response.HouseUnlockBook;
        // The one books variable is reused for all four lists. It only aliases the property's
        // list, so nothing is copied.
        List<long> books;
        if (houseUnlockBook != null) {
            books = houseUnlockBook;
            // A List enumerator throws InvalidOperationException if the list is changed while it
            // is being written.
            var enumerator = books.GetEnumerator();
            while (enumerator.MoveNext()) {
                long book = enumerator.Current;
                // Example: HouseUnlockBook [10, 20] is written as header 3, value 10, header 3,
                // value 20.
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt64(book, writer);
            }
        }
        List<long> factoryUnlockBook = response.FactoryUnlockBook;
        if (factoryUnlockBook != null) {
            books = factoryUnlockBook;
            var enumerator = books.GetEnumerator();
            while (enumerator.MoveNext()) {
                long book = enumerator.Current;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt64(book, writer);
            }
        }
        List<long> decoSetUnlockBook = response.DecoSetUnlockBook;
        if (decoSetUnlockBook != null) {
            books = decoSetUnlockBook;
            var enumerator = books.GetEnumerator();
            while (enumerator.MoveNext()) {
                long book = enumerator.Current;
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt64(book, writer);
            }
        }
        List<long> tileSetUnlockBook = response.TileSetUnlockBook;
        if (tileSetUnlockBook != null) {
            books = tileSetUnlockBook;
            var enumerator = books.GetEnumerator();
            while (enumerator.MoveNext()) {
                long book = enumerator.Current;
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt64(book, writer);
            }
        }
    }

    /// <summary>
    /// Decodes into the response passed in rather than a new one. Fields may arrive in any order.
    /// Repeated fields append, so a list field that is split across the stream still ends up in one
    /// list.
    /// </summary>
    private static UserGameDataShopUnlockBookResponse Read(UserGameDataShopUnlockBookResponse response, ProtoReader reader) {
        int field;
        // ReadFieldHeader returns 0 once the current message or sub-item has no more fields, which
        // ends the loop.
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            // Each test with an empty then-block falls through to the next field test. A matching
            // branch consumes its value and continues with the next header, so each header is
            // handled by exactly one branch or by SkipField.
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            long serial;
            if (field != 2) {
            } else {
                serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            List<long> list;
            List<long> original;
            if (field != 3) {
            } else {
                list = response.HouseUnlockBook;
                // Keeps the property's current list so the code can later tell whether a new list
                // had to be created.
                original = list;
                list = (list ?? new List<long>());
                // A non-String wire type is the unpacked form that Write produces, and the first
                // value's header has already been read. TryReadFieldHeader consumes the next
                // header only when it carries the same field number, so a run of consecutive
                // entries is read in one pass. Any other header is left for the outer loop.
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    // String wire type means the packed form: a single length-delimited block of
                    // varints. HasSubValue stays true while bytes remain in that block, and
                    // EndSubItem returns the reader to the enclosing message.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                // When the property already held a list, the values were appended to it in place
                // and no assignment is needed. Only a newly created list is stored. Example: a
                // property holding [5] that reads 6 and 7 becomes [5, 6, 7] in the same list
                // object. A null property gets a new [6, 7].
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.HouseUnlockBook = list;
                }
                continue;
            }
            if (field != 4) {
            } else {
                // Same steps as field 3, for FactoryUnlockBook. If field 4 reappears after other
                // fields, this branch runs again and appends to the list assigned the first time.
                list = response.FactoryUnlockBook;
                original = list;
                list = (list ?? new List<long>());
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.FactoryUnlockBook = list;
                }
                continue;
            }
            if (field != 5) {
            } else {
                // Same steps for DecoSetUnlockBook on field 5, accepting both packed and unpacked
                // input.
                list = response.DecoSetUnlockBook;
                original = list;
                list = (list ?? new List<long>());
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.DecoSetUnlockBook = list;
                }
                continue;
            }
            if (field != 6) {
            } else {
                // Same steps for TileSetUnlockBook on field 6.
                list = response.TileSetUnlockBook;
                original = list;
                list = (list ?? new List<long>());
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.TileSetUnlockBook = list;
                }
                continue;
            }
            // Field numbers this message does not define are skipped, so decoding continues past
            // them instead of failing.
            reader.SkipField();
        }
        // The response is returned even if no field was read. Its properties then keep the values
        // they had on entry.
        return response;
    }

    /// <summary>
    /// Writes the quest running list. The entries are nested messages, so each one gets a String
    /// wire-type header on field 3. StartSubItem and EndSubItem wrap the body in a length prefix.
    /// The Write overload for UserRunningQuest writes the body itself.
    /// </summary>
    private static void Write(UserGameDataNormalQuestRunningListResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<UserRunningQuest> runningQuestList = response.RunningQuestList;
        if (runningQuestList != null) {
            List<UserRunningQuest> quests = runningQuestList;
            var enumerator = quests.GetEnumerator();
            while (enumerator.MoveNext()) {
                UserRunningQuest quest = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(quest, writer);
                // The overload is chosen by the static type of quest. A null entry in the list
                // reaches this call as well, because no filtering happens here.
                Write(quest, writer);
                // The token ties this end to its start. Every StartSubItem needs its matching
                // EndSubItem before the next header is written, or the nested length and the
                // fields after it would be wrong.
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Decodes the quest running list response with the same in-place and append rules as the
    /// scalar lists, but only for length-delimited entries.
    /// </summary>
    private static UserGameDataNormalQuestRunningListResponse Read(UserGameDataNormalQuestRunningListResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<UserRunningQuest> list = response.RunningQuestList;
                List<UserRunningQuest> original = list;
                list = (list ?? new List<UserRunningQuest>());
                // Nested-message lists have no packed branch. Packed encoding applies only to
                // scalar values, so each entry arrives with its own header.
                number = reader.FieldNumber;
                do {
                    List<UserRunningQuest> target = list;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // The cast to UserRunningQuest selects the matching Read overload among the
                    // many in this class. null is passed instead of an existing instance.
                    UserRunningQuest quest = Read((UserRunningQuest) null, reader);
                    // EndSubItem moves the reader back to the outer message. The following
                    // TryReadFieldHeader then inspects outer-level headers, not fields inside the
                    // quest.
                    ProtoReader.EndSubItem(token, reader);
                    target.Add(quest);
                } while (reader.TryReadFieldHeader(number));
                // As with the scalar lists, only a list created here is assigned back to the
                // property.
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.RunningQuestList = list;
                }
                continue;
            }
            reader.SkipField();
        }
        return response;
    }

    /// <summary>
    /// Writes the quest complete list. It holds a single repeated 64-bit field, number 3, written
    /// unpacked, one header per value.
    /// </summary>
    private static void Write(UserGameDataNormalQuestCompleteListResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<long> completeQuestBook = response.CompleteQuestBook;
        if (completeQuestBook != null) {
            List<long> books = completeQuestBook;
            var enumerator = books.GetEnumerator();
            while (enumerator.MoveNext()) {
                long book = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt64(book, writer);
            }
        }
    }

    /// <summary>
    /// Decodes the quest complete list. Field 3 accepts both unpacked runs and a packed block, and
    /// in either case the values are appended to the existing list or to a new one.
    /// </summary>
    private static UserGameDataNormalQuestCompleteListResponse Read(UserGameDataNormalQuestCompleteListResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<long> list = response.CompleteQuestBook;
                List<long> original = list;
                list = (list ?? new List<long>());
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                // Example: CompleteQuestBook null and a packed block holding 1, 2, 3 gives a new
                // list [1, 2, 3] assigned to the property.
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.CompleteQuestBook = list;
                }
                continue;
            }
            reader.SkipField();
        }
        return response;
    }

    /// <summary>
    /// Writes the cash shop buy record list. The layout matches the quest complete list, with the
    /// record numbers on field 3.
    /// </summary>
    private static void Write(UserGameDataCashShopBuyRecordListResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<long> buyRecordBookList = response.CashShopBuyRecordBookList;
        if (buyRecordBookList != null) {
            List<long> books = buyRecordBookList;
            var enumerator = books.GetEnumerator();
            while (enumerator.MoveNext()) {
                long book = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt64(book, writer);
            }
        }
    }

    /// <summary>
    /// Decodes the cash shop buy record list using the same three-field pattern as the other
    /// single-list responses.
    /// </summary>
    private static UserGameDataCashShopBuyRecordListResponse Read(UserGameDataCashShopBuyRecordListResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<long> list = response.CashShopBuyRecordBookList;
                List<long> original = list;
                list = (list ?? new List<long>());
                // A mix of packed and unpacked chunks for field 3 is accepted, because each chunk
                // re-enters this branch and appends.
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.CashShopBuyRecordBookList = list;
                }
                continue;
            }
            // This handles unknown fields, including any repeat of fields 1 or 2 with an
            // unexpected wire type? No: a repeated field 1 or 2 matches its branch again and
            // overwrites the earlier value, so the last one wins.
            reader.SkipField();
        }
        return response;
    }

    /// <summary>
    /// Writes the treasure running list. Each UserRunningTreasure is written as a length-delimited
    /// nested message on field 3.
    /// </summary>
    private static void Write(UserGameDataTreasureRunningListResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<UserRunningTreasure> runningTreasureList = response.RunningTreasureList;
        if (runningTreasureList != null) {
            List<UserRunningTreasure> treasures = runningTreasureList;
            var enumerator = treasures.GetEnumerator();
            while (enumerator.MoveNext()) {
                UserRunningTreasure treasure = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(treasure, writer);
                Write(treasure, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Decodes the treasure running list. Each field 3 entry is read as its own sub-item and added
    /// in stream order.
    /// </summary>
    private static UserGameDataTreasureRunningListResponse Read(UserGameDataTreasureRunningListResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<UserRunningTreasure> list = response.RunningTreasureList;
                List<UserRunningTreasure> original = list;
                list = (list ?? new List<UserRunningTreasure>());
                number = reader.FieldNumber;
                do {
                    List<UserRunningTreasure> target = list;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // The typed null selects the UserRunningTreasure Read overload, and whatever
                    // that overload returns is what gets added to the list.
                    UserRunningTreasure treasure = Read((UserRunningTreasure) null, reader);
                    ProtoReader.EndSubItem(token, reader);
                    target.Add(treasure);
                } while (reader.TryReadFieldHeader(number));
                // A pre-existing list is extended in place. A list created here is stored on the
                // response.
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.RunningTreasureList = list;
                }
                continue;
            }
            reader.SkipField();
        }

        return response;
    }

    /// <summary>
    /// Writes the collect book response. IllustBook values go to field 3, one unpacked varint each,
    /// and a null list writes nothing.
    /// </summary>
    private static void Write(UserGameDataCollectBookResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<long> illustBook = response.IllustBook;
        if (illustBook != null) {
            List<long> books = illustBook;
            var enumerator = books.GetEnumerator();
            while (enumerator.MoveNext()) {
                long book = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt64(book, writer);
            }
        }
    }

    /// <summary>
    /// Decodes the collect book response. IllustBook values accumulate across every field 3
    /// occurrence in the stream.
    /// </summary>
    private static UserGameDataCollectBookResponse Read(UserGameDataCollectBookResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<long> list = response.IllustBook;
                List<long> original = list;
                list = (list ?? new List<long>());
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                // If IllustBook was non-null on entry, the original list object is kept and now
                // holds the old values followed by the new ones.
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.IllustBook = list;
                }
                continue;
            }
            reader.SkipField();
        }
        return response;
    }

    /// <summary>
    /// Writes the sudden list response. SuddenList values go to field 3, unpacked, in list order.
    /// </summary>
    private static void Write(UserGameDataSuddenListResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<long> suddenList = response.SuddenList;
        if (suddenList != null) {
            List<long> suddens = suddenList;
            var enumerator = suddens.GetEnumerator();
            while (enumerator.MoveNext()) {
                long sudden = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt64(sudden, writer);
            }
        }
    }

    /// <summary>
    /// Decodes the sudden list response. Unknown fields are skipped and field 3 accepts packed or
    /// unpacked values.
    /// </summary>
    private static UserGameDataSuddenListResponse Read(UserGameDataSuddenListResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<long> list = response.SuddenList;
                List<long> original = list;
                list = (list ?? new List<long>());
                if (reader.WireType != WireType.String) {
                    number = reader.FieldNumber;
                    do {
                        list.Add(reader.ReadInt64());
                    } while (reader.TryReadFieldHeader(number));
                } else {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        list.Add(reader.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                // Example: SuddenList null and three unpacked field 3 entries in a row are read in
                // one do-while pass and assigned as one new list.
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.SuddenList = list;
                }
                continue;
            }
            reader.SkipField();
        }
        return response;
    }

    /// <summary>
    /// Writes the consumable inventory response. The item list goes on field 3 as nested messages,
    /// then the maximum slot count on field 4, which comes after the list on the wire.
    /// </summary>
    private static void Write(UserGameDataConsumableItemInventoryListResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<UserItem> inventoryList = response.ConsumableItemInventoryList;
        if (inventoryList != null) {
            List<UserItem> items = inventoryList;
            var enumerator = items.GetEnumerator();
            while (enumerator.MoveNext()) {
                UserItem item = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // A zero maximum slot count is omitted like the other zero scalars, so the reader keeps
        // its target's prior value.
        int maxSlot = response.MaxConsumableItemInventorySlot;
        if (maxSlot != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(maxSlot, writer);
        }
    }

    /// <summary>
    /// Decodes the consumable inventory response. Field 4 is handled by its own branch, so it may
    /// come before or after the item entries.
    /// </summary>
    private static UserGameDataConsumableItemInventoryListResponse Read(UserGameDataConsumableItemInventoryListResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<UserItem> list = response.ConsumableItemInventoryList;
                List<UserItem> original = list;
                list = (list ?? new List<UserItem>());
                number = reader.FieldNumber;
                do {
                    List<UserItem> target = list;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // Each item is decoded inside its own sub-item, so a malformed item body
                    // cannot read into the fields that follow it.
                    UserItem item = Read((UserItem) null, reader);
                    ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                } while (reader.TryReadFieldHeader(number));
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.ConsumableItemInventoryList = list;
                }
                continue;
            }
            if (field != 4) {
            } else {
                // The local number is reused for this value. Field 4 holds the slot count, not a
                // field number like the list branches use it for.
                number = reader.ReadInt32();
                response.MaxConsumableItemInventorySlot = number;
                continue;
            }
            reader.SkipField();
        }
        return response;
    }

    /// <summary>
    /// Writes the house gacha free cooldown list. Each UserCoolDownSlotData entry is a nested
    /// message on field 3.
    /// </summary>
    private static void Write(UserGameDataHouseGachaFreeCoolDownListResponse response, ProtoWriter writer) {
        int resultNumber = response.ResultNumber;
        if (resultNumber != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resultNumber, writer);
        }
        long transactionSerial = response.TransactionSerial;
        if (transactionSerial != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(transactionSerial, writer);
        }
        List<UserCoolDownSlotData> slotList = response.HouseGachaFreeCoolDownSlotList;
        if (slotList != null) {
            List<UserCoolDownSlotData> slots = slotList;
            var enumerator = slots.GetEnumerator();
            while (enumerator.MoveNext()) {
                UserCoolDownSlotData slot = enumerator.Current;
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                // Unlike the other nested writes in this class, null is passed as the instance
                // argument here. The body still comes from the Write overload for
                // UserCoolDownSlotData.
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                Write(slot, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Decodes the house gacha free cooldown list. Each field 3 entry is a length-delimited slot
    /// body, added in the order read.
    /// </summary>
    private static UserGameDataHouseGachaFreeCoolDownListResponse Read(UserGameDataHouseGachaFreeCoolDownListResponse response, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            int number;
            if (field != 1) {
            } else {
                number = reader.ReadInt32();
                response.ResultNumber = number;
                continue;
            }
            if (field != 2) {
            } else {
                long serial = reader.ReadInt64();
                response.TransactionSerial = serial;
                continue;
            }
            if (field != 3) {
            } else {
                List<UserCoolDownSlotData> list = response.HouseGachaFreeCoolDownSlotList;
                List<UserCoolDownSlotData> original = list;
                list = (list ?? new List<UserCoolDownSlotData>());
                number = reader.FieldNumber;
                do {
                    List<UserCoolDownSlotData> target = list;
                    // Each entry starts from default(UserCoolDownSlotData), which is produced
                    // fresh on every loop pass, rather than from a typed null literal.
                    UserCoolDownSlotData empty = default(UserCoolDownSlotData);
                    UserCoolDownSlotData initial = empty;
                    SubItemToken token;
                    token = ProtoReader.StartSubItem(reader);
                    // The slot Read overload receives that starting value. Its return value is
                    // what gets added, so the overload must return the decoded slot.
                    UserCoolDownSlotData slot = Read(initial, reader);
                    ProtoReader.EndSubItem(token, reader);
                    target.Add(slot);
                } while (reader.TryReadFieldHeader(number));
                // Only a list created in this branch replaces the property. An existing list has
                // already received the new slots in place.
                list = ((original == list) ? null : list);
                if (list != null) {
                    response.HouseGachaFreeCoolDownSlotList = list;
                }
                continue;
            }
            reader.SkipField();
        }
        return response;
    }
}
