using System;

// 공장 생산 대기열의 항목
public class FactoryItemInfo
{
	public int m_Uid;					// 생산할 자원 uid
	public DateTime m_CompleteTime;		// 생산 완료 시각

	public FactoryItemInfo(int arg_Uid, DateTime arg_CompleteTime)
	{
		m_Uid = arg_Uid;
		m_CompleteTime = arg_CompleteTime;
	}
}
