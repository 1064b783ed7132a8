/*
 * Fills the town hall info panel by comparing one level's row in the TownHall table with the next
 * level's row. Show reads both rows and converts time strings to seconds. It passes each
 * next-level value, with its difference from the current one, to a setter. Each setter writes the
 * result label and shows the added-value group only when the difference is nonzero. Upgrade time
 * and price come from the next level's row and are written only on request; then both queries are
 * released and the panel is activated.
 */
using UnityEngine;
using Spine.Unity;

public class view_TownhallInfo : MonoBehaviour 
{
    public void Show(int arg_Level, bool arg_ShowUpgradeInfo = true)
    {
        SQLiteQuery a_CurrentInfo = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
                                                          "TownHall",
                                                          string.Format("lv={0}", arg_Level),
                                                          false,
                                                          new string[] { "make_coin_time", "make_coin_amount", "mapsize", "ani" });

        // The next level's row also carries the upgrade cost and build time, which describe going
        // from arg_Level to arg_Level + 1.
        SQLiteQuery a_NextInfo = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
                                          "TownHall",
                                          string.Format("lv={0}", arg_Level + 1),
                                          false,
                                          new string[] { "make_coin_time", "make_coin_amount", "mapsize", "ani", "buildtime", "type_price", "price" });

        a_CurrentInfo.Step();
        a_NextInfo.Step();

        int a_CurrentCoinMakeTime = TimeToString.StringToSec(a_CurrentInfo.GetString("make_coin_time"));
        int a_NextCoinMakeTime = TimeToString.StringToSec(a_NextInfo.GetString("make_coin_time"));
        // The displayed time is the next level's, and the difference passed below is next minus
        // current. A shorter make time therefore gives a negative value, e.g. 600 to 540 seconds
        // passes -60.
        string a_NextCoinMakeTimeString = TimeToString.SecToString(a_NextCoinMakeTime);

        int a_UpgradeTime = TimeToString.StringToSec(a_NextInfo.GetString("buildtime"));

        int a_CurrentCoinAmount = a_CurrentInfo.GetInteger("make_coin_amount");
        int a_NextCoinAmount = a_NextInfo.GetInteger("make_coin_amount");

        string a_CurrentMapSize = a_CurrentInfo.GetString("mapsize");
        string a_NextMapSize = a_NextInfo.GetString("mapsize");

        string a_PriceType = a_NextInfo.GetString("type_price");
        int a_NextUpgradePrice = a_NextInfo.GetInteger("price");

        // SetAni picks its own level from TownHallManager and does not use arg_Level.
        SetAni();
        SetCoinMakeTime(a_NextCoinMakeTimeString, a_NextCoinMakeTime - a_CurrentCoinMakeTime);
        SetCoinAmount(a_NextCoinAmount, a_NextCoinAmount - a_CurrentCoinAmount);
        SetMapSize(a_CurrentMapSize, a_NextMapSize);
        
        // When false, the upgrade time and price labels keep whatever they last showed.
        if(arg_ShowUpgradeInfo == true)
        {
            SetUpgradeTime(a_UpgradeTime);
            // The price type is matched case-insensitively against cash; any other value is
            // treated as COIN.
            SetUpgradePrice(a_PriceType.ToLower().Equals("cash") ? CostType.CASH : CostType.COIN, a_NextUpgradePrice);
        }

        // Released after every field has been read into locals.
        a_CurrentInfo.Release();
        a_NextInfo.Release();

        gameObject.SetActive(true);
    }

    private void SetAni()
    {
        SkeletonAnimation a_Sprite = ObjectFinder.Seek(gameObject, new string[] { "AniClip" }).GetComponent<SkeletonAnimation>();

        // Uses the skin level when it is nonzero, otherwise the real town hall level, so the
        // animation can differ from the level the panel describes.
        SQLiteQuery a_Info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
                                                           "TownHall",
                                                           string.Format("lv={0}",
                                                                         TownHallManager.prop_SkinLevel == 0 ?
                                                                                TownHallManager.prop_Level :
                                                                                TownHallManager.prop_SkinLevel),
                                                           false,
                                                           new string[]{ "ani" });

        // With no matching row the animation name is left unchanged.
        if (a_Info.Step())
        {
            a_Sprite.AnimationName = a_Info.GetString("ani");
            a_Info.Release();
        }
    }

    private void SetCoinMakeTime(string arg_Result, int arg_Sec)
    {
        UILabel a_ResultLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_product_time]", "lbl_value_result" }).GetComponent<UILabel>();
        a_ResultLabel.text = arg_Result;

        // A zero difference hides the added-value group. Any other value, positive or negative,
        // shows it with the difference formatted as time.
        if (arg_Sec == 0)
        {
            GameObject a_AddedGroup = ObjectFinder.Seek(gameObject, new string[] { "[group_product_time]", "[group_value_added]" });
            a_AddedGroup.SetActive(false);
        }
        else
        {
            GameObject a_AddedGroup = ObjectFinder.Seek(gameObject, new string[] { "[group_product_time]", "[group_value_added]" });
            a_AddedGroup.SetActive(true);

            string a_Added = TimeToString.SecToString(arg_Sec);

            UILabel a_AddedLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_product_time]", "[group_value_added]", "lbl_value" }).GetComponent<UILabel>();
            a_AddedLabel.text = a_Added;
        }
    }

    private void SetCoinAmount(int arg_Result, int arg_Added)
    {
        UILabel a_ResultLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_product_value]", "lbl_value_result" }).GetComponent<UILabel>();
        // The #,##0 format adds thousands separators, e.g. 1500 shows as 1,500.
        a_ResultLabel.text = arg_Result.ToString("#,##0");

        // Same rule as the make-time group, e.g. going from 100 to 150 coins shows 150 with an
        // added 50.
        if (arg_Added == 0)
        {
            GameObject a_AddedGroup = ObjectFinder.Seek(gameObject, new string[] { "[group_product_value]", "[group_value_added]" });
            a_AddedGroup.SetActive(false);
        }
        else
        {
            GameObject a_AddedGroup = ObjectFinder.Seek(gameObject, new string[] { "[group_product_value]", "[group_value_added]" });
            a_AddedGroup.SetActive(true);

            UILabel a_AddedLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_product_value]", "[group_value_added]", "lbl_value" }).GetComponent<UILabel>();
            a_AddedLabel.text = arg_Added.ToString("#,##0");
        }
    }

    private void SetMapSize(string arg_Current, string arg_Next)
    {
        UILabel a_ResultLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_town_size]", "lbl_value_result" }).GetComponent<UILabel>();
        a_ResultLabel.text = arg_Next;

        // Both sizes must be in WxH form with integer parts, or int.Parse throws.
        string[] a_CurrentXY = arg_Current.Split('x');
        string[] a_NextXY = arg_Next.Split('x');

        // The group hides only when both width and height are unchanged, e.g. 10x10 to 12x10 shows
        // it with 2x0.
        if (int.Parse(a_NextXY[0]) - int.Parse(a_CurrentXY[0]) == 0 && int.Parse(a_NextXY[1]) - int.Parse(a_CurrentXY[1]) == 0)
        {
            GameObject a_AddedGroup = ObjectFinder.Seek(gameObject, new string[] { "[group_town_size]", "[group_value_added]" });
            a_AddedGroup.SetActive(false);
        }
        else
        {
            GameObject a_AddedGroup = ObjectFinder.Seek(gameObject, new string[] { "[group_town_size]", "[group_value_added]" });
            a_AddedGroup.SetActive(true);

            string a_Added = string.Format("{0}x{1}", int.Parse(a_NextXY[0]) - int.Parse(a_CurrentXY[0]), int.Parse(a_NextXY[1]) - int.Parse(a_CurrentXY[1]));

            UILabel a_AddedLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_town_size]", "[group_value_added]", "lbl_value" }).GetComponent<UILabel>();
            a_AddedLabel.text = a_Added;
        }
    }

    private void SetUpgradeTime(int arg_Time)
    {
        UILabel a_NoticeLabel = ObjectFinder.Seek(gameObject, new string[] { "[group_upgrade_time]", "Label" }).GetComponent<UILabel>();
        // Text 2010 is a format string whose {0} receives the upgrade time.
        a_NoticeLabel.text = a_NoticeLabel.text = string.Format(TextConvertor.Load(2010), TimeToString.SecToString(arg_Time));
    }

    private void SetUpgradePrice(CostType arg_Type, int arg_Cost)
    {
        UISprite a_UpgradeButtonCurrencyIcon = ObjectFinder.Seek(gameObject, new string[] { "[btn_upgrade]", "img_icon" }).GetComponent<UISprite>();
        AssetResourcePool a_ResourcePool = Undisposables.m_ResourcePool;

        // COIN uses currency sprite 1 and any other cost type uses sprite 2.
        if (arg_Type == CostType.COIN)
            a_ResourcePool.SetSprite(a_UpgradeButtonCurrencyIcon, AssetResourcePool.AtlasType.CURRENCY, 1);
        else
            a_ResourcePool.SetSprite(a_UpgradeButtonCurrencyIcon, AssetResourcePool.AtlasType.CURRENCY, 2);

        UILabel a_UpgradeButtonLabel = ObjectFinder.Seek(gameObject, new string[] { "[btn_upgrade]", "lbl" }).GetComponent<UILabel>();
        a_UpgradeButtonLabel.text = arg_Cost.ToString("#,##0");
    }
}
