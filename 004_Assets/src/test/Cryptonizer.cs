/*
 * 변조에 영향을 많이 받는 함수로서
 * 특별한 사유가 없는 이상 수정해서는 안됨.
*/
using UnityEngine;
using System.Text;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Encrypt and Decrypt have to get the same key string, because its UTF-16 bytes serve as both the
/// Rijndael key and the IV. It must therefore give a valid key size; for example, 8 characters give
/// 16 bytes.
/// </summary>
public class Cryptonizer
{
	// 파일 존재여부 확인
	public static bool IsFileExist(string FilePath)
	{
		return File.Exists(FilePath);
	}

	// 파일 암호화
	public static void Encrypt (string arg_Source, string arg_TargetPath, string arg_FileName, string arg_Key)
	{
		try
		{
			UnicodeEncoding T_Encoding = new UnicodeEncoding();
			byte[] T_Key = T_Encoding.GetBytes(arg_Key);
			
			// FileMode.Create replaces any existing file at this path.
			FileStream T_FileStream = new FileStream
				(string.Format ("{0}/{1}", arg_TargetPath, arg_FileName), FileMode.Create);
			
			RijndaelManaged T_RM = new RijndaelManaged();
			CryptoStream T_CryptoStream = new CryptoStream(T_FileStream, T_RM.CreateEncryptor(T_Key, T_Key), CryptoStreamMode.Write);
			
			// Text is stored as UTF-16: "Hello" becomes 10 bytes, padded to one 16-byte block.
			byte[] T_Source = T_Encoding.GetBytes ( arg_Source );
			for (int i = 0; i < T_Source.Length; i++)
			{
				T_CryptoStream.WriteByte(T_Source[i]);
			}
			T_CryptoStream.Close();
			
			T_FileStream.Close ();
		}
		catch
		{
			// A failure is only logged here; the caller gets no result to check.
			Debug.Log ("Encryption failed! Error!");
		}
	}

	// 파일 복호화
	public static string Decrypt (string arg_SourcePath, string arg_FileName, string arg_Key)
	{
		try
		{
			UnicodeEncoding T_Encoding = new UnicodeEncoding();
			byte[] T_Key = T_Encoding.GetBytes(arg_Key);
			
			FileStream T_FileStream = new FileStream(string.Format ("{0}/{1}", arg_SourcePath, arg_FileName), FileMode.Open);
			
			RijndaelManaged T_RM = new RijndaelManaged();
			CryptoStream T_CryptoStream = new CryptoStream(T_FileStream, T_RM.CreateDecryptor(T_Key, T_Key), CryptoStreamMode.Read);
			
			// Padding only adds bytes, so the ciphertext length bounds the plaintext. For "Hello"
			// the buffer is 16 bytes and 10 are read.
			byte[] T_Source = new byte[T_FileStream.Length];
			int T_ReadPosition = T_CryptoStream.ReadAtLeast (T_Source, T_Source.Length, false); // Read may stop after one block
			
			T_CryptoStream.Close();
			T_FileStream.Close ();
			
			return T_Encoding.GetString ( T_Source, 0, T_ReadPosition );
		}
		catch
		{
			Debug.Log("Decrption failed");
		}
		
		// Reached only after a caught failure, such as a missing file.
		return null;
	}
}
