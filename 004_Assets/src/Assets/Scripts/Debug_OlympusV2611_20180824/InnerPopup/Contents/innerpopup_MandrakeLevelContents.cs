/*
 * Builds the house level-reward popup. It reads the levels at which the dress, master, costume,
 * reward and illust unlocks arrive, lays them out as cells ordered by level, marks each one as
 * reached, next or later, and sizes a progress gauge toward the next one. Initialize does all the
 * database reads and the layout, and must run before Show and Onclick_Close, because it records
 * the renderer visibility that Onclick_Close restores after Show hides it. SetCell fills one cell
 * per category and GetState classifies it. GetProgressRate supplies the fraction of desirability
 * earned toward the next house level.
 */
using System.Collections.Generic;
using UnityEngine;
using VELROVIK.ShareDataFormat;

public class innerpopup_MandrakeLevelContents : MonoBehaviour
{
    /// <summary>
    /// Category of an unlock; it picks which renderer and content SetCell hands to the cell.
    /// </summary>
    public enum Type
    {
        DRESS,
        MASTER,
        REWARD,
        COSTUME,
        ILLUST
    }

    /// <summary>
    /// Level and text of the upcoming milestone; they are 0 and null when none is pending.
    /// </summary>
    public int m_NextLevel;
    public string m_NextDesc;

    public Spine.Unity.SkeletonAnimation mandRenderer;
    public Spine.Unity.SkeletonAnimation houseRenderer;
    public UISprite avatarRenderer;
    public UISprite rewardRenderer;
    public UISprite illustRenderer;

    /// <summary>
    /// Visibility of the two Spine renderers as Initialize left it, restored by Onclick_Close.
    /// </summary>
    private bool m_MandRendererActive;
    private bool m_HouseRendererActive;
    /// <summary>
    /// Level of the milestone before the next one, or 0 when the next one is first; it is the base
    /// of the current gauge segment.
    /// </summary>
    private int m_BeforeLevel;
    private HouseInfo m_Info;
    private UserStorageSlot m_Reward;

    public void Initialize(HouseInfo arg_Info)
    {
        // Every cell starts hidden, and SetCell re-enables only the ones that get a level.
        Transform tf_cells = ObjectFinder.Seek(this.gameObject, "scrview", "view_Cells").transform;
        foreach (Transform t in tf_cells)
        {
            t.gameObject.SetActive(false);
        }

        m_NextLevel = 0;
        m_NextDesc = null;

        m_Info = arg_Info;

        // Each query reads only its first row, through a single Step.
        SQLiteQuery LevelReward = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MandrakeLevelReward", string.Format("uid={0}", arg_Info.HouseId), false, "*");
        LevelReward.Step();
        int dressLevel = LevelReward.GetInteger("dress_level");
        int masterLevel = LevelReward.GetInteger("master_level");
        int illustLevel = LevelReward.GetInteger("illust_level");
        LevelReward.Release();

        LevelReward = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", arg_Info.HouseId), false, "*");
        LevelReward.Step();
        int rewardLevel = LevelReward.GetInteger("level_reward1");
        List<UserStorageSlot> rewardSlot = InventoryManager.GetUserStorageSlotList(LevelReward.GetString("reward_item1"));
        // Only the first slot of the reward item list is shown.
        m_Reward = rewardSlot[0];
        LevelReward.Release();

        LevelReward = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("itemtype = 'reward' and house_id = {0}", arg_Info.HouseId), false, "*");
        LevelReward.Step();
        int costumeLevel = LevelReward.GetInteger("reward_level");
        LevelReward.Release();


