using UnityEngine;
using Spine.Unity;

// 맵 위를 걸어다니는 캐릭터 (맨드레이크, 행인, 유저 캐릭터) 의 공통 부분
public class Character : MonoBehaviour
{
	// 스파인 애니메이션 이름 (소문자 + "_" + 성격)
	public enum Animation
	{
		STAND,
		WALK,
		RUNNING,
		RUNNING_HOTDOG,
		HAPPY,
		NOHAPPY,
	}

	protected SkeletonAnimation m_Ani;
	protected Renderer m_Renderer;

	protected virtual void Start()
	{
		m_Ani = GetComponent<SkeletonAnimation>();
		m_Renderer = GetComponent<Renderer>();
	}

	// 화면 아래쪽에 있을수록 앞에 그린다.
	protected virtual void Update()
	{
		if (m_Renderer != null)
			m_Renderer.sortingOrder = -(int)transform.localPosition.y;
	}

	protected virtual void OnDestroy()
	{
	}
}
