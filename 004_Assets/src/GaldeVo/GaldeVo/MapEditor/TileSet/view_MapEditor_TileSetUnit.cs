/*
 * Represents one tile-set entry in the map editor list. SetUid runs base setup, reloads the name
 * only when the uid changes, then redraws the sprite and owned count and clears the highlight. A
 * click shows that tile set's tiles in the contents view and hands this unit to the parent list
 * for selection.
 */
using UnityEngine;

public class view_MapEditor_TileSetUnit : view_MapEditor_Unit
{
    private view_MapEditor_TileSetList m_List;

    public override void SetUid(int arg_Uid)
    {
        base.SetUid(arg_Uid);

        // Name lookup is skipped for an unchanged uid, but sprite, count and highlight are rebuilt
        // on every call.
        if (m_Uid != arg_Uid)
        {
            m_Uid = arg_Uid;
            SetName();
        }

        SetAni();
        SetCount();
        Toggle(false);
    }

    public void Toggle(bool arg_Active)
    {
        ObjectFinder.Seek(gameObject, "img_toggle").SetActive(arg_Active);
    }

    protected override void Initialize()
    {
        // Base setup runs first so the controller callbacks are bound; the list is then taken from
        // the grandparent transform, so each unit must sit two levels below the
        // view_MapEditor_TileSetList object.
        base.Initialize();
        // 0
        m_List = transform.parent.parent.GetComponent<view_MapEditor_TileSetList>();
    }

    protected override void Click()
    {
        m_Contents.ShowTileList_Inven(m_Uid);
        m_List.SelectUnit(this);
    }

    private void SetName()
    {
        string name = dbwrapper_TileSet.GetTileSetName(m_Uid);
        ObjectFinder.Seek(gameObject, "[name]", "lbl_name").GetComponent<UILabel>().text = name;
    }

    private void SetCount()
    {
        // Shows InventoryManager's max count for this tile set as plain text.
        string count = InventoryManager.GetMaxCount(ItemCategory.TILESET, m_Uid).ToString();
        ObjectFinder.Seek(gameObject, "[count]", "lbl_value").GetComponent<UILabel>().text = count;
    }

    private void SetAni()
    {
        string imgName = dbwrapper_TileSet.GetTileSetName(m_Uid);
        UISprite sprite = ObjectFinder.Seek(gameObject, "img_obj").GetComponent<UISprite>();

        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.TILESET, m_Uid);
    }
}
