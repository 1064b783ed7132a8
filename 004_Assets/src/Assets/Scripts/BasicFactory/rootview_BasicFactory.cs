/*
 * Window for one BasicFactory. Show reads the factory's name and resource id from the local DB,
 * then Refresh prints the factory's stored count. Acquire asks the server for the whole stored
 * count. A successful response updates the transaction serial and the inventory, takes the
 * server's remaining count and next completion time into the factory, and redraws the count.
 */
using System;
using UnityEngine;
using SyleRen.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// 기본 생산시설 창: 만든 자원 개수를 보여 주고 수확한다.
public class rootview_BasicFactory : View
{
	BasicFactory m_Factory;
	int m_ResourceId;

	void Awake()
	{
		m_Prefab = true;
	}

	// arg_Params[0]: BasicFactory
	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
		gameObject.SetActive(true);

		// The first parameter must be the BasicFactory; any other type throws InvalidCastException
		// here.
		m_Factory = (BasicFactory)arg_Params[0];

		// The row is keyed by prop_ID, which is the factory's sibling index plus one.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactories", string.Format("uid={0}", m_Factory.prop_ID), false, "name", "make_resource_id");
		qr.Step();
		UIHelper.SetLabelText(ObjectFinder.Seek(gameObject, "lbl_Name"), qr.GetString("name"));
		m_ResourceId = qr.GetInteger("make_resource_id");
		qr.Release();

		Refresh();
	}

	public override void Refresh()
	{
		UIHelper.SetLabelText(ObjectFinder.Seek(gameObject, "lbl_Count"), m_Factory.prop_Count.ToString());
	}

	public void OnClick_Acquire()
	{
		// Nothing is sent while the factory holds no finished items.
		if (m_Factory.prop_Count <= 0)
			return;

		BasicFactoryAcquireItemRequest request = new BasicFactoryAcquireItemRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.TargetBasicFactoryId = m_Factory.prop_ID;
		request.AcquireResourceItem = new VELROVIK.ShareDataFormat.UserItem();
		request.AcquireResourceItem.Id = m_ResourceId;
		// Requests every stored item at once, using the local count.
		request.AcquireResourceItem.Count = m_Factory.prop_Count;
		request.AcquireResourceItem.StorageSlotKey = InventoryManager.GetStorageSlotKey(m_ResourceId);

		Undisposables.m_NetworkManager.Send<BasicFactoryAcquireItemRequest, BasicFactoryAcquireItemResponse>(request, response_BasicFactoryAcquireItemResponse);
	}

	void response_BasicFactoryAcquireItemResponse(BinaryPacket<BasicFactoryAcquireItemResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			// The serial from the response replaces the one sent, so the next request carries it.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			InventoryManager.SetResource(packet.Data.ChangedResourceItem.Id, packet.Data.ChangedResourceItem.Count, packet.Data.ChangedResourceItem.StorageSlotKey);

			// The server's remaining count overrides the local one; ResetCount also updates the
			// factory data and its bubble.
			m_Factory.ResetCount(packet.Data.LeftStoredResourceItemCount);
			// Loop_Make counts down from this time, so the timer restarts from the server's
			// remaining time.
			m_Factory.aTime = DateTime.Now.Add(packet.Data.CurrentMakeItemLeftTime);
			Refresh();
		}
		else
		{
			// On a nonzero result only a log is written; neither the count nor the inventory
			// changes.
			DebugHelper.Log("BasicFactoryAcquireItemResponse {0}", packet.Data.ResultNumber);
		}
	}
}
