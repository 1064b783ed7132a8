/*
 * Keeps the client's list of the player's quests and exchanges packets with the game server to
 * load, accept, complete and cancel them. Initialize must run first: it creates the shared static
 * collections and reads template quests from the rows of DBWrapper.GetForcedQuestList.
 * LoadQuestInfo then fetches the completed-quest bitmap and the running quests in sequence. Each
 * request method stores its target quest and a callback in static fields that the matching
 * response handler reads. A successful response stores the server's new transaction serial,
 * updates m_list_Quest and m_dic_CompletedQuest, calls the stored callback, and calls the bool
 * overload of AcceptQuest to recompute states, possibly add a forced quest, sort and redraw the
 * left-side quest view.
 */
using Excutor;
using VELROVIK.ClientServerPacket.ToServer;
using FOM.CommonData;
using FOM.ReferenceSpecification;
using VELROVIK.ShareDataFormat;
using SyleRen.Extension.ExtensionMethod;
using SyleRen.Network.Packet.Headers;
using SyleRen.Network.Packet;
using System.Collections.Generic;
using UnityEngine;
using System;
using SyleRen.Storage;
using SyleRen.Network;
using QuestType = VELROVIK.QuestTypes;

public class model_NormalQuest : Model
{
    #region Properties

    /// <summary>
    /// Returns the live list, not a copy, so callers that change it change the model's state; it is
    /// null until Initialize runs.
    /// </summary>
    public static List<Quest> prop_list_Quest { get { return m_list_Quest; } }
    /// <summary>
    /// Maps quest uid to whether the server reports it completed; keys run from 1 to the bitmap's
    /// field count once the completed list has loaded.
    /// </summary>
    public static Dictionary<int, bool> prop_dic_CompletedQuest { get { return m_dic_CompletedQuest; } }

    #endregion Properties

    #region Public Interface

    /// <summary>
    /// Must run before any other member, because every static collection and the executor are
    /// created here; calling it again discards all loaded quest state.
    /// </summary>
    public static void Initialize()
    {
        m_list_Quest = new List<Quest>();
        m_dic_CompletedQuest = new Dictionary<int, bool>();
        m_Executor = new Executor();
        m_EntireQuestList = new List<Quest>();

        // Each row becomes a template quest kept in m_EntireQuestList; RefreshForcedQuest copies
        // templates from here into m_list_Quest in row order.
        var query = DBWrapper.GetForcedQuestList();

        while (query.Step())
        {
            Quest question = new Quest();

            question.m_uid = query.GetInteger("uid");
            question.m_uid_Mandrake = query.GetInteger("uid_mandrake");
            question.m_InstantCash = query.GetInteger("cash_instant");
            // quest_type is upper-cased and parsed by enum name, so a value such as "force"
            // becomes QuestType.FORCE; Enum.Parse throws ArgumentException when no member matches.
            question.m_Type = (QuestType)System.Enum.Parse(typeof(QuestType), query.GetString("quest_type").ToUpper());
            // Only the exact, case-sensitive string Yes enables cash completion; any other value
            // gives false.
            question.m_CanCompleteWithCash = query.GetString("immediately_complete").Equals("Yes");

            m_EntireQuestList.Add(question);
        }

        query.Release();
    }

