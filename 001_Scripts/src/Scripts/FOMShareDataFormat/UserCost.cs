/*
 * Protobuf-serialized struct holding a cost type and amount, with conversions to and from CostInfo
 * so the same pair of values can move between the two types.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat {
    /// <summary>
    /// 비용 정보
    /// </summary>
    [ProtoContract]
    public struct UserCost {
        /// <summary>
        /// 비용 없음.
        /// </summary>
        public readonly static UserCost COST_NONE = new UserCost(CostInfo.COST_NONE.CostType, CostInfo.COST_NONE.Cost);

        /// <summary>
        /// Backing fields for the CostType and Cost properties; protobuf reads and writes them
        /// through those properties under tags 1 and 2.
        /// </summary>
        private CostTypes m_CostType;
        private int       m_Cost;

        public UserCost(CostTypes costType, int cost) {
            m_CostType = costType;
            m_Cost = cost;
        }

        /// <summary>
        /// 타입
        /// </summary>
        [ProtoMember(1)]
        public CostTypes CostType {
            get {
                return m_CostType;
            }

            set {
                m_CostType = value;
            }
        }

        [ProtoMember(2)]
        public int Cost {
            get {
                return m_Cost;
            }

            set {
                m_Cost = value;
            }
        }

        /// <summary>
        /// Implicit, so a CostInfo can be passed wherever a UserCost is expected; only the type and
        /// amount are carried over.
        /// </summary>
        public static implicit operator UserCost(CostInfo costInfo) {
            return new UserCost(costInfo.CostType, costInfo.Cost);
        }

        /// <summary>
        /// Explicit, so going back to CostInfo needs a cast such as (CostInfo)userCost.
        /// </summary>
        public static explicit operator CostInfo(UserCost useCost) {
            return new CostInfo(useCost.CostType, useCost.Cost);
        }
    }
}
