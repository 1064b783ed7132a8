/*
 * Fills the cash shop's fixed set of product slots from the CashShop_NormalType table, either with
 * star-priced products or with coin products. Open picks the tab, counts the rows and shows the
 * first page; the arrow buttons refill the same slots from another starting uid. Each filled slot
 * is renamed to its product uid, and its purchase icon is hidden for star products.
 * view_CashShopSection.OnClick_Item reads both back when the slot is tapped. On the star tab, the
 * slot right after the last normal product can show the limited record product instead.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

// CashShop탭 > 잡화>띵,티켓,이벤트상품판매
public class view_CashShop : MonoBehaviour
{
	private Transform                              m_ProductParents; //인벤토리 슬롯들의 부모
	private GameObject                             m_ArrowR;
	private GameObject                             m_ArrowL;
	private int                                    m_CurrentCount;   //현재 상품갯수
	private int                                    m_TotalCount;     //총 상품갯수
	private int                                    ProductID;        //생성될 상품의 Id
	private bool                                   m_Init = false;   //하이어라키 인잇
	/// <summary>
	/// Either "cash" or "coin"; selects the tab_type in every product query and the uid numbering
	/// in CreateProduct.
	/// </summary>
	private string                                 m_Flag = string.Empty;
	private string                                 m_Type = string.Empty;
	private List<UserCashShopEventProduct>         m_EventList;
	private sschd_City                             m_MyCityData;

	private void Init()
	{
		m_MyCityData = ObjectFinder.Seek(GameObject.Find("System"),"Tools","SceneScheduler").GetComponent<sschd_City>();
		m_ArrowR     = ObjectFinder.Seek(gameObject,"Arrow_R");
		m_ArrowL     = ObjectFinder.Seek(gameObject,"Arrow_L");
	}

	/// <summary>
	/// Arrow_Rs the click.
	/// </summary> //>
	public void Arrow_R()
	{
		// Second page, starting at uid offset 5; any val other than 1 shows the left arrow instead
		// of the right one.
		CreateProduct(5);
	}

	/// <summary>
	/// Arrow_Ls the click.
	/// </summary> //<
	public void Arrow_L()
	{
		CreateProduct(1);
	}

	/// <summary>
	/// Open the specified state.
	/// </summary> //열기
	public void Open(CashCategory state)
	{
		if (!m_Init)
		{
			m_Init = true;
			Init();
		}

		if (state == CashCategory.STAR)
		{
			m_Flag = "cash";
		}
		else
		{
			m_Flag = "coin";
		}

		m_ProductParents = ObjectFinder.Seek(gameObject,"view_SlotContainer").transform;

		int eventCount = 0;
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_NormalType","tab_type = 'event'",false,"count(cost_type) count");
		query.Step();
		eventCount = query.GetInteger("count");

		query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_NormalType","1=1",false,"count(tab_type) count");
		query.Step();
		// Non-event rows only; CreateProduct numbers coin uids after the other tab's rows, so this
		// total is also the highest coin uid.
		m_TotalCount = (query.GetInteger("count")-eventCount);

		query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_NormalType",string.Format("tab_type = '{0}'",m_Flag),false,"count(cost_type) count");
		query.Step();
		m_CurrentCount = query.GetInteger("count");
		query.Release();

		m_EventList = m_MyCityData.m_ServerEventList;

		CreateProduct(1);
	}

	/// <summary>
	/// Creates the product.
	/// </summary> //상품생성
	public void CreateProduct(int val)
	{
		// val is the first slot's uid on the star tab and the offset within the coin tab; the
		// arrows toggle so only the other page is offered.
		if (val == 1)
		{
			m_ArrowR.SetActive(true);
			m_ArrowL.SetActive(false);
		}
		else
		{
			m_ArrowR.SetActive(false);
			m_ArrowL.SetActive(true);
		}

		SQLiteQuery DataQuery;
		int Count = 0;

		if (m_Flag == "cash")
		{
			m_Type = TextConvertor.Load(15);
			Count = m_CurrentCount;
		}
		else
		{
			m_Type = TextConvertor.Load(14);
			// Count is the highest uid to show: the tab's row count for stars, the non-event total
			// for coins.
			Count = m_TotalCount;
		}

		//상품UI 생성
		for (int i = 0; i < m_ProductParents.childCount; i++)
		{
			GameObject NormalSlot = m_ProductParents.GetChild(i).gameObject;

			if (m_Flag == "cash")
			{
				// Star uids run from 1: with val 5, slot 0 shows uid 5.
				ProductID = i+val;
			}
			else
			{
				// Coin uids are offset by the non-coin rows. E.g. with 10 non-event rows of which
				// 6 are coin, the offset is 4: val 1 maps slot 0 to uid 5 and fills up to uid 10,
				// while val 5 starts at uid 9.
				ProductID = i + ((m_TotalCount - m_CurrentCount))+ val;
			}

			if (ProductID <= Count)
			{
				NormalSlot.SetActive(true);
				// The name carries the uid that view_CashShopSection parses when the slot is
				// bought.
				NormalSlot.name = ProductID.ToString();
				
				DataQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType", string.Format("tab_type = '{0}' and uid='{1}'",m_Flag,ProductID), false, "*");
				DataQuery.Step();

				if (DataQuery.GetString("is_enable") == "Y")
				{
					ObjectFinder.Seek(NormalSlot,"lbl_RewardAmount").GetComponent<UILabel>().text = string.Format("{0} {1}",DataQuery.GetInteger("reward_currency_amount"),m_Type);
					ObjectFinder.Seek(NormalSlot,"img_Item").GetComponent<UISprite>().spriteName = DataQuery.GetString("sprite_name");
					ObjectFinder.Seek(NormalSlot,"lbl_desc").GetComponent<UILabel>().text = DataQuery.GetString("desc");
					ObjectFinder.Seek(NormalSlot,"[group_title]","lbl_name").GetComponent<UILabel>().text = DataQuery.GetString("name");
					ObjectFinder.Seek(NormalSlot,"img_State1").SetActive(false);
					ObjectFinder.Seek(NormalSlot,"img_State2").SetActive(false);

					if(m_Flag == "cash")
					{
						// Star products hide the purchase icon and centre the price; OnClick_Item
						// checks this icon to tell a star product from a coin one.
						ObjectFinder.Seek(NormalSlot,"btn_Purchase","img_icon").SetActive(false);
						ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").transform.localPosition = Vector3.zero;
						ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").GetComponent<UILabel>().text = DataQuery.GetString("android_price");
						ObjectFinder.Seek(NormalSlot,"img_icon").GetComponent<UISprite>().spriteName = "icon_star";
					}
					else
					{
						ObjectFinder.Seek(NormalSlot,"btn_Purchase","img_icon").SetActive(true);
						ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").transform.localPosition = new Vector3(10f,0f,0f);
						ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").GetComponent<UILabel>().text = DataQuery.GetInteger("cost_amount").ToString(); 
						ObjectFinder.Seek(NormalSlot,"img_icon").GetComponent<UISprite>().spriteName = "icon_coin";
					}

					ObjectFinder.Seek(NormalSlot,"lbl_Time").SetActive(false);
				}
				DataQuery.Release();
			}
			else
			{
				if (m_Flag == "cash")
				{
					// Only the slot directly after the last star product can hold the limited
					// record product.
					if (ProductID <= Count+1)
					{
						DataQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_RecordType",string.Format("tab_type = '{0}' and uid='{1}'",m_Flag,1),false,"*");
						DataQuery.Step();

						// The limited product appears only while the buy record at index 0 is not
						// enabled and its own row is enabled.
						if (!m_MyCityData.m_CashBuyRecord.IsEnable(0))
						{
							if (DataQuery.GetString("is_enable") == "Y")
							{
								m_ProductParents.GetChild(i).gameObject.SetActive(true);
								// The name Limited sends a later tap down OnClick_Item's
								// record-product path.
								m_ProductParents.GetChild(i).gameObject.name = "Limited";
								m_ProductParents.GetChild(i).gameObject.GetComponent<view_CashShopSection>().m_Event = null;

								List<UserStorageSlot> Rewards = InventoryManager.GetUserStorageSlotList(DataQuery.GetString("reward_item"));
								// The amount shown is the count of the first slot parsed from
								// reward_item.
								ObjectFinder.Seek(NormalSlot,"lbl_RewardAmount").GetComponent<UILabel>().text = string.Format("{0} {1}",Rewards[0].Count,m_Type);
								ObjectFinder.Seek(NormalSlot,"img_Item").GetComponent<UISprite>().spriteName = DataQuery.GetString("sprite_name");
								ObjectFinder.Seek(NormalSlot,"lbl_desc").GetComponent<UILabel>().text = DataQuery.GetString("desc");
								ObjectFinder.Seek(NormalSlot,"[group_title]","lbl_name").GetComponent<UILabel>().text = DataQuery.GetString("name");
								ObjectFinder.Seek(NormalSlot,"img_State1").SetActive(false);
								ObjectFinder.Seek(NormalSlot,"img_State2").SetActive(false);

								if(m_Flag == "cash")
								{
									ObjectFinder.Seek(NormalSlot,"btn_Purchase","img_icon").SetActive(false);
									ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").transform.localPosition = Vector3.zero;
									ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").GetComponent<UILabel>().text = DataQuery.GetString("android_price");
									ObjectFinder.Seek(NormalSlot,"img_icon").GetComponent<UISprite>().spriteName = "icon_star";
								}
								else
								{
									ObjectFinder.Seek(NormalSlot,"btn_Purchase","img_icon").SetActive(true);
									ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").transform.localPosition = new Vector3(10f,0f,0f);
									ObjectFinder.Seek(NormalSlot,"btn_Purchase","lbl_Price").GetComponent<UILabel>().text = DataQuery.GetInteger("cost_amount").ToString(); 
									ObjectFinder.Seek(NormalSlot,"img_icon").GetComponent<UISprite>().spriteName = "icon_coin";
								}

								ObjectFinder.Seek(NormalSlot,"lbl_Time").SetActive(false);
								DataQuery.Release();
							}
							else
							{
								NormalSlot.SetActive(false);
							}
						}
						else
						{
							NormalSlot.SetActive(false);
						}
					}
					else
					{
						NormalSlot.SetActive(false);
					}
				}
				else
				{
					NormalSlot.SetActive(false);
				}
			}
		}
	}
}
