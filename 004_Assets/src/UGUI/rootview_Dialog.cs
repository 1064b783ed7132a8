/*
 * Plays a branching dialogue read from the local SQLite tables named Dialog_String plus a group
 * number. ShowDialog initializes lazily, shows the view and draws one row selected by key and uid:
 * up to three character illustrations with their positions, effects and highlight, an optional
 * sepia camera effect, a speaker name and the text. onclick_NextDialog advances uid by one until
 * m_MaxCount is reached, then hides the view. A row marked select_active hands control to
 * view_Choice and blocks further advancing through m_ActiveChoice. Hide releases the
 * illustrations, resets choice and camera state, may open a quest view for the linked quest and
 * runs the one-shot m_OnEnd callback.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using SyleRen.Network;

public class rootview_Dialog : View
{
    /// <summary>
    /// These values go into the illustration Animator's "state" integer, and numbering starts at 1.
    /// </summary>
    private enum CharAni
    {
        None = 1,			// 간단한 상호작용
        JumpForward,		// 앞으로 점프
        JumpShort,			// 짧은 점프
        ShakeUpDown,		// 상하 흔들림 요동
        ShakeRightLeft		// 좌우 흔들림 요동
    }

    #region Public
    public delegate void OnEndDialog();
    /// <summary>
    /// Set when a choice row opens view_Choice. While it is true, onclick_NextDialog returns
    /// without advancing.
    /// </summary>
    [HideInInspector] public bool                       m_ActiveChoice;
    [HideInInspector] public AssetResourcePool          m_AssetResourcePool;
    /// <summary>
    /// Invoked by Hide and then cleared, so each assignment runs at most once.
    /// </summary>
    [HideInInspector] public OnEndDialog                m_OnEnd;
    #endregion Public

    #region Private
    /// <summary>
    /// Makes the first pass over a choice row step m_Uid back by one, so the choices appear only on
    /// the following tap (see ShowDialog).
    /// </summary>
    private bool                                        m_ChoiceFlag;
    private int                                         m_Group;        // Dialog_String Group
    private int                                         m_Key;          // Dialog_String Name
    /// <summary>
    /// Uid of the row being shown. onclick_NextDialog pre-increments it, and ResetDialog sets it
    /// back to 1.
    /// </summary>
    private int                                         m_Uid;			// index
    /// <summary>
    /// Number of rows for m_Key in the group table. A tap while m_Uid has reached this value hides
    /// the view.
    /// </summary>
    private int                                         m_MaxCount;
    private int                                         m_NormalCount;

    /// <summary>
    /// Filled by Initialize with one entry per child of view_Illust. Indexes 0 to 2 match m_CharFx
    /// and the char1 to char3 columns, so Hide, ResetDialog and ShowDialog need at least three
    /// children.
    /// </summary>
    private List<UITexture>                             m_CharTexture = new List<UITexture>();
    private GameObject                                  m_Choice;
    private List<GameObject>                            m_CharFx = new List<GameObject>();
    /// <summary>
    /// Names of the effects switched on for the current row. The next ShowDialog uses them to reset
    /// the matching Animator bools and hide those effect objects.
    /// </summary>
    private List<string>                                m_AniName = new List<string>();
    private UILabel                                     m_lbl_Name;
    private UILabel                                     m_lbl_Dialog;
    private bool                                        m_Initialized;
    /// <summary>
    /// When set, Hide opens a quest view for this quest after the dialogue closes.
    /// </summary>
    private Quest                                       m_LinkedQuest;

    private cam_Main                                    m_Cam;

    /// <summary>
    /// Gradient panel tween that restarts when the show finishes and on every tap.
    /// </summary>
    private TweenPosition                               m_VFXpannel;
    #endregion Private

    #region View
    public override void Show(params object[] arg_Params)
    {
        MapManager.EnableQuestButton(false, true);
        MandrakeManager.SetActiveQuestIcon(false);
        // The object is activated before base.Show. The quest button and icon stay hidden until
        // Hide restores them.
        gameObject.SetActive(true);
        m_DoNotClose = true;
        base.Show(arg_Params);
    }

    public override void Hide()
    {
        // Destroys the loaded illustration in each of the first three slots through its
        // AssetDestroySender, where one is attached.
        for (int i = 0; i < 3; i++)
        {
            if (m_CharTexture[i].GetComponent<AssetDestroySender>() != null)
                m_CharTexture[i].GetComponent<AssetDestroySender>().Destroy();
        }

        // ResetDialog runs before base.Hide, so choices, sepia and uid are already cleared when
        // the view closes.
        ResetDialog();
        MapManager.EnableQuestButton(true, true);
        MandrakeManager.SetActiveQuestIcon(true);
        m_lbl_Dialog.gameObject.SetActive(false);

        base.Hide();

        // After closing, a quest view is instantiated from Resources and shown with the linked
        // quest.
        if (m_LinkedQuest != null)
        {
            GameObject newobj = Instantiate(Resources.Load("Prefabs/Rootviews/rootview_quest_Center")) as GameObject;
            newobj.GetComponent<rootview_quest_Center>().Show(m_LinkedQuest);
        }
        
        if (m_OnEnd != null)
        {
            m_OnEnd();
            m_OnEnd = null;
        }
    }
    #endregion View

    #region Methods
    public void ShowDialog( int group, int key, bool arg_OverwriteLinkedQuest = true, Quest arg_LinkedQuest = null, int uid = 1 )
    {
        // Initialization must come first, because the lists and references used below are filled
        // there.
        if(m_Initialized == false)
        {
            m_Initialized = true;

            Initialize();
        }

        // Show runs only when the object is inactive, so loading a later row does not replay it.
        if( gameObject.activeSelf == false )
        {
            Show();
        }

        // 데이터베이스에서 해당 그룹에서 키값의 uid(Unique Identification)의 데이터를 모두 가져옴. 
        SQLiteQuery _query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("Dialog_String{0}",group), string.Format("key={0} and uid={1}", key, uid));
        // When no row exists for the key and uid, the method returns and the previous content
        // stays on screen.
        if (!_query.Step())
        {
            _query.Release();
            return;
        }
        
        // Turns off the previous row's effects. For each active child of an effect object whose
        // name is in m_AniName, the Animator bool with that name is set false and the child is
        // hidden.
        if (m_AniName.Count > 0)
        {
            for(int i = 0; i < m_CharFx.Count; i++)
            {
                for(int j = 0; j < m_CharFx[i].transform.childCount; j++)
                {
                    // 해당 NPC의 Fx가 활성화 되어있다면
                    if (m_CharFx[i].transform.GetChild(j).gameObject.activeSelf)
                    {
                        for(int k = 0; k < m_AniName.Count; k++)
                        {
                            if (m_CharFx[i].transform.GetChild(j).gameObject.name == m_AniName[k])
                            {
                                // 애니메이션도 Bool 값을 false로 변경해준 다음에 Fx 비활성화
                                m_CharFx[i].GetComponent<Animator>().SetBool(m_AniName[k], false);
                                m_CharFx[i].transform.GetChild(j).gameObject.SetActive(false);
                                break;
                            }
                        }
                    }
                }
            }
        }
        // Cleared so that SetFxAndAnimation records only this row's effects.
        m_AniName.Clear();
        
        // A caller can pass false to keep the current linked quest.
        if (arg_OverwriteLinkedQuest)
            m_LinkedQuest = arg_LinkedQuest;
        
        // The touch panel is switched back on because closing on the last row switches it off.
        ObjectFinder.Seek( gameObject, "Root", "view_DialogBoard", "touch_panel" ).GetComponent<UIButton>().enabled = true;

        m_Group = group;
        m_Key = key;
        m_Uid = uid;
        
        // 해당 테이블에서 선택된 key값에 맞는 모든 uid 카운팅 
        SQLiteQuery _countQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("Dialog_String{0}", m_Group), string.Format("key={0}",key), false, "count(uid) count");
        _countQuery.Step();
        m_MaxCount = _countQuery.GetInteger("count");
        _countQuery.Release();

        // 해당 테이블에서 선택된 key값에 맞는 uid의 select_text이 N인 모든 uid 카운팅
        _countQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("Dialog_String{0}", m_Group), string.Format("key={0} and select_text='N'", key), false, "count(uid) count");
        _countQuery.Step();
        m_NormalCount = _countQuery.GetInteger("count");
        _countQuery.Release();

        // Every illustration is reset to grey, depth 0 and hidden before this row's characters are
        // drawn.
        foreach (UITexture tex in m_CharTexture)
        {
            tex.color = Color.grey;
            tex.depth = 0;
            tex.gameObject.SetActive(false);
        }

        // A slot whose charN column is null stays hidden. Otherwise the slot loads its
        // illustration, positions its parent, sets its effect and becomes visible.
        for (int i = 0; i < 3; i++ )
        {
            // 다이얼로그의 char(번호+1)가 없으면 넘어감
            if (_query.IsNULL(string.Format("char{0}", i + 1)) == true)
                continue;
            
            m_AssetResourcePool.ReadIllust( _query.GetString(string.Format("char{0}", i + 1)), m_CharTexture[i] );

            SetPosition(_query.GetString(string.Format("char{0}_position",i + 1) ), m_CharTexture[i].transform.parent.gameObject);
            
            SetFxAndAnimation(_query.GetString(string.Format("char{0}_fx",i + 1)), m_CharFx[i], m_CharTexture[i]);

            m_CharTexture[i].gameObject.SetActive(true);

            // highlight holds comma-separated illustration names. A slot whose char value matches
            // one of them is drawn white at depth 1, above the others, while the rest stay grey.
            // For example, with highlight "A,B" and char2 "B", slot index 1 is brightened.
            if (_query.IsNULL("highlight") == false)
            {
                string[] colors = _query.GetString("highlight").Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < colors.Length; j++)
                {
                    if (_query.GetString(string.Format("char{0}",i+1)) == colors[j])
                    {
                        m_CharTexture[i].depth = 1;
                        m_CharTexture[i].color = Color.white;
                    }
                }
                m_CharTexture[i].gameObject.SetActive(true);
            }
            else
            {
                m_CharTexture[i].color = Color.grey;   
            }
        }
        
        // A null vfx column leaves the sepia state unchanged, and any value other than "sepia"
        // turns it off.
        if (_query.IsNULL("vfx") == false)
        {
            if (_query.GetString("vfx") == "sepia")
            {
                m_Cam.m_Sepia_Main.enabled = true;
                m_Cam.m_Sepia_UI.enabled = true;
            }
            else
            {
                m_Cam.m_Sepia_Main.enabled = false;
                m_Cam.m_Sepia_UI.enabled = false;
            }
        }
        
        // name값이 존재하면 그것은 개인별 대사창으로 판단하여 이름이 있는 대사창으로 출력해줌
        if (_query.IsNULL("name") == false)
        {
            m_lbl_Name.gameObject.SetActive(true);
            m_lbl_Name.text = _query.GetString("name");
        }
        else
        {
            m_lbl_Name.gameObject.SetActive(false);
        }
        
        // The text passes through TextConvertor.Reserved_Word before display.
        m_lbl_Dialog.text = TextConvertor.Reserved_Word(_query.GetString("text"));

        // Rows whose select_active is not "Y" end here.
        if (_query.IsNULL("select_active") || _query.GetString("select_active") != "Y")
        {
            _query.Release();
            return;
        }
        
        // A choice row takes two passes. Say the row has uid 5: the first display drops m_Uid to
        // 4, so the check below fails and only the text shows. The next tap passes ++m_Uid, which
        // is 5, so the same row loads again, the flag is already set, the uids match and the
        // choices open.
        if (!m_ChoiceFlag)
        {
            m_ChoiceFlag = true;
            m_Uid--;
        }

        // 다이얼로그의 Uid와 동일하다면
        if (_query.GetInteger("uid") == m_Uid)
        {
            m_ChoiceFlag = false;
            string[] selectgto = _query.GetString("select_goto").Split(new char[]
            {
                ','
            });
            m_Choice.SetActive(true);
            // select_goto must hold at least three comma-separated integers. Fewer fields throw an
            // IndexOutOfRangeException and non-numbers make int.Parse throw.
            m_Choice.GetComponent<view_Choice>().Show(int.Parse(selectgto[0]), int.Parse(selectgto[1]), int.Parse(selectgto[2]), _query.GetString("select_hide"));
            m_ActiveChoice = true;
        }

        _query.Release();
    }

    public override void ShowFinished()
    {
        // The dialog label appears only after the show has finished, and Hide hides it again.
        m_lbl_Dialog.gameObject.SetActive(true);


        m_VFXpannel.ResetToBeginning();
        m_VFXpannel.PlayForward();
        
        base.ShowFinished();
    }

    public void onclick_NextDialog()
    {
        {
            // The panel tween restarts on every tap, even when a choice blocks advancing.
            m_VFXpannel.ResetToBeginning();
            m_VFXpannel.PlayForward();
        }

        {
            // 선택지가 활성화 된 경우 next 영역을 눌러도 처리되지 않음
            if (m_ActiveChoice == true)
            {
                return;
            }
            else if (m_Uid >= m_MaxCount)
            {
                // On the last row the touch panel is switched off before hiding, and ShowDialog
                // switches it back on.
                ObjectFinder.Seek(gameObject, "Root", "view_DialogBoard", "touch_panel").GetComponent<UIButton>().enabled = false;
                Hide();
                return;
            }

            // The pre-increment changes m_Uid before the call, and ShowDialog then assigns the
            // same value from its argument.
            ShowDialog(m_Group, m_Key, true, m_LinkedQuest, ++m_Uid);
        }
    }
    
    /// <summary>
    /// Runs once, from ShowDialog. It binds the resource pool, the choice view and the main camera
    /// component, and for each child of view_Illust it adds that child's img_Char texture and
    /// fx_char object.
    /// </summary>
    private void Initialize()
    {
        m_AssetResourcePool = Undisposables.m_ResourcePool;

        m_Choice = ObjectFinder.Seek(gameObject, "Root", "view_Choice");
        m_Cam = ObjectFinder.Seek( GameObject.Find( "Cameras" ), "cam_Main" ).GetComponent<cam_Main>();

        var illust = ObjectFinder.Seek(gameObject, "Root", "view_Illust");

        for( int i = 0; i < illust.transform.childCount; i++ )
        {
            m_CharTexture.Add( ObjectFinder.Seek( illust.transform.GetChild(i).gameObject, "img_Char" ).GetComponent<UITexture>() );
            m_CharTexture[i].color = Color.grey;
            m_CharFx.Add( ObjectFinder.Seek( illust.transform.GetChild(i).gameObject, "fx_char" ) );
        }
        
        var board = ObjectFinder.Seek(gameObject, "Root", "view_DialogBoard");
        m_VFXpannel = ObjectFinder.Seek(board, "img_gradation_panel").GetComponent<TweenPosition>();
        m_lbl_Name = ObjectFinder.Seek(board, "lbl_Name").GetComponent<UILabel>();
        m_lbl_Dialog = ObjectFinder.Seek(board, "lbl_Dialog").GetComponent<UILabel>();
    }

    /// <summary>
    /// 주인공 UI의 위치를 설정
    /// </summary>
    private void SetPosition(string str, GameObject obj)
    {
        // An unknown or null position string leaves the parent where it was.
        switch (str)
        {
            case "Right":
                obj.transform.localPosition = new Vector3(400f, 0f, 0f);
                break;
            case "CenterRight":
                obj.transform.localPosition = new Vector3(300f, 0f, 0f);
                break;
            case "Center":
                obj.transform.localPosition = Vector3.zero;
                break;
            case "CenterLeft":
                obj.transform.localPosition = new Vector3(-300f, 0f, 0f);
                break;
            case "Left":
                obj.transform.localPosition = new Vector3(-400f, 0f, 0f);
                break;
        }
    }
    
    /// <summary>
    /// 주인공 UI의 Fx를 설정
    /// </summary>
    private void SetFxAndAnimation(string str, GameObject obj, UITexture tex)
    {
        // fx_char 오브젝트가 비활성화 되어있을 경우
        if (!obj.activeSelf)
            obj.SetActive(true);

        {
            for(int i = 0; i < obj.transform.childCount; i++)
                obj.transform.GetChild(i).gameObject.SetActive(false);
        }

        // "Default" switches on no effect. Any other name must match a child of fx_char, which is
        // shown, recorded in m_AniName and set as a true Animator bool. Before this, fx_char is
        // activated and all its children are hidden.
        if (str != "Default")
        {
            m_AniName.Add(str);
            ObjectFinder.Seek(obj, str).SetActive(true);
            obj.GetComponent<Animator>().SetBool(str, true);
        }

        // Most names map to state None. Notice and Surprise map to JumpShort, Angry to ShakeUpDown
        // and Shake to ShakeRightLeft. A name not listed leaves the state unchanged.
        switch (str)
        {
            case "Default":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Embarras":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Dizzy":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Breath":	// 숨
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Wind":	// 바람
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Babble":	// 쑤군쑤군 문자이펙트
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Twinkle":	// 반짝반짝 문자이팩트
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Heart":	// 심장 문자이펙트
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Notice":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.JumpShort);
                break;
            case "Curious":	// 물음표
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Dark":	// 어둠
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Surprise":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.JumpShort);
                break;
            case "Cry":		// 눈물
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Angry":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.ShakeUpDown);
                break;
            case "Idea":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Happy":
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.None);
                break;
            case "Shake":		// 흔들
                tex.GetComponent<Animator>().SetInteger("state", (int)CharAni.ShakeRightLeft);
                break;
        }

    }

    // 다이얼로그 초기화 실행
    private void ResetDialog()
    {
        // Clears view_Choice's recorded lists and selection count and calls its Exit, so the next
        // dialogue starts with no leftover choices.
        m_Choice.GetComponent<view_Choice>().m_Total.Clear();
        m_Choice.GetComponent<view_Choice>().m_Uid.Clear();
        m_Choice.GetComponent<view_Choice>().m_SelectCount = 0;
        m_Choice.GetComponent<view_Choice>().Exit();

        // Sepia is switched off here because a row only changes it when it has a vfx value.
        m_Cam.m_Sepia_Main.enabled = false;
        m_Cam.m_Sepia_UI.enabled = false;

        m_Uid = 1;
        // Hides the effect holders of the first three slots. SetFxAndAnimation reactivates a
        // holder when its slot is used again.
        for (int i = 0; i < 3; i++)
        {
            if(m_CharFx[i].gameObject.activeSelf)
                m_CharFx[i].gameObject.SetActive(false);
        }
    }

    #endregion Methods
}
