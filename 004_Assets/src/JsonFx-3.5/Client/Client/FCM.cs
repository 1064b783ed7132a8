/*
 * Connects Firebase Cloud Messaging to the game server. Start subscribes to the token and message
 * events. Each received token is saved in PlayerPrefs. SendToken later reads the saved token,
 * sends it to the server as an Android push registration, and then advances the given Executor.
 * Incoming messages are only logged, and RegistTopic subscribes to or unsubscribes from two notice
 * topics together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

using Firebase.Analytics;
using Firebase.Messaging;

public class FCM : MonoBehaviour
{
	string m_Token;
	/// <summary>
	/// SaveToken and SendToken share this PlayerPrefs key. The server receives the token only
	/// through this stored value, never directly from m_Token.
	/// </summary>
	string m_TokenKey = "FCM_token";
	
	/// <summary>
	/// Kept from SendToken so the asynchronous response handler can move the Executor on.
	/// </summary>
	Executor m_Executor;
	
	// Use this for initialization
	public void Start()
	{
		Debug.Log("FCM Start");
		FirebaseMessaging.TokenReceived += OnTokenReceived;
		FirebaseMessaging.MessageReceived += OnMessageReceived;
	}

	public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
	{
		Debug.Log("Received Registration Token: " + token.Token);
		
		m_Token = token.Token;
		// The token is saved at once, so a token received in an earlier session can still be sent
		// by SendToken.
		SaveToken();
	}

	public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
	{
		Debug.Log("FCM OnMessageReceived");
		
	    if (e.Message.Data != null)
	    {
	        foreach (KeyValuePair<string, string> val in e.Message.Data)
	        {
				Debug.Log(val.Key + " >> " + val.Value);
	        }
	    }
		
	    if (!string.IsNullOrEmpty(e.Message.MessageType))
	    {
	        Debug.Log("Received Message MessageType: " + e.Message.MessageType);
	    }
	    if (!string.IsNullOrEmpty(e.Message.RawData))
	    {
	        Debug.Log("Received Message RawData: " + e.Message.RawData);
	    }
	    if (!string.IsNullOrEmpty(e.Message.To))
	    {
	        Debug.Log("Received Message To: " + e.Message.To);
	    }
	    if (!string.IsNullOrEmpty(e.Message.Error))
	    {
	        Debug.Log("Received Message Error: " + e.Message.Error);
	    }
	}
	
	public void RegistTopic(bool arg_Enable)
	{
		if (arg_Enable)
		{
			// Both topics are switched together, so one cannot be followed without the other.
			FirebaseMessaging.Subscribe("GeneralNotice");
			FirebaseMessaging.Subscribe("AndroidNotice");
		}
		else
		{
			FirebaseMessaging.Unsubscribe("GeneralNotice");
			FirebaseMessaging.Unsubscribe("AndroidNotice");
		}
	}
	
	public void SendToken(Executor arg_Executor)
	{
		m_Executor = arg_Executor;
		
		// Without a saved token no request is sent, and the Executor moves straight on.
		if (PlayerPrefs.HasKey(m_TokenKey))
		{
			var saveToken = PlayerPrefs.GetString(m_TokenKey);
			
			OptionDevicePushRequest optionDevicePushRequest = default(OptionDevicePushRequest);
			// The request carries the current transaction serial. A successful response supplies
			// the serial to use next.
			optionDevicePushRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			optionDevicePushRequest.PushToken = saveToken;
			optionDevicePushRequest.DeviceType = DeviceTypes.ANDROID;

			// The reply arrives asynchronously in response_OptionDevicePushResponse.
			Undisposables.m_NetworkManager.Send<OptionDevicePushRequest, OptionDevicePushResponse>(optionDevicePushRequest, response_OptionDevicePushResponse);
			
			Debug.Log("OptionDevicePushRequest >> " + saveToken);
		}
		else
		{
			Debug.Log("FCM token not found.");
			
			if (m_Executor != null)
				m_Executor.ExecuteNext();
		}
	}
	
	void response_OptionDevicePushResponse(BinaryPacket<OptionDevicePushResponse> packet)
	{
		// A ResultNumber of zero means success, and only then is the transaction serial taken from
		// the response.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			if (m_Executor != null)
				m_Executor.ExecuteNext();
		}
		else
		{
			// Any other result is logged as an OptionDevicePushResponse.Result value and also
			// shown in a message box.
			Debug.Log("OptionDevicePushResponse " + (OptionDevicePushResponse.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (22)");

			// 푸시 등록에 실패해도 부팅은 계속한다
			if (m_Executor != null)
				m_Executor.ExecuteNext();
		}
	}
	
	void SaveToken()
	{
		// Null or empty tokens are not stored, so any token saved earlier stays in place.
		if (!string.IsNullOrEmpty(m_Token))
		{
			PlayerPrefs.SetString(m_TokenKey, m_Token);
		}
	}
}
