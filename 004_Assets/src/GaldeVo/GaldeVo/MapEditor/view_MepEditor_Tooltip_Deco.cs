/*
 * Fills the decoration tooltip. After the base stores the uid, the title is set from the deco
 * name. SetEco reads four eco type and point pairs, and each pair whose type matches an enabled
 * Eco row gets its icon and "+point" label in a visible slot. The shown slots are then centred
 * horizontally.
 */
using UnityEngine;

public class view_MepEditor_Tooltip_Deco : view_MepEditor_Tooltip
{
    private GameObject m_EcoPoint;

    public override void Show(int arg_Uid)
    {
        // Base
        base.Show(arg_Uid);

        // Set
        SetInfo();
        SetEco();
    }

    protected override void Initialize()
    {
        base.Initialize();
        // 0
        m_EcoPoint = ObjectFinder.Seek(gameObject, "[ecopoint]");
    }

    private void SetInfo()
    {
        string name = dbwrapper_DecoSet.GetDecoName(m_Uid);
        ObjectFinder.Seek(gameObject, "[window_header]", "lbl_title").GetComponent<UILabel>().text = name;
    }

    private void SetEco()
    {
        SQLiteQuery ecodata = dbwrapper_DecoSet.GetSingleRecord(m_Uid, new string[] { "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point" });
        // Moves to the record's row so the eight eco columns can be read below.
        ecodata.Step();

        int count = 0;
        for (int i = 0; i < 4; ++i)
        {
            int type = ecodata.GetInteger(string.Format("eco_{0}_type", i + 1));
            int point = ecodata.GetInteger(string.Format("eco_{0}_point", i + 1));
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", type), false, new string[] { "name", "imgname" });

            // Slots are named list_00 to list_03, one per pair index i.
            GameObject eco = ObjectFinder.Seek(m_EcoPoint, string.Format("list_0{0}", i));

            if (query.Step())
            {
                m_ResourcePool.SetSprite(ObjectFinder.Seek(eco, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, type);
                ObjectFinder.Seek(eco, "lbl").GetComponent<UILabel>().text = string.Format("+{0}", point);
                count++;
                eco.SetActive(true);
                query.Release();
            }
            else
            {
                eco.SetActive(false);
            }
        }

        // Slots are 70 apart and centred on 0. With four shown, x starts at -105, giving -105,
        // -35, 35 and 105; with two shown, x = -105 + 70 = -35, giving -35 and 35.
        float x = -105 + (35 * (4 - count));
        // Positions go to the first count children of m_EcoPoint in child order.
        for (int i = 0; i < count; ++i)
        {
            m_EcoPoint.transform.GetChild(i).localPosition = new Vector2(x + (70 * i), 0);
        }

        ecodata.Release();
    }
}
