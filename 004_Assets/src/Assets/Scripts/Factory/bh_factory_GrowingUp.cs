/*
 * Drives a factory while it is being built. Each frame it updates the remaining-time text until
 * the completion time passes. After that, a click on the main collider asks the server to finish
 * construction. A successful reply moves the factory to its finished house and normal state and
 * refreshes quest and talk content. Step 3 of m_GrowingStep is the finished state, and once it is
 * reached Update does nothing more.
 */
using UnityEngine;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class bh_factory_GrowingUp : bh_Factory
{
	public bh_factory_GrowingUp(GameObject arg_Root) : base(arg_Root)
	{
	}
	
	public override void Update()
	{
		if (m_House.m_GrowingStep == 3)
			return;
		
		m_House.SetRemainTimeText();
		
		
		// Compared with the local clock. Step 3 is set even in edit mode, where the quest button
		// and panels are left untouched.
		if (m_House.m_BuildCompleteTime < System.DateTime.Now)
		{	
			m_House.m_GrowingStep = 3;
			if(!SystemStatus.IsEditMode())
			{
				m_House.m_btn_Quest.SetActive(true);
				m_House.view_BuildInfo.SetActive(false);
				if(m_House.mBox_BuildNow != null)
				{
					m_House.mBox_BuildNow.SetActive(false);
				}
			}
		}
	}
	
	public override void OnClick_OK(bool buildnow = false)
	{
		// The buildnow argument is ignored, and the base always receives false.
		base.OnClick_OK(false);
	}
	
	public override void OnClick_Cancel()
	{
		base.OnClick_Cancel();
	}
	
	public override void OnClick_MainCollider()
	{
		base.OnClick_MainCollider();
		
		// Clicks before the completion time do nothing. After it, every click sends a completion
		// request.
		if (m_House.m_BuildCompleteTime > System.DateTime.Now)
		{
			return;
		}
		
		FactoryBuildCompleteRequest FactoryBuildComplete = new FactoryBuildCompleteRequest();
		FactoryBuildComplete.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		FactoryBuildComplete.FactoryId = m_House.m_Info.m_UID;
		FactoryBuildComplete.FactoryMapStorageSlotKey = m_House.m_Info.m_MapStorageSlotKey;
		Debug.Log(m_House.m_Info.m_MapStorageSlotKey);
		
		Undisposables.m_NetworkManager.Send<FactoryBuildCompleteRequest, FactoryBuildCompleteResponse>(FactoryBuildComplete, response_FactoryBuildCompleteResponse);
		Debug.Log("* FactoryBuildCompleteRequest sent *");
	}
	
	public void response_FactoryBuildCompleteResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryBuildCompleteResponse> packet)
	{
		Debug.Log("* FactoryBuildCompleteResponse : " + packet.Data.ResultNumber);
		if(packet.Data.ResultNumber == 0)
		{
			// A success that names another factory is ignored, and in that case the serial is not
			// updated either.
			if(packet.Data.FactoryId == m_House.m_Info.m_UID)
			{
				Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
				m_House.m_btn_Quest.SetActive(false);
				
				m_House.m_GrowingStep = 3;
				
				m_House.ChangeHouse();
				m_House.ChangeState(HouseState.NORMAL);
				
				LevelupContentsManager.FactoryBuildComplete(packet.Data.FactoryId);
				
				model_NormalQuest.RefreshQuest(true);
				MandTalkManager.Refresh();
			}
		}
		else
		{
			Debug.Log("FactoryBuildCompleteResponse " + packet.Data.ResultNumber);
		}
	}
}
