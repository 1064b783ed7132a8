/*
 * Fills the house tooltip. SetInfo shows the mandrake face and name, the house name, rebuild time,
 * class icon and grade stars. SetEco shows up to four eco requirements, comparing each with the
 * player's current eco amount to mark it met or not, then centres the shown slots. Initialize must
 * have found the eco, rank and class groups before these run, which base Show ensures.
 */
using UnityEngine;

public class view_MepEditor_Tooltip_House : view_MepEditor_Tooltip
{
    private GameObject m_EcoPoint;
    private GameObject m_Rank;
    private GameObject m_Class;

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
        m_EcoPoint = ObjectFinder.Seek(gameObject, "[info_ecopoint]");
        // 1
        m_Rank = ObjectFinder.Seek(gameObject, "[info_mandrake]", "[group_rank]");
        m_Class = ObjectFinder.Seek(gameObject, "[info_mandrake]", "[group_class]");
    }

    private void SetInfo()
    {
        // The mandrake uid drives both the face sprite and the name lookup below.
        int mand_uid = dbwrapper_House.GetMandrakeId(m_Uid);

        UISprite mandFace = ObjectFinder.Seek(gameObject, "[info_mandrake]", "img_icon").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(mandFace, AssetResourcePool.AtlasType.MAND_FACE, mand_uid);

        // 0
        string name = dbwrapper_House.GetHouseName(m_Uid);
        // 1
        string mand_name = DBWrapper.GetMandrakeName(mand_uid);
        // 2
        string rebuildtime = GetRebuildTime();



        // 0
        ObjectFinder.Seek(gameObject, "[window_header]", "lbl_title").GetComponent<UILabel>().text = name;
        // 1
        ObjectFinder.Seek(gameObject, "[info_mandrake]", "lbl").GetComponent<UILabel>().text = mand_name;
        // 2
        ObjectFinder.Seek(gameObject, "[info_buildtime]", "lbl_value").GetComponent<UILabel>().text = rebuildtime;

        // Grade and class come from the same house row as the other info, read in one query.
        SQLiteQuery data = dbwrapper_House.GetQR_HouseInfo(m_Uid, new string[] { "mandrake_grade", "mandrake_class" });
        data.Step();

        int mandClass = data.GetInteger("mandrake_class");
        // Class 1 gets the n icon; any other value gets the r icon.
        ObjectFinder.Seek(m_Class, "img_icon").GetComponent<UISprite>().spriteName = mandClass == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
        int mandGrade = data.GetInteger("mandrake_grade");

        // Released before the star layout, which needs only the two values already read.
        data.Release();

        // Stars are 14 apart and centred; grade 3 gives -28 + 14 = -14, so stars at -14, 0, 14;
        // grade 5 spans -28 to 28.
        int nameGroupX = -28 + (7 * (5 - mandGrade));
        for (int i = 0; i < 5; ++i)
        {
            // Stars beyond the grade are hidden; a grade above 5 shows all five.
            m_Rank.transform.GetChild(i).gameObject.SetActive(i < mandGrade);
            m_Rank.transform.GetChild(i).localPosition = new Vector2(nameGroupX + (14 * i), 0);
            // Class 2 uses one star sprite, every other class the other.
            m_Rank.transform.GetChild(i).GetComponent<UISprite>().spriteName = mandClass == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
        }
    }

    private string GetRebuildTime()
    {
        SQLiteQuery data = dbwrapper_House.GetQR_HouseInfo(m_Uid, new string[] { "rebuild_time" });
        data.Step();

        // Parses the stored rebuild_time text into seconds, then formats it back for display with
        // TimeToString.
        int time = TimeToString.StringToSec(data.GetString("rebuild_time"));

        string timestr = TimeToString.SecToString(time);
        data.Release();

        return timestr;
    }

    private void SetEco()
    {
        SQLiteQuery ecodata = dbwrapper_House.GetQR_HouseInfo(m_Uid, new string[] { "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point" });

		QueryBuilder.ConvinientBlock(ecodata, delegate
		{
			int count = 0;
			for (int i = 0; i < 4; ++i)
			{
				int type = ecodata.GetInteger(string.Format("eco_{0}_type", i + 1));
				int point = ecodata.GetInteger(string.Format("eco_{0}_point", i + 1));
				SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", type), false, new string[] { "name", "imgname" });

				GameObject eco = ObjectFinder.Seek(m_EcoPoint, string.Format("list_0{0}", i));

				if (query.Step())
				{
                    m_ResourcePool.SetSprite(ObjectFinder.Seek(eco, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, type);
					// Unlike the deco tooltip, the label shows the bare point with no plus sign.
					ObjectFinder.Seek(eco, "lbl").GetComponent<UILabel>().text = point.ToString();
					EcoInfo info = EcoPointManager.GetEcoPointByUid(type);
					// A missing EcoInfo counts as amount 0. E.g. amount 3 against point 5 is
					// unmet, showing the alert, the rect_05_04 background and a pink label; amount
					// 5 is met.
					bool isEnoughAmount = (info == null ? 0 : info.m_Amount) >= point;
					eco.transform.Find("img_alert").gameObject.SetActive(!isEnoughAmount);
					eco.transform.Find("img_bg").GetComponent<UISprite>().spriteName = (isEnoughAmount ? "rect_05_05" : "rect_05_04");
					eco.transform.Find("lbl").GetComponent<UILabel>().color = isEnoughAmount ? Color.white : new Color(1f, 0.7019608f, 0.7019608f);
					++count;
					eco.SetActive(true);
					query.Release();
				}
				else
				{
					eco.SetActive(false);
				}
			}

			// Same centring as the deco tooltip: slots 70 apart, e.g. three shown start at -70.
			float x = -105 + (35 * (4 - count));
			for (int i = 0; i < count; ++i)
			{
				m_EcoPoint.transform.GetChild(i).localPosition = new Vector2(x + (70 * i), 0);
			}
		});
    }
}
