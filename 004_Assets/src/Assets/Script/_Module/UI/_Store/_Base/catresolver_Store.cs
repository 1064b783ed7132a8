/*
 * Base class for store category resolvers. It holds the store root view and the shared resource
 * pool. ChangeTab sets UpdateCell as the table view's item callback. Subclasses set m_CellCount
 * from GetMaxCount and then call HideUnusedCell. Its virtual members do nothing unless overridden.
 */
using System;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using UnityEngine;
using pkt = VELROVIK.ClientServerPacket.ToClient;
using pktr = VELROVIK.ClientServerPacket.ToServer;

public class catresolver_Store
{
    protected AssetResourcePool m_ResourcePool;
    protected rootview_Store m_Store;

    protected int m_CellCount;

    // *** for Refresh Response
    protected int m_Uid;
    protected int m_Price;
    protected String m_Type;

    protected int m_PriceUnlock;
    protected String m_TypeUnlock;


    public catresolver_Store(rootview_Store arg_Store)
    {
        this.m_Store = arg_Store;
        this.m_ResourcePool = Undisposables.m_ResourcePool;
    }

    public virtual void ChangeTab()
    {
        m_CellCount = 0;
        // UpdateCell is virtual, so the table view calls the subclass override.
        this.m_Store.m_wcontent_This.onInitializeItem = this.UpdateCell;
    }

    public virtual void Show(GameObject arg_Sender)
    {
        // 스토어에서 이 카테고리 리졸버로 진입한 경우는
    }

    public virtual void Show(int arg_Setid, int arg_Uid)
    {
        // 스토어에서 이 카테고리 리졸버로 진입한 경우는
    }

    // 구매 버튼에 달아줌.
    public virtual void Purchase(GameObject arg_Sender)
    {
    }

    public virtual void UnLock(GameObject arg_Sender)
    {
    }

    protected virtual int GetMaxCount()
    {
        return 0;
    }

    // Update the certain cell in TableView.
    protected virtual void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {

    }

    public virtual void Refresh()
    {

    }

    protected void HideUnusedCell()
    {
        Transform Grid = m_Store.m_go_Contents.transform;
        // maxIndex is the last usable row, so zero cells gives -1.
        m_Store.m_wcontent_This.maxIndex = this.m_CellCount - 1;

        // Disable cells that are not used
        for (int i = 0; i < Grid.childCount; i++)
            if (i >= this.m_CellCount)
                Grid.GetChild(i).gameObject.SetActive(false);
            else
                Grid.GetChild(i).gameObject.SetActive(true);

        // The rows are re-sorted and the scroll view is reset so the list starts at the top after
        // the count changes.
        m_Store.m_wcontent_This.SortAlphabetically();
        this.m_Store.m_scrv_This.ResetPosition();
    }
}