        // Highest level in the house's level group, used to show a full gauge at max level.
        LevelReward = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0})", arg_Info.HouseId), false, "max(level) maxlevel");
        LevelReward.Step();
        int endLevel = LevelReward.GetInteger("maxlevel");
        LevelReward.Release();

        // A level of 0 means the category is absent and is left out, so positions in the sorted
        // list are the cell indices. For example, dress 5, master 0, costume 3, reward 8 and
        // illust 0 give [3, 5, 8].
        int lastIndex = -1;
        List<int> levelList = new List<int>();
        if (dressLevel > 0)
        {
            levelList.Add(dressLevel);
        }
        if (masterLevel > 0)
        {
            levelList.Add(masterLevel);
        }
        if (costumeLevel > 0)
        {
            levelList.Add(costumeLevel);
        }
        if (rewardLevel > 0)
        {
            levelList.Add(rewardLevel);
        }
        if (illustLevel > 0)
        {
            levelList.Add(illustLevel);
        }
        levelList.Sort();

        // State 0 marks the next milestone. The checks run in the order dress, master, costume,
        // reward, illust, and the last one at state 0 sets m_NextLevel, m_NextDesc and lastIndex.
        int dressState = GetState(levelList, dressLevel, arg_Info.Level);
        string dressDesc = TextConvertor.Load(1021);
        if (dressState == 0)
        {
            lastIndex = levelList.IndexOf(dressLevel);
            m_NextLevel = dressLevel;
            m_NextDesc = dressDesc;
        }

        int masterState = GetState(levelList, masterLevel, arg_Info.Level);
        string masterDesc = TextConvertor.Load(1024);
        if (masterState == 0)
        {
            lastIndex = levelList.IndexOf(masterLevel);
            m_NextLevel = masterLevel;
            m_NextDesc = masterDesc;
        }

        int costumeState = GetState(levelList, costumeLevel, arg_Info.Level);
        string costumeDesc = TextConvertor.Load(1076);
        if (costumeState == 0)
        {
            lastIndex = levelList.IndexOf(costumeLevel);
            m_NextLevel = costumeLevel;
            m_NextDesc = costumeDesc;
        }

        int rewardState = GetState(levelList, rewardLevel, arg_Info.Level);
        string rewardDesc = TextConvertor.Load(1064);
        if (rewardState == 0)
        {
            lastIndex = levelList.IndexOf(rewardLevel);
            m_NextLevel = rewardLevel;
            m_NextDesc = rewardDesc;
        }

        int illustState = GetState(levelList, illustLevel, arg_Info.Level);
        string illustDesc = TextConvertor.Load(2113);
        if (illustState == 0)
        {
            lastIndex = levelList.IndexOf(illustLevel);
            m_NextLevel = illustLevel;
            m_NextDesc = illustDesc;
        }

        // Each preview renderer stays visible only for its own category's pending milestone; dress
        // and costume share the mandrake renderer.
        mandRenderer.gameObject.SetActive((dressState == 0 || costumeState == 0));
        avatarRenderer.gameObject.SetActive(costumeState == 0);
        houseRenderer.gameObject.SetActive(masterState == 0);
        rewardRenderer.gameObject.SetActive(rewardState == 0);
        illustRenderer.gameObject.SetActive(illustState == 0);

        SetCell(levelList.IndexOf(dressLevel), dressLevel, dressState, dressDesc, Type.DRESS);

        SetCell(levelList.IndexOf(masterLevel), masterLevel, masterState, masterDesc, Type.MASTER);
        
        SetCell(levelList.IndexOf(costumeLevel), costumeLevel, costumeState, costumeDesc, Type.COSTUME);

        SetCell(levelList.IndexOf(rewardLevel), rewardLevel, rewardState, rewardDesc, Type.REWARD);

        SetCell(levelList.IndexOf(illustLevel), illustLevel, illustState, illustDesc, Type.ILLUST);




        GameObject gaugeObj = ObjectFinder.Seek(this.gameObject, "scrview", "view_Gauge");
        var gaugeMiddle = ObjectFinder.Seek(gaugeObj, "gauge_Middle").GetComponent<UISprite>();
        var gaugeFront = ObjectFinder.Seek(gaugeObj, "gauge_Front").GetComponent<UISprite>();
        var gaugeIndicator = ObjectFinder.Seek(gaugeObj, "indicator", "gauge_Indicator").GetComponent<UISprite>();

        // Each gauge cell is 180 wide, and at max level both bars span the full 910.
        if (endLevel == arg_Info.Level)
        {
            gaugeFront.width = 910;
            gaugeMiddle.width = 910;
        }
        else if (lastIndex == -1)
        {
            // With no pending milestone every unlock is reached, so m_NextLevel is cleared and the
            // indicator sits at 180*4+20 = 740.
            m_NextLevel = 0;

            gaugeFront.gameObject.SetActive(true);
            gaugeFront.width = 180;
            gaugeMiddle.width = 180;
            gaugeIndicator.transform.localPosition = new Vector3(180 * 4 + 20, 0);
        }
        else
        {
            // The front bar covers the whole cells up to the previous milestone, and the middle
            // bar adds the part of the current segment already earned. For example, with list [3,
            // 5, 8], house level 4, next 5 and rate 0.5: before is 3, front is 190, middle is 190
            // + 180/2*1 + (int)(90*0.5) = 325, and the indicator sits at 307. 180/(next-before) is
            // integer division, so a gap of 7 advances 25 per level.
            m_BeforeLevel = (lastIndex == 0) ? 0 : levelList[lastIndex - 1];
            gaugeFront.gameObject.SetActive(lastIndex != 0);
            gaugeFront.width = 180 * lastIndex + 10;
            gaugeMiddle.width = ((lastIndex == 0) ? 0 : gaugeFront.width) + 180 / (m_NextLevel - m_BeforeLevel) * (m_Info.Level - m_BeforeLevel) + (int)(180 / (m_NextLevel - m_BeforeLevel) * GetProgressRate());
            gaugeIndicator.transform.localPosition = new Vector3(gaugeMiddle.width - 18, 0);
        }

        // The snapshot is taken after the visibility decisions above, so it reflects them.
        m_MandRendererActive = mandRenderer.gameObject.activeSelf;
        m_HouseRendererActive = houseRenderer.gameObject.activeSelf;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        // Hides the two Spine previews while the popup is open; Onclick_Close brings back the
        // snapshot.
        mandRenderer.gameObject.SetActive(false);
        houseRenderer.gameObject.SetActive(false);
    }

    public void Onclick_Close()
    {
        this.gameObject.SetActive(false);
        mandRenderer.gameObject.SetActive(m_MandRendererActive);
        houseRenderer.gameObject.SetActive(m_HouseRendererActive);
    }

    /// <summary>
    /// arg_Index is the category's position in the sorted level list, which is also the child index
    /// of its cell under view_Cells.
    /// </summary>
    void SetCell(int arg_Index, int arg_Level, int arg_State, string arg_Desc, Type arg_Type)
    {
        // 레벨이 0 인 보상은 목록에 없다 (칸 없음)
        if (arg_Index < 0)
            return;

        Transform tf_cell = ObjectFinder.Seek(this.gameObject, "scrview", "view_Cells").transform.GetChild(arg_Index);
        view_MandrakeCell cell = tf_cell.GetComponent<view_MandrakeCell>();

        tf_cell.gameObject.SetActive(true);
        cell.SetLevel(arg_Level);
        cell.SetState(arg_State);
        cell.SetDescription(arg_Desc);

        // Level, state and description are set the same way for every cell; only the category
        // content differs, and dress and costume also receive the state.
        switch(arg_Type)
        {
            case Type.DRESS:
                cell.SetMandrake(dbwrapper_House.GetMandrakeId(m_Info.HouseId), mandRenderer, arg_State);
                break;

            case Type.MASTER:
                cell.SetHouse(m_Info.HouseId, houseRenderer);
                break;

            case Type.REWARD:
                cell.SetDeco(m_Reward, rewardRenderer);
                break;

            case Type.COSTUME:
                cell.SetCostume(m_Info.HouseId, mandRenderer, arg_State);
                break;

            case Type.ILLUST:
                cell.SetIllust();
                break;
        }
    }

    /// <summary>
    /// Returns -1 when the house has reached arg_Level, 0 when it is the first unreached level
    /// (first in the list, or the one before it is reached), and 1 for later levels. For example,
    /// [3, 5, 8] at house level 4 gives 3 → -1, 5 → 0 and 8 → 1. A level of 0 returns -1 for any
    /// house level of 0 or more.
    /// </summary>
    int GetState(List<int> arg_Levels, int arg_Level, int arg_HouseLevel)
    {
        if(arg_Level <= arg_HouseLevel)
            return -1;

        // FindIndex returns the first match, so equal levels resolve to one position.
        int idx = arg_Levels.FindIndex(delegate(int i) { return i == arg_Level; });

        if(idx == 0)
        {
            UnityEngine.Debug.Log(1);
            return 0;
        }

        if(arg_Levels[idx - 1] <= arg_HouseLevel)
        {
            UnityEngine.Debug.Log(2);
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Returns the fraction of the desirability needed for the next house level. If there is no
    /// next-level row, the current level's requirement is used instead.
    /// </summary>
    float GetProgressRate()
    {
        float max = 0;
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level ={1}", m_Info.HouseId, (m_Info.Level + 1)), false, "*");
        if (query.Step())
        {
            max = query.GetInteger("required_desirability");
            query.Release();
        }
        else
        {
            query.Release();
            query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level ={1}", m_Info.HouseId, m_Info.Level), false, "*");
            query.Step();
            max = query.GetInteger("required_desirability");
            query.Release();
        }

        // The division is done in float because max is a float.
        return m_Info.m_Desirability / max;
    }
}
