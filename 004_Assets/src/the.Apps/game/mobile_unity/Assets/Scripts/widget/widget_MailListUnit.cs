/*
 * Shows one mailbox gift row and lets the player claim it. SetInfo must run first: it stores the
 * gift and the shared resource pool, then fills the message, reward icon, new badge, sender and
 * expiry labels by finding child objects by path. Onclick_Acquire builds a claim request from the
 * stored gift, checks inventory room, sends it and blocks the scene. The response callback stores
 * the new transaction serial, adds the item, refreshes user info, unblocks the scene and asks the
 * mailbox to reload.
 */
using System;
using System.Text;

using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

using UnityEngine;

public class view_MailListUnit : MonoBehaviour
{
	private AssetResourcePool m_ResourcePool;
	private SystemGift m_Gift;

	/// <summary>
	/// Only SetInfo with arg_CheckNew true writes this; otherwise it keeps its earlier value, false
	/// by default.
	/// </summary>
	private bool m_IsNew;
	public bool prop_IsNew{ get{ return m_IsNew; } }

	public void SetInfo( SystemGift arg_Info, bool arg_CheckNew )
	{
		m_Gift = arg_Info;
		// The pool is assigned before SetText and SetItem because both draw sprites through it.
		m_ResourcePool = Undisposables.m_ResourcePool;
		SetText(m_Gift.Message);
		SetItem(m_Gift.RewardType, m_Gift.ItemId, m_Gift.ItemCount);
		SetIsNew(m_Gift.GiftKey, arg_CheckNew);
		SetSenderName(m_Gift.SenderName);
		SetExpireText();
	}

	/// <summary>
	/// Exactly one of the two child views is active after this call.
	/// </summary>
	public void SetEnabled(bool arg_Enabled)
	{
		ObjectFinder.Seek(this.gameObject, "view_Enabled").SetActive(arg_Enabled);
		ObjectFinder.Seek(this.gameObject, "view_Disabled").SetActive(!arg_Enabled);
	}

	public void Onclick_Acquire()
	{
		// The request is fully built before the inventory check, so a failed check simply drops
		// it.
		SystemGiftGetItemRequest requestData = new SystemGiftGetItemRequest();

		requestData.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		requestData.GiftKey = m_Gift.GiftKey;
		requestData.AcquireRewardStorageSlot = new UserStorageSlot();
		requestData.AcquireRewardStorageSlot.StorageType = CustomEnumFunction.RewardTypeToStorageType(m_Gift.RewardType);
		requestData.AcquireRewardStorageSlot.Id = m_Gift.ItemId;
		requestData.AcquireRewardStorageSlot.Count = m_Gift.ItemCount;
		requestData.AcquireRewardStorageSlot.StorageSlotKey = InventoryManager.GetUserStorageSlot(m_Gift.RewardType, m_Gift.ItemId);

		//인벤토리 체크
		if( InventoryManager.CheckRewardInventoryAvailable(m_Gift.RewardType, m_Gift.ItemId, m_Gift.ItemCount) == false )
		{
			// No request is sent and the scene is never blocked, so the response callback does not
			// run.
			return;
		}

		Undisposables.m_NetworkManager.Send<SystemGiftGetItemRequest, SystemGiftGetItemResponse>(requestData,response_SystemGiftGetItemResponse);
		// The scene is blocked after Send; both result branches in the response unblock it.
		LoadingIndicator.BlockScene();
		Debug.Log("* SystemGiftGetItemRequest sent *");
	}

