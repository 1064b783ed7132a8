/*
 * Shows one factory's product list. Show reads the factory's row from the local database, fills up
 * to eight list slots with product uids and hides the rest. For each filled slot, SetUid looks up
 * the stock, name, icon and FactoryResources row to pick which of three child states the slot
 * shows. Clicks keep a single selected slot index, play its tween forward when selected and in
 * reverse when released, and move the detail popup under the clicked slot. Initialize has to run
 * before Show because it finds the list object and sets up the detail popup.
 */
using UnityEngine;

public class view_FactoryMenu : MonoBehaviour
{
    public GameObject m_Detail;

    private AssetResourcePool m_ResourcePool;
    private rootview_Factory m_Rootview;
    private GameObject m_List;

    private int m_SelectedFactoryUid;
    /// <summary>
    /// -1 means no slot is selected; any other value is both an index into m_ResourceUidList and a
    /// child index of the list.
    /// </summary>
    private int m_SelectedIndex = -1;
    private int[] m_ResourceUidList;

    public int prop_ClickedItem
    {
        // Turns the selected slot into a product uid; with index 2 selected this returns the
        // factory's product_3_uid.
        get { return m_SelectedIndex == -1 ? -1 : m_ResourceUidList[m_SelectedIndex]; }
    }

    // Interface methods

    public void Initialize(rootview_Factory arg_Rootview)
    {
        m_ResourcePool = Undisposables.m_ResourcePool;
        m_Rootview = arg_Rootview;
        m_List = ObjectFinder.Seek(gameObject, "[list]");

        m_Detail.GetComponent<innerpopup_FactoryItemDetail>().Initialize();
    }

    public void Show(int arg_Uid, bool arg_Refresh = false)
    {
        m_SelectedFactoryUid = arg_Uid;

        // A refresh leaves the detail popup open, while a fresh Show closes it.
        if (!arg_Refresh)
            m_Detail.GetComponent<innerpopup_FactoryItemDetail>().Hide();

        // Reads the product count and all eight product uid columns of the factory's row.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", "uid=\'" + arg_Uid + '\'', false,
            new string[]
            {
                 "productcount"
                , "product_1_uid", "product_2_uid", "product_3_uid", "product_4_uid"
                , "product_5_uid", "product_6_uid", "product_7_uid", "product_8_uid"
            });

        query.Step();

        int count = query.GetInteger("productcount");

        m_ResourceUidList = new int[count];

        // With count 3, children 0 to 2 are turned on and filled from product_1 to product_3, and
        // the next loop turns off children 3 to 7, so the list needs eight children.
        for (int i = 0; i < count; ++i)
        {
            SetItemActive(i, true);
            int uid = query.GetInteger("product_" + (i + 1) + "_uid");
            m_ResourceUidList[i] = uid;
            SetUid(i, uid);
        }

        for (int i = count; i < 8; ++i)
            SetItemActive(i, false);

        query.Release();

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        m_List.GetComponent<UIScrollView>().ResetPosition();

