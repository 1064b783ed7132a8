/*
 * One-shot countdown tasks keyed by an int. Each TaskExcuterManager.Update subtracts the elapsed
 * time from every task, and once a task reaches zero or below the manager removes it and runs its
 * action. BitFlag32 stores enum values as bit positions in a single uint.
 */
using System;
using System.Collections.Generic;

namespace SyleRen
{
	/// <summary>
	/// 키로 구분되는 시간 작업, 시간이 다 되면 한번 실행된다
	/// </summary>
	public class TimeTaskExcuter
	{
		public TimeTaskExcuter(int key, double seconds, Action excuteAction)
		{
			Key = key;
			LeftSeconds = seconds;
			m_ExcuteAction = excuteAction;
		}

		public int Key { get; private set; }
		public double LeftSeconds { get; private set; }

		/// 시간이 다 되었으면 true
		public bool Update(double deltaSeconds)
		{
			// Example: with 1.0 seconds left and a delta of 0.3, the values run about 0.7, 0.4,
			// 0.1, then about -0.2, and only that last call returns true.
			LeftSeconds -= deltaSeconds;
			return LeftSeconds <= 0;
		}

		public void Excute()
		{
			m_ExcuteAction();
		}

		readonly Action m_ExcuteAction;
	}

	/// <summary>
	/// 시간 작업 관리자
	/// </summary>
	public class TaskExcuterManager
	{
		readonly List<TimeTaskExcuter> m_TaskList = new List<TimeTaskExcuter>();

		/// 같은 키의 작업이 이미 있으면 추가하지 않는다
		public bool AddWithIgnoreDuplicate(TimeTaskExcuter task)
		{
			if (IsExistTask(task.Key))
				return false;

			m_TaskList.Add(task);
			return true;
		}

		public bool RemoveAtKeyObject(int key)
		{
			return 0 < m_TaskList.RemoveAll(task => task.Key == key);
		}

		public bool IsExistTask(int key)
		{
			return m_TaskList.Exists(task => task.Key == key);
		}

		public void Update(double deltaSeconds)
		{
			// Iterating over a snapshot lets an action add or remove tasks, and the Contains check
			// skips tasks that an earlier action removed during the same pass.
			foreach (TimeTaskExcuter task in m_TaskList.ToArray())
			{
				if (!m_TaskList.Contains(task) || !task.Update(deltaSeconds))
					continue;

				// The task is removed before it runs, so its action can add a new task with the
				// same key.
				m_TaskList.Remove(task);
				task.Excute();
			}
		}

		public void Clear()
		{
			m_TaskList.Clear();
		}
	}

	/// <summary>
	/// 열거값을 비트 위치로 쓰는 32비트 플래그
	/// </summary>
	public class BitFlag32<FLAG_TYPE> where FLAG_TYPE : struct, Enum
	{
		uint m_Flags;

		public BitFlag32()
		{
			m_Flags = 0;
		}

		static uint Bit(FLAG_TYPE flag)
		{
			// Example: enum value 3 gives 1u << 3 = 8; a uint shift uses only the low five bits of
			// the count, so value 35 maps to the same bit as 3.
			return 1u << Convert.ToInt32(flag);
		}

		public bool IsEnable(FLAG_TYPE flag)
		{
			return (m_Flags & Bit(flag)) != 0;
		}

		public void SetEnable(FLAG_TYPE flag)
		{
			m_Flags |= Bit(flag);
		}

		public void SetDisable(FLAG_TYPE flag)
		{
			m_Flags &= ~Bit(flag);
		}

		public void Clear()
		{
			m_Flags = 0;
		}
	}
}
