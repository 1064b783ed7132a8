/*
 * Handles taps and coin collection for the town hall building. A tap claims a finished upgrade
 * through TownHallManager; otherwise it hides the main UI and opens the town hall rootview,
 * creating it only when RootviewDictionary has none. Income asks the server for produced coins
 * only after TownHallManager's coin timer has passed. It updates the coin count, transaction
 * serial and next timer before running the callback. m_ShowQuestBtn gates the build-complete
 * button, so ShowBuildCompleteBtn cannot reveal the button while it is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SyleRen.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// 마을회관 (Viewport/Objects/Houses/TownHall, House 와 함께 붙는다): 회관 창 열기, 코인 수확, 업그레이드 완료 버튼
public class Townhall : MonoBehaviour
{
	GameObject m_btn_BuildComplete;
	bool m_ShowQuestBtn = true;

	// 편집 모드 등에서 회관 위 버튼을 숨길 때 false
	public bool prop_ShowQuestBtn
	{
		get { return m_ShowQuestBtn; }
		set { m_ShowQuestBtn = value; }
	}

	void Awake()
	{
		m_btn_BuildComplete = ObjectFinder.Seek(gameObject, "btn_BuildComplete");
	}

	// 업그레이드가 끝났으면 완료를 받고, 아니면 회관 창을 연다.
	public void Onclick_MainCollider()
	{
		// Compares against the local clock. Once an upgrade is due, the tap completes it instead
		// of opening the window.
		if (TownHallManager.prop_IsUpgrading && TownHallManager.prop_UpgradeEndTime <= DateTime.Now)
		{
			Onclick_UpgradeCompelte();
			return;
		}

		MapManager.Show_MainUI(false, "Townhall");
		VirtualUI.SetTownhallVUI(true);

		// Reuses a registered rootview and loads the prefab from Resources only when none exists.
		rootview_TownHall rootview = RootviewDictionary.TownHall;
		if (rootview == null)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Rootviews/rootview_TownHall"));
			go.transform.SetParent(ObjectFinder.Seek(GameObject.Find("UI")).transform);
			rootview = go.GetComponent<rootview_TownHall>();
		}
		rootview.gameObject.SetActive(true);
		rootview.Show();
	}

	public void Onclick_UpgradeCompelte()
	{
		ShowBuildCompleteBtn(false);
		TownHallManager.OnComplete_Upgrade();
	}

	public void Onclick_Close()
	{
		MapManager.Show_MainUI(true, "Townhall");
	}

	public void ShowBuildCompleteBtn(bool arg_Show)
	{
		// Shown only when it is both requested and allowed by m_ShowQuestBtn.
		if (m_btn_BuildComplete != null)
			m_btn_BuildComplete.SetActive(arg_Show && m_ShowQuestBtn);
	}

	public void RefreshMainCollider()
	{
		GameObject mainCollider = ObjectFinder.Seek(gameObject, "AniClip", "MainCollider");
		foreach (Collider2D collider in mainCollider.GetComponents<Collider2D>())
		{
			collider.enabled = true;
		}
	}

	// 만들어진 코인을 거둔 뒤 arg_OnComplete (아직 다 안 됐으면 바로)
	public void Income(Action arg_OnComplete)
	{
		// Coins are not ready yet, so no request is sent and the callback runs at once.
		if (TownHallManager.prop_MakeCoinEndTime > DateTime.Now)
		{
			if (arg_OnComplete != null)
				arg_OnComplete();
			return;
		}

		TownHallAcquireCoinRequest request = new TownHallAcquireCoinRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		Undisposables.m_NetworkManager.Send<TownHallAcquireCoinRequest, TownHallAcquireCoinResponse>(request, delegate(BinaryPacket<TownHallAcquireCoinResponse> packet)
		{
			if (packet.Data.ResultNumber == 0)
			{
				// Later requests read prop_TransactionSerial, so it is taken from this response.
				Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
				UserInfoManager.Refresh();
				// Truncated to whole seconds; for example, 59.9 s becomes 59.
				TownHallManager.prop_MakeCoinLeftTime = (int)packet.Data.NextMakeCoinLeftTime.TotalSeconds;

				GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("9_FXS_ui_coin");
				if (arg_OnComplete != null)
					arg_OnComplete();
			}
			else
			{
				// On failure the callback is not invoked.
				DebugHelper.Log("TownHallAcquireCoinResponse {0}", packet.Data.ResultNumber);
			}
		});
	}
}
