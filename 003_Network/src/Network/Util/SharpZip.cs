using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using ProtoBuf;

namespace SyleRen.SharpZipLib
{
	/// <summary>
	/// 문자열 압축 (SharpZipLib 의 GZip, 압축 결과는 base64 문자열)
	/// </summary>
	public class SharpZip
	{
		public static string StringToStringZip(string str)
		{
			using (MemoryStream zipped = new MemoryStream())
			{
				using (GZipOutputStream zip = new GZipOutputStream(zipped))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(str);
					zip.Write(bytes, 0, bytes.Length);
				}
				// This runs after the GZip stream is disposed, so its last block and trailer are
				// already in zipped. ToArray works even on a closed MemoryStream.
				return Convert.ToBase64String(zipped.ToArray());
			}
		}

		public static string StringZipToString(string str)
		{
			// Expects the base64 text made by StringToStringZip. Text that is not base64 throws
			// FormatException.
			using (GZipInputStream zip = new GZipInputStream(new MemoryStream(Convert.FromBase64String(str))))
			using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// GZip 으로 압축된 protobuf 바이트를 풀어 T 로 읽는다
		/// </summary>
		public T ByteZipGeneric<T>(byte[] bytes)
		{
			using (GZipInputStream zip = new GZipInputStream(new MemoryStream(bytes)))
			{
				return Serializer.Deserialize<T>(zip);
			}
		}
	}
}
