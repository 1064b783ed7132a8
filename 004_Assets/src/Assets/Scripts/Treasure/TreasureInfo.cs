/*
 * Holds one treasure island's data and state. SetBaseInfo loads static fields from the local
 * Treasures table, and SetEventState copies the server's repeat limits. SetDialogue and
 * StartExplore turn the island into a running expedition, binding each listed mandrake to it
 * through MandrakeManager and TreasureManager. RetrieveExplore releases the mandrakes, clears the
 * results, counts one more repeat and re-derives the state. Refresh never overrides EXPLORING or
 * COMPLETED, so those states change only through SetState, StartExplore or RetrieveExplore.
 */
using System;
using System.Collections.Generic;

// 보물섬 하나의 정보 (TreasureManager 리스트의 항목)
public class TreasureInfo
{
	public int m_Uid;
	public string m_Title;
	public string m_Desc;
	public string m_Condition;				// 도전 조건 (ConditionChecker 형식)
	public string m_ConditionString;		// 조건 설명
	public int m_ConditionLevel;
	public int m_MandNeedCount;				// 필요한 맨드레이크 수
	public int m_PayItemUid;				// 필요한 자원 (0 : 없음)
	public int m_PayItemCount;
	public string m_CostType;				// "coin" | "cash"
	public int m_Cost;
	public float m_TotalExploreTime;		// 탐험 시간 (초)
	public TimeSpan m_SecPerCash;			// 즉시 완료 : 캐쉬 1당 줄어드는 시간
	public int m_EventTreasureKey;			// 열려 있는 보물 이벤트 키
	public int m_CurrentRepeatCount;
	public int m_MaxRepeatCount;
	/// <summary>
	/// True by default, so an island without event state never becomes FULL.
	/// </summary>
	public bool m_IsUnlimitedRepeat = true;

	public TreasureState m_State = TreasureState.UNKNOWN;
	public List<MandrakeInfo> m_MandArray = new List<MandrakeInfo>();
	public DateTime m_ExploreEndTime;
	public List<TreasureEventInfo> m_list_EventResult = new List<TreasureEventInfo>();

	//! Treasures 테이블에서 기본 정보를 읽는다.
	public void SetBaseInfo(int arg_Uid)
	{
		m_Uid = arg_Uid;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", string.Format("uid={0}", arg_Uid), false, "*");
		// If there is no row, the fields keep their defaults and the state is still derived.
		if (qr.Step())
		{
			m_Title = qr.GetString("name");
			m_Desc = qr.GetString("description");
			m_Condition = qr.GetString("condition");
			m_ConditionLevel = qr.GetInteger("lv");
			m_MandNeedCount = qr.GetInteger("mand_count");
			m_PayItemUid = qr.GetInteger("pay_item_id");
			m_PayItemCount = qr.GetInteger("pay_item_count");
			m_CostType = qr.GetString("costtype").ToLower();
			m_Cost = qr.GetInteger("cost");
			m_TotalExploreTime = TimeToString.StringToSec(qr.GetString("explore_time"));
			// The seconds value becomes a TimeSpan with zero hours and minutes.
			m_SecPerCash = new TimeSpan(0, 0, TimeToString.StringToSec(qr.GetString("complete_time_per_cash")));
		}
		qr.Release();

		m_ConditionString = string.IsNullOrEmpty(m_Condition) ? string.Empty : ConditionChecker.GetDescription(m_Condition);
		Refresh();
	}

	//! 서버의 보물 이벤트 상태를 반영한다.
	public void SetEventState(VELROVIK.ShareDataFormat.UserTreasureEventState arg_State)
	{
		m_EventTreasureKey = arg_State.EventTreasureKey;
		m_CurrentRepeatCount = arg_State.CurrentRepeatCount;
		m_MaxRepeatCount = arg_State.MaxRepeatCount;
		m_IsUnlimitedRepeat = arg_State.IsUnlimitedRepeat;
	}

	//! 탐험 중이 아닐 때 조건에 따라 상태를 갱신한다.
	public void Refresh()
	{
		if (m_State == TreasureState.EXPLORING || m_State == TreasureState.COMPLETED)
			return;

		// Checked in order: an unmet condition gives UNAVAILABLE before the repeat limit is
		// checked. An empty condition counts as met. A limited island at 3 of 3 repeats is FULL;
		// at 2 of 3 it is AVAILABLE.
		if (!string.IsNullOrEmpty(m_Condition) && !ConditionChecker.Check(m_Condition))
			m_State = TreasureState.UNAVAILABLE;
		else if (!m_IsUnlimitedRepeat && m_CurrentRepeatCount >= m_MaxRepeatCount)
			m_State = TreasureState.FULL;
		else
			m_State = TreasureState.AVAILABLE;
	}

	public void SetState(TreasureState arg_State)
	{
		m_State = arg_State;
	}

	//! 체크포인트마다 대사와 대사를 하는 맨드레이크를 정한다.
	public void SetDialogue()
	{
		foreach (TreasureEventInfo item in m_list_EventResult)
		{
			item.m_list_CommentMand.Clear();

			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TreasureCheckPoints", string.Format("check_point_group_id = {0} and type = '{1}' and sub_id = {2}", item.m_EventId, item.m_Type.ToString().ToLower(), item.m_EventSubId), false, "dialogue_id");
			// With no matching checkpoint row the dialogue id is 0 and no mandrake is listed.
			item.m_DialogueId = qr.Step() ? qr.GetInteger("dialogue_id") : 0;
			qr.Release();

			if (item.m_DialogueId == 0)
				continue;

			foreach (MandrakeInfo mand in m_MandArray)
			{
				// A mandrake is listed only if it has a line for this dialogue.
				SQLiteQuery qrMand = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TreasureDialogue", string.Format("dialogue_id = {0} and mand_id = {1}", item.m_DialogueId, mand.m_Uid), false, "dialogue");
				if (qrMand.Step())
					item.m_list_CommentMand.Add(mand.m_Uid);
				qrMand.Release();
			}
		}
	}

	//! 탐험 시작 : 맨드레이크를 마을에서 뺀다.
	public void StartExplore()
	{
		m_State = TreasureState.EXPLORING;

		foreach (MandrakeInfo mand in m_MandArray)
		{
			MandrakeManager.StartTreasure(mand.m_Uid);
			// The listed entry may not be the manager's instance, so both objects get the
			// back-reference.
			MandrakeInfo info = MandrakeManager.GetMandrakeInfoByMandrakeId(mand.m_Uid);
			if (info != null)
				info.m_TreasureInfo = this;
			mand.m_TreasureInfo = this;
			TreasureManager.MandrakeBusy(this, mand.m_Uid);
		}
	}

	//! 보상 수령 : 맨드레이크를 마을로 돌려보낸다.
	public void RetrieveExplore()
	{
		foreach (MandrakeInfo mand in m_MandArray)
		{
			MandrakeManager.FinishTreasure(mand.m_Uid, m_Uid);
			mand.m_TreasureInfo = null;
		}

		m_MandArray.Clear();
		m_list_EventResult.Clear();
		m_CurrentRepeatCount++;
		// Reset to UNKNOWN first, because Refresh skips EXPLORING and COMPLETED.
		m_State = TreasureState.UNKNOWN;
		Refresh();
	}
}
