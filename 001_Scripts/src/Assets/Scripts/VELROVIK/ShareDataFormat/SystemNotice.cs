/*
 * Protobuf contract for a system notice: message, open parameter and open type, key, notice type
 * and start time, under tags 1 to 6.
 */
using System;
using ProtoBuf;


namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class SystemNotice
    {
        [ProtoMember(1)] 
        public string Message;

        [ProtoMember(2)] 
        public string OpenParameter;

        [ProtoMember(3)] 
        public short OpenType;

        [ProtoMember(4)] 
        public long NoticeKey;

        [ProtoMember(5)]
        public NoticeTypes NoticeType;

        [ProtoMember(6)]
        public DateTime NoticeStartTime;

        public SystemNotice() { }

        public SystemNotice(long noticeKey, string message, string openParameter, short openType, short noticeType, DateTime noticeStartTime)
        {
            NoticeKey = noticeKey;
            Message = message;
            OpenParameter = openParameter;
            OpenType = openType;
            // The short is converted through its decimal string; Enum.Parse accepts numeric text,
            // so 2 becomes (NoticeTypes)2 even when no member has that value.
            NoticeType = (NoticeTypes)Enum.Parse(typeof(NoticeTypes), noticeType.ToString());

            NoticeStartTime = noticeStartTime;
        }
    }
}
