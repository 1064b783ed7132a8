/*
 * Keeps a value in memory only as AES-CBC ciphertext. The setter turns the value into an
 * invariant-culture string and encrypts its UTF-8 bytes under the given key with a fresh random
 * IV, and the getter reverses these steps.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SyleRen.Encript
{
	/// <summary>
	/// AES 키 생성
	/// </summary>
	public static class AESEncript
	{
		public static byte[] GenerateRandomKey()
		{
			// Returns 32 random bytes, a 256-bit AES key that AESSealed can use.
			return RandomNumberGenerator.GetBytes(32);
		}
	}

	/// <summary>
	/// 메모리에 AES 로 암호화된 채로 보관되는 값
	/// </summary>
	public class AESSealed<T>
	{
		readonly byte[] key;
		byte[] iv;
		byte[] sealedValue;

		public AESSealed(byte[] key)
		{
			this.key = key;
		}

		public T Value
		{
			get
			{
				if (sealedValue == null)
					return default(T);

				using (Aes aes = Aes.Create())
				{
					aes.Key = key;
					string text = Encoding.UTF8.GetString(aes.DecryptCbc(sealedValue, iv));
					return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
				}
			}
			set
			{
				if (value == null)
				{
					sealedValue = null;
					return;
				}

				using (Aes aes = Aes.Create())
				{
					aes.Key = key;
					// A new IV on every set means equal values give different ciphertext.
					iv = RandomNumberGenerator.GetBytes(16);
					string text = Convert.ToString(value, CultureInfo.InvariantCulture);
					sealedValue = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv);
				}
			}
		}
	}
}
