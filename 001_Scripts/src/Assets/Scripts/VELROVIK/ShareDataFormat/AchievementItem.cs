/*
 * Protobuf contract pairing an achievement item type with a count under wire tags 1 and 2; the
 * parameterless constructor lets the serializer create instances before filling them.
 */
using ProtoBuf;


namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class AchievementItem
    {
        private AchievementItemTypes achievementItemType;

        [ProtoMember(2)]
        public int Count;

        [ProtoMember(1)]
        public AchievementItemTypes AchievementItemType
        {
            get
            {
                return achievementItemType;
            }
            set
            {
                achievementItemType = value;
            }
        }

        public AchievementItem(AchievementItemTypes achievementItemType, int count)
        {
            AchievementItemType = achievementItemType;
            Count = count;
        }

        public AchievementItem() { }
    }
}
