using System.IO;

namespace SyleRen.MemoryUtil
{
	/// <summary>
	/// 고정 배열 위에 쓰고 앞에서부터 잘라내는 버퍼
	/// </summary>
	public interface IMemoryWrapper
	{
		int Position { get; }
		void Write(byte[] buffer, int startIndex, int length);
		MemoryStream GetReadStreamOnWrited();
		int GetCapacity();
		int GetLeftLength();
		void RemoveAll();
		void Remove(int length);
	}
}
