/*
 * Shows a talk box for the character identified by uid. Setting reads candidate dialogue lines
 * from the local SQLite database, picks one at random, sends a state event to the given behaviour
 * tree, shows the converted text and sets the face icon. It then starts a two-second coroutine
 * that hides the box and, when the mandrakes flag was set, clears m_Talk on each Mandrake child
 * whose prop_UID matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;

public class TalkBoxManager : MonoBehaviour 
{
    private AssetResourcePool m_ResourcePool;
    private UILabel m_desc;
    private UISprite m_Icon;

    /// <summary>
    /// Kept after Setting so DestroyTalkbox can match the right Mandrake.
    /// </summary>
    private int m_Uid;
    /// <summary>
    /// Scratch lists filled per Setting call and cleared before it returns, so a reused box starts
    /// empty.
    /// </summary>
    private List<string> m_Dialogue = new List<string>();
    private List<string> m_Animation = new List<string>();

    /// <summary>
    /// Chooses whether DestroyTalkbox resets the talk flag on matching Mandrakes.
    /// </summary>
    private bool Mandrakes;

    public enum TABLE
    {
        USER_MAND = 0,
        FRIEND_MAND,
    }

    void Awake()
    {
        m_ResourcePool = Undisposables.m_ResourcePool;
        m_desc = ObjectFinder.Seek(this.gameObject, "view_npctalk", "lbl_desc").GetComponent<UILabel>();
        m_Icon = ObjectFinder.Seek(this.gameObject, "view_npctalk", "img_npc_icon").GetComponent<UISprite>();
    }

    public void Setting(BehaviorTree obj, TABLE table, int uid, bool mandrakes, int level = 0)
    {
        Mandrakes = mandrakes;
        m_Uid = uid;

        if (table == TABLE.FRIEND_MAND)
        {
            SQLiteQuery tmp_query_help_count = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FriendHelpDialogue", "mand_id=" + uid, false, "count(mand_id) count");

            tmp_query_help_count.Step();
            int tmp_int_talkDataCount = tmp_query_help_count.GetInteger("count");
            tmp_query_help_count.Release();

            tmp_query_help_count = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FriendHelpDialogue", "mand_id=" + uid, false, "*");

            // Counts rows read so the random pick stays within the loaded lines.
            int index = 0;
            while (tmp_query_help_count.Step())
            {
                m_Dialogue.Add(tmp_query_help_count.GetString("dialogue"));
                ++index;
            }

            tmp_query_help_count.Release();

            // Integer Random.Range excludes the upper bound, so with 4 rows myRand is 0 to 3.
            int myRand = UnityEngine.Random.Range(0, index);

            // Friend lines always put the tree into the "happy" state, unlike the per-line
            // animation in the other branch.
            obj.SendEvent<object>("evt_ChangeState", "happy");
            this.m_desc.text = TextConvertor.Reserved_Word(m_Dialogue[myRand]);
        }
        else
        {
            // Finds the highest level not above the given one; with rows at levels 1, 3 and 5 and
            // level 4, this yields 3.
            SQLiteQuery tmp_query_level = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, DBWrapper.GetMandTalkTableName(m_Uid), "mand_id = " + uid + " and level <= " + level, false, "max(level) max");
            tmp_query_level.Step();
            int tmp_int_maxLevel = tmp_query_level.GetInteger("max");
            tmp_query_level.Release();

            tmp_query_level = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, DBWrapper.GetMandTalkTableName(m_Uid), "mand_id=" + uid + " and level=" + tmp_int_maxLevel, false, "dialogue", "animation");

            int tmp_int_readCount = 0;
            while (tmp_query_level.Step())
            {
                // Dialogue and animation are added together, so one index selects a matching pair.
                m_Dialogue.Add(tmp_query_level.GetString("dialogue"));
                m_Animation.Add(tmp_query_level.GetString("animation"));
                ++tmp_int_readCount;
            }

            tmp_query_level.Release();

            int myRand = UnityEngine.Random.Range(0, tmp_int_readCount);
            obj.SendEvent<object>("evt_ChangeState", m_Animation[myRand]);
            m_desc.text = TextConvertor.Reserved_Word(m_Dialogue[myRand]);
        }

        m_ResourcePool.SetSprite(m_Icon, AssetResourcePool.AtlasType.MAND_FACE, uid, false);

        // Cleared only after the selected text has been copied into the label.
        m_Dialogue.Clear();
        m_Animation.Clear();

        StartCoroutine(DestroyTalkbox());
    }

    IEnumerator DestroyTalkbox()
    {
        yield return new WaitForSeconds(2);

        if(Mandrakes)
        {
            Transform tmp_trm_Mandrakes = ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "Mandrakes").transform;
            for (int i = 0; i < tmp_trm_Mandrakes.childCount; ++i)
            {
                Mandrake mandrake = tmp_trm_Mandrakes.GetChild(i).GetComponent<Mandrake>();
                if (this.m_Uid == mandrake.prop_UID)
                    mandrake.m_Talk = false;
            }
        }

        // Hidden rather than destroyed, so the same box can be set up again.
        this.gameObject.SetActive(false);
        yield break;
    }
}
