/*
 * Quest condition updates are queued and sent to the server one at a time. UpdateQuestCondition
 * adds a request unless one for the same quest and condition index is still queued. The Send
 * coroutine started in Awake sends the head of the queue whenever no reply is pending. The
 * response handler removes that request, stores the returned transaction serial, updates the
 * quest's condition state and hides the block object that was shown while waiting.
 */
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using SyleRen.Network;
using SyleRen.Network.Packet;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestConditionUpdater : MonoBehaviour
{
    private List<NormalQuestConditionUpdateRequest> m_List;
    private GameObject m_Block;

    private bool m_Busy;

    private void Awake()
    {
        m_List = new List<NormalQuestConditionUpdateRequest>();
        m_Block = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider");

        StartCoroutine(Send());
    }

    public void UpdateQuestCondition(Quest arg_Quest, int arg_ConditionIndex, string arg_Condition)
    {
        // 중첩 요청 방지
        NormalQuestConditionUpdateRequest find = m_List.Find(x => x.QuestId == arg_Quest.m_uid && x.CompleteConditionIndex == arg_ConditionIndex);
        
        // This skips the add while a request for the same quest id and condition index is still
        // queued, so a repeated update does not queue a second copy.
        if (m_List.IndexOf(find) > -1)
            return;

        // 기본 셋팅
        NormalQuestConditionUpdateRequest req = default(NormalQuestConditionUpdateRequest);
        // The request starts from default(...) and has its fields set on the local, so it is a
        // value type and the list holds copies.
        req.CompleteConditionIndex = arg_ConditionIndex;
        req.ConditionStroageSlotGroup = QuestConditionValidator.GetConditionFormat_Slot_Single(arg_Condition);

        // 낡은 매물일 경우는 0/0
        if (DBHelper.QUEST.GetHouseIDByQuestUID(arg_Quest.m_uid) == 0)
        {
            // When the database gives house id 0 for the quest, the house id and the map storage
            // key are both sent as 0.
            req.HouseId = 0;
            req.HouseMapStorageSlotKey = 0;
        }
        else
        {
            // 낡은 매물이 아닐 경우
            req.HouseId = DBWrapper.GetHouseUIDByMandrakeUID(arg_Quest.m_uid_Mandrake);
            req.HouseMapStorageSlotKey = MandrakeManager.GetHouseMapStorageKey(arg_Quest.m_uid_Mandrake);
        }

        req.QuestId = arg_Quest.m_uid;

        m_List.Add(req);
    }

    private IEnumerator Send()
    {
        while (true)
        {
            while (m_Busy || m_List.Count == 0)
                yield return null;

            // The head is read but not removed. If Send returns false, nothing is flagged and the
            // same request is tried again on the next frame.
            NormalQuestConditionUpdateRequest req = m_List[0];
            // The serial is set at send time, not when the request is queued, because each
            // successful response replaces the stored serial.
            req.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

            if (Undisposables.m_NetworkManager.Send<NormalQuestConditionUpdateRequest, NormalQuestConditionUpdateResponse>(req, response_NormalQuestConditionUpdateResponse))
            {
                Debug.Log("[Veltalor] Sending packet : NormalQuestConditionUpdateRequest " + req.QuestId);
                m_Busy = true;
                m_Block.SetActive(true);
            }

            yield return null;
        }
    }

    public void response_NormalQuestConditionUpdateResponse(BinaryPacket<NormalQuestConditionUpdateResponse> packet)
    {
        Debug.Log("NormalQuestConditionUpdateResponse : " + (NormalQuestConditionUpdateResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            NormalQuestConditionUpdateRequest find = m_List.Find(x => x.QuestId == packet.Data.QuestId && x.CompleteConditionIndex == packet.Data.CompleteConditionIndex);
            if (m_List.IndexOf(find) > -1)
                m_List.Remove(find);

            // 패킷 트랜잭션 세팅
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Condition Flag 수정
            Quest quest = model_NormalQuest.prop_list_Quest.Find(x => x.m_uid == packet.Data.QuestId);

            if (quest != null)
                quest.m_Conditionstate[packet.Data.CompleteConditionIndex] = packet.Data.CompleteConditionState;

            m_Busy = false;
            m_Block.SetActive(false);
        }
        else
        {
            Debug.Log("NormalQuestConditionUpdateResponse " + (NormalQuestConditionUpdateResponse.Result)packet.Data.ResultNumber);

            // 실패한 요청은 버리고 다음 요청을 보낸다
            m_List.RemoveAt(0);
            m_Busy = false;
            m_Block.SetActive(false);
        }
    }
}
