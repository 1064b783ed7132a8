/*
 * Defines packet categories, where zero means no category and the other values separate system
 * packets from user packets.
 */
using VELROVIK;
using SyleRen.Network;
using System.Security.Cryptography;
using SyleRen.Statics;

namespace VELROVIK.ClientServerPacket
{
    public enum ToServerPacketCategory
    {
        NONE = 0,
        SYSTEM_PACKET = 1,
        USER_PACKET = 2,
    }
}