        // Rewinds the selected slot's raise tween at once, with no reverse play, and clears the
        // selection.
        if (m_SelectedIndex != -1)
        {
            GameObject clickedItem = m_List.transform.GetChild(m_SelectedIndex).gameObject;
            TweenPosition tween = ObjectFinder.Seek(clickedItem, "[on_enable_click]").GetComponent<TweenPosition>();
            tween.ResetToBeginning();

            m_SelectedIndex = -1;
        }
    }

    public void Refresh()
    {
        // Refresh expects a selected slot, since it reopens the detail popup for
        // m_ResourceUidList[m_SelectedIndex] after reloading the rows.
        Show(m_SelectedFactoryUid, true);
        m_Detail.GetComponent<innerpopup_FactoryItemDetail>().Show(m_ResourceUidList[m_SelectedIndex]);

        GameObject clickedItem = m_List.transform.GetChild(m_SelectedIndex).gameObject;

        // If the reload moved the selected slot into the short-of-resources state, its raise tween
        // is rewound.
        if (ObjectFinder.Seek(clickedItem, "[on_disable]").activeSelf)
        {
            TweenPosition tween = ObjectFinder.Seek(clickedItem, "[on_enable_click]").GetComponent<TweenPosition>();
            tween.ResetToBeginning();
        }
    }

    public void OnClick_Item(GameObject arg_Obj)
    {
        // The slot index is the second underscore-separated part of the clicked object's name (a
        // name like x_3 gives 3), and it must match the child order.
        int id = int.Parse(arg_Obj.name.Split('_')[1]);
        GameObject clickedItem = m_List.transform.GetChild(id).gameObject;

        if (m_SelectedIndex != id)
        {
            // Only a slot in the [on_enable] state becomes selected, and any earlier selection is
            // released first.
            if (ObjectFinder.Seek(clickedItem, "[on_enable]").activeSelf)
            {
                if (m_SelectedIndex != -1)
                {
                    GameObject oldItem = m_List.transform.GetChild(m_SelectedIndex).gameObject;
                    OnRelease_Item(oldItem);
                }

                m_SelectedIndex = id;
                TweenPosition tween = ObjectFinder.Seek(clickedItem, "[on_enable_click]").GetComponent<TweenPosition>();
                tween.PlayForward();
            }

            // The detail popup opens for any slot that is not [off], so a short-of-resources slot
            // shows details without being selected.
            if (!ObjectFinder.Seek(clickedItem, "[off]").activeSelf)
            {
                m_Detail.transform.position = clickedItem.transform.position + new Vector3(0f, -7f);
                m_Detail.transform.parent = clickedItem.transform;
                m_Detail.GetComponent<innerpopup_FactoryItemDetail>().Show(m_ResourceUidList[id]);
            }
        }
        else
        {
            // Clicking the selected slot again closes the detail popup and releases the slot.
            GameObject oldItem = m_List.transform.GetChild(m_SelectedIndex).gameObject;
            m_Detail.GetComponent<innerpopup_FactoryItemDetail>().Hide();
            OnRelease_Item(oldItem);
        }
    }

    public void OnClick_Produce()
    {
        m_Rootview.OnClick_Produce();
    }

    // User-defined methods

    private void OnRelease_Item(GameObject arg_Obj)
    {
        // Clears the selection before playing the tween in reverse, so the released slot is no
        // longer counted as selected.
        m_SelectedIndex = -1;

        int id = int.Parse(arg_Obj.name.Split('_')[1]);
        GameObject clickedItem = m_List.transform.GetChild(id).gameObject;

        TweenPosition tween = ObjectFinder.Seek(clickedItem, "[on_enable_click]").GetComponent<TweenPosition>();
        tween.PlayReverse();
    }

    private void SetUid(int arg_Index, int arg_Uid)
    {
        GameObject item = m_List.transform.GetChild(arg_Index).gameObject;

        int count = InventoryManager.GetResourceAmount(arg_Uid);
        ObjectFinder.Seek(item, "[count]", "lbl_item_name").GetComponent<UILabel>().text = count.ToString();

        string name = DBWrapper.GetResourceName(arg_Uid);
        ObjectFinder.Seek(item, "[on_enable]", "lbl_item_name").GetComponent<UILabel>().text = name;
        ObjectFinder.Seek(item, "[on_disable]", "lbl_item_name").GetComponent<UILabel>().text = name;
        ObjectFinder.Seek(item, "[off]", "lbl_item_name").GetComponent<UILabel>().text = name;

        UISprite sprite = ObjectFinder.Seek(item, "img_item").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.RESOURCE, arg_Uid);

        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources", "uid=\'" + arg_Uid + '\'', false, "*");
        query.Step();

        // When the condition fails, its description becomes the slot's text. Only when the
        // condition passes but resources are short is the shortage text used.
        bool conditionCheck = ConditionChecker.Check(query.GetString("condition"));

        bool resourceAmountCheck = GetResourceEnough(query);

        string term = null;

        if (!conditionCheck)
            term = ConditionChecker.GetDescription(query.GetString("condition"));
        else if (!resourceAmountCheck)
            term = TextConvertor.Load(2302);

        string produceTime = TimeToString.TimeSpanToString(query.GetString("producetime"));

        query.Release();

        // If the selected slot has just become unavailable, its open detail popup is closed.
        if (!conditionCheck || !resourceAmountCheck)
        {
            if (m_SelectedIndex == arg_Index)
                m_Detail.GetComponent<innerpopup_FactoryItemDetail>().Hide();
        }

        // Exactly one state is shown: a failed condition gives [off], a passed condition with too
        // few resources gives [on_disable], and both checks passing gives [on_enable].
        ObjectFinder.Seek(item, "[on_enable]").SetActive(conditionCheck && resourceAmountCheck);
        ObjectFinder.Seek(item, "[on_disable]").SetActive((!resourceAmountCheck) && conditionCheck);
        ObjectFinder.Seek(item, "[off]").SetActive(!conditionCheck);
        ObjectFinder.Seek(item, "[off]", "lbl_term").GetComponent<UILabel>().text = term;
        ObjectFinder.Seek(item, "[on_disable]", "lbl_term").GetComponent<UILabel>().text = term;
        ObjectFinder.Seek(item, "[on_enable_click]", "lbl_time_value").GetComponent<UILabel>().text = produceTime;
    }

    private void SetItemActive(int arg_Index, bool arg_Active)
    {
        GameObject item = m_List.transform.GetChild(arg_Index).gameObject;
        item.SetActive(arg_Active);
    }

    /// <summary>
    /// Returns true unless a required resource is short. With rescount 0 it returns true, and it
    /// stops at the first resource whose stock is below the amount.
    /// </summary>
    private bool GetResourceEnough(SQLiteQuery arg_Query)
    {
        bool ret = true;
        int rescount = arg_Query.GetInteger("rescount");

        for (int i = 0; i < rescount; i++)
        {
            int resourceUid = arg_Query.GetInteger("resource_" + (i + 1) + "_uid");
            int resourceAmount = arg_Query.GetInteger("resource_" + (i + 1) + "_amount");

            bool enough = InventoryManager.GetResourceAmount(resourceUid) >= resourceAmount;

            if (!enough)
            {
                ret = false;
                break;
            }
        }

        return ret;
    }
}
