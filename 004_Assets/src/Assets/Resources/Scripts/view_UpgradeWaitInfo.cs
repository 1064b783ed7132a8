/*
 * Setters for the upgrade-in-progress panel: its visibility, bar fill, remaining-time label,
 * finish-now currency icon and price. No state is kept between calls. Each call looks up its child
 * again by path, so it works in any order once the hierarchy exists.
 */
using VELROVIK;

using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;

using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;

using ShareLogic;


using UnityEngine;

public class view_UpgradeWaitInfo : MonoBehaviour {
  // 현재 건물 UpgradeCondition

  // 현재 상태 Upgrading
  public void IsUpgrading(bool arg_Upgrading)
  {
    // The panel is visible only while upgrading, the opposite of view_Upgrade.IsUpgrading, which
    // hides its object during an upgrade.
    this.gameObject.SetActive(arg_Upgrading);
  }

  // 업그레이드 진행률을 입력한다. 
  public void SetProgress(float arg_Progress)
  {
    // Callers pass the completed fraction, from 0.0 for none to 1.0 for full.
    ObjectFinder.Seek(this.gameObject, new string[] { "[group_progress]" , "pb_bar" }).GetComponent<UISprite>().fillAmount = arg_Progress;
  }

  public void SetTime(int arg_Sec)
  {
    // Takes whole seconds and shows them through TimeToString.SecToString.
    ObjectFinder.Seek(this.gameObject, new string[] { "lbl_desc" }).GetComponent<UILabel>().text = TimeToString.SecToString(arg_Sec);    
  }
  
  public void UpgradeNowType(CostType arg_Type)
  {
    AssetResourcePool resourcePool = Undisposables.m_ResourcePool;
    
    UISprite iconSprite = ObjectFinder.Seek(this.gameObject, new string[] { "[btn_complete]" , "img_icon" }).GetComponent<UISprite>();
    // Cash maps to currency sprite 2 and any other type to sprite 1.
    resourcePool.SetSprite( iconSprite , AssetResourcePool.AtlasType.CURRENCY , arg_Type == CostType.CASH ? 2 : 1 );
  }

  public void UpgradeNowPrice(int arg_Price)
  {
    // Formatted with thousands separators, for example 1500 as "1,500".
    ObjectFinder.Seek(this.gameObject, new string[] { "[btn_complete]" , "lbl_text" }).GetComponent<UILabel>().text = arg_Price.ToString("#,##0");
  }
}
