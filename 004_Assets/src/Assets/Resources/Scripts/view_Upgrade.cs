using UnityEngine;
using SyleRen;
using VELROVIK;

public class view_Upgrade : MonoBehaviour {
	// Object 인포재의 UpgradeCondition 

	/// <summary>
	/// 업그레이드 진행 중 여부
	/// </summary>
	private bool isUpgrading;


	/// <summary>
	/// upgrade 상태 여부에 따라 Object를 Enable비활성화 하는 함수
	/// </summary>
	/// <param name="arg_Upgrading">If set to <c>true</c> arg_ upgrading.</param>
	public void IsUpgrading(bool arg_Upgrading)
	{
		isUpgrading = arg_Upgrading;
		this.gameObject.SetActive(!arg_Upgrading);
	}

	/// <summary>
	/// Sets the condition.
	/// </summary>
	/// <param name="arg_Qr">Argument qr.</param>
	public void SetCondition(SQLiteQuery arg_Qr)
	{
        AssetResourcePool resource_pool = Undisposables.m_ResourcePool;
        
        // [list_term] transform 찾아서 가져옴...
        Transform t = transform.Find("[list_term]");

		// 모든 조건을 만족하는지 체크한다.
		bool all_satisfaction = true;
        
        // [List_term] 아래 최대 4개 차일드를 순회
        // => 컨소시엄 조건 넣기위한 부분
        int cnt = 0;
        for (int i = 0; i < 4; i++)
		{
            GameObject obj = t.GetChild(i).gameObject;
            int eco_point_type = arg_Qr.GetInteger("upgrade_eco_type" + (i+1) );
			int need_amount = arg_Qr.GetInteger("upgrade_eco_point" + (i+1) );

            // 컨소시엄 타입이 다르면 패스
            obj.SetActive(eco_point_type > 0);
            if (eco_point_type > 0)
            {
                cnt++;
                bool satisfaction = EcoPointManager.GetEcoPointByUid(eco_point_type).m_Amount >= need_amount;
                if (! satisfaction)
                    all_satisfaction = false;

                // 요구조건 체크해서 Text로 변환
                ObjectFinder.Seek(obj, new string[] { "[value]", "img_bg" }).GetComponent<UISprite>().spriteName = (satisfaction ? "rect_05_00" : "rect_05_04");
                ObjectFinder.Seek(obj, new string[] { "[value]", "lbl_value" }).GetComponent<UILabel>().color = (satisfaction ? Color.white : new Color(1.0f, 0.7019608f, 0.7019608f));
                ObjectFinder.Seek(obj, "icon_alert").SetActive(! satisfaction);

                UILabel countLabel = ObjectFinder.Seek(obj, new string[] { "[value]", "lbl_value" }).GetComponent<UILabel>();
                countLabel.text = string.Format("{0}/{1}", EcoPointManager.GetEcoPointByUid(eco_point_type).m_Amount, need_amount);

                // 컨소시엄 Sprite UI 세팅
                UISprite icon_sprite = ObjectFinder.Seek(obj, "img_icon").GetComponent<UISprite>();
                resource_pool.SetSprite(icon_sprite, AssetResourcePool.AtlasType.ECO, eco_point_type);
            }
		}

        //다목적 회관용 조건 조정 0401
        //컨소시엄 갯수에 따른 시작위치
        //갯수 1->0, 2->-53, 3->-106, 4->-159
        //가로 gap106
        int startX = (-159 + 53 * (4 - cnt));
        for (int i = 0; i < 4; i++)
        {
            Transform obj = t.GetChild(i);
            obj.transform.localPosition = new Vector2(startX + 106 * i, 0);
        }


        // 업그레이드 조건을 체크한다.
        bool denyCondition = ! (ConditionChecker.Check(arg_Qr.GetString("upgrade_condition")) && all_satisfaction);
        ObjectFinder.Seek(this.gameObject, new string[] { "[btn_upgrade]" , "[upgrade_enable]" }).SetActive(! denyCondition && !isUpgrading);
        ObjectFinder.Seek(this.gameObject, new string[] { "[btn_upgrade]" , "[upgrade_now]" }).SetActive(! denyCondition && isUpgrading);
        ObjectFinder.Seek(this.gameObject, new string[] { "[btn_upgrade]" , "[upgrade_disable]"}).SetActive(denyCondition);
        ObjectFinder.Seek(this.gameObject, new string[] { "[btn_upgrade]" , "[upgrade_disable]" , "[term]" , "lbl_term"}).GetComponent<UILabel>().text = TextConvertor.Load(2012);
    }

	/// <summary>
	/// 업그레이드에 필요한 게임머니를 입력한다.
	/// </summary>
	/// <param name="arg_Price">Argument price.</param>
	public void UpgradePrice(bool arg_IsCoin, int arg_Price)
	{
		ObjectFinder.Seek(this.gameObject, new string[] { "[btn_upgrade]" , "[upgrade_enable]" , "[btn_upgrade]" , "lbl" }).GetComponent<UILabel>().text = arg_Price.ToString("#,##0");

        UISprite icon_sprite = ObjectFinder.Seek(this.gameObject, new string[] { "[btn_upgrade]" , "[upgrade_enable]" , "[btn_upgrade]" , "img_icon" }).GetComponent<UISprite>();
        Undisposables.m_ResourcePool.SetSprite(icon_sprite, AssetResourcePool.AtlasType.CURRENCY, arg_IsCoin == true ? 1 : 2);
    }
}
