/*
 * Base store behaviour for a set popup, holding the popup view and the shared resource pool
 * captured at construction. Show registers UpdateCell as the wrap content's item-initialize
 * callback, so subclasses fill cells by overriding UpdateCell. A subclass sets m_CellCount and
 * then calls HideUnusedCell to size the scrolling grid.
 */
using UnityEngine;

public class setpopup_Store
{
    public setpopup_Store( view_SetPopup arg_Popup )
    {
        this.m_Popup = arg_Popup;
        this.m_ResourcePool = Undisposables.m_ResourcePool;
    }

    public virtual void Show()
    {
        m_Popup.m_wcontent_This.onInitializeItem = UpdateCell;
    }

    public virtual void Purchase( GameObject arg_Sender )
    {
    }

    public virtual void UnLock( GameObject arg_Sender )
    {
    }

    public virtual void Refresh()
    {
    }

    protected virtual int  GetMaxCount() { return 0; }
    protected virtual void UpdateCell( GameObject arg_This, int arg_Wrap, int arg_Real ) {}

    protected void HideUnusedCell()
    {
        UnityEngine.Transform tr_Grid = m_Popup.m_go_Contents.transform;

        // Limits scrolling to the real cells: 5 cells give maxIndex 4, and 0 cells give -1.
        m_Popup.m_wcontent_This.maxIndex = m_CellCount - 1;
        // With 8 grid children and 5 cells, children 0 to 4 are shown and 5 to 7 are hidden.
        for( int grid_index = 0; grid_index < tr_Grid.childCount; grid_index++ )
        {
            if( grid_index >= m_CellCount ) tr_Grid.GetChild(grid_index).gameObject.SetActive(false);
            else tr_Grid.GetChild(grid_index).gameObject.SetActive(true);
        }
        // Re-sorts the children and rewinds the scroll view after their visibility has changed.
        m_Popup.m_wcontent_This.SortAlphabetically();
        m_Popup.m_scrv_This.ResetPosition();
    }

    protected AssetResourcePool m_ResourcePool;
    protected view_SetPopup m_Popup;

    protected int m_CellCount;
    protected int m_RecordCount;

    public int m_SetId;
}
