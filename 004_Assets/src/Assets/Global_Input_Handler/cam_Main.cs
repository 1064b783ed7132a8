using System.Collections;
using UnityEngine;
using Spine.Unity;

// 마을 메인 카메라 (Cameras/cam_Main): 이동 범위, 맵 오브젝트 터치 켜고 끄기, 포커스, 사진 모드
public class cam_Main : MonoBehaviour
{
	// 대화 연출의 세피아 효과 (메인 화면, UI)
	public Behaviour m_Sepia_Main;
	public Behaviour m_Sepia_UI;

	// 사진 모드: UI 를 감추고, 다음 터치에 돌아온다.
	[HideInInspector]
	public bool m_PhotoMode = false;

	int m_LimitX;
	int m_LimitY;
	int m_CenterX;
	int m_CenterY;

	// StandActiveObject 가 기다리는 시간 (초)
	float m_Interval = 0.5f;
	public float prop_Interval
	{
		get { return m_Interval; }
		set { m_Interval = value; }
	}

	void Update()
	{
		// Mouse button 0 also covers a single touch while Unity simulates mouse input from
		// touches, which is its default.
		if (m_PhotoMode && Input.GetMouseButtonDown(0))
		{
			m_PhotoMode = false;
			SetActiveUI(true);
		}
	}

	// 마을 크기에 맞춘 이동 범위 (터치 핸들러와 같은 값)
	public void SetSize()
	{
		// The range is the center plus or minus the limit: x from -1355 to 1365, y from -1130 to
		// 150.
		m_LimitX = 1360;
		m_LimitY = 640;

		m_CenterX = 5;
		m_CenterY = -490;

		Refresh();
	}

	// 이동 범위 안으로 되돌린다.
	public void Refresh()
	{
		// Both limits stay 0 until SetSize runs, and until then no clamping happens.
		if (m_LimitX == 0 && m_LimitY == 0)
			return;

		Vector3 pos = transform.localPosition;
		// localPosition is clamped, so the range is relative to the parent.
		float x = Mathf.Clamp(pos.x, -m_LimitX + m_CenterX, m_LimitX + m_CenterX);
		float y = Mathf.Clamp(pos.y, -m_LimitY + m_CenterY, m_LimitY + m_CenterY);
		transform.localPosition = new Vector3(x, y, pos.z);
	}

	// 창이 떠 있는 동안 맵 오브젝트가 터치를 받지 않게 한다.
	public void ActiveObject(bool arg_Active)
	{
		// Without a UICamera component on this object, this does nothing.
		UICamera uiCamera = GetComponent<UICamera>();
		if (uiCamera != null)
			uiCamera.enabled = arg_Active;
	}

	// prop_Interval 뒤에 ActiveObject
	public void StandActiveObject(bool arg_Active)
	{
		// A later call does not cancel an earlier one. Each call applies after its own wait.
		StartCoroutine(local_StandActiveObject(arg_Active));
	}

	// 진행 중인 카메라 이동을 멈춘다.
	public void DontMoveCam()
	{
		iTween.Stop(gameObject);
	}

	// 친구 마을로 떠나는 열차를 비추고 달리게 한다.
	public void StartTrain()
	{
		GameObject train = ObjectFinder.Seek(GameObject.Find("Misc"), "Train");
		FocusToObject(train);

		SkeletonAnimation animation = ObjectFinder.Seek(train, "AnimationClip").GetComponent<SkeletonAnimation>();
		// Plays "running" looping on track 0, starting from time 0.
		animation.state.SetAnimation(0, "running", true).time = 0f;
		train.GetComponent<Train>().Depart();
	}

	public void FocusToObject(GameObject arg_Target)
	{
		// Stops the running iTween first, so it does not keep moving the camera after the jump.
		DontMoveCam();
		// Only x and y follow the target, and z keeps the camera's depth. Refresh then clamps, so
		// near the edges the target may end up off center.
		transform.position = new Vector3(arg_Target.transform.position.x, arg_Target.transform.position.y, transform.position.z);
		Refresh();
	}

	public void SetActiveUI(bool arg_Active)
	{
		MapManager.Show_MainUI(arg_Active, "cam_Main");
	}

	IEnumerator local_StandActiveObject(bool arg_Active)
	{
		// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the change is held.
		yield return new WaitForSeconds(m_Interval);
		ActiveObject(arg_Active);
	}
}
