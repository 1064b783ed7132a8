/*
 * Shared helpers for the game code: static switch tables that translate item, reward, storage and
 * web-error enums into one another, a converter between comparison-sign strings and an enum, small
 * value holders for eco points, costs, materials and map positions, UTC-based time helpers, two
 * exception types and input validators. The reward converters chain together: every reward type
 * that ItemTypeToRewardType returns is also accepted by RewardTypeToStorageType and
 * GetStorageSlotType. The only shared state is the static SignStringList and CostInfo.COST_NONE,
 * so the methods can be called in any order. The nickname and town-name validators call the
 * whitespace and special-character checks and report the first rule that fails as a state code.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VELROVIK
{
    /// <summary>
    /// Stateless conversions between enums. Most converters throw InvalidDataException for a value
    /// without a case, so an unhandled new enum member shows up at the call instead of mapping to a
    /// default.
    /// </summary>
    public static class CustomEnumFunction
    {
        /// <summary>
        /// Returns true for twelve reward types. FACTORY_INVENTORY, DRESS_INVENTORY, ILLUST_BOOK,
        /// both experience types and any unlisted value fall through to false, so unlike the
        /// converters below this method never throws.
        /// </summary>
        public static bool IsUsableForSystemGiftReward(RewardTypes rewardType)
        {
            switch (rewardType)
            {
                case RewardTypes.CURRENCY:
                case RewardTypes.RESOURCE_INVENTORY:
                case RewardTypes.HOUSE_INVENTORY:
                case RewardTypes.DECO_INVENTORY:
                case RewardTypes.TILE_INVENTORY:
                case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
                case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
                case RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
                case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
                case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
                case RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
                case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each of fifteen item types to the reward type of the same kind. Every result is a
        /// value RewardTypeToStorageType accepts, so the two calls can be chained. An item type
        /// without a case throws InvalidDataException.
        /// </summary>
        public static RewardTypes ItemTypeToRewardType(ItemTypes itemType)
        {
            switch (itemType)
            {
                case ItemTypes.CURRENCY: return RewardTypes.CURRENCY;
                case ItemTypes.RESOURCE: return RewardTypes.RESOURCE_INVENTORY;
                case ItemTypes.HOUSE: return RewardTypes.HOUSE_INVENTORY;
                case ItemTypes.FACTORY: return RewardTypes.FACTORY_INVENTORY;
                case ItemTypes.DECO: return RewardTypes.DECO_INVENTORY;
                case ItemTypes.TILE: return RewardTypes.TILE_INVENTORY;
                case ItemTypes.DRESS: return RewardTypes.DRESS_INVENTORY;
                case ItemTypes.CONSUMABLE_ITEM: return RewardTypes.CONSUMABLE_ITEM_INVENTORY;
                case ItemTypes.ILLUST_BOOK: return RewardTypes.ILLUST_BOOK;
                case ItemTypes.COSTUME_ITEM_DRESS_INVENTORY: return RewardTypes.COSTUME_ITEM_DRESS_INVENTORY;
                case ItemTypes.COSTUME_ITEM_FACE_INVENTORY: return RewardTypes.COSTUME_ITEM_FACE_INVENTORY;
                case ItemTypes.COSTUME_ITEM_GLASSES_INVENTORY: return RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY;
                case ItemTypes.COSTUME_ITEM_HAIR_INVENTORY: return RewardTypes.COSTUME_ITEM_HAIR_INVENTORY;
                case ItemTypes.COSTUME_ITEM_HAT_INVENTORY: return RewardTypes.COSTUME_ITEM_HAT_INVENTORY;
                case ItemTypes.COSTUME_ITEM_WEAPON_INVENTORY: return RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY;
            }
            throw new InvalidDataException(string.Format("CustomEnumFunction.ItemTypeToRewardType, invalid item type", itemType));
        }

        /// <summary>
        /// Uses the same case list as ItemTypeToRewardType but returns the storage type directly.
        /// For example, ItemTypes.DECO gives StorageTypes.DECO_INVENTORY, the same result as
        /// ItemTypeToRewardType followed by RewardTypeToStorageType. Unlisted values throw.
        /// </summary>
        public static StorageTypes ItemTypeToStorageType(ItemTypes itemType)
        {
            switch (itemType)
            {
                case ItemTypes.CURRENCY: return StorageTypes.CURRENCY;
                case ItemTypes.RESOURCE: return StorageTypes.RESOURCE_INVENTORY;
                case ItemTypes.HOUSE: return StorageTypes.HOUSE_INVENTORY;
                case ItemTypes.FACTORY: return StorageTypes.FACTORY_INVENTORY;
                case ItemTypes.DECO: return StorageTypes.DECO_INVENTORY;
                case ItemTypes.TILE: return StorageTypes.TILE_INVENTORY;
                case ItemTypes.DRESS: return StorageTypes.DRESS_INVENTORY;
                case ItemTypes.CONSUMABLE_ITEM: return StorageTypes.CONSUMABLE_ITEM_INVENTORY;
                case ItemTypes.ILLUST_BOOK: return StorageTypes.ILLUST_BOOK;
                case ItemTypes.COSTUME_ITEM_DRESS_INVENTORY: return StorageTypes.COSTUME_ITEM_DRESS_INVENTORY;
                case ItemTypes.COSTUME_ITEM_FACE_INVENTORY: return StorageTypes.COSTUME_ITEM_FACE_INVENTORY;
                case ItemTypes.COSTUME_ITEM_GLASSES_INVENTORY: return StorageTypes.COSTUME_ITEM_GLASSES_INVENTORY;
                case ItemTypes.COSTUME_ITEM_HAIR_INVENTORY: return StorageTypes.COSTUME_ITEM_HAIR_INVENTORY;
                case ItemTypes.COSTUME_ITEM_HAT_INVENTORY: return StorageTypes.COSTUME_ITEM_HAT_INVENTORY;
                case ItemTypes.COSTUME_ITEM_WEAPON_INVENTORY: return StorageTypes.COSTUME_ITEM_WEAPON_INVENTORY;
            }
            throw new InvalidDataException(string.Format("CustomEnumFunction.ItemTypeToRewardType, invalid item type", itemType));
        }

        /// <summary>
        /// Covers the fifteen reward types ItemTypeToRewardType can return, plus the two experience
        /// types. HOUSE_EXP is the one case whose target name differs: it goes to
        /// HOUSE_MAP_STORAGE. Any other value throws InvalidDataException.
        /// </summary>
        public static StorageTypes RewardTypeToStorageType(RewardTypes rewardType)
        {
            switch (rewardType)
            {
                case RewardTypes.CURRENCY: return StorageTypes.CURRENCY;
                case RewardTypes.CHARACTOR_EXP: return StorageTypes.CHARACTOR_EXP;
                case RewardTypes.HOUSE_EXP: return StorageTypes.HOUSE_MAP_STORAGE;
                case RewardTypes.RESOURCE_INVENTORY: return StorageTypes.RESOURCE_INVENTORY;
                case RewardTypes.HOUSE_INVENTORY: return StorageTypes.HOUSE_INVENTORY;
                case RewardTypes.FACTORY_INVENTORY: return StorageTypes.FACTORY_INVENTORY;
                case RewardTypes.DECO_INVENTORY: return StorageTypes.DECO_INVENTORY;
                case RewardTypes.TILE_INVENTORY: return StorageTypes.TILE_INVENTORY;
                case RewardTypes.DRESS_INVENTORY: return StorageTypes.DRESS_INVENTORY;
                case RewardTypes.CONSUMABLE_ITEM_INVENTORY: return StorageTypes.CONSUMABLE_ITEM_INVENTORY;
                case RewardTypes.ILLUST_BOOK: return StorageTypes.ILLUST_BOOK;
                case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY: return StorageTypes.COSTUME_ITEM_DRESS_INVENTORY;
                case RewardTypes.COSTUME_ITEM_FACE_INVENTORY: return StorageTypes.COSTUME_ITEM_FACE_INVENTORY;
                case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY: return StorageTypes.COSTUME_ITEM_GLASSES_INVENTORY;
                case RewardTypes.COSTUME_ITEM_HAT_INVENTORY: return StorageTypes.COSTUME_ITEM_HAT_INVENTORY;
                case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY: return StorageTypes.COSTUME_ITEM_WEAPON_INVENTORY;
                case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY: return StorageTypes.COSTUME_ITEM_HAIR_INVENTORY;
            }
            throw new InvalidDataException(string.Format("CustomEnumFunction.RewardTypeToStorageType, invalid item type", rewardType));
        }

        /// <summary>
        /// Splits reward types into those stored under a slot key (true) and those that are not
        /// (false). An unlisted value throws instead of defaulting, so a new reward type must be
        /// added to one of the two groups. HOUSE_EXP is keyed while CHARACTOR_EXP is not.
        /// </summary>
        public static bool IsUseStorageSlotKey(RewardTypes rewardType)
        {
            switch (rewardType)
            {
                case RewardTypes.CURRENCY:
                case RewardTypes.HOUSE_INVENTORY:
                case RewardTypes.FACTORY_INVENTORY:
                case RewardTypes.CHARACTOR_EXP:
                case RewardTypes.ILLUST_BOOK:
                case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
                case RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
                case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
                case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
                case RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
                case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
                    return false;

                case RewardTypes.RESOURCE_INVENTORY:
                case RewardTypes.DRESS_INVENTORY:
                case RewardTypes.DECO_INVENTORY:
                case RewardTypes.TILE_INVENTORY:
                case RewardTypes.HOUSE_EXP:
                case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
                    return true;
            }

            throw new InvalidDataException(string.Format("CustomEnumFunction.IsUseStorageSlotKey, unsupport reward type", rewardType));
        }

        /// <summary>
        /// Returns the same storage type as RewardTypeToStorageType for each of the same seventeen
        /// reward types. Only the exception message differs, and this one includes the rejected
        /// value.
        /// </summary>
        public static StorageTypes GetStorageSlotType(RewardTypes rewardType)
        {
            switch (rewardType)
            {
                case RewardTypes.CURRENCY: return StorageTypes.CURRENCY;
                case RewardTypes.CHARACTOR_EXP: return StorageTypes.CHARACTOR_EXP;
                case RewardTypes.HOUSE_EXP: return StorageTypes.HOUSE_MAP_STORAGE;
                case RewardTypes.RESOURCE_INVENTORY: return StorageTypes.RESOURCE_INVENTORY;
                case RewardTypes.HOUSE_INVENTORY: return StorageTypes.HOUSE_INVENTORY;
                case RewardTypes.FACTORY_INVENTORY: return StorageTypes.FACTORY_INVENTORY;
                case RewardTypes.DECO_INVENTORY: return StorageTypes.DECO_INVENTORY;
                case RewardTypes.TILE_INVENTORY: return StorageTypes.TILE_INVENTORY;
                case RewardTypes.DRESS_INVENTORY: return StorageTypes.DRESS_INVENTORY;
                case RewardTypes.CONSUMABLE_ITEM_INVENTORY: return StorageTypes.CONSUMABLE_ITEM_INVENTORY;
                case RewardTypes.ILLUST_BOOK: return StorageTypes.ILLUST_BOOK;
                case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY: return StorageTypes.COSTUME_ITEM_DRESS_INVENTORY;
                case RewardTypes.COSTUME_ITEM_FACE_INVENTORY: return StorageTypes.COSTUME_ITEM_FACE_INVENTORY;
                case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY: return StorageTypes.COSTUME_ITEM_GLASSES_INVENTORY;
                case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY: return StorageTypes.COSTUME_ITEM_HAIR_INVENTORY;
                case RewardTypes.COSTUME_ITEM_HAT_INVENTORY: return StorageTypes.COSTUME_ITEM_HAT_INVENTORY;
                case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY: return StorageTypes.COSTUME_ITEM_WEAPON_INVENTORY;
            }

            throw new InvalidDataException(string.Format("CustomEnumFunction.GetStorageSlotType, unsupport reward type : {0}", rewardType));
        }

        /// <summary>
        /// Groups reward types into three categories. The two experience types each get a category
        /// of their own, and every other listed type is normal storage. Unlisted values throw.
        /// </summary>
        public static RewardTypeCategory GetRewardTypeCategory(RewardTypes rewardType)
        {
            switch (rewardType)
            {
                case RewardTypes.CURRENCY:
                case RewardTypes.RESOURCE_INVENTORY:
                case RewardTypes.DRESS_INVENTORY:
                case RewardTypes.HOUSE_INVENTORY:
                case RewardTypes.FACTORY_INVENTORY:
                case RewardTypes.DECO_INVENTORY:
                case RewardTypes.TILE_INVENTORY:
                case RewardTypes.ILLUST_BOOK:
                case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
                case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
                case RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
                case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
                case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
                case RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
                case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
                    return RewardTypeCategory.REWARD_NORMAL_STORAGE_TYPE;

                case RewardTypes.CHARACTOR_EXP:
                    return RewardTypeCategory.REWARD_CHARACTER_EXP_TYPE;

                case RewardTypes.HOUSE_EXP:
                    return RewardTypeCategory.REWARD_HOUSE_EXP_TYPE;
            }

            throw new InvalidDataException("CustomEnumFunction.GetRewardTypeCategory, unsupport reward type");
        }

        /// <summary>
        /// Translates a System.Net WebExceptionStatus one-to-one into ErrorNumbers. Statuses
        /// without a case, such as WebExceptionStatus.UnknownError, become UNKNOWN_ERROR rather
        /// than throwing.
        /// </summary>
        public static ErrorNumbers WebErrorToErrorNumbes(System.Net.WebExceptionStatus webExceptionStatus)
        {
            switch (webExceptionStatus)
            {
                case System.Net.WebExceptionStatus.Success: return ErrorNumbers.SUCCESS;
                case System.Net.WebExceptionStatus.NameResolutionFailure: return ErrorNumbers.NAME_RESOLUTION_FAILURE;
                case System.Net.WebExceptionStatus.ConnectFailure: return ErrorNumbers.CONNECT_FAILURE;
                case System.Net.WebExceptionStatus.ReceiveFailure: return ErrorNumbers.RECEIVE_FAILURE;
                case System.Net.WebExceptionStatus.SendFailure: return ErrorNumbers.SEND_FAILURE;
                case System.Net.WebExceptionStatus.PipelineFailure: return ErrorNumbers.PIPELINE_FAILURE;
                case System.Net.WebExceptionStatus.RequestCanceled: return ErrorNumbers.REQUEST_CANCELED;
                case System.Net.WebExceptionStatus.ProtocolError: return ErrorNumbers.PROTOCOL_ERROR;
                case System.Net.WebExceptionStatus.ConnectionClosed: return ErrorNumbers.CONNECTION_CLOSED;
                case System.Net.WebExceptionStatus.TrustFailure: return ErrorNumbers.TRUST_FAILURE;
                case System.Net.WebExceptionStatus.SecureChannelFailure: return ErrorNumbers.SECURE_CHANNEL_FAILURE;
                case System.Net.WebExceptionStatus.ServerProtocolViolation: return ErrorNumbers.SERVER_PROTOCOL_VIOLATION;
                case System.Net.WebExceptionStatus.KeepAliveFailure: return ErrorNumbers.KEEP_ALIVE_FAILURE;
                case System.Net.WebExceptionStatus.Pending: return ErrorNumbers.PENDING;
                case System.Net.WebExceptionStatus.Timeout: return ErrorNumbers.TIMEOUT;
                case System.Net.WebExceptionStatus.ProxyNameResolutionFailure: return ErrorNumbers.PROXY_NAME_RESOLUTION_FAILURE;
                case System.Net.WebExceptionStatus.MessageLengthLimitExceeded: return ErrorNumbers.MESSAGE_LENGTH_LIMIT_EXCEEDED;
                case System.Net.WebExceptionStatus.CacheEntryNotFound: return ErrorNumbers.CACHE_ENTRY_NOT_FOUND;
                case System.Net.WebExceptionStatus.RequestProhibitedByCachePolicy: return ErrorNumbers.REQUEST_PROHIBITED_BYCACHE_POLICY;
                case System.Net.WebExceptionStatus.RequestProhibitedByProxy: return ErrorNumbers.REQUEST_PROHIBITED_BYPROXY;

                default: return ErrorNumbers.UNKNOWN_ERROR;
            }
        }

        /// <summary>
        /// Returns true for SUCCESS, for RESPONSE_CONVERT_FAILED, and for any value numerically
        /// between NAME_RESOLUTION_FAILURE and REQUEST_PROHIBITED_BYPROXY inclusive. The range test
        /// depends on the declared order of ErrorNumbers, so any member placed between those two
        /// would also count.
        /// </summary>
        public static bool IsWebException(ErrorNumbers errorNumber)
        {
            if (errorNumber == ErrorNumbers.SUCCESS) return true;
            if (ErrorNumbers.NAME_RESOLUTION_FAILURE <= errorNumber && ErrorNumbers.REQUEST_PROHIBITED_BYPROXY >= errorNumber) return true;

            if (ErrorNumbers.RESPONSE_CONVERT_FAILED == errorNumber) return true;

            return false;
        }

        /// <summary>
        /// Only the six costume reward types map to a costume slot. Every other reward type,
        /// including the plain DRESS_INVENTORY, throws.
        /// </summary>
        public static CostumeItemTypes RewardTypeToCostumeItemType(RewardTypes rewardType)
        {
            switch (rewardType)
            {
                case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY: return CostumeItemTypes.DRESS;
                case RewardTypes.COSTUME_ITEM_FACE_INVENTORY: return CostumeItemTypes.FACE;
                case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY: return CostumeItemTypes.GLASSES;
                case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY: return CostumeItemTypes.HAIR;
                case RewardTypes.COSTUME_ITEM_HAT_INVENTORY: return CostumeItemTypes.HAT;
                case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY: return CostumeItemTypes.WEAPON;
            }

            throw new InvalidDataException("CustomEnumFunction.RewardTypeToCostumeItemType, unsupport CostumeItemType");
        }

        public static int EnumCount<T>() where T : IConvertible
        {
            // The IConvertible constraint also admits primitives such as int, so this runtime
            // IsEnum check is what rejects them; for example, EnumCount<int>() throws.
            if (false == typeof(T).IsEnum)
            {
                throw new InvalidDataException("EnumCount, only support enum");
            }

            // Counts the declared names and subtracts one. For SignTypes below, the nine names
            // NONE through CNT give 8. Members that share a value still count as separate names.
            return Enum.GetNames(typeof(T)).Length - 1;
        }
    }

    /// <summary>
    /// 부등호의 종류를  열거형으로 정의
    /// </summary>
    public static class InequalitySignUtil
    {
        /// <summary>
        /// Values are positional: member n (counting from 1) pairs with SignStringList[n - 1], NONE
        /// means no sign, and CNT bounds the valid range. RANGE_FROM_STANDARD_VALUE (7) has no
        /// matching string entry.
        /// </summary>
        public enum SignTypes
        {
            NONE = 0,
            EQUAL_TO_STANDARD_VALUE,
            NOT_EQUAL_TO_STANDARD_VALUE,
            OVER_THAN_RIGHT_VALUE,
            OVER_OR_EQUAL_THAN_RIGHT_VALUE,
            LESS_THAN_RIGHT_VALUE,
            LESS_OR_EQUAL_THEN_RIGHT_VALUE,
            RANGE_FROM_STANDARD_VALUE,
            CNT
        };

        /// <summary>
        /// 부등호 종류를 나타내는 문자열과 열거형을 서로 변환하는 것에 도움을 주는 리스트이다.
        /// 부등호의 종류를 나타내는 문자열은 DataFeederAddData.xlsm의 ScriptCondition시트의 OP컬럼의 색칠이 뢈은 행들의 값이 곧 원소이다.
        /// 현재는 부등호 문자열에 따라 열거형의 값이 달라지는데, 추후 부등호 문자열 표현이 다양해지는 경우, exelect함수로 프로그램에 대한 고려없이 스크립트 값을 변경할 수 없다.
        /// SignTypes과 SignStringList를 순서대로 조합하면 문자열을 열거형으로, 열거형을 문자열로 변환하는 것이 가능하다.
        /// </summary>
        public static readonly List<string> SignStringList = new List<string>
        {
            "==", "!=", ">", ">=", "<", "<="
        };


        /// <summary>
        /// Finds the string's position in the list and shifts it up by one to skip NONE. For
        /// example, "&gt;=" is at index 3 and becomes OVER_OR_EQUAL_THAN_RIGHT_VALUE (4). An
        /// unknown or null string gives index -1, which shifts to 0, i.e. NONE.
        /// </summary>
        public static SignTypes ConvertSignStringToEnum(string str)
        {
            int index = SignStringList.FindIndex(element => element == str);

            const int NONE_CONDITION_SIGN_COUNT_SCRIPT_SIGN_TYPES_COUNT_GAP = 1;
            // Catches an index that would land on CNT (8) or beyond. With six strings the largest
            // index is 5, which gives 6.
            if ((int)SignTypes.CNT <= index + NONE_CONDITION_SIGN_COUNT_SCRIPT_SIGN_TYPES_COUNT_GAP)
            {
                return SignTypes.NONE;
            }

            return (SignTypes)(index + NONE_CONDITION_SIGN_COUNT_SCRIPT_SIGN_TYPES_COUNT_GAP);
        }

        /// <summary>
        /// Inverse of ConvertSignStringToEnum: value n returns SignStringList[n - 1], so
        /// LESS_THAN_RIGHT_VALUE (5) gives "&lt;". NONE and values at or above CNT fail
        /// IsValidEnum. RANGE_FROM_STANDARD_VALUE (7) exceeds the list count of 6. In both cases
        /// the result is an empty string.
        /// </summary>
        public static string ConvertEnumToSignString(SignTypes type)
        {
            if (IsValidEnum(type) == false || SignStringList.Count < (int)type)
            {
                return "";
            }
            return SignStringList[(int)type - 1];
        }

        /// <summary>
        /// Rejects NONE (0) and any value at or above CNT (8). Members 1 through 7 pass, including
        /// RANGE_FROM_STANDARD_VALUE, which has no sign string.
        /// </summary>
        public static bool IsValidEnum(SignTypes type)
        {
            if (type == 0)
            {
                return false;
            }
            if ((int)SignTypes.CNT <= (int)type)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Pairs an eco identifier with a point amount. An identifier of 0 means no entry, and that is
    /// what the parameterless constructor produces. The fields are protected behind read-only
    /// properties, so outside code cannot change them after construction.
    /// </summary>
    public class EcoPointInfo
    {
        public const int NONE_TYPE_NUMBER = 0;

        protected int ecoUid;
        protected int point;

        public int EcoUid { get { return ecoUid; } }
        public int Point { get { return point; } }

        public EcoPointInfo()
        {
            ecoUid = NONE_TYPE_NUMBER;
            point = NONE_TYPE_NUMBER;
        }

        public EcoPointInfo(int ecoUid_, int point_)
        {
            ecoUid = ecoUid_;
            point = point_;
        }

        /// <summary>
        /// Static, so a raw identifier can be checked without building an instance. Only 0 is
        /// rejected; negative identifiers pass.
        /// </summary>
        public static bool IsAvaliableEcoUid(int ecoUid_)
        {
            if (ecoUid_ == NONE_TYPE_NUMBER)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Depends only on the identifier, so a point of 0 with a nonzero identifier still counts
        /// as available.
        /// </summary>
        public bool IsAvaliable()
        {
            return IsAvaliableEcoUid(EcoUid);
        }
    }

    /// <summary>
    /// Holds a cost type and an amount, with CostTypes.NONE meaning no cost. Values are fixed at
    /// construction because there are no public setters.
    /// </summary>
    public class CostInfo
    {
        protected CostTypes costType;
        protected int cost;

        public CostTypes CostType { get { return costType; } }
        public int Cost { get { return cost; } }

        /// <summary>
        /// Looks only at the type, so a NONE type with a nonzero cost is still empty, and a real
        /// type with a cost of 0 is not.
        /// </summary>
        public bool IsEmpty()
        {
            return (costType == CostTypes.NONE);
        }

        /// <summary>
        /// Shared empty instance with the same content as new CostInfo(). Outside code cannot alter
        /// its fields, so callers can hand it out without copying.
        /// </summary>
        public static readonly CostInfo COST_NONE = new CostInfo(CostTypes.NONE, 0);

        public CostInfo()
        {
            costType = CostTypes.NONE;
            cost = 0;
        }

        public CostInfo(CostTypes costType_, int cost_)
        {
            costType = costType_;
            cost = cost_;
        }

    }

    /// <summary>
    /// A default-constructed MaterialInfo has item_id 0 and therefore reports empty.
    /// </summary>
    public struct MaterialInfo
    {
        public int item_id;
        public int item_count;

        /// <summary>
        /// 자료구조가 비어있는지
        /// DB에 값이 할당되어있지 않은 것을 의미한다.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Only item_id is consulted, so an id of 0 with an item_count of 3 is still empty.
            if (0 == item_id)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Mutable value type: assigning or passing it copies both coordinates, so setting X on a local
    /// copy leaves the original position unchanged.
    /// </summary>
    public struct MapPosition
    {
        private int m_X;
        private int m_Y;

        public int X { get { return m_X; } set { m_X = value; } }
        public int Y { get { return m_Y; } set { m_Y = value; } }

        public MapPosition(int x, int y)
        {
            m_X = x;
            m_Y = y;
        }
    }

    public static class DateTimeUtil
    {
        /// <summary>
        /// The helpers below compare against this UTC value, which is why each one normalises its
        /// arguments with ToUniversalTime first.
        /// </summary>
        public static DateTime Now
        {
            get
            {
                /// OWL에서 템포럴 날짜 데이터 조작시 UTC 타입으로 세이브 되므로 UTC로 얻어오도록 수정
                return DateTime.UtcNow;
            }
        }

        /// <summary>
        /// UTC 시간에 9시간을 더하면 한국 시간이 되리라 예상했으나, 한국 시간보다 1시간이 앞서는 문제가 있어, 추가하였다.
        /// </summary>
        public static DateTime ServiceLocalTime
        {
            get
            {
                // Adds 540 minutes (nine hours) to the current UTC time. The result keeps
                // DateTimeKind.Utc even though it represents service local time, so passing it to
                // CompareFromNow or CalculateLeftTime would not undo the shift; it would be read
                // as nine hours later than the real instant.
                return DateTime.UtcNow.AddMinutes(540);
            }
        }

        public static DateTime AddFromNow(TimeSpan interval)
        {
            // The result has Kind Utc because Now does. For example, TimeSpan.FromHours(1) yields
            // one hour past UtcNow.
            return Now.Add(interval);
        }

        public static DateTime ConvertUtcToServiceLocalTime(DateTime utcTime)
        {
            // A Utc value is used as is, while a Local or Unspecified value is treated as local
            // and converted; nine hours are then added. For example, 15:00 UTC becomes 00:00 on
            // the following day.
            return utcTime.ToUniversalTime().AddMinutes(540);
        }

        public static int CompareFromNow(DateTime datetime)
        {
            // Now is on the left, so the sign is positive when the given time has already passed,
            // zero when it equals now, and negative when it is still ahead.
            return Now.CompareTo(datetime.ToUniversalTime());
        }

        public static int Compare(DateTime value_1, DateTime value_2)
        {
            // Both sides are converted to UTC before comparing, so values of different Kind
            // compare by instant rather than by raw ticks.
            return value_1.ToUniversalTime().CompareTo(value_2.ToUniversalTime());
        }

        public static bool Equals(DateTime value_1, DateTime value_2)
        {
            // Compares by instant after UTC normalisation. Two values with identical ticks but
            // different Kind can compare unequal when the machine's zone is not UTC.
            return value_1.ToUniversalTime() == value_2.ToUniversalTime();
        }

        public static TimeSpan CalculateLeftTime(DateTime datetime)
        {
            // The subtraction gives the remaining time until the given moment, clamped below at
            // zero. A deadline 90 seconds ahead gives 00:01:30; one five minutes past gives
            // TimeSpan.Zero.
            TimeSpan time = datetime.ToUniversalTime() - Now;
            if (0 > time.Ticks)
            {
                return TimeSpan.Zero;
            }

            return time;
        }
    }

    /// <summary>
    /// Adds an ErrorNumbers code to InvalidOperationException. Both constructors set the code and
    /// it is readonly afterwards, and a catch of InvalidOperationException also catches this type.
    /// </summary>
    public class FOMLogicInvalidOperationException : System.InvalidOperationException
    {
        public readonly ErrorNumbers FOM_ErrorNumber;

        public FOMLogicInvalidOperationException(ErrorNumbers errorNumber, string message)
            : base(message)
        {
            FOM_ErrorNumber = errorNumber;
        }

        public FOMLogicInvalidOperationException(ErrorNumbers errorNumber, string message, Exception innerException)
            : base(message, innerException)
        {
            FOM_ErrorNumber = errorNumber;

        }
    }

    /// <summary>
    /// Has the same base as FOMLogicInvalidOperationException but carries no error code, only the
    /// message and an optional inner exception.
    /// </summary>
    public class FOMShareInvalidOperationException : System.InvalidOperationException
    {
        public FOMShareInvalidOperationException(string message)
            : base(message)
        {
        }

        public FOMShareInvalidOperationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class GlobalValidator
    {
        /// <summary>
        /// Only enforces a maximum of 40 characters. An empty string passes, and a null argument
        /// throws NullReferenceException when Length is read.
        /// </summary>
        public static bool IsValidAccountUUID(string uuid)
        {
            if (40 < uuid.Length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same 40-character ceiling as IsValidAccountUUID, with the same handling of empty and
        /// null input.
        /// </summary>
        public static bool IsValidUserToken(string token)
        {
            if (40 < token.Length)
            {
                return false;
            }

            return true;
        }

        public static bool IsValidBasicFactoryId(int basicFactoryId)
        {
            // Accepts ids 1 through 4 inclusive; 0 and 5 both fail.
            const int MIN_BASIC_FACTORY_ID = 1;
            const int MAX_BASIC_FACTORY_ID = 4;
            if (MIN_BASIC_FACTORY_ID <= basicFactoryId
                && MAX_BASIC_FACTORY_ID >= basicFactoryId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses char.IsWhiteSpace, so tabs, line breaks and other Unicode space characters count as
        /// well as the ordinary space. An empty string returns false.
        /// </summary>
        public static bool IsExistWhiteSpace(string str)
        {
            foreach (char c in str)
            {
                if (char.IsWhiteSpace(c))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Anything that is not a Unicode letter or digit counts, including spaces, underscores and
        /// punctuation. Letters from any script, such as Hangul, pass as letters.
        /// </summary>
        public static bool IsExistSpecialCharacter(string str)
        {
            foreach (char c in str)
            {
                if (false == char.IsLetterOrDigit(c))
                {
                    return true;
                }
            }

            return false;
        }

        public static class NickNameValidator
        {
            public enum ValidateState
            {
                SUCCESS = 0,
                NULL_OR_EMPTY = 1,
                INVALID_LENGTH = 2,
                EXIST_WHITE_SPACE = 3,
                EXIST_SPECIAL_CHARACTER = 4,
            };

            /// <summary>
            /// Checks run in a fixed order and the first failure is returned: null or empty, then a
            /// length outside 2 to 8, then whitespace, then other non-alphanumeric characters.
            /// Because a space is also non-alphanumeric, "ab cd" reports EXIST_WHITE_SPACE rather
            /// than EXIST_SPECIAL_CHARACTER, and "a" reports INVALID_LENGTH.
            /// </summary>
            public static ValidateState ValidNickName(string nickName)
            {
                if (string.IsNullOrEmpty(nickName))
                {
                    return ValidateState.NULL_OR_EMPTY;
                }

                // Length counts UTF-16 code units, so a character outside the basic plane uses two
                // of the eight allowed.
                if (nickName.Length > 8 || 2 > nickName.Length)
                {
                    return ValidateState.INVALID_LENGTH;
                }

                if(GlobalValidator.IsExistWhiteSpace(nickName))
                {
                    return ValidateState.EXIST_WHITE_SPACE;
                }

                if (GlobalValidator.IsExistSpecialCharacter(nickName))
                {
                    return ValidateState.EXIST_SPECIAL_CHARACTER;
                }

                return ValidateState.SUCCESS;
            }
        }

        public static class TownNameValidator
        {
            public enum ValidateState
            {
                SUCCESS = 0,
                NULL_OR_EMPTY = 1,
                INVALID_LENGTH = 2,
                EXIST_WHITE_SPACE = 3,
            };

            /// <summary>
            /// Runs the same steps as the nickname check minus the special-character test. So "a_b"
            /// or "ab!" is accepted, while "ab c" returns EXIST_WHITE_SPACE and a nine-character
            /// name returns INVALID_LENGTH.
            /// </summary>
            public static ValidateState ValidTownName(string townName)
            {
                if (string.IsNullOrEmpty(townName))
                {
                    return ValidateState.NULL_OR_EMPTY;
                }

                if (townName.Length > 8 || 2 > townName.Length)
                {
                    return ValidateState.INVALID_LENGTH;
                }

                if (GlobalValidator.IsExistWhiteSpace(townName))
                {
                    return ValidateState.EXIST_WHITE_SPACE;
                }

                return ValidateState.SUCCESS;
            }
        }
    }
}
