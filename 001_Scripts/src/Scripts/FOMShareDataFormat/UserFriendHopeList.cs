using System;
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserFriendHopeList
	{
		[ProtoMember(1)]
		public long HopeKey; // 인연요청 키
		[ProtoMember(2)]
		public long HopeUserKey; // 인연요청자 유저 키
		[ProtoMember(3)]
		public int Level; // 인연요청자 레벨
		[ProtoMember(4)]
		public string NickName; // 인연요청자 닉네임
		[ProtoMember(5)]
		public string Comment; // 인연요청자 코멘트
		[ProtoMember(6)]
		public string TownName; // 인연요청자 타운이름
		[ProtoMember(7)]
		public TimeSpan LastConnectionTime; // 인연요청자 마지막 접속시간
		[ProtoMember(8)]
		public int Gender; // 인연요청자의 성별
		[ProtoMember(9)]
		public int Personality; // 인연요청자의 성격
		[ProtoMember(10)]
		public int AvataHair; // 인연요청자의 머리 아바타
		[ProtoMember(11)]
		public int AvataFace; // 인연요청자의 얼굴 아바타
		[ProtoMember(12)]
		public int AvataDress; // 인연요청자의 옷 아바타
		[ProtoMember(13)]
		public int UserTownLevel; // 유저의 타운레벨
		[ProtoMember(14)]
		public int AvataHat; // 인연요청자의 모자 아바타
		[ProtoMember(15)]
		public int AvataGear; // 인연요청자의 기어 아바타
		[ProtoMember(16)]
		public int AvataAccessory; // 인연요청자의 악세서리 아바타
        [ProtoMember(17)]
        public int AchievementChoice;
	}
}
