/*
 * Shows a small panel listing the resources a factory item needs, read from the FactoryResources
 * table by uid. Each resource slot gets an icon and an owned/needed count, which is tinted with an
 * alert when the inventory falls short. Initialize caches the Root and [list] objects and must run
 * before Show. Show reads one row, sizes the background and lays out the slots, then fills each
 * slot's icon and amount. Hide only deactivates the object.
 */
using UnityEngine;

public class innerpopup_FactoryItemDetail : MonoBehaviour 
{
    #region private variables
    private AssetResourcePool       m_ResourcePool;

    private GameObject              m_Root;
    private GameObject              m_List;
    #endregion

    public void Initialize()
    {
        m_ResourcePool      = Undisposables.m_ResourcePool;

        m_Root              = ObjectFinder.Seek(this.gameObject, "Root");
        m_List              = ObjectFinder.Seek(m_Root, "[list]");
    }

    public void Show(int arg_Uid)
    {
        // Only the first row returned is read, and the query is released once all of its columns
        // have been taken.
        SQLiteQuery tmp_Result = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources", string.Format("uid='{0}'", arg_Uid), false, "*");
        tmp_Result.Step();

        int tmp_ResCount = tmp_Result.GetInteger("rescount");
        SetSize(tmp_ResCount);
        for (int i = 0; i < tmp_ResCount; i++)
        {
            // Columns are numbered from 1 while slots are indexed from 0, so slot 0 reads
            // resource_1_uid and resource_1_amount.
            int tmp_ResUid = tmp_Result.GetInteger(string.Format("resource_{0}_uid", i + 1));
            int tmp_ResAmount = tmp_Result.GetInteger(string.Format("resource_{0}_amount", i + 1));

            SetUid(i, tmp_ResUid);
            SetEnough(i, tmp_ResUid, tmp_ResAmount);
        }

        tmp_Result.Release();

        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void SetSize(int arg_Size)
    {
        // Width grows by 80 per slot plus 50, so three slots give 290.
        ObjectFinder.Seek(m_Root, "img_bg").GetComponent<UISprite>().width = arg_Size * 80 + 50;
        // Slots sit 80 apart from this start: two slots give x = 0 and 80, and three give -80, 0
        // and 80. Only the first three children are placed, and those at an index of arg_Size or
        // above are hidden.
        int tmp_StartPosX = 80 - 80 * (arg_Size - 1);

        for (int i = 0; i < 3; i++)
        {
            m_List.transform.GetChild(i).localPosition = new Vector2(tmp_StartPosX + 80 * i, 0);
            m_List.transform.GetChild(i).gameObject.SetActive(i < arg_Size);
        }
    }

    private void SetUid(int arg_Index, int arg_Uid)
    {
        GameObject tmp_Go = m_List.transform.GetChild(arg_Index).gameObject;
        UISprite tmp_Icon = ObjectFinder.Seek(tmp_Go, "img_resource").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(tmp_Icon, AssetResourcePool.AtlasType.RESOURCE, arg_Uid, false);
    }

    private void SetEnough(int arg_Index, int arg_Uid, int arg_Amount)
    {
        GameObject tmp_Go = m_List.transform.GetChild(arg_Index).gameObject;

        string tmp_Text = string.Format("{0}/{1}", InventoryManager.GetResourceAmount(arg_Uid), arg_Amount);
        ObjectFinder.Seek(tmp_Go, "lbl_value").GetComponent<UILabel>().text = tmp_Text;

        // The owned amount is read again here. For example, 12 owned against 30 needed shows
        // "12/30", turns on the alert, tints the label pink and uses rect_05_04 as the background.
        bool tmp_Enough = InventoryManager.GetResourceAmount(arg_Uid) >= arg_Amount;
        ObjectFinder.Seek(tmp_Go, "img_alert").SetActive(!tmp_Enough);
        ObjectFinder.Seek(tmp_Go, "lbl_value").GetComponent<UILabel>().color = tmp_Enough == true ? Color.white : new Color(1.0f, 0.7019608f, 0.7019608f);
        
        ObjectFinder.Seek(tmp_Go, "img_bg").GetComponent<UISprite>().spriteName = tmp_Enough == true ? "rect_05_00" : "rect_05_04";
    }
}
