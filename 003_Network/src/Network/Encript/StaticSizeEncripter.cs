/*
 * Transforms byte ranges in place without changing their length. The store maps each encryption
 * type to a registered encrypter, forwards calls to it and throws when the type was never
 * registered. The XOR encrypter walks a key list from a start index given by the packet key, so
 * decrypting is the same step as encrypting.
 */
using System;
using System.Collections.Generic;

namespace SyleRen.Encript.StaticSizeEncripter
{
	/// <summary>
	/// 길이가 변하지 않는 제자리 암호화기
	/// </summary>
	public interface IStaticSizeEncripter
	{
		void Encript(byte[] buffer, int offset, int length, byte key);
		void Decript(byte[] buffer, int offset, int length, byte key);
	}

	/// <summary>
	/// 암호화 타입별 암호화기 저장소
	/// </summary>
	public class StaticSizeEncripterStore<ENCRIPT_TYPE>
	{
		readonly Dictionary<ENCRIPT_TYPE, IStaticSizeEncripter> encripterTable = new Dictionary<ENCRIPT_TYPE, IStaticSizeEncripter>();

		public void Regist(ENCRIPT_TYPE encriptType, IStaticSizeEncripter encripter)
		{
			// Uses indexer assignment, so registering a type again replaces the earlier encrypter
			// instead of throwing.
			encripterTable[encriptType] = encripter;
		}

		public void Encript(ENCRIPT_TYPE encriptType, byte[] buffer, int offset, int length, byte key)
		{
			Get(encriptType).Encript(buffer, offset, length, key);
		}

		public void Decript(ENCRIPT_TYPE encriptType, byte[] buffer, int offset, int length, byte key)
		{
			Get(encriptType).Decript(buffer, offset, length, key);
		}

		IStaticSizeEncripter Get(ENCRIPT_TYPE encriptType)
		{
			IStaticSizeEncripter encripter;
			if (!encripterTable.TryGetValue(encriptType, out encripter))
				throw new InvalidOperationException(string.Format("StaticSizeEncripterStore, not registered encript type : {0}", encriptType));

			return encripter;
		}
	}

	/// <summary>
	/// 키 목록을 이용한 xor 암호화, 패킷 키는 키 목록의 시작 위치
	/// </summary>
	public class XORStaticSizeEncripter : IStaticSizeEncripter
	{
		readonly byte[] keyList;

		public XORStaticSizeEncripter(byte[] keyList)
		{
			this.keyList = keyList;
		}

		public void Encript(byte[] buffer, int offset, int length, byte key)
		{
			for (int i = 0; i < length; ++i)
			{
				// The key index wraps around the list: with a 4-byte list and key 3, bytes 0, 1
				// and 2 use entries 3, 0 and 1.
				buffer[offset + i] ^= keyList[(key + i) % keyList.Length];
			}
		}

		public void Decript(byte[] buffer, int offset, int length, byte key)
		{
			// XOR with the same key stream twice restores the bytes, so decrypting reuses Encript.
			Encript(buffer, offset, length, key);
		}
	}
}
