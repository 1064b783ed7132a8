/*
 * Loads every row of the HouseSetShop table into m_ProductList, then MakeList drops sets that
 * contain a house id found in UserInfoManager.m_MandList or whose is_enable is "No", and sorts the
 * rest by sort. A UIWrapContent draws the rows through CreateMandShop, which names each row after
 * its product uid; the click handlers parse that name back to find the product. Clicking a set
 * opens a description panel whose coroutine cycles through the set's houses. Clicking buy opens a
 * confirm box that sends a purchase request, and a successful response updates currency and
 * inventory and reruns MakeList.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class view_MandShop : MonoBehaviour
{
	public UIWrapContent m_Content;

	public GameObject m_Empty;

	public GameObject m_View_Description;

	public UISprite m_HouseImg;

	public GameObject m_Rank;

	[HideInInspector]
	public bool m_Sale;

	private List<ProductSet> m_ProductList = new List<ProductSet>();

	/// <summary>
	/// Index of the product last chosen in OnClick_Buy.
	/// </summary>
	private int m_CurrentNum = -1;
	/// <summary>
	/// One HouseSetShop row. house_1..house_3 are house ids, and house_3 supplies the row's
	/// pictures; a value of 0 makes Set_Detail skip that stage. currency_type "Cash" (any case)
	/// means cash, and anything else means coin.
	/// </summary>
	private struct ProductSet
	{
		public int uid;

		public int sort;

		public string title;

		public int house_1;

		public int house_2;

		public int house_3;

		public string currency_type;

		public int price;

		public string is_enable;

		public string _event;
	}
	private void Start()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("openMandStore");
		// The "1=1" condition selects every row of the table.
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseSetShop", "1=1", false, new string[]
		{
			"*"
		});
		while (query.Step())
		{
			view_MandShop.ProductSet productSet = new view_MandShop.ProductSet();
			productSet.uid = query.GetInteger("uid");
			productSet.sort = query.GetInteger("sort");
			productSet.title = query.GetString("title");
			productSet.house_1 = query.GetInteger("house_1");
			productSet.house_2 = query.GetInteger("house_2");
			productSet.house_3 = query.GetInteger("house_3");
			productSet.currency_type = query.GetString("currency_type");
			productSet.price = query.GetInteger("price");
			productSet.is_enable = query.GetString("is_enable");
			productSet._event = query.GetString("event");
			this.m_ProductList.Add(productSet);
		}
		query.Release();
		this.MakeList();
		// The item callback is set before the reset and maxIndex is set after it, so rows are
		// built from the filtered, sorted list; rows past its end are hidden by CreateMandShop.
		this.m_Content.onInitializeItem = new UIWrapContent.OnInitializeItem(this.CreateMandShop);
		this.m_Content.ResetChildPositions();
		this.m_Content.maxIndex = this.m_ProductList.Count;
	}
	private void MakeList()
	{
		// After each Remove, the index steps back so the element that slid into the freed slot is
		// checked too. For example, in [A,B,C] with B owned, j=1 removes B, j becomes 0, the loop
		// moves it to 1, and C is tested.
		for (int i = 0; i < UserInfoManager.m_MandList.Count; i++)
		{
			for (int j = 0; j < this.m_ProductList.Count; j++)
			{
				if (UserInfoManager.m_MandList[i].HouseId == this.m_ProductList[j].house_1)
				{
					this.m_ProductList.Remove(this.m_ProductList[j]);
					j--;
				}
				else if (UserInfoManager.m_MandList[i].HouseId == this.m_ProductList[j].house_2)
				{
					this.m_ProductList.Remove(this.m_ProductList[j]);
					j--;
				}
				else if (UserInfoManager.m_MandList[i].HouseId == this.m_ProductList[j].house_3)
				{
					this.m_ProductList.Remove(this.m_ProductList[j]);
					j--;
				}
			}
		}
		// Second pass, with the same index step-back: disabled rows are dropped with a
		// case-insensitive compare against "No".
		for (int k = 0; k < this.m_ProductList.Count; k++)
		{
			if (this.m_ProductList[k].is_enable.Equals("No", StringComparison.OrdinalIgnoreCase))
			{
				this.m_ProductList.Remove(this.m_ProductList[k]);
				k--;
			}
		}
		// An empty result hides the scroll area's parent and shows the empty notice; otherwise
		// both are restored and rows are ordered by ascending sort.
		if (this.m_ProductList.Count == 0)
		{
			this.m_Content.transform.parent.gameObject.SetActive(false);
			this.m_Empty.SetActive(true);
		}
		else
		{
			if (!this.m_Content.transform.parent.gameObject.activeSelf)
			{
				this.m_Content.transform.parent.gameObject.SetActive(true);
			}
			if (this.m_Empty.activeSelf)
			{
				this.m_Empty.SetActive(false);
			}
			this.m_ProductList.Sort((view_MandShop.ProductSet x1, view_MandShop.ProductSet x2) => x1.sort.CompareTo(x2.sort));
		}
	}
	/// <summary>
	/// realIndex is the row's position in m_ProductList; past the end the item is hidden. The uid
	/// written into the object's name is what OnClick_MandSet and OnClick_Buy parse back.
	/// </summary>
	private void CreateMandShop(GameObject arg_This, int wrapIndex, int realIndex)
	{
		if (this.m_ProductList.Count > realIndex)
		{
			arg_This.SetActive(true);
			arg_This.name = this.m_ProductList[realIndex].uid.ToString();
			this.Set_MandFace(arg_This, this.m_ProductList[realIndex].house_3);
			this.Set_MandHouse(arg_This, this.m_ProductList[realIndex].house_3);
			this.Set_Name(arg_This, this.m_ProductList[realIndex].title);
			this.Set_EventIcon(arg_This, this.m_ProductList[realIndex]._event);
			this.Set_Purchase(arg_This, this.m_ProductList[realIndex]);
		}
		else
		{
			arg_This.SetActive(false);
		}
	}
	/// <summary>
	/// The face sprite is keyed by the mandrake id mapped from the house id, not by the house id
	/// itself, and is not made pixel-perfect.
	/// </summary>
	private void Set_MandFace(GameObject obj, int houseid)
	{
		Debug.Log("GetMandrakeIdByHouseId = " + MandrakeManager.GetMandrakeIdByHouseId(houseid));
		UISprite sprite = ObjectFinder.Seek(obj, new string[]
		{
			"[mand]",
			"img_icon"
		}).GetComponent<UISprite>();
		AssetResourcePool.AtlasType type = AssetResourcePool.AtlasType.MAND_FACE;
		int key = MandrakeManager.GetMandrakeIdByHouseId(houseid);
		bool perfect = false;
		Undisposables.m_ResourcePool.SetSprite(sprite, type, key, perfect);
	}
	private void Set_MandHouse(GameObject obj, int houseid)
	{
		UISprite sprite = ObjectFinder.Seek(obj, new string[]
		{
			"img_Object"
		}).GetComponent<UISprite>();
		AssetResourcePool.AtlasType type = AssetResourcePool.AtlasType.HOUSE;
		int key = houseid;
		bool perfect = true;
		Undisposables.m_ResourcePool.SetSprite(sprite, type, key, perfect);
	}
	private void Set_Name(GameObject obj, string str)
	{
		UILabel component = ObjectFinder.Seek(obj, new string[]
		{
			"lbl_SetName"
		}).GetComponent<UILabel>();
		component.text = str;
	}
	/// <summary>
	/// "none" (any case) hides the event badge; any other value picks the sprite
	/// icon_event_&lt;value&gt;, so "sale" would show icon_event_sale.
	/// </summary>
	private void Set_EventIcon(GameObject obj, string str)
	{
		if (str.Equals("none", StringComparison.OrdinalIgnoreCase))
		{
			ObjectFinder.Seek(obj, new string[]
			{
				"event"
			}).SetActive(false);
		}
		else
		{
			UISprite component = ObjectFinder.Seek(obj, new string[]
			{
				"event"
			}).GetComponent<UISprite>();
			component.gameObject.SetActive(true);
			component.spriteName = string.Format("icon_event_{0}", str);
			component.MakePixelPerfect();
		}
	}
	private void Set_Purchase(GameObject obj, view_MandShop.ProductSet val)
	{
		GameObject gameObject = ObjectFinder.Seek(obj, new string[]
		{
			"btn_Purchase"
		});
		// Cash prices show the star icon; every other currency shows the coin icon.
		string arg = val.currency_type.Equals("Cash", StringComparison.OrdinalIgnoreCase) ? "star" : "coin";
		UISprite component = ObjectFinder.Seek(gameObject, new string[]
		{
			"icon_Normal"
		}).GetComponent<UISprite>();
		component.spriteName = string.Format("icon_{0}", arg);
		UILabel component2 = ObjectFinder.Seek(gameObject, new string[]
		{
			"lbl_Normal"
		}).GetComponent<UILabel>();
		component2.text = val.price.ToString();
	}
	/// <summary>
	/// Fills the description title and text from the Houses row for house_3, then loops until
	/// stopped by StopAllCoroutines in OnClick_CloseDesc. Each pass shows house_3 with three rank
	/// marks, house_2 with two, and house_1 with one, one second apart. A stage whose id is 0 keeps
	/// the previous picture but still waits.
	/// </summary>
	private IEnumerator Set_Detail(view_MandShop.ProductSet val)
	{
		GameObject obj = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"view_Description",
			"view_House"
		});
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", val.house_3), false, new string[]
		{
			"*"
		});
		qr.Step();
		ObjectFinder.Seek(obj, new string[]
		{
			"view_Title",
			"lbl_Name"
		}).GetComponent<UILabel>().text = qr.GetString("name");
		ObjectFinder.Seek(obj, new string[]
		{
			"lbl_Description"
		}).GetComponent<UILabel>().text = qr.GetString("description");
		qr.Release();
		for (;;)
		{
			if (val.house_3 != 0)
			{
				Undisposables.m_ResourcePool.SetSprite(this.m_HouseImg, AssetResourcePool.AtlasType.HOUSE, val.house_3, true);
				int posX = -14;
				// Rank marks sit 14 apart starting at -14, giving x = -14, 0, 14. m_Rank needs at
				// least three children.
				for (int i = 0; i < 3; i++)
				{
					this.m_Rank.transform.GetChild(i).gameObject.SetActive(i < 3);
					this.m_Rank.transform.GetChild(i).localPosition = new Vector2((float)(posX + 14 * i), 0f);
				}
			}
			yield return new WaitForSeconds(1f);
			if (val.house_2 != 0)
			{
				Undisposables.m_ResourcePool.SetSprite(this.m_HouseImg, AssetResourcePool.AtlasType.HOUSE, val.house_2, true);
				// The start moves to -7, so the two visible marks sit at -7 and 7 while the third
				// is hidden.
				int posX2 = -7;
				for (int j = 0; j < 3; j++)
				{
					this.m_Rank.transform.GetChild(j).gameObject.SetActive(j < 2);
					this.m_Rank.transform.GetChild(j).localPosition = new Vector2((float)(posX2 + 14 * j), 0f);
				}
			}
			yield return new WaitForSeconds(1f);
			if (val.house_1 != 0)
			{
				Undisposables.m_ResourcePool.SetSprite(this.m_HouseImg, AssetResourcePool.AtlasType.HOUSE, val.house_1, true);
				for (int k = 0; k < 3; k++)
				{
					this.m_Rank.transform.GetChild(k).gameObject.SetActive(k < 1);
					this.m_Rank.transform.GetChild(k).localPosition = Vector3.zero;
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}
	/// <summary>
	/// The button's object name must parse as an int, since int.Parse throws otherwise. The panel
	/// is shown even when no uid matches; it then has no detail coroutine running.
	/// </summary>
	public void OnClick_MandSet(GameObject obj)
	{
		ESCWindowCloser.Register(this.m_View_Description, new ESCWindowCloser.OnEscKeyDown(this.OnClick_CloseDesc), false);
		for (int i = 0; i < this.m_ProductList.Count; i++)
		{
			if (this.m_ProductList[i].uid == int.Parse(obj.name))
			{
				base.StartCoroutine(this.Set_Detail(this.m_ProductList[i]));
				break;
			}
		}
		this.m_View_Description.SetActive(true);
	}
	/// <summary>
	/// The delegates capture i; because the loop breaks right after a match, i still points at the
	/// chosen product when the confirm box calls them. The first delegate re-checks funds and sends
	/// the request; the second clears m_Sale.
	/// </summary>
	public void OnClick_Buy(GameObject obj)
	{
		this.m_Sale = true;
		for (int i = 0; i < this.m_ProductList.Count; i++)
		{
			if (this.m_ProductList[i].uid == int.Parse(obj.name))
			{
				CostType cost = this.m_ProductList[i].currency_type.Equals("Cash", StringComparison.OrdinalIgnoreCase) ? CostType.CASH : CostType.COIN;
				List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
				list.Add(delegate
				{
					if (UserInfoManager.CheckCurrencyEnough(cost, this.m_ProductList[i].price))
					{
						HouseSetShopBuyRequest houseSetShopBuyRequest = default(HouseSetShopBuyRequest);
						// The current transaction serial goes with the request and is replaced
						// from a successful response.
						houseSetShopBuyRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
						// HouseId carries the set's uid, and HouseIdList lists its three house ids
						// in the order house_1, house_2, house_3.
						houseSetShopBuyRequest.HouseId = this.m_ProductList[i].uid;
						houseSetShopBuyRequest.HouseIdList.Add(this.m_ProductList[i].house_1);
						houseSetShopBuyRequest.HouseIdList.Add(this.m_ProductList[i].house_2);
						houseSetShopBuyRequest.HouseIdList.Add(this.m_ProductList[i].house_3);
						if (cost == CostType.CASH)
						{
							houseSetShopBuyRequest.CurrencyType = CurrencyTypes.CASH;
						}
						else if (cost == CostType.COIN)
						{
							houseSetShopBuyRequest.CurrencyType = CurrencyTypes.COIN;
						}
						else
						{
							houseSetShopBuyRequest.CurrencyType = CurrencyTypes.NONE;
						}
						houseSetShopBuyRequest.Price = this.m_ProductList[i].price;
						Undisposables.m_NetworkManager.Send<HouseSetShopBuyRequest, HouseSetShopBuyResponse>(houseSetShopBuyRequest, new PacketParserObjectEx<BinaryPacket<HouseSetShopBuyResponse>, PacketBinaryHeader, HouseSetShopBuyResponse>.PacketHandler(this.response_HouseSetShopBuyResponse));
					}
				});
				list.Add(delegate
				{
					this.m_Sale = false;
				});
				MessageBoxManager.ShowResourceConfirmBox(cost, TextConvertor.Load(1401), this.m_ProductList[i].price, list);
				this.m_CurrentNum = i;
				break;
			}
		}
	}
	/// <summary>
	/// Unregisters the ESC handler registered by OnClick_MandSet and stops every coroutine on this
	/// component, which ends the Set_Detail loop.
	/// </summary>
	public void OnClick_CloseDesc()
	{
		ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(this.OnClick_CloseDesc));
		base.StopAllCoroutines();
		this.m_View_Description.SetActive(false);
	}
	/// <summary>
	/// m_Sale is cleared whatever the result. Only ResultNumber 0 applies changes; other results
	/// are only logged as the response's Result enum.
	/// </summary>
	private void response_HouseSetShopBuyResponse(BinaryPacket<HouseSetShopBuyResponse> packet)
	{
		this.m_Sale = false;
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// ChangedCurrency.Cost is written as the new balance rather than subtracted, into cash
			// for CASH and into coin otherwise.
			if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
			{
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			}
			else
			{
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			}
			UserInfoManager.Refresh();
			for (int i = 0; i < packet.Data.UserRewardSlotList.Count; i++)
			{
				InventoryManager.AddItem(packet.Data.UserRewardSlotList[i]);
			}
			// MakeList filters the current list again against UserInfoManager.m_MandList, and the
			// wrap content is reset to the new count.
			this.MakeList();
			this.m_Content.onInitializeItem = new UIWrapContent.OnInitializeItem(this.CreateMandShop);
			this.m_Content.ResetChildPositions();
			this.m_Content.maxIndex = this.m_ProductList.Count;
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(3235));
		}
		else
		{
			Debug.Log((HouseSetShopBuyResponse.Result)packet.Data.ResultNumber);
		}
	}
}
