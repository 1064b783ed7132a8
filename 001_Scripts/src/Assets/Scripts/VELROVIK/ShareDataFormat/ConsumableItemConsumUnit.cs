/*
 * Protobuf contract for one consumable item use, holding the item as it was used and as it is
 * afterwards under tags 1 and 2.
 */
using ProtoBuf;


namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class ConsumableItemConsumUnit
    {
        private UserItem usedConsumableItem;
        private UserItem changedConsumableItem;

        [ProtoMember(1)]
        public UserItem UsedConsumableItem
        {
            // Reading either property on an unset instance stores a new UserItem, so these getters
            // never return null.
            get
            {
                if (null == usedConsumableItem)
                    usedConsumableItem = new UserItem();

                return usedConsumableItem;
            }

            set
            {
                usedConsumableItem = value;
            }
        }


        [ProtoMember(2)]
        public UserItem ChangedConsumableItem
        {
            get
            {
                if (null == changedConsumableItem)
                    changedConsumableItem = new UserItem();

                return changedConsumableItem;
            }

            set
            {
                changedConsumableItem = value;
            }
        }


        /// <summary>
        /// Checks the fields rather than the properties, so it creates nothing; it reports empty
        /// when either item was never set, and otherwise when the used item reports empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (null == usedConsumableItem)
                return true;

            if (null == changedConsumableItem)
                return true;
            
            return (usedConsumableItem.IsEmpty());
        }
    
        public ConsumableItemConsumUnit() { }

        public ConsumableItemConsumUnit(UserItem usedConsumableItem, UserItem changedConsumableItem)
        {
            this.usedConsumableItem = usedConsumableItem;
            this.changedConsumableItem = changedConsumableItem;
        }
    }
}
