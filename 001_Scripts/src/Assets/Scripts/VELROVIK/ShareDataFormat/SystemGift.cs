/*
 * Protobuf contract for one system gift: key, message, reward type, item id and count, expiry flag
 * and expiry value, and sender name, under tags 1 to 8. The second constructor copies its
 * arguments into the fields unchanged.
 */
using System;
using ProtoBuf;


namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class SystemGift
    {
        [ProtoMember(1)]
        public long GiftKey;

        [ProtoMember(2)]
        public string Message;

        [ProtoMember(3)]
        public RewardTypes RewardType;

        [ProtoMember(4)]
        public int ItemId;

        [ProtoMember(5)]
        public int ItemCount;

        [ProtoMember(6)]
        public bool IsExpire;

        /// <summary>
        /// Stored as a TimeSpan, a duration rather than a point in time.
        /// </summary>
        [ProtoMember(7)]
        public TimeSpan ExpireDate;

        [ProtoMember(8)]
        public string SenderName;

        public SystemGift() { }

        public SystemGift(long giftKey, string message, RewardTypes rewardType, int itemId, int itemCount, bool isExpire, TimeSpan expireDate, string senderName)
        {
            GiftKey = giftKey;
            Message = message;
            RewardType = rewardType;
            ItemId = itemId;
            ItemCount = itemCount;
            IsExpire = isExpire;
            ExpireDate = expireDate;
            SenderName = senderName;
        }
    }
}
