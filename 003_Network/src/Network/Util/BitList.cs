using System.Collections.Generic;

namespace SyleRen
{
	// 서버가 long 목록으로 보내는 비트 묶음 (번호 i 는 i / 64 번째 long 의 i % 64 번째 비트).
	public class BitList
	{
		const int BITS_PER_FIELD = 64;

		List<long> m_Fields;

		public BitList(List<long> arg_Fields)
		{
			// The list is kept, not copied, so SetEnable writes into the caller's list.
			m_Fields = arg_Fields != null ? arg_Fields : new List<long>();
		}

		public bool this[int arg_Index]
		{
			get { return IsEnable(arg_Index); }
		}

		public bool IsEnable(int arg_Index)
		{
			// Negative indexes and indexes past the stored longs read as off instead of throwing.
			if (arg_Index < 0 || arg_Index / BITS_PER_FIELD >= m_Fields.Count)
				return false;
			// Index 70 reads bit 6 of the second long (70 / 64 = 1, 70 % 64 = 6). 1L keeps the
			// shift 64-bit.
			return (m_Fields[arg_Index / BITS_PER_FIELD] & (1L << (arg_Index % BITS_PER_FIELD))) != 0;
		}

		public void SetEnable(int arg_Index)
		{
			// Appends zero longs until the index fits, so setting bit 130 on an empty list adds
			// three longs.
			while (arg_Index / BITS_PER_FIELD >= m_Fields.Count)
				m_Fields.Add(0);
			m_Fields[arg_Index / BITS_PER_FIELD] |= 1L << (arg_Index % BITS_PER_FIELD);
		}

		// 담을 수 있는 비트 수
		public int GetMaxFieldCount()
		{
			return m_Fields.Count * BITS_PER_FIELD;
		}
	}
}
