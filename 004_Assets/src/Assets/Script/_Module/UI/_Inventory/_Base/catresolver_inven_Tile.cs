/*
 * Lists the tile inventory in a wrapped table view, two records per row. ChangeTab recomputes the
 * row count from InventoryManager.m_list_TileInfo, toggles the empty placeholder and hides rows
 * that are not needed. UpdateCell fills each half of a row from that list and the local Tiles
 * table. Purchase sends the sender's tile uid and inventory index to the item selector.
 */
using System;
using UnityEngine;
using SyleRen.Network;

public class catresolver_inven_Tile : catresolver_Inven
{
    private int m_RecordCount;

    public catresolver_inven_Tile(rootview_Inventory arg_Inven)
        : base(arg_Inven)
    {
    }

    public override void ChangeTab()
    {
        base.ChangeTab();
        m_CellCount = GetMaxCount();
        HideUnusedCell();
    }

    public override void Purchase(GameObject arg_Sender)
    {
        int setid = arg_Sender.GetComponent<tag_Item>().m_uid;
        int index = arg_Sender.GetComponent<tag_Item>().m_inventoryIndex;
        Debug.Log(String.Format("Tile SetID ==> {0}", setid));

        base.Purchase(arg_Sender);

        // The uid and index are read from the sender's tag_Item before base.Purchase runs and are
        // then handed to the item selector.
        ObjectFinder.Seek(m_Inven.gameObject, "Root", "view_ItemSelector").
            GetComponent<view_itemSelector_Inven>().
            Show(Category.TILE, setid, index);
    }

    protected override int GetMaxCount()
    {
        m_RecordCount = GetRecordCount();

        // Every child of the empty view is hidden first, so only the tile placeholder can show,
        // and only when there are no records.
        foreach (Transform t in this.m_Inven.m_Empty.transform)
        {
            t.gameObject.SetActive(false);
        }

        ObjectFinder.Seek(this.m_Inven.m_Empty, "empty_Tile").SetActive(m_RecordCount == 0);
        // Two records share a row, so the count rounds up: 5 records give Ceiling(2.5) = 3 rows,
        // and 0 records give 0 rows.
        return (int)Math.Ceiling(m_RecordCount / 2.0f);
    }

    protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
        if (arg_Real <= -1)
            return;

        base.UpdateCell(arg_This, arg_Wrap, arg_Real);

        for (int i = 0; i < 2; i++)
        {
            GameObject Cell = ObjectFinder.Seek(arg_This, "view_Tile", String.Format("view_Section_{0}", (1 + i)));
            // Row r, section i shows record r*2+i. With 5 records, row 2 section 2 maps to index 5
            // and is hidden.
            if (arg_Real * 2 + i < m_RecordCount)
            {
                Cell.SetActive(true);

                int RecordNumber = arg_Real * 2 + i;
                // The record's uid goes into the shared m_Uid field, and the block below reads it
                // from there. RecordNumber is a fresh local on each pass.
                m_Uid = InventoryManager.m_list_TileInfo[RecordNumber].m_UID;
                SQLiteQuery qr_Tile = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
                    "Tiles", String.Format("uid={0}", m_Uid), false, "uid", "ani", "name");

                QueryBuilder.ConvinientBlock(qr_Tile, delegate()
                {
                    Cell.GetComponent<tag_Item>().m_uid = m_Uid;
                    Cell.GetComponent<tag_Item>().m_inventoryIndex = RecordNumber;
                    bool animation = true;

                    DisplaySlot(qr_Tile, Cell, animation);

                    // ** 썸네일 이미지 설정
                    SetThumbnail(Cell, m_Uid);
                });

                // ** 카운트 설정
                int Count = InventoryManager.m_list_TileInfo[RecordNumber].m_Count;
                // The count label is set outside the query block, straight from the inventory
                // entry.
                ObjectFinder.Seek(Cell, "lbl_Normal_Count").GetComponent<UILabel>().text =
                    Count.ToString();
            }
            else
            {
                Cell.SetActive(false);
            }
        }
    }

    private int GetRecordCount()
    {
        int Count = 0;

        // ** Tile 인벤토리는 모든 타일셋을 사용할 수 있기 때문에 count만 구해준다.
        Count = InventoryManager.m_list_TileInfo.Count;

        return Count;
    }

    private void SetThumbnail(GameObject arg_Cell, int arg_Uid)
    {
        UISprite imgwiObject = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();
        // The thumbnail comes from the TILE atlas, keyed by the tile uid.
        m_ResourcePool.SetSprite(imgwiObject, AssetResourcePool.AtlasType.TILE, arg_Uid, true);
    }
}
