/*
 * Builds XOR encrypters for client traffic. The two store factories each return a new
 * StaticSizeEncripterStore keyed by a type byte, with only DEFAULT_XOR registered, while the HTTP
 * factories return a bare encrypter. Sending and requests use the client-send key list, and
 * receiving and responses use the receive key list. The nested generator draws random bytes from a
 * Random the caller supplies.
 */
using System;
using SyleRen.Encript;
using SyleRen.Encript.StaticSizeEncripter;
using FOM.Constants;

namespace ShareLogic.FOMPacketEncripter
{
    /// <summary>
    /// FOMパケット暗号化クラスストア
    /// </summary>
    public static class FOMPacketEncripterStore
    {
        /// <summary>
        /// Byte values that identify the encryption type; NONE (0) is never registered in the
        /// stores built here.
        /// </summary>
        public enum FOMPacketEncriptTypes
        {
            /// <summary>
            /// 暗号化、復号化しない
            /// </summary>
            NONE        = 0x00,

            /// <summary>
            /// xorによる暗号化、復号化を行う
            /// </summary>
            DEFAULT_XOR = 0x01,
        }
        
        /// <summary>
        /// Equals the DEFAULT_XOR type value 1, so it names the entry registered in the send store
        /// below.
        /// </summary>
        public const byte DEFAULT_CLIENT_SEND_PACKET_ENCRIPT_KEY = (byte)FOMPacketEncriptTypes.DEFAULT_XOR;

        /// <summary>
        /// FOMクライアント送信パケット暗号化ストアをつくる
        /// </summary>
        /// <returns></returns>
        public static StaticSizeEncripterStore<byte> CreateClientSendEncriptStore()
        {
            var store = new StaticSizeEncripterStore<byte>();
            store.Regist((byte)FOMPacketEncriptTypes.DEFAULT_XOR, new XORStaticSizeEncripter(VELROVIK.Constants.ClientShareEncriptKeys.PACKET_ENCRIPT_XOR_CLIENT_SEND_KEY_LIST));

            return store;
        }

        /// <summary>
        /// FOMクライアント受信パケット復号化ストアをつくる
        /// </summary>
        /// <returns></returns>
        public static StaticSizeEncripterStore<byte> CreateClientRecvDecriptStore()
        {
            var store = new StaticSizeEncripterStore<byte>();
            store.Regist((byte)FOMPacketEncriptTypes.DEFAULT_XOR, new XORStaticSizeEncripter(VELROVIK.Constants.ClientShareEncriptKeys.PACKET_DECRIPT_XOR_CLIENT_RECV_KEY_LIST));

            return store;
        }

        /// <summary>
        /// FOMクライアントHTTPリクエスト暗号化クラスを作る
        /// </summary>
        /// <returns></returns>
        public static IStaticSizeEncripter CreateClientHttpRequestEncriper()
        {
            return new XORStaticSizeEncripter(VELROVIK.Constants.ClientShareEncriptKeys.PACKET_ENCRIPT_XOR_CLIENT_SEND_KEY_LIST);
        }

        /// <summary>
        /// FOMクライアントHTTPレスポンス復号化クラスを作る
        /// </summary>
        /// <returns></returns>
        public static IStaticSizeEncripter CreateClientHttpResponseDecripter()
        {
            return new XORStaticSizeEncripter(VELROVIK.Constants.ClientShareEncriptKeys.PACKET_DECRIPT_XOR_CLIENT_RECV_KEY_LIST);
        }

        /// <summary>
        /// 暗号化手段変形生成機
        /// </summary>
        public class EncriptRandomKeyGenerator
        {
            private Random random;

            public EncriptRandomKeyGenerator(Random random)
            {
                this.random = random;
            }

            public byte Next()
            {
                // Random is not thread-safe, so calls sharing one instance are serialized by
                // locking on it.
                lock (random)
                {
                    // The upper bound of Random.Next is exclusive, so results fall in 0 to 254.
                    return (byte)random.Next(0, 255);
                }
            }
        }
    }
}
