/*
 * Shows the achievements that are not yet completed in a recycling NGUI scroll list, lets the
 * player hide or show them by category, and claims a reward through a server request. Init must
 * run first: it finds the scroll view, wrap content, root view, "new" badge, empty-state object
 * and the shared rootview_Methods that Setting and the rest depend on. Setting builds
 * m_ProcessData from m_Methods.m_Data, and CreateDoing fills each recycled row from that list.
 * OnClick_Filter removes or re-adds a category's entries, while OnClick_Get sends a completion
 * request whose response marks the achievement complete, drops it from the list, grants the
 * rewards and shows a reward box. currentCount is shared by all of these and drives the count
 * label and the "new" badges.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

public class view_doing : MonoBehaviour
{
	UIScrollView m_Scroll;
	UIWrapContent m_Wrap;
	rootview_Achievement m_Root;
	rootview_Methods m_Methods;
	GameObject m_TabNew;
	GameObject m_Empty;

	/// <summary>
	/// Entries currently listed, sorted by their sorting value with the entries whose get flag is
	/// set moved to the front. It stays null until SettingData creates it, and OnDisable sets it
	/// back to null.
	/// </summary>
	List<rootview_Achievement.AChieve> m_ProcessData;
	/// <summary>
	/// Number of entries in m_ProcessData whose get flag is set. SettingData and RemoveData keep it
	/// in step with the list, and OnDisable resets it to 0.
	/// </summary>
	int currentCount = 0;
	
	/// <summary>
	/// Uid of the achievement whose claim request is in flight. The response handler reads it and
	/// resets it to 0 after a success.
	/// </summary>
	int m_Uid;
	
	void OnEnable()
	{
		if (m_Scroll != null)
		{
			m_Scroll.transform.localPosition = new Vector3(0f, 120, 0f);
			m_Scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -133);
		}

		// m_Wrap is found under m_Scroll in Init, so when it is set m_Scroll is set too.
		// Reassigning onInitializeItem and resetting positions makes the visible rows redraw from
		// the current list.
		if (m_Wrap != null)
		{			
			m_Scroll.ResetPosition();
			m_Wrap.onInitializeItem = CreateDoing;
			m_Wrap.ResetChildPositions();
		}
	}
	
	void OnDisable()
	{
		// Dropping the list on disable means the next Setting call rebuilds it from
		// m_Methods.m_Data. Resetting currentCount keeps it consistent with the empty list.
		if (m_ProcessData != null)
		{
			m_ProcessData.Clear();
			m_ProcessData = null;
		}

		currentCount = 0;
	}

	public void OnClick_Get(GameObject obj)
	{
		Debug.Log(obj.name);

		// CreateDoing gives a row this background sprite when its conditions are not met, so
		// clicks on rows that cannot be claimed are ignored here.
		if (ObjectFinder.Seek(obj, "[group_enable]", "bg").GetComponent<UISprite>().spriteName.Equals("rect_03_02"))
		{
			return;
		}
		
		// CreateDoing names each row after its achievement uid, which is read back here.
		int tempUid = int.Parse(obj.name);
		
		CompleteAchievementListRequest requestFormat = new CompleteAchievementListRequest();
		
		requestFormat.TransactionSerial	= Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		// The matching entry supplies the condition slots, the reward slots and the achievement
		// id. m_Uid is stored so the response handler knows which entry to remove.
		for (int i = 0; i < m_ProcessData.Count; i++)
		{			
			if (m_ProcessData[i].uid == tempUid)
			{
				VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> tempUserStorage = QuestConditionValidator.GetConditionFormat_Slot_Single(m_ProcessData[i].condition_complete);
				requestFormat.ConditionStorageSlotGroupList.Add(tempUserStorage);
				
				requestFormat.AcquireRewardStorageSlotList = InventoryManager.GetUserStorageSlotList(m_ProcessData[i].reward_item);
				requestFormat.AchievementId = m_Uid = m_ProcessData[i].uid;
				break;
			}
		}
		
		Undisposables.m_NetworkManager.Send<CompleteAchievementListRequest, CompleteAchievementListResponse>(requestFormat, response_CompleteAchievementListResponse);
	}

	public void OnClick_Filter(GameObject obj)
	{
		// count starts at 5 and loses one for each sibling button whose sprite is gray, meaning
		// its category is hidden. Example: with three gray buttons count is 2 and the click is
		// allowed; with four gray buttons count is 1 and the click returns before hiding another
		// category.
		int count = 5;
		for (int i = 0; i < obj.transform.parent.childCount; i++)
		{
			if (obj.transform.parent.GetChild(i).GetComponent<UIButton>() != null)
			{
				if (ObjectFinder.Seek(obj.transform.parent.GetChild(i).gameObject, "spr").GetComponent<UISprite>().color == Color.gray)
				{
					count--;
				}
			}
		}

		GameObject spr = ObjectFinder.Seek(obj, "spr");
		// A white sprite means the category is shown, so this click hides its entries; a gray
		// sprite re-adds them through SettingData.
		if (spr.GetComponent<UISprite>().color == Color.white)
		{
			if (count < 2)
			{
				return;
			}

			spr.GetComponent<UISprite>().color = Color.gray;
			RemoveData(obj.name);
		}
		else
		{
			spr.GetComponent<UISprite>().color = Color.white;
			SettingData(obj.name);
		}

		m_Wrap.onInitializeItem = CreateDoing;
		m_Wrap.ResetChildPositions();
		m_Scroll.ResetPosition();
	}

	void response_CompleteAchievementListResponse(BinaryPacket<CompleteAchievementListResponse> packet)
	{
		// A result of 0 is success. Any other result only logs, and two specific codes also show a
		// message box.
		if (packet.Data.ResultNumber == 0)
		{
			// The serial returned by the server is stored for the next request.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// The completion bit index is uid - 1, the same convention SettingData uses with
			// IsEnable.
			m_Methods.m_AchievementCompleteBitList.SetEnable(m_Uid - 1);

			for (int i = 0; i < m_ProcessData.Count; i++)
			{
				if (m_ProcessData[i].uid == m_Uid)
				{
					currentCount--;
					m_ProcessData.Remove(m_ProcessData[i]);
					break;
				}
			}

			m_Root.m_AchievementCount.text = string.Format("{0} / {1}", currentCount, m_ProcessData.Count);

			m_Uid = 0;

			// A negative minIndex is needed because CreateDoing maps the wrap's non-positive real
			// indices onto list positions.
			m_Wrap.minIndex = -m_ProcessData.Count;
			m_Wrap.onInitializeItem = CreateDoing;
			m_Wrap.ResetChildPositions();
			m_Scroll.ResetPosition();

			if (currentCount > 0)
			{
				m_TabNew.SetActive(true);
				m_Methods.m_MenuBarNew.SetActive(true);
			}
			else
			{
				m_TabNew.SetActive(false);
				m_Methods.m_MenuBarNew.SetActive(false);
			}

			// Every reward unit goes into the inventory, but the message box below shows only the
			// first one.
			for (int i = 0; i < packet.Data.RewardUnitList.Count; i++)
			{
				InventoryManager.AddItem(packet.Data.RewardUnitList[i].AcquireRewardSlot);
				Debug.Log(string.Format("{0} {1} {2}", packet.Data.RewardUnitList[i].AcquireRewardSlot.RewardType, packet.Data.RewardUnitList[i].AcquireRewardSlot.ItemId, packet.Data.RewardUnitList[i].AcquireRewardSlot.ItemCount));
			}			

			UserInfoManager.Refresh();

			// 성공 사운드 플레이//
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("10_FXS_item_candy");

			mbox_Reward messageBox = MessageBoxManager.ShowRewardBox();
			messageBox.m_Close = false;
			
			messageBox.SetReward(packet.Data.RewardUnitList[0].AcquireRewardSlot.RewardType, packet.Data.RewardUnitList[0].AcquireRewardSlot.ItemId, packet.Data.RewardUnitList[0].AcquireRewardSlot.ItemCount);
			
			messageBox.SetTitle(string.Empty, string.Empty, false);
			messageBox.SetContents(TextConvertor.Load(5003), string.Format(TextConvertor.Load(3007), ChangeName(packet.Data.RewardUnitList)));
			
			// 메세지 박스의 델리게이트
			messageBox.SetDelegate(() =>
			                       {		
				
			});
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());

			if (packet.Data.ResultNumber == 6951)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2770));
			}
			else if (packet.Data.ResultNumber == 6950)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(5001));
			}
		}
	}

	/// <summary>
	/// The wrap content passes real indices 0, -1, -2 and so on, and they are negated here into
	/// list positions 0, 1, 2. With minIndex set to -Count, a position at or past Count hides the
	/// row. Example: with 3 entries, real index -3 becomes position 3 and that row is deactivated.
	/// </summary>
	void CreateDoing(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex)
	{
		int realWrapIndex = arg_RealIndex;
		if (realWrapIndex != 0)
		{
			realWrapIndex = -realWrapIndex;
		}

		if (m_ProcessData != null)
		{
			if (m_ProcessData.Count == 0) 
			{
				return;
			}

			if (realWrapIndex < m_ProcessData.Count)
			{
				arg_Sender.SetActive(true);
				// OnClick_Get parses this name back into the uid.
				arg_Sender.name = m_ProcessData[realWrapIndex].uid.ToString();
				
				GameObject group_enable = ObjectFinder.Seek(arg_Sender, "[group_enable]");
				ObjectFinder.Seek(group_enable, "lbl_title").GetComponent<UILabel>().text = m_ProcessData[realWrapIndex].title;
				ObjectFinder.Seek(group_enable, "lbl_desc").GetComponent<UILabel>().text = m_ProcessData[realWrapIndex].desc;

				// Satisfy_Conditions also receives the lbl_current label. Its result picks the
				// background sprite, and that sprite is what OnClick_Get checks before sending a
				// claim.
				if (m_Root.Satisfy_Conditions(m_ProcessData[realWrapIndex], ObjectFinder.Seek(group_enable, "lbl_current"))) // 만족
				{
					ObjectFinder.Seek(group_enable, "bg").GetComponent<UISprite>().spriteName = "rect_03_01";
					ObjectFinder.Seek(group_enable, "[btn_get]", "lbl_visit").GetComponent<UILabel>().text = TextConvertor.Load(6);
				}
				else // 미충족
				{
					ObjectFinder.Seek(group_enable, "bg").GetComponent<UISprite>().spriteName = "rect_03_02";
					ObjectFinder.Seek(group_enable, "[btn_get]", "lbl_visit").GetComponent<UILabel>().text = TextConvertor.Load(53);
				}

				// Only the first reward slot is shown on the row.
				List<VELROVIK.ShareDataFormat.UserStorageSlot> list = InventoryManager.GetUserStorageSlotList(m_ProcessData[realWrapIndex].reward_item);
				Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(group_enable, "icon_reward").GetComponent<UISprite>(), list[0].StorageType, list[0].Id, false);					
				ObjectFinder.Seek(group_enable, "lbl_reward").GetComponent<UILabel>().text = list[0].Count.ToString();
			}
			else 
			{
				arg_Sender.SetActive(false);
			}
		}
	}	

	public void Setting()
	{
		// This builds the unfiltered list, and the loop below turns every filter button white to
		// match it.
		SettingData();

		GameObject filter = ObjectFinder.Seek(this.gameObject, "[vew_filter]");
		for (int i = 0; i < filter.transform.childCount; i++)
		{
			if (filter.transform.GetChild(i).GetComponent<UIButton>() != null)
			{
				ObjectFinder.Seek(filter.transform.GetChild(i).gameObject, "spr").GetComponent<UISprite>().color = Color.white;
			}
		}
	}

	void RemoveData(string str)
	{
		if (m_ProcessData.Count != 0)
		{
			// The loop walks backwards so that removing an entry does not skip the one after it.
			for (int i = m_ProcessData.Count - 1; i >= 0; i--)
			{
				if (m_ProcessData[i].category.Contains(str))
				{
					if (m_ProcessData[i].get)
					{
						currentCount--;
					}

					m_ProcessData.Remove(m_ProcessData[i]);
				}
			}

			if (m_ProcessData.Count != 0)
			{
				m_Empty.SetActive(false);
				m_Scroll.gameObject.SetActive(true);

				// After the sort, each entry whose get flag is set is removed and reinserted at
				// position 0. Entries before it shift up by one, so the loop still reaches every
				// entry. Example: sorted [A(get), B, C(get)] becomes [C, A, B].
				m_ProcessData.Sort((rootview_Achievement.AChieve s1, rootview_Achievement.AChieve s2) => { return s1.sorting.CompareTo(s2.sorting); });

				for (int i = 0; i < m_ProcessData.Count; i++)
				{
					if (m_ProcessData[i].get)
					{
						rootview_Achievement.AChieve achieve = m_ProcessData[i];
						m_ProcessData.Remove(m_ProcessData[i]);
						m_ProcessData.Insert(0, achieve);
						achieve = null;
					}
				}

				m_Wrap.minIndex = -m_ProcessData.Count;

				m_Root.m_AchievementCount.text = string.Format("{0} / {1}", currentCount, m_ProcessData.Count);
			}
			else
			{
				m_Empty.SetActive(true);
				m_Scroll.gameObject.SetActive(false);

				// When a filter empties the list, the label shows 0 / 0 and the empty-state object
				// replaces the scroll view.
				m_Root.m_AchievementCount.text = string.Format("{0} / {1}", 0, 0);
			}
		}
	}

	/// <summary>
	/// With no category, every entry whose completion bit is clear is added. With a category, only
	/// entries whose category contains it are added, and the Contains check stops duplicates when a
	/// filter is turned back on.
	/// </summary>
	void SettingData(string str = null)
	{
		if (m_ProcessData == null)
		{
			m_ProcessData = new List<rootview_Achievement.AChieve>();
		}

		for (int i = 0; i < m_Methods.m_Data.Count; i++)
		{
			if (str == null)
			{
				if (!m_Methods.m_AchievementCompleteBitList.IsEnable(m_Methods.m_Data[i].uid-1))
				{
					m_ProcessData.Add(m_Methods.m_Data[i]);
					
					if (m_Methods.m_Data[i].get)
					{
						currentCount++;
					}
				}
			}
			else
			{
				if (m_Methods.m_Data[i].category.Contains(str) && !m_Methods.m_AchievementCompleteBitList.IsEnable(m_Methods.m_Data[i].uid-1) && !m_ProcessData.Contains(m_Methods.m_Data[i]))
				{
					m_ProcessData.Add(m_Methods.m_Data[i]);
					
					if (m_Methods.m_Data[i].get)
					{
						currentCount++;
					}
				}
			}
		}

		if (m_ProcessData.Count != 0)
		{
			m_Empty.SetActive(false);
			m_Scroll.gameObject.SetActive(true);

			m_ProcessData.Sort((rootview_Achievement.AChieve s1, rootview_Achievement.AChieve s2) => { return s1.sorting.CompareTo(s2.sorting); });

			for (int i = 0; i < m_ProcessData.Count; i++)
			{
				if (m_ProcessData[i].get)
				{
					rootview_Achievement.AChieve achieve = m_ProcessData[i];
					m_ProcessData.Remove(m_ProcessData[i]);
					m_ProcessData.Insert(0, achieve);
					achieve = null;
				}
			}
			
			m_Wrap.minIndex = -m_ProcessData.Count;

			m_Root.m_AchievementCount.text = string.Format("{0} / {1}", currentCount, m_ProcessData.Count);
		}
		else
		{
			m_Empty.SetActive(true);
			m_Scroll.gameObject.SetActive(false);
		}
		
		// The tab and menu-bar "new" badges are shown only while at least one listed entry has its
		// get flag set.
		if (currentCount > 0)
		{
			m_TabNew.SetActive(true);
			m_Methods.m_MenuBarNew.SetActive(true);
		}
		else
		{
			m_TabNew.SetActive(false);
			m_Methods.m_MenuBarNew.SetActive(false);
		}
	}

	public void Init()
	{
		m_Scroll = ObjectFinder.Seek(this.gameObject, "[group_list]").GetComponent<UIScrollView>();
		m_Wrap = ObjectFinder.Seek(m_Scroll.gameObject, "contents").GetComponent<UIWrapContent>();
		// The root view is expected exactly four parents above this object.
		m_Root = this.gameObject.transform.parent.parent.parent.parent.GetComponent<rootview_Achievement>();
		m_TabNew = ObjectFinder.Seek(m_Root.gameObject, "Root", "[view_window]", "[window_tab]", "0", "new");
		m_Empty = ObjectFinder.Seek(this.gameObject, "[vew_empty]");
		m_Methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
	}

	/// <summary>
	/// Returns a display name for the first reward only. Currency ids 1 and 2 map to fixed texts.
	/// Resource, consumable and gacha-ticket rewards read the name column of the row with that uid
	/// from the local database. Any other type, or an unmatched currency id, returns an empty
	/// string.
	/// </summary>
	string ChangeName(List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> list)
	{
		SQLiteQuery query;
		string temp = string.Empty;
		
		switch (list[0].AcquireRewardSlot.RewardType)
		{
		case VELROVIK.RewardTypes.CURRENCY:
			if (list[0].AcquireRewardSlot.ItemId == 1)
			{
				temp = TextConvertor.Load(14);
			}
			else if (list[0].AcquireRewardSlot.ItemId == 2)
			{
				temp = TextConvertor.Load(15);
			}
			break;
		case VELROVIK.RewardTypes.RESOURCE_INVENTORY:
			query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, 
			                                      "Resources",
			                                      string.Format("uid={0}",list[0].AcquireRewardSlot.ItemId),
			                                      false,
			                                      "*");
			// Step moves to the first result row before its name is read, and Release frees the
			// query afterwards.
			query.Step();
			
			temp = query.GetString("name");
			
			query.Release();
			break;
		// VELROVIK.RewardTypes has no MonsterLevel, MineSlotLevel, InventorySlotLevel, LaboratorySlotLevel, AccountLevel, FarmDeck; their cases set no name.
		// case VELROVIK.RewardTypes.MonsterLevel:
		// 	break;
		case VELROVIK.RewardTypes.CHARACTOR_EXP:
			break;
		// case VELROVIK.RewardTypes.MineSlotLevel:
		// 	break;
		// case VELROVIK.RewardTypes.InventorySlotLevel:
		// 	break;
		// case VELROVIK.RewardTypes.LaboratorySlotLevel:
		// 	break;
		// case VELROVIK.RewardTypes.AccountLevel:
		// 	break;
		// case VELROVIK.RewardTypes.FarmDeck:
		// 	break;
		case VELROVIK.RewardTypes.CONSUMABLE_ITEM_INVENTORY:
			query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, 
			                                      "ConsumableItem",
			                                      string.Format("uid={0}",list[0].AcquireRewardSlot.ItemId),
			                                      false,
			                                      "*");
			query.Step();
			
			temp = query.GetString("name");
			
			query.Release();
			break;
		case VELROVIK.RewardTypes.HOUSE_GACHA_TICKET:
			query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, 
			                                      "ConsumableItem",
			                                      string.Format("uid={0}",list[0].AcquireRewardSlot.ItemId),
			                                      false,
			                                      "*");
			query.Step();
			
			temp = query.GetString("name");
			
			query.Release();
			break;
		}
		
		return temp;
	}
}
