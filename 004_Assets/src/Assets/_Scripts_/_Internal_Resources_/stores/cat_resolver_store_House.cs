using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

using SyleRen.Network;

using System.Collections.Generic;

using UnityEngine;

using Math = System.Math;

/// <see cref="Category.HOUSE"/>
public class catresolver_store_House : catresolver_Store
{
	#region Variables
	private UnityEngine.GameObject m_SelectedCell = null;
	private int m_HouseSetCounter;

	// 펼치기(F1~Fn) 상태도 고려해서 DB의 슬롯개수와 렌더링하는 슬롯개수가 줄어들수도 늘어날 수도 있다. 모든 경우의 과부하를 고려해서 주민 HF 목록을 별도로 관리한다.
	private List<IntBoolPair> m_HouseIdList;

	#endregion

	#region Constructors and Destructor

	public catresolver_store_House(rootview_Store arg_Store)
		: base(arg_Store)
	{
		m_HouseIdList = new List<IntBoolPair>();
	}
	#endregion
}
