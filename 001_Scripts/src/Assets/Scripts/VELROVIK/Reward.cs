/*
 * Represents a reward as a type, an id and a count, and converts rewards to and from a text form
 * such as "Resource(3,5)", with lists joined by commas and ":null" meaning none. Parsing splits
 * off the name before the parenthesis, maps it case-insensitively to a RewardTypes through
 * NameToRewardTypeTable, then hands the name and argument strings to that type's lambda in
 * RewardTypeToParserTable. Writing goes the other way through RewardTypeToStringTable, whose
 * output forms match the argument layouts the parsers read. Parser is generic so results come back
 * as the caller's subclass of RewardBaseInfo, and its three static tables are built once per
 * closed generic type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.IO;


namespace VELROVIK
{
    /// <summary>
    /// Public members are read-only; the fields are set by the constructors, by subclasses and by
    /// Parser.CreateObject. A RewardType of NONE marks the empty reward that the text form writes
    /// as ":null".
    /// </summary>
    public class RewardBaseInfo
    {
        protected RewardTypes rewardType;
        protected int rewardId;
        protected int rewardCount;

        public RewardTypes RewardType { get { return rewardType; } }
        public int RewardId { get { return rewardId; } }
        public int RewardCount { get { return rewardCount; } }

        /// <summary>
        /// Only the type decides emptiness, so a NONE reward with a nonzero id or count still
        /// counts as empty.
        /// </summary>
        public bool IsEmpty() { return (RewardTypes.NONE == RewardType); }

        /// <summary>
        /// The default state is the empty reward (NONE, 0, 0), the same values Parse returns for a
        /// ":null" element.
        /// </summary>
        public RewardBaseInfo()
        {
            rewardType = RewardTypes.NONE;
            rewardId = 0;
            rewardCount = 0;
        }
        
        public RewardBaseInfo(RewardTypes rewardType, int rewardId, int rewardCount)
        {
            this.rewardType = rewardType;
            this.rewardId = rewardId;
            this.rewardCount = rewardCount;
        }

        /// <summary>
        /// Static text codec; RESULT_OBJECT_TYPE must be RewardBaseInfo or a subclass with a public
        /// parameterless constructor, because every result is created through CreateObject.
        /// </summary>
        public class Parser<RESULT_OBJECT_TYPE> where RESULT_OBJECT_TYPE : RewardBaseInfo, new()
        {
            /// <summary>
            /// Text for an empty reward or an empty list. ParseList compares it to the whole input
            /// ignoring case, while Parse looks for it as a case-sensitive substring anywhere in
            /// one element.
            /// </summary>
            protected const string NULL_VALUE = ":null";

            protected delegate RESULT_OBJECT_TYPE ParserDelegate(List<string> list);
            
            /// <summary>
            /// Static readonly initializers run in declaration order when the closed Parser type is
            /// first used; each factory only builds its own dictionary and reads none of the other
            /// tables.
            /// </summary>
            protected static readonly ReadOnlyDictionary<RewardTypes, ParserDelegate> RewardTypeToParserTable = CreateRewardTypeToParserTable();
            protected static readonly ReadOnlyDictionary<RewardTypes, ToStringDelegate> RewardTypeToStringTable = CreateRewardToStringTable();
            protected static readonly ReadOnlyDictionary<string, RewardTypes> NameToRewardTypeTable = CreateNameToRewardTypeTable();

            /// <summary>
            /// Sets the protected fields directly because the new() constraint only allows calling
            /// the parameterless constructor, so the three-argument constructor cannot be reached
            /// for a generic type.
            /// </summary>
            protected static RESULT_OBJECT_TYPE CreateObject(RewardTypes rewardType, int rewardId, int rewardCount)
            {
                RESULT_OBJECT_TYPE key = new RESULT_OBJECT_TYPE();
                key.rewardType = rewardType;
                key.rewardId = rewardId;
                key.rewardCount = rewardCount;
                
                return key;
            }

            /// <summary>
            /// Scans element by element: each element runs from the current position to the next
            /// ')' inclusive, and one comma after it is skipped. For "Coin(100),Resource(3,5)" the
            /// first ')' is at index 8, giving "Coin(100)"; the position moves to 9, skips the
            /// comma to 10, and the next ')' at 22 gives "Resource(3,5)"; position 23 equals the
            /// length and the loop ends.
            /// </summary>
            public static List<RESULT_OBJECT_TYPE> ParseList(string str)
            {
                List<RESULT_OBJECT_TYPE> list = new List<RESULT_OBJECT_TYPE>();

                // ":null" in any letter case yields an empty list rather than a list holding one
                // empty reward.
                if (0 == string.Compare(NULL_VALUE, str, true))
                    return list;

                int strStart = 0;
                while (strStart < str.Length)
                {
                    int end = str.IndexOf(')', strStart);

                    // Text after the last ')' with no closing parenthesis of its own is dropped
                    // without error.
                    if (0 > end)
                        break;

                    RESULT_OBJECT_TYPE info = Parse(str.Substring(strStart, end - strStart + 1));
                    list.Add(info);

                    strStart = end + 1;
                    if (str.Length <= strStart)
                        break;

                    // Only a single comma is skipped, so any other character before the next name,
                    // such as a space, becomes part of that element's name and makes its lookup
                    // fail.
                    if (',' == str[strStart])
                        ++strStart;
                }

                return list;
            }
            
            /// <summary>
            /// Inverse of ParseList: elements are written by the single-item ToString and joined
            /// with commas and no spaces, so ParseList can split them again.
            /// </summary>
            public static string ToString(List<RESULT_OBJECT_TYPE> list)
            {
                StringBuilder strBuilder = new StringBuilder();

                // An empty list is written as ":null", which ParseList reads back as an empty
                // list; a list whose only entry is an empty reward produces the same text.
                if (0 >= list.Count)
                    return NULL_VALUE;
                
                int listCount = list.Count;
                strBuilder.Append(ToString(list[0]));
                
                for (int i = 1; i < listCount; i++)
                {
                    strBuilder.Append(',');
                    strBuilder.Append(ToString(list[i]));
                }

                return strBuilder.ToString();
            }

            /// <summary>
            /// Parses one element such as "HouseExp(2,50)" in two lookups, name to RewardTypes and
            /// then RewardTypes to the per-type parser, which receives the split list. An unknown
            /// name or a type without a parser throws InvalidDataException, and bad numbers throw
            /// from int.Parse inside the parser.
            /// </summary>
            public static RESULT_OBJECT_TYPE Parse(string str)
            {
                // Any element containing ":null" becomes the empty reward (NONE, 0, 0) before any
                // splitting.
                if (str.Contains(NULL_VALUE))
                    return CreateObject(RewardTypes.NONE, 0, 0);

                // Index 0 holds the lowercased name, so the lookup below relies on the
                // OrdinalIgnoreCase comparer of NameToRewardTypeTable.
                List<string> strList = SplitFunctionString(str);

                RewardTypes rewardType;
                if (NameToRewardTypeTable.TryGetValue(strList[0], out rewardType) == false)
                    throw new InvalidDataException(string.Format("RewardBaseInfo Parse Failed, not support type, string : {0}", str));

                ParserDelegate parser;
                if (RewardTypeToParserTable.TryGetValue(rewardType, out parser) == false)
                    throw new InvalidDataException(string.Format("RewardBaseInfo Parse Failed, not exist parser, string : {0}", str));

                return parser(strList);
            }

            /// <summary>
            /// Empty rewards are written as ":null" without a table lookup, so NONE needs no entry
            /// in the writer table.
            /// </summary>
            public static string ToString(RESULT_OBJECT_TYPE info)
            {
                if (info.IsEmpty())
                    return NULL_VALUE;

                ToStringDelegate toString;
                if (RewardTypeToStringTable.TryGetValue(info.RewardType, out toString) == false)
                    throw new InvalidDataException(string.Format("RewardBaseInfo ToString Failed, not exist to string function, ItemType : {0}", info.RewardType));
                    
                return toString(info);
            }

            /// <summary>
            /// Several names can share one type, as Coin and Cash both map to CURRENCY; the
            /// CURRENCY parser then tells them apart by the name again.
            /// </summary>
            protected static ReadOnlyDictionary<string, RewardTypes> CreateNameToRewardTypeTable()
            {
                return new ReadOnlyDictionary<string, RewardTypes>(new Dictionary<string, RewardTypes>(StringComparer.OrdinalIgnoreCase)
                {
                    { "Coin",           RewardTypes.CURRENCY },
                    { "Cash",           RewardTypes.CURRENCY },
                    { "Resource",       RewardTypes.RESOURCE_INVENTORY },
                    { "HouseExp",       RewardTypes.HOUSE_EXP },
                    { "Illust",         RewardTypes.ILLUST_BOOK },
                    { "House",          RewardTypes.HOUSE_INVENTORY },
                    { "Deco",           RewardTypes.DECO_INVENTORY },
                    { "Tile",           RewardTypes.TILE_INVENTORY },
                    { "ConsumableItem", RewardTypes.CONSUMABLE_ITEM_INVENTORY },
                    { "HouseRandom",    RewardTypes.HOUSE_GACHA_TICKET },
                    { "CostumeItemDress", RewardTypes.COSTUME_ITEM_DRESS_INVENTORY },
                    { "CostumeItemFace", RewardTypes.COSTUME_ITEM_FACE_INVENTORY },
                    { "CostumeItemGlasses", RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY },
                    { "CostumeItemHair", RewardTypes.COSTUME_ITEM_HAIR_INVENTORY },
                    { "CostumeItemHat", RewardTypes.COSTUME_ITEM_HAT_INVENTORY },
                    { "CostumeItemWeapon", RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY }
                });
            }

            /// <summary>
            /// Returns the lowercased text before the first '(' followed by the comma-separated
            /// pieces between it and the last character, which is dropped as the expected ')'.
            /// "Resource(3,5)" gives ["resource", "3", "5"]; "HouseRandom()" gives ["houserandom",
            /// ""], a count of 2 because splitting an empty string yields one empty piece. Pieces
            /// are not trimmed.
            /// </summary>
            protected static List<string> SplitFunctionString(string str)
            {
                List<string> list = new List<string>();

                // With no '(' IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
                int startIndex = str.IndexOf('(');
                string firstStr = str.Substring(0, startIndex);
                list.Add(firstStr.ToLower());

                string[] secondStrArray = str.Substring(startIndex + 1, str.Length - (startIndex + 2)).Split(',');

                list.AddRange(secondStrArray);

                return list;
            }
            
            /// <summary>
            /// Each parser reads the argument strings at fixed positions in the list from
            /// SplitFunctionString; missing arguments throw from list indexing and non-numeric ones
            /// from int.Parse. Types whose text carries only an id (Illust, House and the costume
            /// items) get a count of 1.
            /// </summary>
            protected static ReadOnlyDictionary<RewardTypes, ParserDelegate> CreateRewardTypeToParserTable()
            {
                return new ReadOnlyDictionary<RewardTypes, ParserDelegate>(new Dictionary<RewardTypes, ParserDelegate>
                {
                    { RewardTypes.CURRENCY, (strList) => {

                        // strList[0] is already lowercased, so both comparisons ignore case; the
                        // resulting id is the CurrencyTypes value and strList[1] is the amount.
                        if (0 == string.Compare("Coin", strList[0], true))
                            return CreateObject(RewardTypes.CURRENCY, (int)CurrencyTypes.COIN, int.Parse(strList[1]));
                        else if (0 == string.Compare("cash", strList[0], true))
                            return CreateObject(RewardTypes.CURRENCY, (int)CurrencyTypes.CASH, int.Parse(strList[1]));
                        else
                            throw new InvalidDataException(string.Format("RewardItem Type Parsing Failed, invalid reward type, function name : {0}", strList[0]));
                    }},

                    { RewardTypes.RESOURCE_INVENTORY, (strList) => {
                        return CreateObject(RewardTypes.RESOURCE_INVENTORY, int.Parse(strList[1]), int.Parse(strList[2]));
                    }},
                    
                    { RewardTypes.HOUSE_EXP, (strList) => {

                        // The argument count chooses the form: "HouseExp(50)" gives id 0 and count
                        // 50, while "HouseExp(2,50)" gives id 2 and count 50.
                        if (2 == strList.Count)
                            return CreateObject(RewardTypes.HOUSE_EXP, 0, int.Parse(strList[1]));
                        else if (3 == strList.Count)
                            return CreateObject(RewardTypes.HOUSE_EXP, int.Parse(strList[1]), int.Parse(strList[2]));
                        else
                            throw new InvalidDataException(string.Format("RewardItem Type Parsing Failed, invalid format, function name : {0}", strList[0]));
                    }},

                    { RewardTypes.ILLUST_BOOK, (strList) => {
                        return CreateObject(RewardTypes.ILLUST_BOOK, int.Parse(strList[1]), 1);
                    }},
                    
                    { RewardTypes.DECO_INVENTORY, (strList) => {
                        return CreateObject(RewardTypes.DECO_INVENTORY, int.Parse(strList[1]), int.Parse(strList[2]));
                    }},
                    
                    { RewardTypes.TILE_INVENTORY, (strList) => {
                        return CreateObject(RewardTypes.TILE_INVENTORY, int.Parse(strList[1]), int.Parse(strList[2]));
                    }},
                    
                    { RewardTypes.HOUSE_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.HOUSE_INVENTORY, int.Parse(strList[1]), 1);
                    }},
                    
                    { RewardTypes.CONSUMABLE_ITEM_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.CONSUMABLE_ITEM_INVENTORY, int.Parse(strList[1]), int.Parse(strList[2]));
                    }},
                    
                    { RewardTypes.HOUSE_GACHA_TICKET, (strList) => { 
                        // Any arguments are ignored; this reward always has id 0 and count 0.
                        return CreateObject(RewardTypes.HOUSE_GACHA_TICKET, 0, 0);
                    }},

                    { RewardTypes.COSTUME_ITEM_DRESS_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.COSTUME_ITEM_DRESS_INVENTORY, int.Parse(strList[1]), 1);
                    }},
                    
                    { RewardTypes.COSTUME_ITEM_FACE_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.COSTUME_ITEM_FACE_INVENTORY, int.Parse(strList[1]), 1);
                    }},
                    
                    { RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY, int.Parse(strList[1]), 1);
                    }},
                    
                    { RewardTypes.COSTUME_ITEM_HAIR_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.COSTUME_ITEM_HAIR_INVENTORY, int.Parse(strList[1]), 1);
                    }},
                    
                    { RewardTypes.COSTUME_ITEM_HAT_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.COSTUME_ITEM_HAT_INVENTORY, int.Parse(strList[1]), 1);
                    }},
                    
                    { RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY, (strList) => { 
                        return CreateObject(RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY, int.Parse(strList[1]), 1);
                    }},
                });
            }

            protected delegate string ToStringDelegate(RESULT_OBJECT_TYPE info);

            /// <summary>
            /// Builds the writer for each type, mirroring the parser table: types parsed with a
            /// fixed count of 1 write only their id, HouseExp writes the one-argument form when the
            /// id is 0, and HouseRandom always writes "HouseRandom()". A type missing from this
            /// table makes ToString throw.
            /// </summary>
            protected static ReadOnlyDictionary<RewardTypes, ToStringDelegate> CreateRewardToStringTable()
            {
                return new ReadOnlyDictionary<RewardTypes, ToStringDelegate>(new Dictionary<RewardTypes, ToStringDelegate>
                {
                    { RewardTypes.CURRENCY, (info) => { 
                        
                        // The currency name is chosen from RewardId; an id that is neither COIN
                        // nor CASH throws InvalidDataException.
                        if ((int)CurrencyTypes.COIN == info.RewardId)
                            return string.Format("Coin({0})", info.RewardCount); 
                        
                        else if ((int)CurrencyTypes.CASH == info.RewardId)
                            return string.Format("Cash({0})", info.RewardCount); 
                        
                        else
                            throw new InvalidDataException(string.Format("RewardItem Type ToString Failed, not support reward, rewardType : {0}, rewardId : {1}", info.RewardType, info.RewardId)); 
                    }},

                    { RewardTypes.RESOURCE_INVENTORY, (info) => { return string.Format("Resource({0},{1})", info.RewardId, info.RewardCount); }},
                    { RewardTypes.HOUSE_EXP, (info) => { return 0 == info.rewardId ? string.Format("HouseExp({0})", info.RewardCount) : string.Format("HouseExp({0},{1})", info.rewardId, info.RewardCount); }},
                    { RewardTypes.ILLUST_BOOK, (info) => { return string.Format("Illust({0})", info.RewardId); }},
                    { RewardTypes.DECO_INVENTORY, (info) => { return string.Format("Deco({0},{1})", info.RewardId, info.RewardCount); }},
                    { RewardTypes.TILE_INVENTORY, (info) => { return string.Format("Tile({0},{1})", info.RewardId, info.RewardCount); }},
                    { RewardTypes.HOUSE_INVENTORY, (info) => { return string.Format("House({0})", info.RewardId); }},
                    { RewardTypes.CONSUMABLE_ITEM_INVENTORY, (info) => { return string.Format("ConsumableItem({0},{1})", info.RewardId, info.RewardCount); }},
                    { RewardTypes.HOUSE_GACHA_TICKET, (info) => { return "HouseRandom()"; }},
                    { RewardTypes.COSTUME_ITEM_DRESS_INVENTORY, (info) => { return string.Format("CostumeItemDress({0})", info.RewardId); }},
                    { RewardTypes.COSTUME_ITEM_FACE_INVENTORY, (info) => { return string.Format("CostumeItemFace({0})", info.RewardId); }},
                    { RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY, (info) => { return string.Format("CostumeItemGlasses({0})", info.RewardId); }},
                    { RewardTypes.COSTUME_ITEM_HAIR_INVENTORY, (info) => { return string.Format("CostumeItemHair({0})", info.RewardId); }},
                    { RewardTypes.COSTUME_ITEM_HAT_INVENTORY, (info) => { return string.Format("CostumeItemHat({0})", info.RewardId); }},
                    { RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY, (info) => { return string.Format("CostumeItemWeapon({0})", info.RewardId); }},
                });
            }
        }
    }
}
