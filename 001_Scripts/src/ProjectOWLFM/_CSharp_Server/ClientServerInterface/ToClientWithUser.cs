/*
 * Declares packet-data contracts that carry a result number, with a second interface that adds a
 * transaction serial.
 */
using System;
using VELROVIK;
using SyleRen.Network;
using SyleRen.Statics;

namespace VELROVIK.ClientServerPacket
{
    public interface IToClientPacketData : IPacketData
    {
        Int32 ResultNumber { get; set; }
    }

    public interface IToClientWithUser : IToClientPacketData, IPacketData
    {
        Int64 TransactionSerial { get; set; }
    }
}