    /// <summary>
    /// Queues the completed-list load ahead of the running-list load and starts the first. The
    /// completed-list response calls ExecuteNext to start the second, and the running-list response
    /// invokes the stored callback with true. A failed response shows a message box and does not
    /// advance, so the callback is then never invoked.
    /// </summary>
    public static void LoadQuestInfo(Execution.Delegate arg_oncomplete_LoadCompletedQuestList)
    {
        m_dlg_oncomplete_LoadCompletedQuestList = arg_oncomplete_LoadCompletedQuestList;
        m_Executor.Add(new Execution(LoadCompletedQuestList, null));
        m_Executor.Add(new Execution(LoadRunningQuestList, null));
        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Recomputes running quest states, may add one forced quest, calls SendRefreshMessage, sorts
    /// forced quests first and redraws the left-side quest view, passing ShowForcedQuest straight
    /// to it. The accept and complete handlers call it with false, the cancel handler with the
    /// default true.
    /// </summary>
    public static void AcceptQuest(bool ShowForcedQuest = true)
    {
        RefreshForcedQuest();
        SendRefreshMessage();
        Sort();
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_quest_LeftSide").GetComponent<rootview_quest_LeftSide>().Refresh(ShowForcedQuest);
    }

    /// <summary>
    /// Only re-evaluates the state of running quests, without adding forced quests, sorting or
    /// messaging, then redraws the left-side view. A running quest becomes DONE when every non-null
    /// completion condition is met, otherwise RUN; quests still waiting for forced acceptance keep
    /// their state.
    /// </summary>
    public static void RefreshQuest(bool ShowForcedQuest = true)
    {
        for (int index = 0; index < m_list_Quest.Count; index++)
        {
            Quest quest_Current = m_list_Quest[index];
            int uid = quest_Current.m_uid;

            if (IsItRunningQuest(uid))
            {
                DebugHelper.Log("QuestUID - Running {0}", uid);

                quest_Current.m_State = ValidateCompleteConditions(quest_Current) ? QuestState.DONE : QuestState.RUN;
            }
        }

        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_quest_LeftSide").GetComponent<rootview_quest_LeftSide>().Refresh(ShowForcedQuest);
    }

    public delegate void AcceptDelegate();
    /// <summary>
    /// levelUp carries the character-level-changed flag from the completion response.
    /// </summary>
    public delegate void CompleteDelegate(bool levelUp);
    /// <summary>
    /// Sends an accept request for arg_Quest; arg_Delegate runs only after a successful response.
    /// The quest and delegate are kept in shared fields, so a second request sent before the
    /// response arrives replaces what that response acts on.
    /// </summary>
    public static void AcceptQuest(Quest arg_Quest, AcceptDelegate arg_Delegate)
    {
        m_LinkedQuest = arg_Quest;
        m_dlg_Accept = arg_Delegate;

        NormalQuestAcceptRequest request = new VELROVIK.ClientServerPacket.ToServer.NormalQuestAcceptRequest();

        // Each request carries the serial from the last successful response; the success branch of
        // each quest response handler writes the new serial back.
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.QuestId = m_LinkedQuest.m_uid;

        // A house id of 0 from the quest table means the quest has no house, and the request then
        // carries zeros; otherwise the house and its map storage key are resolved through the
        // quest's mandrake uid.
        if (DBHelper.QUEST.GetHouseIDByQuestUID(arg_Quest.m_uid) == 0)
        {
            request.HouseId = 0;
            request.HouseMapStorageSlotKey = 0;
        }
        else
        {
            request.HouseId = DBWrapper.GetHouseUIDByMandrakeUID(m_LinkedQuest.m_uid_Mandrake);
            request.HouseMapStorageSlotKey = MandrakeManager.GetHouseMapStorageKey(m_LinkedQuest.m_uid_Mandrake);
        }

        // Sends four slot groups, one per condition_accept_N column, with an empty group for each
        // null column.
        request.ConditionStorageSlotGroupList = GetConditionFormat_Slot(ConditionType.ACCEPT, m_LinkedQuest.m_uid);

        Undisposables.m_NetworkManager.Send<NormalQuestAcceptRequest, VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse>(request, response_NormalQuestAcceptResponse);

        DebugHelper.Log("[Veltalor] Sending packet : NormalQuestAcceptRequest " + request.QuestId);
    }

    /// <summary>
    /// Same flow as the accept request, but also sends the rewards to acquire and the
    /// completion-condition slots. When the reward inventory check fails nothing is sent and
    /// arg_Delegate never runs, although m_LinkedQuest and m_dlg_Complete have already been
    /// replaced.
    /// </summary>
    public static void CompleteQuest(Quest arg_Quest, CompleteDelegate arg_Delegate)
    {
        m_LinkedQuest = arg_Quest;
        m_dlg_Complete = arg_Delegate;

        NormalQuestCompleteRequest request = new VELROVIK.ClientServerPacket.ToServer.NormalQuestCompleteRequest();

        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.QuestId = m_LinkedQuest.m_uid;

        if (DBHelper.QUEST.GetHouseIDByQuestUID(arg_Quest.m_uid) == 0)
        {
            request.HouseId = 0;
            request.HouseMapStorageSlotKey = 0;
        }
        else
        {
            request.HouseId = DBWrapper.GetHouseUIDByMandrakeUID(m_LinkedQuest.m_uid_Mandrake);
            request.HouseMapStorageSlotKey = MandrakeManager.GetHouseMapStorageKey(m_LinkedQuest.m_uid_Mandrake);
        }

        // GetRewardFormat yields null when the quest's reward_item column is NULL, and that value
        // is passed to the inventory check as is.
        request.AcquireRewardStorageSlotList = GetRewardFormat(m_LinkedQuest.m_uid);

        if (!InventoryManager.CheckRewardInventoryAvailable(request.AcquireRewardStorageSlotList))
        {
            return;
        }
        request.ConditionStorageSlotGroupList = GetConditionFormat_Slot(ConditionType.COMPLETE, m_LinkedQuest.m_uid);

        Undisposables.m_NetworkManager.Send<NormalQuestCompleteRequest, VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse>(request, response_NormalQuestComplteResonse);

        DebugHelper.Log("[Veltalor] Sending packet : NormalQuestCompletRequest");
    }

    /// <summary>
    /// Completes by paying cash instead of meeting conditions, so no condition slots are sent and
    /// the player's current cash and coin go along instead. The reward check and early return work
    /// as in CompleteQuest.
    /// </summary>
    public static void CompleteQuestWithCash(Quest arg_Quest, CompleteDelegate arg_Delegate)
    {
        m_LinkedQuest = arg_Quest;
        m_dlg_CompleteWithCash = arg_Delegate;

        NormalQuestCompleteWithCashRequest request = new VELROVIK.ClientServerPacket.ToServer.NormalQuestCompleteWithCashRequest();

        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.QuestId = m_LinkedQuest.m_uid;

        if (DBHelper.QUEST.GetHouseIDByQuestUID(arg_Quest.m_uid) == 0)
        {
            request.HouseId = 0;
            request.HouseMapStorageSlotKey = 0;
        }
        else
        {
            request.HouseId = DBWrapper.GetHouseUIDByMandrakeUID(m_LinkedQuest.m_uid_Mandrake);
            request.HouseMapStorageSlotKey = MandrakeManager.GetHouseMapStorageKey(m_LinkedQuest.m_uid_Mandrake);
        }

        request.AcquireRewardStorageSlotList = GetRewardFormat(m_LinkedQuest.m_uid);

        if (!InventoryManager.CheckRewardInventoryAvailable(request.AcquireRewardStorageSlotList))
        {
            return;
        }

        request.CurrentCash = UserInfoManager.prop_Cash;
        request.CurrentCoin = UserInfoManager.prop_Coin;

        Undisposables.m_NetworkManager.Send<NormalQuestCompleteWithCashRequest, VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse>(request, response_NormalQuestCompleteWithCashResponse);

        DebugHelper.Log("[Veltalor] Sending packet : NormalQuestCompletRequestWithCash");
    }

    /// <summary>
    /// Cancel sends only the serial and quest id. arg_Delegate runs on success and may be null,
    /// since the handler checks it; the quest is removed by the id echoed in the response, not
    /// through m_LinkedQuest.
    /// </summary>
    public static void CancelQuest(Quest arg_Quest, AcceptDelegate arg_Delegate)
    {
        m_LinkedQuest = arg_Quest;
        m_dlg_CancelQuest = arg_Delegate;

        NormalQuestCancelRequest request = new VELROVIK.ClientServerPacket.ToServer.NormalQuestCancelRequest();

        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.QuestId = m_LinkedQuest.m_uid;

        Undisposables.m_NetworkManager.Send<NormalQuestCancelRequest, VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse>(request, response_NormalQuestCancelResponse);

        DebugHelper.Log("[Veltalor] Sending packet : NormalQuestCancelRequest");
    }

    #endregion Public Interface

    #region Private

    /// <summary>
    /// Completion flag per quest uid, filled from the server's bitmap and set to true by the
    /// completion handlers; readers index it directly, so a uid missing from it throws
    /// KeyNotFoundException.
    /// </summary>
    private static Dictionary<int, bool> m_dic_CompletedQuest = null;
    /// <summary>
    /// Quests shown to the player: running ones from the server, accepted ones, and forced ones
    /// added locally as NEW; IsThereEmptySlot limits new additions by counting this list.
    /// </summary>
    private static List<Quest> m_list_Quest;
    /// <summary>
    /// Runs the two loaders of LoadQuestInfo in order; the completed-list handler advances it by
    /// calling ExecuteNext.
    /// </summary>
    private static Executor m_Executor;
    /// <summary>
    /// Quest of the most recent accept, complete or cancel request; the accept and complete
    /// handlers act on whatever it holds when the response arrives.
    /// </summary>
    private static Quest m_LinkedQuest;

    private static Execution.Delegate m_dlg_oncomplete_LoadCompletedQuestList;
    private static AcceptDelegate m_dlg_Accept;
    private static CompleteDelegate m_dlg_Complete;
    private static CompleteDelegate m_dlg_CompleteWithCash;
    private static AcceptDelegate m_dlg_CancelQuest;

    /// <summary>
    /// Templates from Initialize in query row order; within this class they are only added in
    /// Initialize and afterwards only copied from.
    /// </summary>
    private static List<Quest> m_EntireQuestList;

    /// <summary>
    /// Two passes: first re-evaluates running quests exactly as RefreshQuest does, then adds at
    /// most one new quest from m_EntireQuestList unless two FORCE quests are already listed.
    /// </summary>
    public static void RefreshForcedQuest()
    {
        for (int index = 0; index < m_list_Quest.Count; index++)
        {
            Quest quest_Current = m_list_Quest[index];
            int uid = quest_Current.m_uid;
            if (IsItRunningQuest(uid))
            {
                DebugHelper.Log("QuestUID - Running {0}", uid);

                quest_Current.m_State = ValidateCompleteConditions(quest_Current) ? QuestState.DONE : QuestState.RUN;
            }
        }

        // Example: with two FORCE quests listed the scan is skipped; with one, the first eligible
        // template is added as NEW, bringing the count to two.
        if (m_list_Quest.FindAll(x => x.m_Type == QuestType.FORCE).Count >= 2)
        {
            return;
        }

        // Templates are tried in row order: completed and already-listed ones are skipped, the
        // first whose type has no free slot ends the scan, and the first that passes prerequisites
        // and acceptance conditions is added; one that fails acceptance is passed over so the next
        // can be tried.
        for (int index = 0; index < m_EntireQuestList.Count; index++)
        {
            int questUid = m_EntireQuestList[index].m_uid;
            int uid_Mandrake = m_EntireQuestList[index].m_uid_Mandrake;

            // IsItCompletedQuest indexes the dictionary directly, so the completed list must be
            // loaded before the first refresh.
            if (IsItCompletedQuest(questUid))
            {
                continue;
            }
            
            if (IsItListedQuest(questUid))
            {
                continue;
            }

            // The slot check uses the quest's type read from the database, not the template's
            // m_Type.
            if (!IsThereEmptySlot(questUid))
            {
                break;
            }

            if (IsItAcceptableQuest(questUid))
            {
                DebugHelper.Log("[Veltalor] Refresh forced quest : QuestUID - Accept {0}", questUid);
                
                Quest question = new Quest();

                question.m_uid = questUid;
                question.m_uid_Mandrake = uid_Mandrake;
                question.m_InstantCash = m_EntireQuestList[index].m_InstantCash;
                question.m_State = QuestState.NEW;
                question.m_Type = m_EntireQuestList[index].m_Type;
                question.m_CanCompleteWithCash = m_EntireQuestList[index].m_CanCompleteWithCash;

                // The added entry is a fresh object, so later state changes on it do not touch the
                // template.
                m_list_Quest.Add(question);

                break;
            }
        }
    }

    /// <summary>
    /// Picks the quest to offer for one mandrake by walking its quests in row order: completed ones
    /// are skipped, a running one is refreshed and returned, otherwise the first acceptable quest
    /// with a free slot is returned as a new NEW object that is not added to m_list_Quest. Returns
    /// null when none qualifies, or when a non-completed, non-running quest's type has no free
    /// slot.
    /// </summary>
    public static Quest GetProperQuest(int arg_MandrakeUID)
    {
        Quest quest_Current = null;

        SQLiteQuery query = DBWrapper.GetQuestList(arg_MandrakeUID);
        while (query.Step())
        {
            int QuestUID = query.GetInteger("uid");

            if (IsItCompletedQuest(QuestUID))
            {
                DebugHelper.Log("[Veltalor] Check Completed quest {0}", QuestUID);
                continue;
            }

            if (IsItRunningQuest(QuestUID))
            {
                DebugHelper.Log("QuestUID - Running {0}", QuestUID);

                // Cannot be null here, because IsItRunningQuest returns true only for a quest
                // present in m_list_Quest.
                quest_Current = m_list_Quest.Find(x => x.m_uid == QuestUID);

                quest_Current.m_uid = QuestUID;
                quest_Current.m_uid_Mandrake = arg_MandrakeUID;
                // The running entry's fields are overwritten from the current row;
                // ValidateCompleteConditions reads only m_uid and m_Conditionstate, so computing
                // m_State before m_Type is re-parsed does not change the result.
                quest_Current.m_InstantCash = query.GetInteger("cash_instant");
                quest_Current.m_State = ValidateCompleteConditions(quest_Current) ? QuestState.DONE : QuestState.RUN;
                quest_Current.m_Type = (QuestType)System.Enum.Parse(typeof(QuestType), query.GetString("quest_type").ToUpper());
                quest_Current.m_CanCompleteWithCash = query.GetString("immediately_complete").Equals("Yes");

                break;
            }

            // 비어있는 슬롯이 있으면
            if (IsThereEmptySlot(QuestUID))
            {
                // A quest that fails prerequisites or acceptance conditions leaves quest_Current
                // null and the loop moves to the next row, whereas a missing slot ends the search
                // at once.
                if (IsItAcceptableQuest(QuestUID))
                {
                    DebugHelper.Log("QuestUID - Accept {0}", QuestUID);

                    quest_Current = new Quest();

                    quest_Current.m_uid = QuestUID;
                    quest_Current.m_uid_Mandrake = arg_MandrakeUID;
                    quest_Current.m_InstantCash = query.GetInteger("cash_instant");
                    quest_Current.m_State = QuestState.NEW;
                    quest_Current.m_Type = (QuestType)System.Enum.Parse(typeof(QuestType), query.GetString("quest_type").ToUpper());
                    quest_Current.m_CanCompleteWithCash = query.GetString("immediately_complete").Equals("Yes");

                    break;
                }
            }
            else
            {
                break;
            }
        }

        query.Release();

        return quest_Current;
    }

    /// <summary>
    /// arg_Index is the 1-based suffix of the condition_complete_N column, so valid values are 1 to
    /// 4; the same row's mandrake uid is passed along for the description.
    /// </summary>
    public static string GetConditionDescription(SQLiteQuery arg_Query, int arg_Index)
    {
        return ConditionChecker.GetDescription2(arg_Query.GetString(string.Format("condition_complete_{0}", arg_Index)), arg_Query.GetInteger("uid_mandrake"));
    }
    /// <summary>
    /// Uses the same 1-based column as GetConditionDescription but asks for the completion text,
    /// without the mandrake uid.
    /// </summary>
    public static string GetConditionStateDescription(SQLiteQuery arg_Query, int arg_Index)
    {
        return ConditionChecker.GetCompletionDescription(arg_Query.GetString(string.Format("condition_complete_{0}", arg_Index)));
    }

    /// <summary>
    /// True when any entry in m_list_Quest has this uid, whatever its type or state.
    /// </summary>
    public static bool IsItListedQuest(int arg_QuestUID)
    {
        bool isListed = false;

        Quest quest_The = m_list_Quest.Find(x => x.m_uid == arg_QuestUID);

        if (quest_The != null)
        {
            isListed = true;
        }
        else
        {
            isListed = false;
        }

        return isListed;
    }

    /// <summary>
    /// A listed quest counts as running unless it is FORCE or EVENT and still waiting for
    /// acceptance; unlisted quests never count. Example: a FORCE entry with
    /// m_WaitingAcceptionForForcedQuest true is listed but not running, so the refresh loops leave
    /// its state untouched.
    /// </summary>
    public static bool IsItRunningQuest(int arg_QuestUID)
    {
        bool isRunning = false;

        Quest quest_The = m_list_Quest.Find(x => x.m_uid == arg_QuestUID);

        if (quest_The != null)
        {
            if (quest_The.m_Type == QuestType.FORCE || quest_The.m_Type == QuestType.EVENT)
            {
                if (quest_The.m_WaitingAcceptionForForcedQuest)
                {
                    isRunning = false;
                }
                else
                {
                    isRunning = true;
                }
            }
            else
            {
                isRunning = true;
            }
        }
        else
        {
            isRunning = false;
        }

        return isRunning;
    }

    #region Packet

    /// <summary>
    /// First executor step; progress continues in the response handler, which calls ExecuteNext on
    /// success.
    /// </summary>
    private static void LoadCompletedQuestList(Execution.Delegate arg_Next)
    {
        Undisposables.m_NetworkManager.Send<UserGameDataNormalQuestCompleteListRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse>(new VELROVIK.ClientServerPacket.ToServer.UserGameDataNormalQuestCompleteListRequest()
        {
            TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
        }, response_UserGameDataNormalQuestCompleteListResponse);
    }

    /// <summary>
    /// Expands the server's completion bitmap into m_dic_CompletedQuest, bit index i becoming quest
    /// uid i+1; for example, bit 0 set means quest 1 is completed. Dictionary.Add throws on an
    /// existing key, so this handler expects the empty dictionary Initialize leaves.
    /// </summary>
    public static void response_UserGameDataNormalQuestCompleteListResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse> packet)
    {
        Debug.Log("UserGameDataNormalQuestCompleteListResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse.Result)packet.Data.ResultNumber);

        // Result 0 is success; any other value shows message 1080 tagged (18) and does not advance
        // the executor, so the LoadQuestInfo callback never runs.
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            int maxFieldCount = packet.Data.CompleteQuesBookBitList.GetMaxFieldCount();
            DebugHelper.Log("[veltalor] Max quest count : {0}", maxFieldCount);
            for (int index = 0; index < maxFieldCount; index++)
            {
                m_dic_CompletedQuest.Add(index + 1, packet.Data.CompleteQuesBookBitList[index]);
                if (packet.Data.CompleteQuesBookBitList[index])
                {
                    DebugHelper.Log("[Veltalor] Completed quest : #{0}", index + 1);
                }
            }
            m_Executor.ExecuteNext();
        }
        else
        {
            Debug.Log("UserGameDataNormalQuestCompleteListResponse " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestCompleteListResponse.Result)packet.Data.ResultNumber);
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (18)");
        }
    }

    /// <summary>
    /// Second executor step, started by ExecuteNext from the completed-list handler.
    /// </summary>
    private static void LoadRunningQuestList(Execution.Delegate arg_Next)
    {
        Undisposables.m_NetworkManager.Send<UserGameDataNormalQuestRunningListRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse>(new VELROVIK.ClientServerPacket.ToServer.UserGameDataNormalQuestRunningListRequest()
        {
            TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
        }, response_UserGameDataNormalQuestRunningListResponse);
    }

    /// <summary>
    /// Builds a Quest for each running entry from the packet and the local quest row, registers its
    /// countable conditions and appends it, then signals the end of loading by calling the stored
    /// callback with true.
    /// </summary>
    public static void response_UserGameDataNormalQuestRunningListResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse> packet)
    {
        Debug.Log("UserGameDataNormalQuestRunningListResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            List<UserRunningQuest> runningQuestList = packet.Data.RunningQuestList;
            for (int i = 0; i < runningQuestList.Count; i++)
            {
                Quest quest = new Quest();
                quest.m_uid = runningQuestList[i].QuestId;
                // This value is replaced a few lines below by the parsed quest_type column of the
                // quest row.
                quest.m_Type = DBWrapper.GetQuestType(quest.m_uid);
                // Per-condition progress from the server, indexed 0 to 3 for condition_complete_1
                // to condition_complete_4; ValidateCompleteConditions treats -1 as already met.
                quest.m_Conditionstate = packet.Data.RunningQuestList[i].CompleteConditionState;
                // Cleared so that IsItRunningQuest treats even FORCE and EVENT quests from the
                // server as running.
                quest.m_WaitingAcceptionForForcedQuest = false;

                SQLiteQuery query = DBWrapper.GetQuestInfo(runningQuestList[i].QuestId);

                query.Step();
                int uid_mandrake = query.GetInteger("uid_mandrake");
                quest.m_uid_Mandrake = uid_mandrake;
                quest.m_InstantCash = query.GetInteger("cash_instant");
                quest.m_Type = (QuestType)System.Enum.Parse(typeof(QuestType), query.GetString("quest_type").ToUpper());
                quest.m_CanCompleteWithCash = query.GetString("immediately_complete").Equals("Yes");

                query.Release();

                QuestConditionValidator.RegistCountableCondition(quest);
                m_list_Quest.Add(quest);
                DebugHelper.Log("[veltalor] Running quest uid = {0} / Type:{1} /", quest.m_uid, (quest.m_Type == QuestType.FORCE) ? "Forced" : "Normal");
            }
            m_dlg_oncomplete_LoadCompletedQuestList(true);
        }
        else
        {
            Debug.Log("UserGameDataNormalQuestRunningListResponse " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataNormalQuestRunningListResponse.Result)packet.Data.ResultNumber);
            // Failure shows message 1080 tagged (19), and the loading callback is not invoked.
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (19)");
        }
    }

    /// <summary>
    /// On success, FORCE and EVENT quests are already listed and only stop waiting for acceptance,
    /// while other types are appended now. The stored callback runs before condition registration
    /// and the refresh.
    /// </summary>
    public static void response_NormalQuestAcceptResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse> packet)
    {
        Debug.Log("NormalQuestAcceptResponse : " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            DebugHelper.Log("[veltalor] AcceptedQuestID : {0}", packet.Data.QuestId);
            if (m_LinkedQuest.m_Type == QuestType.FORCE || m_LinkedQuest.m_Type == QuestType.EVENT)
            {
                m_LinkedQuest.m_WaitingAcceptionForForcedQuest = false;
            }
            else
            {
                m_list_Quest.Add(m_LinkedQuest);
            }

            m_dlg_Accept();
            // AcceptQuest(false) follows, which re-evaluates states, can add the next forced
            // quest, and passes false to the view's Refresh.
            QuestConditionValidator.RegistCountableCondition(m_LinkedQuest);

            // 받은 후 갱신
            AcceptQuest(false);
        }
        else
        {
            Debug.Log("NormalQuestAcceptResponse " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestAcceptResponse.Result)packet.Data.ResultNumber);
        }
    }
    #endregion Packet

    /// <summary>
    /// Indexes directly, so the completed list must have loaded and contain the uid, or
    /// KeyNotFoundException is thrown.
    /// </summary>
    public static bool IsItCompletedQuest(int arg_QuestUID)
    {
        return m_dic_CompletedQuest[arg_QuestUID];
    }

    /// <summary>
    /// Reads the quest row once and requires both its prerequisite quests and its acceptance
    /// conditions to pass; the query is released on every return path.
    /// </summary>
    public static bool IsItAcceptableQuest(int arg_QuestUID)
    {
        SQLiteQuery query = DBWrapper.GetQuestInfo(arg_QuestUID);

        query.Step();

        if (!ValidatePrerequisitionQuest(query))
        {
            query.Release();
            return false;
        }

        if (!ValidateAcceptionConditions(query))
        {
            query.Release();
            return false;
        }

        query.Release();

        return true;
    }

    /// <summary>
    /// Two slots for FORCE quests and two shared by NORMAL and EVENT quests. Example: with one
    /// NORMAL and one EVENT listed, neither a NORMAL nor an EVENT quest fits, while a FORCE quest
    /// still fits if fewer than two FORCE quests are listed. Any other type gets no slot.
    /// </summary>
    private static bool IsThereEmptySlot(int arg_QuestUID)
    {
        var forcedQuests = m_list_Quest.FindAll(x => x.m_Type == QuestType.FORCE);
        var normalQuests = m_list_Quest.FindAll(x => x.m_Type == QuestType.NORMAL || x.m_Type == QuestType.EVENT);

        // The quest's type is read from the database again for each comparison that is reached.
        if (DBWrapper.GetQuestType(arg_QuestUID) == QuestType.EVENT)
        {
            return  normalQuests.Count < 2;
        }

        if (DBWrapper.GetQuestType(arg_QuestUID) == QuestType.FORCE)
        {
            return forcedQuests.Count < 2;
        }

        if (DBWrapper.GetQuestType(arg_QuestUID) == QuestType.NORMAL)
        {
            return normalQuests.Count < 2;
        }

        return false;
    }

    /// <summary>
    /// prerequisite_quest_list holds comma-separated uids, and every one must be completed; for
    /// example "3,7" needs quests 3 and 7 completed. int.Parse accepts spaces around each number
    /// but throws on other text, and an unknown uid throws from the dictionary indexer.
    /// </summary>
    private static bool ValidatePrerequisitionQuest(SQLiteQuery arg_Query)
    {
        // Not have a prerequisite
        if (arg_Query.IsNULL("prerequisite_quest_list"))
        {
            return true;
        }

        string quest_Prerequisite_List = arg_Query.GetString("prerequisite_quest_list").Trim();
        string[] array_Quest_UID = quest_Prerequisite_List.Split(',');
        for (int count = 0; count < array_Quest_UID.Length; count++)
        {
            if (!m_dic_CompletedQuest[int.Parse(array_Quest_UID[count])])
            {
                // Have a prerequisite - not Completed
                return false;
            }
        }

        // Have a prerequisite quests, but all completed
        return true;
    }

    /// <summary>
    /// Checks condition_accept_1 to condition_accept_4: null columns are skipped and the first
    /// failing condition returns false, so a quest with no acceptance conditions is always
    /// acceptable.
    /// </summary>
    private static bool ValidateAcceptionConditions(SQLiteQuery arg_Query)
    {
        for (int index = 0; index < 4; index++)
        {
            string cmdColumnName = string.Format("condition_accept_{0}", index + 1);

            if (!arg_Query.IsNULL(cmdColumnName))
            {
                if (!QuestConditionValidator.CheckQuestCondition(arg_Query, cmdColumnName))
                {
                    return false;
                }
            }
        }

        return true;
    }

    // By actual condition type
    private static bool ValidateCompleteConditions(Quest quest_Current)
    {
        // Counts the quest's non-null condition_complete_N columns and how many of them are met,
        // then NewMethod turns the pair into m_PercentageOfQuestCompletion and the result. A
        // condition whose server state is -1 counts as met without checking.
        SQLiteQuery qr = DBWrapper.GetRequiredQuestConditions(quest_Current.m_uid);
        qr.Step();

        int RequiredDetailQuestCount = 0;
        int CompletedQuestCount = 0;

        for (int index = 0; index < 4; index++)
        {
            string cmdColumnName = string.Format("condition_complete_{0}", index + 1);

            if (!qr.IsNULL(cmdColumnName))
            {
                RequiredDetailQuestCount++;

                string conditionString = qr.GetString(cmdColumnName);

                // m_Conditionstate is indexed 0 to 3, the column suffix minus one, so it needs an
                // entry for every non-null column.
                if (quest_Current.m_Conditionstate[index] != -1)
                {
                    // Takes the text between the first and second '(' of the condition string, so
                    // the string must contain at least one '('.
                    string conditionType = conditionString.Split('(')[1];

                    if (QuestConditionValidator.CheckQuestCondition(qr, index))
                    {
                        // Is condition need to be updated?
                        if (DBHelper.QUEST.IsNotUpdatingCondition(conditionType))
                        {
                            CompletedQuestCount++;
                        }
                        else
                        {
                            // Conditions whose type needs updating are handed to the
                            // QuestConditionUpdater component first; once the check passes the
                            // condition counts either way.
                            ObjectFinder.Seek("QuestConditionUpdater").GetComponent<QuestConditionUpdater>().UpdateQuestCondition(quest_Current, index, conditionString);

                            CompletedQuestCount++;
                        }
                    }
                }
                else
                {
                    CompletedQuestCount++;
                }
            }
        }

        return NewMethod(quest_Current, qr, RequiredDetailQuestCount, CompletedQuestCount);
    }

    /// <summary>
    /// Releases the query ValidateCompleteConditions opened, so the caller must not read qr
    /// afterwards. Example: 3 required and 2 met gives 0.6667 and false; 3 of 3 gives exactly 1 and
    /// true; no required conditions gives 1 and true.
    /// </summary>
    private static bool NewMethod(Quest quest_Current, SQLiteQuery qr, int RequiredDetailQuestCount, int CompletedQuestCount)
    {
        qr.Release();

        if (RequiredDetailQuestCount == 0)
        {
            quest_Current.m_PercentageOfQuestCompletion = 1;

            return true;
        }

        float percentageOfQuestCompletion = (float)CompletedQuestCount / (float)RequiredDetailQuestCount;
        quest_Current.m_PercentageOfQuestCompletion = percentageOfQuestCompletion;

        if (percentageOfQuestCompletion == 1)
        {

            return true;
        }
        else
        {
            return false;
        }
    }

    #region Packet

    /// <summary>
    /// Only logs the result number; no model state is changed.
    /// </summary>
    public static void response_OptionStateResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.OptionStateResponse> packet)
    {
        Debug.Log(packet.Data.ResultNumber);
    }

    /// <summary>
    /// Only ACCEPT and COMPLETE select a column pattern in GetConditionFormat_Slot.
    /// </summary>
    public enum ConditionType : int
    {
        PREREQUISITION = 1,
        ACCEPT = 2,
        COMPLETE = 3
    }

    /// <summary>
    /// Returns one group per condition column, 1 to 4 in order, with an empty group for a null
    /// column so positions stay aligned with the column numbers; each non-null condition string is
    /// converted by QuestConditionValidator.
    /// </summary>
    private static List<UserStorageSlotGroup<UserStorageSlot>> GetConditionFormat_Slot(ConditionType arg_ConditionType, int arg_QuestUID)
    {
        SQLiteQuery query = DBWrapper.GetQuestInfo(arg_QuestUID);
        string cmdColumnName = string.Empty;

        query.Step();

        switch (arg_ConditionType)
        {
            case ConditionType.ACCEPT:
                cmdColumnName = "condition_accept_{0}";
                break;
            case ConditionType.COMPLETE:
                cmdColumnName = "condition_complete_{0}";
                break;
        }

        List<UserStorageSlotGroup<UserStorageSlot>> groupList = new List<UserStorageSlotGroup<UserStorageSlot>>();


        for (int index = 0; index < 4; index++)
        {
            UserStorageSlotGroup<UserStorageSlot> group = new UserStorageSlotGroup<UserStorageSlot>();


            if (query.IsNULL(string.Format(cmdColumnName, index + 1)))
            {
                groupList.Add(group);
            }
            else
            {
                string condition = query.GetString(string.Format(cmdColumnName, index + 1));
                group = QuestConditionValidator.GetConditionFormat_Slot_Single(condition);
                groupList.Add(group);
            }
        }

        query.Release();

        return groupList;
    }

    /// <summary>
    /// Returns null when reward_item is NULL; otherwise the string is turned into slots by
    /// InventoryManager after the query is released.
    /// </summary>
    private static List<UserStorageSlot> GetRewardFormat(int arg_QuestUID)
    {
        SQLiteQuery query = DBWrapper.GetQuestInfo(arg_QuestUID);
        query.Step();

        if (query.IsNULL("reward_item"))
        {
            query.Release();
            return null;
        }

        string reward_item = query.GetString("reward_item");

        query.Release();

        List<UserStorageSlot> list = InventoryManager.GetUserStorageSlotList(reward_item);

        return list;
    }

    /// <summary>
    /// Applies a successful completion. The quest leaves m_list_Quest and is marked completed
    /// before AcceptQuest(false) runs, so the freed slot and the new completion are both visible to
    /// RefreshForcedQuest when it looks for the next forced quest.
    /// </summary>
    public static void response_NormalQuestComplteResonse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse> packet)
    {
        Debug.Log("NormalQuestCompleteResponse : " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("[veltalor] Completed QuestID : {0}", packet.Data.QuestId);

            Quest completedQuest = m_list_Quest.Find(x => x.m_uid == m_LinkedQuest.m_uid);
            if (completedQuest != null)
            {
                m_list_Quest.Remove(completedQuest);
            }

            // Assignment through the indexer also adds the key if it was absent.
            m_dic_CompletedQuest[m_LinkedQuest.m_uid] = true;

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            InventoryManager.AddItem(packet.Data.UserCharacterIncreaseExp);

            // Condition slots changed by the server are written back; only resource inventory
            // slots have an effect in SetItems.
            foreach (var group in packet.Data.ChangedConditionStorageSlotGroupList)
            {
                SetItems(group);
            }

            // The mandrake uid comes from the local quest row of the id in the response and
            // selects the house that receives the house experience.
            SQLiteQuery query = DBWrapper.GetQuestInfo(packet.Data.QuestId);
            query.Step();
            int uid_Mandrake = query.GetInteger("uid_mandrake");
            query.Release();

            InventoryManager.AddItem(packet.Data.UserHouseIncreaseExp, MandrakeManager.GetHouseByMandrakeId(uid_Mandrake));

            if (packet.Data.UserHouseIncreaseExp.IsChangedLevel)
            {
                MandrakeManager.GetHouseByMandrakeId(uid_Mandrake).LevelUp();
            }

            // Each reward's AcquireRewardSlot is added, whereas the cash-completion handler passes
            // the whole unit.
            foreach (var unit in packet.Data.RewardUnitList)
            {
                InventoryManager.AddItem(unit.AcquireRewardSlot);
            }

            // Cash and coin are taken from the server as totals, not applied as differences.
            UserInfoManager.prop_Cash = packet.Data.CurrentCash;
            UserInfoManager.prop_Coin = packet.Data.CurrentCoin;

            // The callback gets the character's level-change flag, not the house's.
            m_dlg_Complete(packet.Data.UserCharacterIncreaseExp.IsChangedLevel);

            UserInfoManager.Refresh();

            AcceptQuest(false);

            MandTalkManager.Refresh();

            VFXManager.PlayFXUI(VFXType.QUEST_COMPLETE, Vector2.zero, "none");
        }
        else
        {
            Debug.Log("NormalQuestCompleteResponse " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteResponse.Result)packet.Data.ResultNumber);
        }
    }
    /// <summary>
    /// Writes only RESOURCE_INVENTORY slots into the inventory by id, count and slot key; every
    /// other listed storage type is left as is.
    /// </summary>
    private static void SetItems(UserStorageSlotGroup<UserStorageSlot> arg_Group)
    {
        for (int index = 0; index < arg_Group.UserStorageSlots.Count; index++)
        {
            switch (arg_Group.UserStorageSlots[index].StorageType)
            {
                case VELROVIK.StorageTypes.RESOURCE_INVENTORY:
                    Debug.Log(string.Format("{0} {1} {2}", arg_Group.UserStorageSlots[index].Id, arg_Group.UserStorageSlots[index].Count, arg_Group.UserStorageSlots[index].StorageSlotKey));
                    InventoryManager.SetResource(arg_Group.UserStorageSlots[index].Id, arg_Group.UserStorageSlots[index].Count, arg_Group.UserStorageSlots[index].StorageSlotKey);
                    break;
                case VELROVIK.StorageTypes.CONSUMABLE_ITEM_INVENTORY:
                    break;
                case VELROVIK.StorageTypes.CHARACTOR_EXP:
                    break;
                case VELROVIK.StorageTypes.CURRENCY:
                    break;
                // VELROVIK.StorageTypes keeps coin and cash in CURRENCY and has no QUESTBOOK, MANDRAKE; their cases did nothing.
                // case StorageTypes.CASH:
                //     break;
                // case StorageTypes.QUESTBOOK:
                //     break;
                case VELROVIK.StorageTypes.HOUSE_INVENTORY:
                    break;
                // case StorageTypes.MANDRAKE:
                //     break;
            }
        }
    }

    /// <summary>
    /// Same sequence as the normal completion handler, except that no condition slots are written
    /// back and each reward unit is passed whole to InventoryManager.AddItem.
    /// </summary>
    public static void response_NormalQuestCompleteWithCashResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse> packet)
    {
        Debug.Log("NormalQuestCompleteResponse : " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("[veltalor] Completed QuestID <With cash> : {0}", packet.Data.QuestId);

            Quest completedQuest = m_list_Quest.Find(x => x.m_uid == m_LinkedQuest.m_uid);
            if (completedQuest != null)
            {
                m_list_Quest.Remove(completedQuest);
            }

            m_dic_CompletedQuest[m_LinkedQuest.m_uid] = true;

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            InventoryManager.AddItem(packet.Data.UserCharacterIncreaseExp);

            SQLiteQuery query = DBWrapper.GetQuestInfo(packet.Data.QuestId);
            query.Step();
            int uid_Mandrake = query.GetInteger("uid_mandrake");
            query.Release();

            InventoryManager.AddItem(packet.Data.UserHouseIncreaseExp, MandrakeManager.GetHouseByMandrakeId(uid_Mandrake));

            if (packet.Data.UserHouseIncreaseExp.IsChangedLevel)
            {
                MandrakeManager.GetHouseByMandrakeId(uid_Mandrake).LevelUp();
            }

            foreach (var unit in packet.Data.RewardUnitList)
            {
                InventoryManager.AddItem(unit);
            }

            UserInfoManager.prop_Cash = packet.Data.CurrentCash;
            UserInfoManager.prop_Coin = packet.Data.CurrentCoin;

            // Runs the delegate stored by CompleteQuestWithCash, not the one from CompleteQuest.
            m_dlg_CompleteWithCash(packet.Data.UserCharacterIncreaseExp.IsChangedLevel);

            UserInfoManager.Refresh();

            AcceptQuest(false);

            MandTalkManager.Refresh();

            VFXManager.PlayFXUI(VFXType.QUEST_COMPLETE, Vector2.zero, "none");
        }
        else
        {
            Debug.Log("NormalQuestCompleteWithCashResponse " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestCompleteWithCashResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// On success the quest with the echoed id is removed, the list is refreshed with the default
    /// ShowForcedQuest of true, the mandrake talk is refreshed, and only then the optional callback
    /// runs.
    /// </summary>
    public static void response_NormalQuestCancelResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse> packet)
    {
        Debug.Log("[Veltalor]NormalQuestCancelResponse : " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("[veltalor] Cancel QuestID : {0}", packet.Data.QuestId);

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            Quest quest_Current = m_list_Quest.Find(x => x.m_uid == packet.Data.QuestId);
            if (quest_Current != null)
            {
                m_list_Quest.Remove(quest_Current);
            }

            // Refreshing after the removal lets RefreshForcedQuest fill the freed slot with the
            // next eligible forced quest.
            AcceptQuest();
            MandTalkManager.Refresh();

            if (m_dlg_CancelQuest != null)
            {
                m_dlg_CancelQuest();
            }
        }
        else
        {
            Debug.Log("NormalQuestCancelResponse " + (VELROVIK.ClientServerPacket.ToClient.NormalQuestCancelResponse.Result)packet.Data.ResultNumber);
        }
    }

    #endregion Packet

    /// <summary>
    /// Puts FORCE quests before all others and orders quests of the same type by ascending uid.
    /// Example: NORMAL 5, FORCE 3, FORCE 1 become FORCE 1, FORCE 3, NORMAL 5.
    /// </summary>
    private static void Sort()
    {
        m_list_Quest.Sort((Left, Right) =>
        {
            if (Left.m_Type == Right.m_Type)
            {
                return Left.m_uid < Right.m_uid ? -1 : Left.m_uid > Right.m_uid ? 1 : 0;
            }
            else
            {
                return Left.m_Type == QuestType.FORCE ? -1 : 1;
            }
        });
    }
    #endregion Private
}
