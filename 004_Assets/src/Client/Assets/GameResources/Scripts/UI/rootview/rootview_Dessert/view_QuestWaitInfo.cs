/*
 * Shows the countdown to a house's next quest and the cash cost of skipping the wait. Show reads
 * the time bought per unit of cash from the Houses table and starts a refresh about once a second;
 * when the ready time passes, Update closes the panel and refreshes the upgrade view.
 * ImmediateQuest asks for confirmation and sends a cash accept request, and a successful response
 * stores the new cash, the quest conditions and a ready time of now.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using SyleRen.Network.Packet;
using ShareLogic.GameLogic;

/* ------------------------------------------
 * view_QuestWaitInfo
 * 다음 퀘스트까지 남은 대기 시간과 즉시 받기 (캐시)
 * ------------------------------------------ */
public class view_QuestWaitInfo : MonoBehaviour
{
	private House m_House;
	private TimeSpan m_TimePerCash;
	/// <summary>
	/// Recomputed on every text refresh, so it always reflects the remaining time.
	/// </summary>
	private int m_ImmediateCost;
	private bool m_Running = false;
	private float m_Elapsed;

	public void Show(House arg_House)
	{
		m_House = arg_House;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_House.m_Info.HouseId), false, new string[] { "quest_now_time_per_cash" });
		qr.Step();
		// The table stores a time string; TimeToString converts it to seconds.
		m_TimePerCash = new TimeSpan(0, 0, TimeToString.StringToSec(qr.GetString("quest_now_time_per_cash")));
		qr.Release();

		gameObject.SetActive(true);
		m_Running = true;
		// Resetting the accumulator means the first Update refresh comes about one second after
		// showing.
		m_Elapsed = 0;
		SetRemainTimeText();
	}

	public void Close()
	{
		m_Running = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (!m_Running)
			return;

		m_Elapsed += Time.deltaTime;
		if (m_Elapsed < 1.0f)
			return;
		// Reset to zero rather than reduced by one, so any fraction beyond a second is dropped.
		m_Elapsed = 0;

		// 대기 시간이 끝나면 퀘스트를 받을 수 있다.
		if (m_House.m_Info.m_QuestReadyTime <= DateTime.Now)
		{
			Close();
			RootviewDictionary.Upgrade.Refresh();
			return;
		}

		SetRemainTimeText();
	}

	private void SetRemainTimeText()
	{
		TimeSpan remain = m_House.m_Info.m_QuestReadyTime - DateTime.Now;
		// Clamped so that a ready time already passed never gives a negative time or cost.
		if (remain < TimeSpan.Zero)
			remain = TimeSpan.Zero;

		m_ImmediateCost = GeneralLogic.CalucateNeedCashWithIntervalPerCash(remain, m_TimePerCash);

		ObjectFinder.Seek(gameObject, "lbl_time").GetComponent<UILabel>().text = TimeToString.SecToString((int)remain.TotalSeconds);
		ObjectFinder.Seek(gameObject, "[btn_immediate]", "lbl_cash").GetComponent<UILabel>().text = m_ImmediateCost.ToString();
	}

	// 남은 시간만큼 캐시를 내고 바로 퀘스트를 받는다.
	public void ImmediateQuest()
	{
		// Refreshes the cost first, so the currency check and the confirm box use the current
		// amount.
		SetRemainTimeText();

		if (!UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_ImmediateCost))
			return;

		List<mbox_Window_Confirm.OnEndDelegate> list_OnEnd = new List<mbox_Window_Confirm.OnEndDelegate>();
		list_OnEnd.Add(delegate
		{
			HouseQuestAcceptWithCashRequest request = new HouseQuestAcceptWithCashRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.HouseId = m_House.m_Info.HouseId;
			request.HouseMapStorageSlotKey = m_House.m_Info.m_MapStorageSlotKey;
			Undisposables.m_NetworkManager.Send<HouseQuestAcceptWithCashRequest, HouseQuestAcceptWithCashResponse>(request, response_HouseQuestAcceptWithCashResponse);
		});
		// The second entry does nothing, so that choice closes the box without a request.
		list_OnEnd.Add(delegate { });

		MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(18), m_ImmediateCost, list_OnEnd);
	}

	public void response_HouseQuestAcceptWithCashResponse(BinaryPacket<HouseQuestAcceptWithCashResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			UserInfoManager.Refresh();

			// Setting the ready time to now makes the house treat the quest as available
			// immediately.
			m_House.m_Info.m_QuestReadyTime = DateTime.Now;
			m_House.m_RequirementMustRefresh = false;
			m_House.m_QuestRequirements = packet.Data.HouseQuestCondition;
			m_House.SetTag(packet.Data.QuestConditionTag);

			Close();
			RootviewDictionary.Upgrade.Refresh();
		}
		else
		{
			Debug.Log("HouseQuestAcceptWithCashResponse " + packet.Data.ResultNumber);
		}
	}
}
