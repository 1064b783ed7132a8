/*
 * Shows one tile in the map editor's tile list, either as an inventory entry with an owned count
 * or as a store entry with a price. SetUid draws the tile sprite, fills the value label and clears
 * the selection mark. A click either generates the tile from inventory or buys it, then asks the
 * list two levels up to select this entry. SetFromInven or SetFromStore should run before SetUid,
 * because SetInfo reads m_FromInven to choose which label and value to fill.
 */
using UnityEngine;

public class view_MapEditor_TileUnit : view_MapEditor_Unit
{
    /// <summary>
    /// When true, the entry uses the inventory label and a click generates the tile; when false
    /// (the default), it uses the store price and a click buys it.
    /// </summary>
    private bool m_FromInven;

    public override void SetUid(int arg_Uid)
    {
        base.SetUid(arg_Uid);

        if (m_Uid != arg_Uid)
        {
            m_Uid = arg_Uid;
        }

        SetAni();
        SetInfo();
        Toggle(false);
    }

    protected override void ShowTooltip()
    {
        m_Contents.ShowTooltip(BuildingType.TILE, m_Uid);
    }

    protected override void HideTooltip()
    {
        m_Contents.HideTooltip();
    }

    protected override void Click()
    {
        if (m_FromInven)
        {
            m_Contents.GenerateItem(BuildingType.TILE, m_Uid);
            // The entry's grandparent in the hierarchy is expected to hold the list component that
            // tracks the selected entry.
            transform.parent.parent.GetComponent<view_MapEditor_TileList_Inven>().SelectUnit(this);
        }
        else
        {
            m_Contents.BuyItem(BuildingType.TILE, m_Uid);
            transform.parent.parent.GetComponent<view_MapEditor_TileList_Store>().SelectUnit(this);
        }
    }

    private void SetAni()
    {
        UISprite sprite = ObjectFinder.Seek(gameObject, "img_obj").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.TILE, m_Uid);
    }

    private void SetInfo()
    {
        if (m_FromInven)
        {
            UILabel count = ObjectFinder.Seek(gameObject, "[value]", "[inven]", "lbl_value").GetComponent<UILabel>();
            // The inventory label shows InventoryManager's maximum count for this tile uid.
            count.text = InventoryManager.GetMaxCount(ItemCategory.TILE, m_Uid).ToString();
        }
        else
        {
            UILabel price = ObjectFinder.Seek(gameObject, "[value]", "[store]", "lbl_value").GetComponent<UILabel>();
            price.text = dbwrapper_TileSet.GetPrice(m_Uid).ToString();
        }
    }

    public void SetFromInven()
    {
        m_FromInven = true;

        ObjectFinder.Seek(gameObject, "[value]", "[inven]").SetActive(true);
        ObjectFinder.Seek(gameObject, "[value]", "[store]").SetActive(false);
    }

    public void SetFromStore()
    {
        m_FromInven = false;

        ObjectFinder.Seek(gameObject, "[value]", "[inven]").SetActive(false);
        ObjectFinder.Seek(gameObject, "[value]", "[store]").SetActive(true);
    }

    public void Toggle(bool arg_Active)
    {
        // img_toggle is the selection mark; SetUid turns it off so that a re-used entry starts
        // unselected.
        ObjectFinder.Seek(gameObject, "img_toggle").SetActive(arg_Active);
    }
}
