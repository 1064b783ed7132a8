/*
 * Keeps the in-memory status of each mandrake (placed in town, or away treasure hunting) and a
 * three-level table of treasure counts by quest, mandrake and treasure id. It also places or
 * removes the matching Mandrake and Walker objects under the Viewport scene tree. Initialize must
 * run first: it creates or clears the status list and sizes the count table from the largest uids
 * in the local database. Enable, Disable, StartTreasure, FinishTreasure and Delete change a
 * mandrake's status and then add or destroy its scene object. The lookup methods read the Houses
 * and Mandrakes tables and search scene children by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class MandrakeManager
{
    // Data
    public static List<MandrakeInfo> m_list_MandInfo = null;

    /// <summary>
    /// Indexed as [quest uid, mandrake uid, treasure uid]; index 0 of the last dimension holds the
    /// mandrake's total across treasures, which FinishTreasure raises together with the specific
    /// treasure.
    /// </summary>
    static int[, ,] m_Table_MandTreasureCount;

    // Methods
    public static void Initialize()
    {
        Debug.Log("MandrakeManager Initialize");
        // Clearing rather than reallocating keeps the same list instance in m_list_MandInfo.
        if (m_list_MandInfo == null)
            m_list_MandInfo = new List<MandrakeInfo>();
        else
            m_list_MandInfo.Clear();


        //ID 최대값 검사
        SQLiteQuery qr1 = LocalDBManager.GetQueryResult(
           QueryBuilder.Style.SELECT,
           "QuestList",
           string.Empty,
           false,
           "max(uid)");
        // The single aggregate row is read right after Step; the largest quest uid sets the first
        // dimension of the count table.
        qr1.Step();
        int Max_Id = qr1.GetInteger("max(uid)");
        qr1.Release();

        
        SQLiteQuery Max_TreasureCount_tb = LocalDBManager.GetQueryResult(
           QueryBuilder.Style.SELECT,
           "Treasures",
           string.Empty,
           false,
           "max(uid)");
        Max_TreasureCount_tb.Step();
        int Max_TreasureCount = Max_TreasureCount_tb.GetInteger("max(uid)");
        Max_TreasureCount_tb.Release();

        
        SQLiteQuery Max_MandCount_tb = LocalDBManager.GetQueryResult(
           QueryBuilder.Style.SELECT,
           "Mandrakes",
           string.Empty,
           false,
           "max(uid)");
        Max_MandCount_tb.Step();
        int Max_MandrakeCount = Max_MandCount_tb.GetInteger("max(uid)");
        Max_MandCount_tb.Release();

        // Each dimension is max uid + 1 so a uid can be used directly as an index, e.g. max quest
        // uid 5, mandrake uid 3 and treasure uid 4 give int[6,4,5]. The table is reallocated, so
        // every count is zero again after each Initialize.
        m_Table_MandTreasureCount = new int[Max_Id+1, Max_MandrakeCount+1, Max_TreasureCount+1];
    }

    public static void CreateWalkers()
    {
        // One Walker prefab is spawned per row of the Walker table, parented under
        // Viewport/Objects/Characters/Walkers and initialized with that row's mandrake id.
        SQLiteQuery qr = LocalDBManager.GetQueryResult(
            QueryBuilder.Style.SELECT, 
            "Walker", 
            string.Empty, 
            false,
            "mandrakeid");

        Transform tfGroup = ObjectFinder.Seek(GameObject.Find("Viewport"), 
            new string[] { "Objects", "Characters", "Walkers"}).transform;

        while (qr.Step())
        {
            GameObject go_New = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Walker"));
            go_New.transform.parent = tfGroup;

            go_New.GetComponent<Walker>().Initialize(qr.GetInteger("mandrakeid"));
        }
        // The query is released only after the loop has consumed every row.
        qr.Release();
    }

    //Walker 대사 실행 
    public static void WalkerTalk()
    {
        Transform tfGroup = ObjectFinder.Seek(GameObject.Find("Viewport"),
            new string[] { "Objects", "Characters", "Walkers" }).transform;

        // Only the first walker child is asked to talk; with no walkers nothing happens.
        if (tfGroup.childCount > 0)
        {
            tfGroup.GetChild(0).GetComponent<Walker>().WaitTalk();
        }
    }

    //Mandrake 대사 실행 
    public static void MandrakeTalk()
    {
        Transform tfGroup = ObjectFinder.Seek(GameObject.Find("Viewport"),
            new string[] { "Objects", "Characters", "Mandrakes" }).transform;

        // Only the first mandrake child talks; an empty group does nothing.
        if (tfGroup.childCount > 0)
        {
            tfGroup.GetChild(0).GetComponent<Mandrake>().WaitTalk();
        }
    }


	// 진상 활성: 진상 구역 설정
    public static void Enable(int arg_UID, Vector2 arg_Pos, int desirability)
    {
        // Update status
        MandrakeInfo infoMand = GetMandrakeInfoByMandrakeId(arg_UID);

        // A uid seen for the first time gets a fresh status entry before its flags are checked.
        if (infoMand == null)
        {
            infoMand = new MandrakeInfo(arg_UID);
            m_list_MandInfo.Add(infoMand);
        }

        //친구초대 작동 중이면 설정을 막는다.
        GameObject goFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), new string[] { "MakeCity_Friend" });
        // While the friend invite flag is on, both flags are cleared, which makes the check below
        // pass and places the mandrake even if it was already enabled or hunting.
        if (goFriend.GetComponent<MakeCity_Friend>().m_FriendInvite == true)
        {
            infoMand.m_Enabled = false;
            infoMand.m_TreasureHunting = false;
        }

        // Otherwise the mandrake is placed only when it is neither already in town nor out
        // hunting, so a second object is not spawned for the same uid.
        if ((infoMand.m_Enabled == false) && (infoMand.m_TreasureHunting == false))
        {
            infoMand.m_Enabled = true;
            InsertInTown(arg_UID, arg_Pos, desirability);
        }
    }

	// 진상 비활성: 진상 구역 해제
    public static void Disable(int arg_UID)
    {
        // Update status
        MandrakeInfo infoMand = GetMandrakeInfoByMandrakeId(arg_UID);

        // Creating the entry here records the uid as disabled, so a later Enable for it will place
        // it.
        if (infoMand == null)
        {
            infoMand = new MandrakeInfo(arg_UID);
            m_list_MandInfo.Add(infoMand);
        }

        infoMand.m_Enabled = false;

        RemoveFromTown(arg_UID);
    }

    // 맨드레이크 삭제 처리
    public static void Delete(int arg_UID)
    {
        // Removing from the list inside foreach works only because the loop breaks right after;
        // another iteration would throw InvalidOperationException from the modified enumerator.
        foreach (MandrakeInfo info in m_list_MandInfo)
        {
            if (info.m_Uid == arg_UID)
            {
                m_list_MandInfo.Remove(info);

                RemoveFromTown(arg_UID);
                break;
            }
        }
    }

	// 진상 퀘스트 시작
	// 맵에서 진상 제거
    public static void StartTreasure(int arg_UID)
    {
        bool found = false;
        foreach (MandrakeInfo info in m_list_MandInfo)
        {
            if (info.m_Uid == arg_UID)
            {
                info.m_TreasureHunting = true;
                info.m_Enabled = false;

                found = true;
                break;
            }
        }

        // A uid with no entry yet is added already marked as hunting, with m_Enabled left to the
        // constructor.
        if (!found)
        {
            MandrakeInfo info = new MandrakeInfo(arg_UID);
            info.m_TreasureHunting = true;

            m_list_MandInfo.Add(info);
        }

        // The mandrake leaves the map, and its house, if a non-town-hall house with this mandrake
        // id exists, has its quest switched off.
        RemoveFromTown(arg_UID);

        House h = GetHouseByMandrakeId(arg_UID);
        if(h != null){
            h.SwitchQuest(false);
        }
    }

	// 진상 퀘스트 완료
	// 퀘스트ㆍ보물 아이디에 따른 진상 현재 보물 보유수 갱신
    public static void FinishTreasure(int arg_UID, int arg_TreasureId)
    {
        // The increment runs for every quest index, not one. Example: with a first dimension of 3,
        // finishing treasure 2 for mandrake 1 adds 1 to [0..2,1,2] and to [0..2,1,0]. Ids beyond
        // the sizes set in Initialize throw IndexOutOfRangeException.
        for (int counter1 = 0; counter1 < m_Table_MandTreasureCount.GetLength(0); counter1++)
        {
            m_Table_MandTreasureCount[counter1, arg_UID, arg_TreasureId]++;
            m_Table_MandTreasureCount[counter1, arg_UID, 0]++;
        }

        // Only the hunting flag is cleared; m_Enabled is left as is and the mandrake is not placed
        // back in town here.
        foreach (MandrakeInfo info in m_list_MandInfo)
        {
            if (info.m_Uid == arg_UID)
            {
                info.m_TreasureHunting = false;
                break;
            }
        }

        House h = GetHouseByMandrakeId(arg_UID);
        if (h != null)
        {
            h.CheckEcoPoint(false);
        }
        
    }

    // 진상별 소유 보물 개수 설정
    public static void SetTreasureCount(int arg_QuestId, int arg_MandId, int arg_TreasureId, int arg_Count)
    {
        Debug.Log(string.Format("quest {0}, mand {1}, treasure {2}, count {3}", arg_QuestId, arg_MandId, arg_TreasureId, arg_Count));
        // Initialize must have run and every index must lie within the sizes it set, or this
        // access throws.
        m_Table_MandTreasureCount[arg_QuestId, arg_MandId, arg_TreasureId] = arg_Count;
    }

    // 진상별 소유 보물 개수 검색
    public static int GetTreasureCount(int arg_QuestId, int arg_MandId, int arg_TreasureId)
    {
        Debug.Log(string.Format("quest {0}, mand {1}, treasure {2}, count {3}", arg_QuestId, arg_MandId, arg_TreasureId, m_Table_MandTreasureCount[arg_QuestId, arg_MandId, arg_TreasureId]));
        return m_Table_MandTreasureCount[arg_QuestId, arg_MandId, arg_TreasureId];
    }

    // 진상의 퀘스트 아이콘 활성 상태 설정
    public static void SetActiveQuestIcon(bool arg_Active)
    {
        Transform tfGroup = ObjectFinder.Seek(GameObject.Find("Viewport"),
            new string[] { "Objects", "Characters" }).transform;

        // Both the Mandrakes and Walkers groups under Characters get the same indicator state; a
        // child lacking the component would throw NullReferenceException, since GetComponent
        // results are not checked.
        Transform tfDef = tfGroup.Find("Mandrakes");
        for (int counter=0; counter<tfDef.childCount; counter++){
            Mandrake mand = tfDef.GetChild(counter).GetComponent<Mandrake>();
            mand.UpdateIndicators(arg_Active);
        }

        Transform tfWalk = tfGroup.Find("Walkers");
        for (int counter = 0; counter < tfWalk.childCount; counter++)
        {
            Walker walk = tfWalk.GetChild(counter).GetComponent<Walker>();
            walk.UpdateIndicators(arg_Active);
        }
    }

    // 아이디에 해당하는 하우스 검색
	public static House GetHouseByMandrakeId(int arg_UID)
	{
		House house = null;

		Transform tfGroup = ObjectFinder.Seek(GameObject.Find("Viewport"), 
			new string[]{"Objects", "Houses"}).transform;

		foreach (Transform tfHouse in tfGroup)
		{
            House cmp = tfHouse.GetComponent<House>();
            // Town halls and children without a House component are skipped; the first match wins
            // and null is returned when none matches.
            if (cmp != null && (cmp.m_IsTownHall == false) && (cmp.MandrakeID == arg_UID))
			{
                house = cmp;
				break;
			}
		}

		return house;
	}

    // 아이디에 해당하는 맨드레이크 정보 검색
    public static MandrakeInfo GetMandrakeInfoByMandrakeId(int arg_UID)
    {
        MandrakeInfo info = null;

        // Linear search returning the first entry with the uid, or null when the list has none.
        foreach (MandrakeInfo mandInfo in m_list_MandInfo)
        {
            if (mandInfo.m_Uid == arg_UID)
            {
                info = mandInfo;
                break;
            }
        }

        return info;
    }

    // 아이디에 해당하는 맨드레이크 정보 검색
    public static MandrakeInfo GetMandrakeInfoByHouseId(int arg_UID)
    {
        MandrakeInfo info = null;

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "Houses",
            string.Format("uid = {0}", arg_UID),
            false,
            "mandrakeid");

        qr.Step();

        // The mandrake id comes from the Houses row for the house uid and the status entry is then
        // looked up in memory, so the result is null when that mandrake has no entry yet.
        info = GetMandrakeInfoByMandrakeId(qr.GetInteger("mandrakeid"));

        qr.Release();

        return info;
    }

    public static int GetMandrakeIdByHouseId(int arg_UID)
    {
        int mandrakeId = 0;

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "Houses",
            string.Format("uid = {0}", arg_UID),
            false,
            "mandrakeid");

        qr.Step();

        mandrakeId = qr.GetInteger("mandrakeid");

        qr.Release();

        return mandrakeId;
    }

    public static Mandrake GetMandrakeByHouseId(int arg_UID)
    {
        Mandrake mandrake = null;

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "Houses",
            string.Format("uid = {0}", arg_UID),
            false,
            "mandrakeid");

        qr.Step();
        int mandrakeId = qr.GetInteger("mandrakeid");

        // This search starts from the object named Objects rather than from Viewport, and has no
        // break, so if several children share the id the last one is returned; null when none
        // match.
        Transform tfGroup = ObjectFinder.Seek(GameObject.Find("Objects"),
            new string[] { "Characters", "Mandrakes" }).transform;

        foreach (Transform tfMandrake in tfGroup)
        {
            if (tfMandrake.GetComponent<Mandrake>().m_UID == mandrakeId)
            {
                mandrake = tfMandrake.GetComponent<Mandrake>();
            }
        }

        qr.Release();

        return mandrake;
    }

    // 하우스 맵 저장 슬롯을 반환
    public static int GetHouseMapStorageKey(int arg_MandrakeId)
    {
        // -1 is returned when no House object in the scene has the uid of the first Houses row for
        // this mandrake; with several matches the last one's slot key wins.
        int storageKey = -1;

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "Houses",
            string.Format("mandrakeid = {0}", arg_MandrakeId),
            false,
            "uid");

        qr.Step();

        
        GameObject go = ObjectFinder.Seek(GameObject.Find("Viewport"),
            new string[] { "Objects", "Houses" });

        foreach (Transform e in go.transform)
        {
            House house = e.GetComponent<House>();
            if (house.m_Info.HouseId == qr.GetInteger("uid"))
            {
                storageKey = house.m_Info.m_MapStorageSlotKey;
            }
        }

        qr.Release();

        return storageKey;
    }

    public static string GetMandrakeSkinName(int arg_MandrakeId)
    {
        string skinName = null;

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "Mandrakes",
            string.Format("uid = {0}", arg_MandrakeId),
            false,
            "skinid");

        qr.Step();

        skinName = qr.GetString("skinid");

        qr.Release();

        return skinName;
    }
    public static string GetMandrakeSprName(int arg_MandrakeId)
    {
        string skinName = GetMandrakeSkinName(arg_MandrakeId);

        // Returns the second '_'-separated part of the skin id, e.g. "a_b_c" gives "b"; a skin id
        // with no underscore makes the index throw IndexOutOfRangeException.
        return skinName.Split('_')[1];
    }

    // 성격을 반환
    public static string GetMandrakePersonality(int arg_MandrakeId)
    {
        string personality = null;

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "Mandrakes",
            string.Format("uid = {0}", arg_MandrakeId),
            false,
            "personality");

        qr.Step();
        personality = qr.GetString("personality");
        qr.Release();

        return personality;
    }

    static void InsertInTown(int arg_UID, Vector2 arg_Pos, int desirability)
    {
        Debug.Log("InsertInTown " + arg_UID);
        GameObject goMK = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Mandrakes/Mandrake"));

        GameObject goGrMK = ObjectFinder.Seek(GameObject.Find("Viewport"),
            new string[] { "Objects", "Characters", "Mandrakes" });

        // The Mandrake component is initialized with uid and desirability before parenting; the
        // Vector2 position then becomes a world position with z = 0.
        goMK.GetComponent<Mandrake>().Initialize(arg_UID,desirability);

        goMK.transform.SetParent(goGrMK.transform);
        goMK.transform.position = arg_Pos;
    }

    static void RemoveFromTown(int arg_UID)
    {
        Transform tfGroup = ObjectFinder.Seek(GameObject.Find("Viewport"), 
            new string[] { "Objects", "Characters", "Mandrakes" }).transform;

        // Only the first child whose prop_UID matches is destroyed; Object.Destroy takes effect at
        // the end of the frame, so the child still counts in childCount until then.
        for (int counter = 0; counter < tfGroup.childCount; counter++)
        {
            if (tfGroup.GetChild(counter).GetComponent<Mandrake>().prop_UID == arg_UID)
            {
                Object.Destroy(tfGroup.GetChild(counter).gameObject);
                break;
            }
        }
    }
}