	public void response_SystemGiftGetItemResponse(BinaryPacket<SystemGiftGetItemResponse> packet)
	{
		Debug.Log("* SystemGiftGetItemResponse : " + (SystemGiftGetItemResponse.Result)packet.Data.ResultNumber);
		// A ResultNumber of 0 means success; any other value is only logged as the Result enum.
		if( packet.Data.ResultNumber == 0 )
		{
			Debug.Log("SystemGiftGetItemResponse " + packet.Data.RewardNormalTypeResultUnit.AcquireRewardSlot.RewardType + " " + 
			          							   packet.Data.RewardNormalTypeResultUnit.AcquireRewardSlot.ItemId + 
			          							   " >> "				                 + 
			          							   packet.Data.RewardNormalTypeResultUnit.AcquireRewardSlot.ItemCount);

			// TransactionSerial 수신
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			// 인벤토리에 아이템 추가
			InventoryManager.AddItem(packet.Data.RewardNormalTypeResultUnit);
			
			//버튼 보상 타입 맞춰서 돈 코인 갱신
			UserInfoManager.Refresh();
			
			//팝업 삭제 대신 요청 메일 보내기.
			LoadingIndicator.UnblockScene();
			RootviewDictionary.Mailbox.RefreshMail(true);
		}
		else
		{
			Debug.Log("SystemGiftGetItemResponse " + (SystemGiftGetItemResponse.Result)packet.Data.ResultNumber);
			LoadingIndicator.UnblockScene();
		}
	}

	private void SetText(string arg_Text)
	{
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Message", "lbl_Normal").GetComponent<UILabel>().text = arg_Text;
		
		// 일단 만드라케만 지원하는 걸로..
		UISprite face_sprite = ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Message", "view_Face", "face_img").GetComponent<UISprite>();
		// The face always uses id 0 of the MAND_FACE atlas, whatever the gift is.
		m_ResourcePool.SetSprite(face_sprite, AssetResourcePool.AtlasType.MAND_FACE, 0); // id 0 == 레인 기본 페이스
	}

