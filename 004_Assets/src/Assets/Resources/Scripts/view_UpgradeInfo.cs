/*
 * Reads the TownHall row for a given level and shows its price, with a coin or star icon, and its
 * build time. The query is released after the last column is read.
 */
using UnityEngine;

public class view_UpgradeInfo : MonoBehaviour
{
    
    public void SetNextLevel(int arg_Level)
    {
      // 다음레벨 건축 정보
      SQLiteQuery tqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", arg_Level), false, new string[] { "buildtime", "price" , "type_price" });
      tqr.Step();

      // Only the exact lowercase value "coin" picks the coin icon; any other value gives the star
      // icon.
      bool isCoin =  tqr.GetString("type_price").Equals("coin") == true ? true : false;
      
      SetCost(tqr.GetInteger("price"), isCoin);
      
      // 건축시간
      string TimeValue = TimeToString.SecToString(TimeToString.StringToSec(tqr.GetString("buildtime")));
      SetTimeDesc(TimeValue);
      tqr.Release();
    }

    
    private void SetCost(int arg_Coin , bool arg_IsCoin)
    {
        ObjectFinder.Seek(this.gameObject, new string[] { "btn_TextIcon" }).GetComponent<btn_TextIcon>().SetText(arg_Coin.ToString("#,##0"));
		ObjectFinder.Seek(this.gameObject, new string[] { "btn_TextIcon" }).GetComponent<btn_TextIcon>().SetIcon(arg_IsCoin ? "UI_icon_coin_small" : "UI_icon_star_small" );     
        
    }

    private void SetTimeDesc(string arg_Text)
    {
      ObjectFinder.Seek(this.gameObject, new string[] { "lbl_Normal" }).GetComponent<UILabel>().text = arg_Text;
    }
}
