/*
 * Setters for the user profile header: name, town, level, experience bar and class icon. Each call
 * finds its named child widget again, so nothing is cached.
 */
using UnityEngine;

public class view_UserProfile : MonoBehaviour {

  public void SetNickName(string arg_Name)
  {
    ObjectFinder.Seek(this.gameObject, new string[] { "lbl_name" }).GetComponent<UILabel>().text = arg_Name;
  }

  public void SetTownName(string arg_Name)
  {
    ObjectFinder.Seek(this.gameObject, new string[] { "lbl_town" }).GetComponent<UILabel>().text = arg_Name;
  }

  public void SetLevel(int arg_Level) //<리더 레벨>
  {
    ObjectFinder.Seek(this.gameObject, new string[] { "lbl_level_value" }).GetComponent<UILabel>().text = string.Format("{0}" , arg_Level);
  }

  /// <summary>
  /// When active is true the bar is hidden and its value is left unchanged; otherwise the bar is
  /// shown and set to arg_Progress.
  /// </summary>
  public void SetLevelProgress(float arg_Progress, bool active = false) // 거점 레벨(경험치)
  {
      GameObject go = ObjectFinder.Seek(base.gameObject, "[pb_exp]");

      if( active )
      {
          go.SetActive(false);
          return;
      }

      // Re-enables a bar that an earlier call hid.
      if( go.activeSelf == false )
          go.SetActive(true);

      go.GetComponent<UIProgressBar>().value = arg_Progress;
  }
  
  public void SetClass(int level) // 업적 칭호, 지금은 포로리더 타우너의 임시 기능으로 사용함
  {
    UISprite imgClass = ObjectFinder.Seek( gameObject, new string[] { "img_class" } ).GetComponent<UISprite>();

    // Reads icon_class from the TownHall row for the given level; that number selects the sprite
    // in the CLASSICON atlas.
    SQLiteQuery query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", level), false, new string[] { "icon_class" } );
            query.Step();
    Undisposables.m_ResourcePool.SetSprite(imgClass, AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"));
    
    // Released only after icon_class has been read.
    query.Release();
  }
}
