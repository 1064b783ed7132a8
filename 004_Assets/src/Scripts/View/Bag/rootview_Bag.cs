/*
 * Drives the bag screen: a wrapping grid of owned resources, a capacity bar with an expand button,
 * a detail desk for one clicked resource, and a panel for the one resource currently on sale.
 * Awake caches every widget by its path under "Root". Show or ReSet hooks CreateResources into the
 * grid, sizes the grid from InventoryManager's resource list and refreshes capacity, then
 * ShowSaleState reopens the sale panel when a sale exists. While that panel is up, the UpdatTime
 * coroutine ticks once a second against the end time held in aTime. OnClick_SaleComplete sends a
 * completion request, collecting coins when time is up or spending cash to finish early, and the
 * response handlers write the new currency totals and transaction serial back to the shared
 * managers.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen;
using SyleRen.Network.Packet;
using ShareLogic.GameLogic;
using System;
using System.Collections;
using UnityEngine;

public class rootview_Bag : View
{
	private AssetResourcePool m_ResourcePool;

	private GameObject m_MainEmpty;

	private GameObject m_MainScrollview;

	private UIWrapContent m_MainContents;

	private GameObject m_MainExpandBtn;

	private UILabel m_MainCapacityCount;

	public GameObject m_SaleState;

	private UISprite m_StateResourceImg;

	private UILabel m_StateResourceCount;

	private UILabel m_StateResourceTime;

	private UILabel m_StateResourcePrice;

	private UILabel m_StateResourceBtnLabel;

	private UISprite m_StateResourceBtnImg;

	private UIProgressBar m_StateProgress;

	private GameObject m_DeskResource;

	private GameObject m_SaleDesk;

	private GameObject m_DeskResourceBtnSale;

	private GameObject m_DeskResourceBlock;

	private UISprite m_DeskResourceImg;

	private UILabel m_DeskResourceCount;

	private UILabel m_DeskResourceDesc;

	private UILabel m_DeskResourceTitle;

	private UILabel m_DeskResourceOneTime;

	private UILabel m_DeskResourceOnePrice;

	private UILabel m_DeskResourceBtnLabel;

	private view_PopUpSell m_ViewPopup;

	private view_ExpandBag m_viewExpand;

	/// <summary>
	/// Moment the running sale ends. DateTime.MinValue makes every "time left" check come out as
	/// zero or less, so the sale counts as finished.
	/// </summary>
	private DateTime aTime = DateTime.MinValue;

	/// <summary>
	/// Time left until aTime, recomputed on each tick of UpdatTime.
	/// </summary>
	private TimeSpan cTime;

	/// <summary>
	/// Per-resource sell interval read from the "selltime" column, passed with the time left to
	/// GeneralLogic to get the cash price for finishing early.
	/// </summary>
	private TimeSpan pricetime;

	private int m_Uid;

	private int m_ItemCount;

	/// <summary>
	/// Total sale length in seconds, taken when ShowSaleState starts the countdown; UpdatTime
	/// divides by it to fill the progress bar.
	/// </summary>
	private float time;

	/// <summary>
	/// Resource shown on the sale desk; OnClick_Sell hands it to the sell popup.
	/// </summary>
	private ResourceInfo m_ClickResource = new ResourceInfo();

	private void Awake()
	{
		m_ResourcePool = Undisposables.m_ResourcePool;
		// Every lookup below is a fixed path in the prefab hierarchy, so renaming a node in the
		// prefab breaks the matching field.
		GameObject gameObject = ObjectFinder.Seek(base.gameObject, "Root", "view_Main");
		m_MainEmpty = ObjectFinder.Seek(gameObject, "Empty");
		m_MainScrollview = ObjectFinder.Seek(gameObject, "view_ScrollView");
		m_MainContents = ObjectFinder.Seek(m_MainScrollview, "scrview_Items", "wrapcontent").GetComponent<UIWrapContent>();
		m_MainCapacityCount = ObjectFinder.Seek(gameObject, "Left_Capacity", "lbl_Count").GetComponent<UILabel>();
		m_MainExpandBtn = ObjectFinder.Seek(gameObject, "Left_Capacity", "btn_Expand");
		m_SaleState = ObjectFinder.Seek(base.gameObject, "Root", "view_SaleState");
		m_StateResourceImg = ObjectFinder.Seek(m_SaleState, "[group_state]", "spr_Resource").GetComponent<UISprite>();
		m_StateResourceCount = ObjectFinder.Seek(m_SaleState, "[group_state]", "lbl_value").GetComponent<UILabel>();
		m_StateResourceTime = ObjectFinder.Seek(m_SaleState, "[group_state]", "lbl_time").GetComponent<UILabel>();
		m_StateResourcePrice = ObjectFinder.Seek(m_SaleState, "[group_state]", "btn_Sale", "lbl_Price").GetComponent<UILabel>();
		m_StateResourceBtnImg = ObjectFinder.Seek(m_SaleState, "[group_state]", "btn_Sale", "img_Icon").GetComponent<UISprite>();
		m_StateProgress = ObjectFinder.Seek(m_SaleState, "[group_state]", "[group_progress]").GetComponent<UIProgressBar>();
		m_SaleDesk = ObjectFinder.Seek(base.gameObject, "Root", "view_SaleDesk");
		m_DeskResource = ObjectFinder.Seek(m_SaleDesk, "view_Resource");
		m_DeskResourceImg = ObjectFinder.Seek(m_DeskResource, "spr_Resource").GetComponent<UISprite>();
		m_DeskResourceCount = ObjectFinder.Seek(m_DeskResource, "[window_header]", "lbl_value").GetComponent<UILabel>();
		m_DeskResourceDesc = ObjectFinder.Seek(m_DeskResource, "lbl_DescBlack").GetComponent<UILabel>();
		m_DeskResourceTitle = ObjectFinder.Seek(m_DeskResource, "[window_header]", "lbl_title").GetComponent<UILabel>();
		m_DeskResourceOneTime = ObjectFinder.Seek(m_DeskResource, "lbl_Time").GetComponent<UILabel>();
		m_DeskResourceOnePrice = ObjectFinder.Seek(m_DeskResource, "lbl_Price").GetComponent<UILabel>();
		m_DeskResourceBtnLabel = ObjectFinder.Seek(m_DeskResource, "btn_Sale", "lbl_Normal").GetComponent<UILabel>();
		m_DeskResourceBtnSale = ObjectFinder.Seek(m_DeskResource, "btn_Sale");
		m_DeskResourceBlock = ObjectFinder.Seek(m_DeskResource, "Block");
		m_ViewPopup = ObjectFinder.Seek(base.gameObject, "Root", "view_PopUpSell").GetComponent<view_PopUpSell>();
		m_viewExpand = ObjectFinder.Seek(base.gameObject, "Root", "view_ExpandBag").GetComponent<view_ExpandBag>();
	}

	private void OnEnable()
	{
		// Scrolls the grid back to the top each time the bag becomes active, so it never reopens
		// at the scroll position from last time.
		m_MainContents.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, updateScrollbars: false);
		m_MainContents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// Started and stopped by name in ShowSaleState and EndSale, so the method name must match
	/// those strings.
	/// </summary>
	public IEnumerator UpdatTime()
	{
		while (true)
		{
			DateTime bTime = DateTime.Now;
			cTime = aTime - bTime;
			// Time is up: the bar is shown full and the button switches to the coin icon and the
			// coin reward.
			if (cTime.TotalSeconds <= 0.0)
			{
				time = 0f;
				m_StateProgress.value = 1f;
				m_StateResourceTime.text = TextConvertor.Load(1517);
				m_StateResourceBtnImg.spriteName = "icon_coin";
				m_StateResourcePrice.text = InventoryManager.m_SellResource.RewardCoin.ToString();
			}
			else
			{
				// Fraction of the sale already elapsed, in whole seconds. For example, with time =
				// 600 and 450 seconds left, (600 - 450) / 600 gives 0.25.
				m_StateProgress.value = 1f / time * ((int)time - (int)cTime.TotalSeconds);
				m_StateResourceTime.text = $"{cTime.Hours:00}:{cTime.Minutes:00}:{cTime.Seconds:00}";
				// Cash price to finish now; it shrinks as the time left shrinks.
				m_StateResourcePrice.text = GeneralLogic.CalucateNeedCashWithIntervalPerCash(cTime, pricetime).ToString();
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private void Open_SaleDesk()
	{
		// Registers Close_SaleDesk so ESC closes the desk; Close_SaleDesk removes the same
		// delegate, keeping the two calls paired.
		ESCWindowCloser.Register(base.gameObject, Close_SaleDesk, arg_CanZoom: false);
		m_SaleDesk.SetActive(value: true);
	}

	public void Close_SaleDesk()
	{
		ESCWindowCloser.Remove(Close_SaleDesk);
		m_SaleDesk.SetActive(value: false);
	}

	public void OnClick_Item(GameObject obj)
	{
		// Slot objects are renamed to the resource UID in CreateResources, which is why the name
		// can be parsed back here.
		m_Uid = int.Parse(obj.name);
		// Linear search for the owned entry. If no entry matches, m_ClickResource keeps whatever
		// it held before.
		for (int i = 0; i < InventoryManager.m_list_ResourceInfo.Count; i++)
		{
			if (InventoryManager.m_list_ResourceInfo[i].m_UID == m_Uid)
			{
				m_ClickResource = InventoryManager.m_list_ResourceInfo[i];
				break;
			}
		}
		// Static details (name, description, sell time and price) come from the local "Resources"
		// table, while the count comes from the inventory entry.
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", $"uid='{m_Uid}'", RequireCache: false, "*");
		queryResult.Step();
		m_ResourcePool.SetSprite(m_DeskResourceImg, AssetResourcePool.AtlasType.RESOURCE, m_Uid, false);
		m_DeskResourceDesc.text = queryResult.GetString("description");
		m_DeskResourceTitle.text = queryResult.GetString("name");
		m_DeskResourceOneTime.text = queryResult.GetString("selltime");
		m_DeskResourceOnePrice.text = string.Format(TextConvertor.Load(1516), queryResult.GetInteger("sellprice"));
		m_DeskResourceCount.text = $"x{m_ClickResource.m_Count}";
		Open_SaleDesk();
		m_DeskResourceBtnSale.SetActive(value: true);
		m_DeskResourceBlock.SetActive(value: false);
		// The query is released only after every column has been read.
		queryResult.Release();
	}

	public void OnClick_Sell()
	{
		m_ViewPopup.Open(m_ClickResource);
	}

	public void OnClick_ExpandBagConfirm()
	{
		m_viewExpand.gameObject.SetActive(value: true);
		m_viewExpand.Open();
	}

	public void ReSet()
	{
		// Same grid setup as Show, plus closing the desk and sell popup if they are open.
		m_MainContents.onInitializeItem = CreateResources;
		m_MainContents.ResetChildPositions();
		// One grid row holds six items. Integer division plus one, negated, gives the lowest row
		// index. For example, 13 items give 13 / 6 + 1 = 3, so minIndex is -3.
		m_MainContents.minIndex = -(InventoryManager.m_list_ResourceInfo.Count / 6 + 1);
		Setting_Bag();
		// The sale panel stays hidden here; ReSet does not call ShowSaleState.
		m_SaleState.SetActive(value: false);
		if (m_SaleDesk.activeSelf)
		{
			Close_SaleDesk();
		}
		if (m_ViewPopup.gameObject.activeSelf)
		{
			m_ViewPopup.Close_PopupSell();
		}
	}

	private void response_SellCompleteResponse(BinaryPacket<ResourceItemSellCompleteResponse> packet)
	{
		// ResultNumber 0 is success. Anything else is logged as the response's Result enum.
		if (packet.Data.ResultNumber == 0)
		{
			string arg = TextConvertor.Load(1514);
			ResourceItemSellCompleteResponse data = packet.Data;
			MessageBoxManager.ShowToastMessageBox(string.Format(arg, data.AcquireCurrency.Cost));
			// Only the one changed currency is written back: coins, or cash for any other cost
			// type.
			CostTypes costType = packet.Data.ChangedCurrency.CostType;
			if (costType == CostTypes.COIN)
			{
				ResourceItemSellCompleteResponse data2 = packet.Data;
				UserInfoManager.prop_Coin = data2.ChangedCurrency.Cost;
			}
			else
			{
				ResourceItemSellCompleteResponse data3 = packet.Data;
				UserInfoManager.prop_Cash = data3.ChangedCurrency.Cost;
			}
			UserInfoManager.Refresh();
			// The serial from the reply is kept so the next request carries it.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		}
		else
		{
			// On failure, SetState clears aTime and refreshes the bag, which also hides the sale
			// panel.
			SetState(true);
			Debug.Log((ResourceItemSellCompleteResponse.Result)packet.Data.ResultNumber);
		}
	}

	private void response_SellCompleteWithCashResponse(BinaryPacket<ResourceItemSellCompleteWithCashResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			string arg = TextConvertor.Load(1514);
			ResourceItemSellCompleteWithCashResponse data = packet.Data;
			MessageBoxManager.ShowToastMessageBox(string.Format(arg, data.AcquireCurrency.Cost));
			// Each changed currency in the list updates its own total: CASH goes to cash, and
			// every other type goes to coins.
			for (int i = 0; i < packet.Data.ChangedCurrencyList.Count; i++)
			{
				if (packet.Data.ChangedCurrencyList[i].CostType == CostTypes.CASH)
				{
					UserInfoManager.prop_Cash = packet.Data.ChangedCurrencyList[i].Cost;
				}
				else
				{
					UserInfoManager.prop_Coin = packet.Data.ChangedCurrencyList[i].Cost;
				}
			}
			UserInfoManager.Refresh();
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Refreshes the bag and hides the sale panel; the Send callback then runs EndSale
			// after this.
			Setting_Bag();
			m_SaleState.SetActive(value: false);
		}
		else
		{
			Debug.Log((ResourceItemSellCompleteWithCashResponse.Result)packet.Data.ResultNumber);
		}
	}

	public override void Show(params object[] arg_Params)
	{
		base.gameObject.SetActive(value: true);
		base.Show();
		// The order matters: Setting_Bag hides the sale panel, then ShowSaleState shows it again
		// only if a sale is running.
		m_Prefab = true;
		m_MainContents.onInitializeItem = CreateResources;
		m_MainContents.ResetChildPositions();
		m_MainContents.minIndex = -(InventoryManager.m_list_ResourceInfo.Count / 6 + 1);
		Setting_Bag();
		ShowSaleState();
	}

	// 판매 중인 자원이 있으면 판매 상태를 보이고 남은 시간을 센다
	public void ShowSaleState()
	{
		UserSellResourceItem sell = InventoryManager.m_SellResource;
		if (sell.IsEmpty())
		{
			return;
		}
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", $"uid='{sell.ResourceItemId}'", RequireCache: false, "selltime");
		queryResult.Step();
		// The "selltime" text must parse as a TimeSpan; otherwise TimeSpan.Parse throws.
		pricetime = TimeSpan.Parse(queryResult.GetString("selltime"));
		queryResult.Release();
		m_ResourcePool.SetSprite(m_StateResourceImg, AssetResourcePool.AtlasType.RESOURCE, sell.ResourceItemId, false);
		m_StateResourceCount.text = $"x{sell.ResourceItemCount}";
		m_StateResourceBtnImg.spriteName = "icon_star";
		// The server sends the time left, which is turned into a local end time so each tick only
		// needs DateTime.Now.
		aTime = DateTime.Now.Add(sell.LeftTime);
		time = (float)sell.LeftTime.TotalSeconds;
		m_SaleState.SetActive(value: true);
		// Stopping first keeps a single countdown running when ShowSaleState is called again
		// during a sale.
		StopCoroutine("UpdatTime");
		StartCoroutine("UpdatTime");
	}

	// 판매 상태의 버튼: 시간이 다 됐으면 코인을 받고, 아니면 캐시로 바로 끝낸다
	public void OnClick_SaleComplete()
	{
		// The time left is checked again at click time rather than taken from the last tick, which
		// can be up to a second old.
		if ((aTime - DateTime.Now).TotalSeconds <= 0.0)
		{
			ResourceItemSellCompleteRequest request = new ResourceItemSellCompleteRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			Undisposables.m_NetworkManager.Send<ResourceItemSellCompleteRequest, ResourceItemSellCompleteResponse>(request, delegate(BinaryPacket<ResourceItemSellCompleteResponse> packet)
			{
				response_SellCompleteResponse(packet);
				// EndSale runs only after the response handler has updated currency and the
				// serial, and only on success.
				if (packet.Data.ResultNumber == 0)
				{
					EndSale();
				}
			});
		}
		else
		{
			// The cash price is computed the same way the countdown displays it. The request is
			// not sent when CheckCurrencyEnough reports too little cash.
			int needCash = GeneralLogic.CalucateNeedCashWithIntervalPerCash(aTime - DateTime.Now, pricetime);
			if (!UserInfoManager.CheckCurrencyEnough(CostType.CASH, needCash))
			{
				return;
			}
			ResourceItemSellCompleteWithCashRequest request = new ResourceItemSellCompleteWithCashRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			// The client's current coin and cash totals travel with the request, along with the
			// cash amount it spends.
			request.CurrentCoin = UserInfoManager.prop_Coin;
			request.CurrentCash = UserInfoManager.prop_Cash;
			request.UseCost = new UserCost(CostTypes.CASH, needCash);
			Undisposables.m_NetworkManager.Send<ResourceItemSellCompleteWithCashRequest, ResourceItemSellCompleteWithCashResponse>(request, delegate(BinaryPacket<ResourceItemSellCompleteWithCashResponse> packet)
			{
				response_SellCompleteWithCashResponse(packet);
				if (packet.Data.ResultNumber == 0)
				{
					EndSale();
				}
			});
		}
	}

	// 판매가 끝나면 판매 상태를 닫는다
	private void EndSale()
	{
		// Clears the shared sale record and stops the countdown.
		InventoryManager.m_SellResource = default(UserSellResourceItem);
		StopCoroutine("UpdatTime");
		m_SaleState.SetActive(value: false);
	}

	public void Setting_Bag()
	{
		m_MainCapacityCount.text = $"{InventoryManager.m_Bag_CurrentItemCount} / {InventoryManager.m_Bag_MaxItemCount}";
		// Fill ratio is current / max. For example, 30 of 40 slots gives 0.75.
		m_MainCapacityCount.transform.parent.GetComponent<UIProgressBar>().value = 1f / (float)InventoryManager.m_Bag_MaxItemCount * (float)InventoryManager.m_Bag_CurrentItemCount;
		if (InventoryManager.m_list_ResourceInfo.Count == 0)
		{
			m_MainScrollview.SetActive(value: false);
			m_MainEmpty.SetActive(value: true);
		}
		else
		{
			m_MainScrollview.SetActive(value: true);
			m_MainEmpty.SetActive(value: false);
		}
		m_SaleState.SetActive(value: false);
		// Picks the highest level row of BagExpansionCost. Reaching that level hides the expand
		// button; nothing in this class shows it again.
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", "1=1 order by level desc limit 1", RequireCache: false, "*");
		queryResult.Step();
		if (InventoryManager.m_bagExpansionCurrLevel == queryResult.GetInteger("level"))
		{
			m_MainExpandBtn.SetActive(value: false);
		}
		queryResult.Release();
	}

	public override void Hide()
	{
		base.Hide();
	}

	/// <summary>
	/// Forces the sale to count as finished by moving aTime to DateTime.MinValue, then refreshes
	/// the bag.
	/// </summary>
	public void SetState(bool val = false)
	{
		aTime = DateTime.MinValue;
		m_StateResourceBtnImg.spriteName = "icon_star";
		Setting_Bag();
	}

	/// <summary>
	/// Same capacity and expand-button refresh as Setting_Bag, but it leaves the empty or grid
	/// toggle and the sale panel untouched.
	/// </summary>
	public void MainReset()
	{
		m_MainCapacityCount.text = $"{InventoryManager.m_Bag_CurrentItemCount} / {InventoryManager.m_Bag_MaxItemCount}";
		m_MainCapacityCount.transform.parent.GetComponent<UIProgressBar>().value = 1f / (float)InventoryManager.m_Bag_MaxItemCount * (float)InventoryManager.m_Bag_CurrentItemCount;
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", "1=1 order by level desc limit 1", RequireCache: false, "*");
		queryResult.Step();
		if (InventoryManager.m_bagExpansionCurrLevel == queryResult.GetInteger("level"))
		{
			m_MainExpandBtn.SetActive(value: false);
		}
		queryResult.Release();
	}

	/// <summary>
	/// UIWrapContent callback that fills one row, whose children are the item slots, for the row
	/// index realIndex.
	/// </summary>
	private void CreateResources(GameObject arg_This, int wrapIndex, int realIndex)
	{
		// Number of full rows. With 13 items and 6 slots per row this is 2.
		int num = InventoryManager.m_list_ResourceInfo.Count / arg_This.transform.childCount;
		for (int i = 0; i < arg_This.transform.childCount; i++)
		{
			// realIndex is zero or negative going down the list, so this gives the item index for
			// slot i. For example, realIndex -2 and i = 3 give 15. A negative result has its sign
			// flipped.
			int num2 = -realIndex * arg_This.transform.childCount + i;
			if (num2 < 0)
			{
				num2 = -num2;
			}
			if (InventoryManager.m_list_ResourceInfo.Count != 0)
			{
				// The row's own name, read from the fourth character onward, must parse as an
				// integer. Rows numbered above the full-row count hide all their slots.
				if (int.Parse(arg_This.name.Substring(3)) <= num)
				{
					// Slots past the end of the list are hidden. For example, with 13 items, row
					// -2 shows only slot 0, which is item 12.
					if (num2 < InventoryManager.m_list_ResourceInfo.Count)
					{
						arg_This.transform.GetChild(i).gameObject.SetActive(value: true);
						// The slot is renamed to the UID so OnClick_Item can find the clicked
						// resource.
						arg_This.transform.GetChild(i).gameObject.name = InventoryManager.m_list_ResourceInfo[num2].m_UID.ToString();
						GameObject gameObject = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject);
						m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject, "spr_Resource").GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, InventoryManager.m_list_ResourceInfo[num2].m_UID, true);
						ObjectFinder.Seek(gameObject, "lbl_Normal_Number").GetComponent<UILabel>().text = InventoryManager.m_list_ResourceInfo[num2].m_Count.ToString();
					}
					else
					{
						arg_This.transform.GetChild(i).gameObject.SetActive(value: false);
					}
				}
				else
				{
					arg_This.transform.GetChild(i).gameObject.SetActive(value: false);
				}
			}
			else
			{
				arg_This.transform.GetChild(i).gameObject.SetActive(value: false);
			}
		}
	}
}
