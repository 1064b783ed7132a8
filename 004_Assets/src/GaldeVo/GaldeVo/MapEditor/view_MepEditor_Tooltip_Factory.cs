/*
 * Fills the factory tooltip. The title comes from the factory name. SetProduct then reads the
 * product count and up to eight product uids, showing one resource icon per product in eight child
 * slots. The slots form two rows of four, with the top row y 30 and the bottom y -30.
 */
using UnityEngine;

public class view_MepEditor_Tooltip_Factory : view_MepEditor_Tooltip
{
    private GameObject m_Product;

    public override void Show(int arg_Uid)
    {
        // Base
        base.Show(arg_Uid);

        // Set
        SetInfo();
        SetProduct();
    }

    protected override void Initialize()
    {
        base.Initialize();
        // 0
        m_Product = ObjectFinder.Seek(gameObject, "[product]");
    }

    private void SetInfo()
    {
        string name = DBWrapper.GetFactoryName(m_Uid);
        ObjectFinder.Seek(gameObject, "[window_header]", "lbl_title").GetComponent<UILabel>().text = name;
    }

    private void SetProduct()
    {
        SQLiteQuery productdata = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", m_Uid), false, new string[] { "productcount", "product_1_uid", "product_2_uid", "product_3_uid", "product_4_uid", "product_5_uid", "product_6_uid", "product_7_uid", "product_8_uid" });
        productdata.Step();

        int count = productdata.GetInteger("productcount");
        // Under five products only the top row is visible, so the block drops 32 lower (y -62
        // instead of -30).
        m_Product.transform.localPosition = new Vector2(0, -30 - (count < 5 ? 32 : 0));

        for (int i = 0; i < 8; ++i)
        {
            // Slots at or past count are hidden but still repositioned below.
            m_Product.transform.GetChild(i).gameObject.SetActive(i < count);

            if (i < count)
            {
                int product_uid = productdata.GetInteger(string.Format("product_{0}_uid", i + 1));
                UISprite resource = m_Product.transform.GetChild(i).GetComponent<UISprite>();
                m_ResourcePool.SetSprite(resource, AssetResourcePool.AtlasType.RESOURCE, product_uid);
            }

            // Column within its row of four: slot 5 sits in column 1 of the bottom row.
            int x = i % 4;
            float defaultX = 0;
            // Only with fewer than five products are slots re-laid out, centred; e.g. count 2
            // gives defaultX = -96 + 64 = -32, so icons at -32 and 32. With five or more, slots
            // keep their scene positions.
            if (count < 5)
            {
                defaultX = -96 + (32 * (4 - count));
                m_Product.transform.GetChild(i).localPosition = new Vector2(defaultX + (64 * x), i < 4 ? 30 : -30);
            }
        }

        productdata.Release();
    }
}
