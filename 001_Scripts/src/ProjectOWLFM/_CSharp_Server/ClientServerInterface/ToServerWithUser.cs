/*
 * Declares two packet-data contracts: one with a user key and account UUID, the other with a
 * transaction serial, user key and token.
 */
using System;
using VELROVIK;
using SyleRen.Network;
using SyleRen.Statics;

namespace VELROVIK.ClientServerPacket
{
    public interface IToServerWithUserSystem : IPacketData
    {
        Int64 UserKey { get; set; }
        String AccountUUID { get; set; }
    }

    public interface IToServerWithUser : IPacketData
    {
        Int64 TransactionSerial { get; set; }
        Int64 UserKey { get; set; }
        String UserToken { get; set; }
        /// <summary>
        /// Get-only, so each implementing type supplies this flag itself instead of callers setting
        /// it.
        /// </summary>
        Boolean IsTransactionable { get; }
    }
}