	private void SetItem(RewardTypes arg_Type, int arg_Id, int arg_Count)
	{
		// A NONE reward disables the button and, below, hides every item view and the count label.
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item").GetComponent<UIButton>().enabled = (arg_Type != RewardTypes.NONE);
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "view_Costume").SetActive(false);
		// This may turn on view_Resource for costume types; the costume case below turns it back
		// off. For example, a HAT reward ends with only view_Costume shown.
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "view_Resource").SetActive(arg_Type != RewardTypes.NONE && arg_Type != RewardTypes.CONSUMABLE_ITEM_INVENTORY);
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "view_Consumable").SetActive(arg_Type == RewardTypes.CONSUMABLE_ITEM_INVENTORY);
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "lbl_Background").SetActive(arg_Type != RewardTypes.NONE);

		// The format adds group separators, so 12345 shows as 12,345 when the culture uses commas.
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "lbl_Background", "lbl_Normal").GetComponent<UILabel>().text = arg_Count.ToString("#,##0");

		switch( arg_Type )
		{
		case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
		{
			GameObject item_frame = ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "view_Consumable");
			
			// Reads the ConsumableItem row whose uid matches the reward id; Step moves to that
			// first row before the columns are read.
			SQLiteQuery result_query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", arg_Id), false, new string[] { "*" });
			result_query.Step();
			
			// image info
			string[] image_split = result_query.GetString("image").Split('_');
			
			m_ResourcePool.SetSprite(ObjectFinder.Seek(item_frame, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, arg_Id);
			
			GameObject mand_sprite = ObjectFinder.Seek(item_frame, "img_mandface");
			// Only the part of the image name before the first underscore is compared;
			// "specificexp_a" matches, and a name with no underscore is compared whole.
			if(image_split[0] == "specificexp")
			{
				mand_sprite.SetActive(true);
				// The face id comes from the row's enable_mand_id column, mapped through
				// GetMandrakeId.
				m_ResourcePool.SetSprite(mand_sprite.GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE, dbwrapper_House.GetMandrakeId(result_query.GetInteger("enable_mand_id")));
			}
			else
				// 만드라케 이미지가 보이는 것을 방지
				mand_sprite.SetActive(false);
			
			break;
		}
			
		case RewardTypes.COSTUME_ITEM_WEAPON_INVENTORY:
		case RewardTypes.COSTUME_ITEM_HAT_INVENTORY:
		case RewardTypes.COSTUME_ITEM_HAIR_INVENTORY:
		case RewardTypes.COSTUME_ITEM_GLASSES_INVENTORY:
		case RewardTypes.COSTUME_ITEM_FACE_INVENTORY:
		case RewardTypes.COSTUME_ITEM_DRESS_INVENTORY:
		{
			ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "view_Resource").SetActive(false);
			ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "view_Costume").SetActive(true);
			break;
		}
			
		default:
		{
			UISprite item_sprite = ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Item", "view_Resource", "img_Resource").GetComponent<UISprite>();
			
			// For other types the atlas is chosen from the reward type itself, with the item id as
			// the sprite id.
			m_ResourcePool.SetSprite(item_sprite, arg_Type, arg_Id);
			break;
		}
		}
	}

	private void SetSenderName(string arg_Name)
	{
		ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Message", "view_Name", "name_txt").GetComponent<UILabel>().text = arg_Name;
	}

	private void SetIsNew(long arg_Key, bool arg_CheckNew)
	{
		if (arg_CheckNew)
		{
			m_IsNew = false;
			// For gift key 42 the key is "isNew_Gift_42". This method only reads the key; the row
			// counts as new while no entry exists.
			string key_str = string.Format("isNew_Gift_{0}", arg_Key);
			
			if (!PlayerPrefs.HasKey(key_str))
			{
			m_IsNew = true;
			}
			
			ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Message", "img_New").SetActive(m_IsNew);
		}
		else
		{
			ObjectFinder.Seek(this.gameObject, "view_Enabled", "view_Message", "img_New").SetActive(false);
		}
	}

	private void SetExpireText()
	{
		string show_string = null;
		// Gifts that expire get text 2605 filled with the remaining time; the rest get text 2606.
		if (m_Gift.IsExpire) {
			// 약 %s 남음.
			show_string = string.Format(TextConvertor.Load(2605) as string, GetExpireText());
		}else{
			// 무제한
			show_string = string.Format(TextConvertor.Load(2606) as string);
		}
		ObjectFinder.Seek (this.gameObject, "view_Enabled", "view_Item", "lbl_Time").GetComponent<UILabel> ().text = show_string;
	}
	
	private string GetExpireText()
	{
		string retValue = null;
		// ExpireDate is treated as a remaining duration in seconds.
		double expDate = m_Gift.ExpireDate.TotalSeconds;
		// The divisor is 86400, the seconds in a day; the next branches use 3600 and 60.
		if (expDate >= (double)TimeSpan.TicksPerDay / (1 * TimeSpan.TicksPerSecond))
		{
			// 90000 seconds gives floor(90000 / 86400) = 1 plus the day suffix (text 2607). In
			// each branch the "as string" applies to the whole concatenation.
			retValue = System.Math.Floor(expDate / ((double)TimeSpan.TicksPerDay / (1 * TimeSpan.TicksPerSecond))) + TextConvertor.Load(2607) as string;
		}
		else if (expDate >= (double)TimeSpan.TicksPerHour / (1 * TimeSpan.TicksPerSecond))
		{
			// 5000 seconds gives floor(5000 / 3600) = 1 plus the hour suffix (text 2608).
			retValue = System.Math.Floor(expDate / ((double)TimeSpan.TicksPerHour / (1 * TimeSpan.TicksPerSecond))) + TextConvertor.Load(2608) as string;
		}
		else if (expDate >= (double)TimeSpan.TicksPerMinute / (1 * TimeSpan.TicksPerSecond))
		{
			retValue = System.Math.Floor(expDate / ((double)TimeSpan.TicksPerMinute / (1 * TimeSpan.TicksPerSecond))) + TextConvertor.Load(2609) as string;
		}
		else 
		{
			// Anything under 60 seconds, negative values included, shows as 0 with the minute
			// suffix.
			retValue = 0 + TextConvertor.Load(2609) as string;
		}
		return retValue;
	}
}
