// 맨드레이크 상태 정보 (MandrakeManager.m_list_MandInfo)
public class MandrakeInfo
{
	public int m_Uid;
	public bool m_Enabled;					// 마을에 나와 있는지
	public bool m_TreasureHunting;			// 보물 탐험 중인지
	public TreasureInfo m_TreasureInfo;		// 탐험 중인 보물섬

	public MandrakeInfo(int arg_Uid)
	{
		// m_Enabled and m_TreasureHunting start false, and m_TreasureInfo starts null.
		m_Uid = arg_Uid;
	}
}
