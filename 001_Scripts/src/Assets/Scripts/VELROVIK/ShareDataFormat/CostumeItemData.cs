/*
 * Protobuf contract for a costume item: its type, OpenUid and purchase cost under tags 1 to 3.
 */
using ProtoBuf;


namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class CostumeItemData
    {
        [ProtoMember(1)]
        public CostumeItemTypes CostumeItemType;

        [ProtoMember(2)]
        public int OpenUid;

        [ProtoMember(3)]
        public UserCost CostBuy;

        public CostumeItemData()
        {
            CostBuy = default(UserCost);
        }
    }
}
