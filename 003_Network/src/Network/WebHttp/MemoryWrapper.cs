/*
 * Treats the slice of a caller's array that starts at startIndex and spans length bytes as a
 * fixed-capacity write buffer. The array reference is kept rather than copied, so writes land in
 * the caller's array. Position counts the bytes written from the start of the slice. Write appends
 * after Position, GetReadStreamOnWrited exposes the written bytes over the same array, and Remove
 * drops bytes from the front by shifting the remainder down.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SyleRen.MemoryUtil
{
    // 로컬 쓰레드 큐잉 때문에 복사실패.. 
    // 버퍼없는 클래스를 만들어서 복사,임시복사 하고 얻은 MemoryWrapper를 가지고 패킷화해버리자
    public sealed class MemoryWrapper : IMemoryWrapper
    {
        public MemoryWrapper(byte[] array, int startIndex, int length)
        {
            m_Array = array;
            m_StartIndex = startIndex;
            m_Length = length;
            m_Position = 0;
        }

        public int Position
        {
            get { return m_Position; }
        }

        public void Write(byte[] buffer, int startIndex, int length)
        {
            // A write that does not fit throws before anything is written, so data is never partly
            // written.
            if( GetLeftLength() < length )
            {
                throw new InvalidOperationException("MemoryWrapper.Write, not enough left memory");
            }

            // The temporary stream covers only the unused part of the slice, so its Position after
            // the write equals the number of bytes added.
            using (MemoryStream writeStream = new MemoryStream(m_Array, m_StartIndex + m_Position, GetLeftLength()))
            {
                writeStream.Write(buffer, startIndex, length);
                m_Position += (int)writeStream.Position;
            }           
            return;
        }

        public MemoryStream GetReadStreamOnWrited()
        {
            return new MemoryStream(m_Array, m_StartIndex, m_Position);
        }

        public int GetCapacity()
        {
            return m_Length;
        }

        public int GetLeftLength()
        {
            return m_Length - m_Position;
        }

        public void RemoveAll()
        {
            Remove(-1);
        }

        public void Remove(int length)
        {
            // 모두 자름
            if (0 > length)
            {
                // A negative length means remove everything written, which is how RemoveAll works.
                length = m_Position;
            }
            if (m_Position < length)
            {
                throw new ArgumentException("MemoryWrapper.Remove, over length than writed memory size");
            }

            m_Position -= length;
            if ( 0 < m_Position)
            {
                // For example, Position 10 and Remove(4) leave Position 6, and those 6 bytes are
                // copied from startIndex+4 down to startIndex.
                Buffer.BlockCopy(m_Array, m_StartIndex + length, m_Array, m_StartIndex, m_Position);
            }                        
        }

        readonly byte[] m_Array;
        readonly int m_StartIndex;
        readonly int m_Length;
        int m_Position;
    }
}
