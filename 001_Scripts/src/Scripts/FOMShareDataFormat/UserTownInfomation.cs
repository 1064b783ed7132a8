/*
 * Describes a user's town for sending to the client as a protobuf message, with map pieces,
 * merchant house, factories, houses, town hall, map size and treasure hall under tags 1 through 8.
 * The four lists are serialized through their properties rather than their private fields. Reading
 * one of those properties first creates its list if it is missing.
 */
using SyleRen.Network;
using System.Collections.Generic;
using ProtoBuf;
using VELROVIK.ClientServerPacket;

namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class UserTownInfomation : IToClientWithUser
    {
        private List<UserMapPiece> mapPieces;
        [ProtoMember(2)]
        public UserMerchantWandererHouse MerchantWandererHouse;
        private List<UserBasicFactoryData> basicFactories;
        private List<UserFactoryOnMap> factoriesOnMap;
        private List<UserHouseOnMap> housesOnMap;
        [ProtoMember(6)]
        public UserTownHallData TownHallData;
        [ProtoMember(7)]
        public UserTileSize MapSize;
        [ProtoMember(8)]
        public UserTreasureHallData TreasureHallData;

        [ProtoMember(1)]
        public List<UserMapPiece> MapPieces
        {
            get
            {
                // A null field, including one set to null through the setter, is replaced here by
                // a new empty list, so this getter never returns null.
                if (mapPieces == null)
                    mapPieces = new List<UserMapPiece>();
                return mapPieces;
            }
            set { mapPieces = value; }
        }
        [ProtoMember(3)]
        public List<UserBasicFactoryData> BasicFactories
        {
            get
            {
                if (basicFactories == null)
                    basicFactories = new List<UserBasicFactoryData>();
                return basicFactories;
            }
            set { basicFactories = value; }
        }
        [ProtoMember(4)]
        public List<UserFactoryOnMap> FactoriesOnMap
        {
            get
            {
                if (factoriesOnMap == null)
                    factoriesOnMap = new List<UserFactoryOnMap>();
                return factoriesOnMap;
            }
            set { factoriesOnMap = value; }
        }
        [ProtoMember(5)]
        public List<UserHouseOnMap> HousesOnMap
        {
            get
            {
                if (housesOnMap == null)
                    housesOnMap = new List<UserHouseOnMap>();
                return housesOnMap;
            }
            set { housesOnMap = value; }
        }

        /// <summary>
        /// Has no ProtoMember tag, so it is not among this contract's encoded fields.
        /// </summary>
        public int ResultNumber
        {
            get;
            set;
        }

        public long TransactionSerial
        {
            get;
            set;
        }

        /// <summary>
        /// Every instance reports the same fixed id, 177.
        /// </summary>
        public int packet_id => 177;
    }
}
