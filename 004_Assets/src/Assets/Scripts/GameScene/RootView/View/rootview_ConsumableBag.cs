/*
 * Shows the player's consumable items as a scrolling grid that reuses row objects. Open caches the
 * hierarchy references once, sorts the shared consumable list by Id, sets the scroll range and
 * hooks CreateResources as the row callback before showing the view. Each time a row is placed,
 * CreateResources turns the row's realIndex into list positions and fills or hides each slot from
 * the list and the local ConsumableItem table.
 */
using UnityEngine;
using VELROVIK;


public class rootview_ConsumableBag : View
{
    UIWrapContent m_MainContents;

    GameObject m_MainEmpty;
    GameObject m_MainScrollview;

    AssetResourcePool m_ResourcePool;

    /// <summary>
    /// Set on the first Open so Init's hierarchy lookups run only once.
    /// </summary>
    bool m_Init;
    public rootview_ConsumableBag() {}
        
    public override void Show(params object[] arg_Params)
    {
        gameObject.SetActive(true);
        base.Show(arg_Params);
        m_Prefab = true;
    }
    
    public override void Hide()
    {
        base.Hide();
    }

    private void Init()
    {
        // Reference 가져오기
        m_ResourcePool = Undisposables.m_ResourcePool;

        GameObject MainView = ObjectFinder.Seek(gameObject, new string[] { "Root", "view_Main" });

        // 비었는지 확인하기
        m_MainEmpty = ObjectFinder.Seek(MainView, new string[] { "Empty" });

        m_MainScrollview = ObjectFinder.Seek(MainView, new string[] { "view_ScrollView" });
        m_MainContents = ObjectFinder.Seek(m_MainScrollview, new string[] { "scrview_Items", "wrapcontent" }).GetComponent<UIWrapContent>();
    }

    public void Open()
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        // The bound is negative because CreateResources turns negative realIndex values into
        // positive list positions; 13 items give 13 / 6 + 1 = 3, so minIndex is -3. The divisor
        // here is fixed at 6, while CreateResources divides by each row's child count.
        m_MainContents.minIndex = -(InventoryManager.m_list_Consumable.Count / 6 + 1);



        // Sorts InventoryManager's list itself, so other readers also see the Id order; slot
        // positions below depend on it.
        InventoryManager.m_list_Consumable.Sort((item1, item2) =>
        {
            return item1.Id.CompareTo(item2.Id);
        }

        );
        // Hooked before the reset so the rows it places are filled by CreateResources.
        m_MainContents.onInitializeItem = CreateResources;

        m_MainContents.ResetChildPositions();
        
        Show();
    }

    public void Close()
    {
        Hide();
    }

    void CreateResources(GameObject arg_This, int wrapIndex, int realIndex)
    {
        // Number of full rows, e.g. 13 items and 6 slots give 2; a row whose name number is above
        // it hides every slot.
        int n_MaxIndex = InventoryManager.m_list_Consumable.Count / arg_This.transform.childCount;

        int n_Index;

        for (int i = 0; i < arg_This.transform.childCount; ++i)
        {
            // Position = -realIndex × slots + slot, e.g. realIndex -2, 6 slots, slot 3 gives 15; a
            // negative result is flipped to positive.
            n_Index = (realIndex * -arg_This.transform.childCount + i);

            if (n_Index < 0)
                n_Index = -n_Index;


            if (InventoryManager.m_list_Consumable.Count != 0)
            {
                // The row's name must hold an integer from its fourth character on, or int.Parse
                // throws.
                if (int.Parse(arg_This.name.Substring(3)) <= n_MaxIndex)
                {
                    // Covers a partly filled row: with 13 items, positions 13 and up are hidden.
                    if (n_Index < InventoryManager.m_list_Consumable.Count)
                    {
                        arg_This.transform.GetChild(i).gameObject.SetActive(true);

                        arg_This.transform.GetChild(i).gameObject.name = (InventoryManager.m_list_Consumable[n_Index].Id).ToString();

                        GameObject itemObject = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, new string[] { });

                        // sprite 변경
                        m_ResourcePool.SetSprite(ObjectFinder.Seek(itemObject, new string[] { "spr_Resource" }).GetComponent<UISprite>(),
                            AssetResourcePool.AtlasType.CONSUMABLE, InventoryManager.m_list_Consumable[n_Index].Id);

                        // item 갯수 변경
                        ObjectFinder.Seek(itemObject, new string[] { "lbl_Normal_Number" }).GetComponent<UILabel>().text
                            = InventoryManager.m_list_Consumable[n_Index].Count.ToString();

                        // item 이름 변경
                        SQLiteQuery query = LocalDBManager.GetQueryResult
                        (
                            QueryBuilder.Style.SELECT, "ConsumableItem",
                            string.Format("uid={0}", InventoryManager.m_list_Consumable[n_Index].Id),
                            false,
                            "*"
                        );

                        // Moves to the row for the item's uid; name_inven is read from it before
                        // the query is released.
                        query.Step();

                        // item 이름 변경
                        ObjectFinder.Seek(itemObject, new string[] { "lbl_Normal_Name" }).GetComponent<UILabel>().text
                            = query.GetString("name_inven");

                        query.Release();


                    }
                    else
                        arg_This.transform.GetChild(i).gameObject.SetActive(false);


                }
                else
                    arg_This.transform.GetChild(i).gameObject.SetActive(false);

            }
            else
                arg_This.transform.GetChild(i).gameObject.SetActive(false);

        }
    }
}
