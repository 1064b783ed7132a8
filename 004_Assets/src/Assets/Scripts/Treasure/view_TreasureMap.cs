/*
 * Runs the scrollable treasure map, whose cells are recycled by a wrap content that calls
 * UpdateCell with a treasure index. Refresh initializes on first use, reloads treasure data and
 * resets the scroll. Show and Close register and remove the Escape handler and switch the
 * background music. Show uses the audio manager set in Initialize, so Refresh must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_TreasureMap : MonoBehaviour
{
    private bool m_Initialized;

    private UIWrapContent m_Contents;
    private UIScrollView m_Scroll;
    private GameObject m_List;

    private AudioManager m_Audio;

    void Initialize()
    {
        m_Initialized = true;

        m_Audio = GameObject.Find("AudioManager").GetComponent<AudioManager>();

        m_List = ObjectFinder.Seek(gameObject, new string[] { "[group_list]", "[group_list]" });
        m_Scroll = ObjectFinder.Seek(gameObject, new string[] { "[group_list]" }).GetComponent<UIScrollView>();
        m_Contents = m_List.GetComponent<UIWrapContent>();

        // The wrap content's index range is fixed here from the treasure count at first
        // initialization.
        m_Contents.maxIndex = TreasureManager.GetTreasureCount() - 1;
        m_Contents.onInitializeItem = UpdateCell;
    }

    public void Show()
    {
        ESCWindowCloser.Register(this.gameObject, new ESCWindowCloser.OnEscKeyDown(Close));

        m_Audio.PlayBGM(AudioManager.THEMA.ADVENTURE, false);

        gameObject.SetActive(true);

        #region New Icon
        NewManager.SetNewIcon(NewManager.Type.TREASURE_NEW, false);
        #endregion
    }

    public void Refresh()
    {
        if (m_Initialized == false)
        {
            Initialize();
        }


        TreasureManager.RefreshTreasures();

        ObjectFinder.Seek(gameObject, new string[] { "view_Working" }).GetComponent<view_TreasureWorkingList>().Show();

        m_Contents.SortAlphabetically();

        // Puts the scroll view and its panel clip back at the starting position.
        m_Scroll.transform.localPosition = Vector2.up * 70;
        m_Scroll.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    public void Close()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Close));

        RootviewDictionary.Treasure.Onclick_ReturnFromMap();
        m_Audio.PlayBGM(AudioManager.THEMA.MORNING, false);
        gameObject.SetActive(false);
    }

    void UpdateCell(GameObject go, int wrap, int index)
    {
        // Indexes outside 0 to count - 1 are ignored.
        if (index < 0 || index > TreasureManager.GetTreasureCount() - 1)
            return;

        view_TreasureUnit a_Cell = m_List.transform.GetChild(wrap).GetComponent<view_TreasureUnit>();
        TreasureInfo a_Info = TreasureManager.GetInfoByIndex(index);

        // Index 0 shows no dots. Later cells get dots whose variant follows index parity, and they
        // are flagged active for available or exploring treasures.
        if (index == 0)
        {
            a_Cell.SetDotsActive(false);
        }
        else
        {
            a_Cell.SetDotsActive(true);
            a_Cell.SetDots(index % 2, a_Info.m_State == TreasureState.AVAILABLE || a_Info.m_State == TreasureState.EXPLORING);
        }

        // Even indexes pass true and odd ones false, e.g. index 3 passes false.
        a_Cell.SetPos(index % 2 == 0);

        a_Cell.SetInfo(a_Info);
    }
}
