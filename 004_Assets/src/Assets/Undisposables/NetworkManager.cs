/*
 * Holds the client's TCP and HTTP requesters. Initialize picks the game, web and resource server
 * addresses from DevSettings by ConnectTo, builds protobuf serializers and creates both
 * requesters, and Update pumps them every frame. Every Send variant goes to the TCP requester, and
 * HttpSend goes to the HTTP one. prop_TransactionSerial is shared state: callers copy it into
 * requests and store the value returned by successful responses. The class also reads small config
 * texts from the resource server with coroutines.
 */
using System.Collections;
using UnityEngine;
using ShareLogic;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.DataSerializer;
using SyleRen.Network.Packet.Headers;
using SyleRen.SharpZipLib;
using VELROVIK.ClientServerPacket;

/// <summary>
/// 서버 요청 관리자 : 요청 패킷을 보내고 응답 핸들러를 메인 스레드(Update)에서 부른다.
/// TCP 는 FOMTcpRequester, 친구 웹 페이지는 FOMHttpRequester 가 맡는다.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	/// <summary>
	/// Becomes true only once Initialize has finished building the requesters.
	/// </summary>
	public bool m_Init = false;
	public bool m_Block = false;

	// 리소스 서버 주소 (플랫폼 폴더 포함) 와 플랫폼 이름
	public string m_url_ResourceServer;
	public string m_Platform;

	public SharpZip m_SharpZip = new SharpZip();

	/// <summary>
	/// Read and written by response handlers throughout the client, not inside this class.
	/// </summary>
	public long prop_TransactionSerial { get; set; }

	// 리소스 서버 주소 (플랫폼 폴더 없음)
	public string prop_ResourceServerURL { get; private set; }

	/// <summary>
	/// Null until Initialize runs; Send returns false while it is null.
	/// </summary>
	FOMTcpRequester m_TcpRequester;
	FOMHttpRequester m_HttpRequester;

	/// <summary>
	/// 설정(DevSettings)의 접속 대상으로 요청자와 직렬화기를 만든다
	/// </summary>
	public void Initialize()
	{
		DevSettingsSO devSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;
		string gameServer = null;
		string webServer = null;
		// LIVE and TEST pick their own addresses; any other ConnectTo value falls through to the
		// Private ones.
		switch (devSettings.m_ConnectTo)
		{
			case DevSettingsSO.ConnectTo.LIVE:
				gameServer = devSettings.m_url_gameserver_Live;
				webServer = devSettings.m_url_webserver_Live;
				break;
			case DevSettingsSO.ConnectTo.TEST:
				gameServer = devSettings.m_url_gameserver_Test;
				webServer = devSettings.m_url_webserver_Test;
				break;
			default:
				gameServer = devSettings.m_url_gameserver_Private;
				webServer = devSettings.m_url_webserver_Private;
				break;
		}
		SetResourceServer(devSettings);

		// 요청은 런타임 모델, 응답은 미리 컴파일된 직렬화기
		IDataSerializer requestModel = new ProtoBufSerializerWithTypeModel(ClientPacketCompiler.ExportTypeModelRequest());
		IDataSerializer responseModel = new ProtoBufSerializerWithTypeModel(new FOMClientPacketDataSerializerResponse());

		// The game server entry must have the form name:port, e.g. name:9000 gives host name and
		// port 9000; a non-numeric port makes int.Parse throw FormatException.
		string[] hostStrings = gameServer.Split(':');
		m_TcpRequester = new FOMTcpRequester(hostStrings[0], int.Parse(hostStrings[1]), 4096, 65536, 5.0, 1.0, 3, 30.0,
			new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), requestModel),
			new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), responseModel),
			this.OnRequesterError, this.OnChangedUserToken);
		// The HTTP requester starts with user key 0 and an empty token; SetUserInfo and
		// OnChangedUserToken fill them in later.
		m_HttpRequester = new FOMHttpRequester(0, string.Empty, webServer, requestModel, responseModel);

		m_Init = true;
	}

	void SetResourceServer(DevSettingsSO arg_DevSettings)
	{
		switch (arg_DevSettings.m_ConnectTo)
		{
			case DevSettingsSO.ConnectTo.LIVE: prop_ResourceServerURL = arg_DevSettings.m_url_resserver_Live; break;
			case DevSettingsSO.ConnectTo.TEST: prop_ResourceServerURL = arg_DevSettings.m_url_resserver_Test; break;
			default: prop_ResourceServerURL = arg_DevSettings.m_url_resserver_Private; break;
		}
		// Any platform other than iPhone counts as Android, the editor included.
		m_Platform = Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android";
		// The platform folder is appended to the base address, e.g. base + "/iOS".
		m_url_ResourceServer = string.Format("{0}/{1}", prop_ResourceServerURL, m_Platform);
	}

	void Update()
	{
		// Requesters not yet created are skipped, so Update can run before Initialize.
		if (m_TcpRequester != null)
			m_TcpRequester.Update(Time.deltaTime);
		if (m_HttpRequester != null)
			m_HttpRequester.Update(Time.deltaTime);
	}

	/// 로그인 후 유저 접근 정보 설정 (토큰 갱신 요청이 먼저 나간다)
	public void SetUserInfo(long arg_UserKey, string arg_UUID)
	{
		// Must come after Initialize; before it, the requesters are null and this throws
		// NullReferenceException.
		m_HttpRequester.UserKey = arg_UserKey;
		m_TcpRequester.SetUserAccessInfo(arg_UserKey, arg_UUID);
	}

	void OnChangedUserToken(long arg_UserKey, string arg_UserToken)
	{
		// Copies each new token from the TCP side into the HTTP requester, so both use the same
		// credentials.
		m_HttpRequester.UserToken = arg_UserToken;
	}

	void OnRequesterError(FOMTcpRequester.FOMTcpRequesterError arg_Error, BinaryPacket<VELROVIK.ClientServerPacket.ToClient.SystemError> arg_SystemError)
	{
		// Logs result 0 when no system error packet came with the error.
		Debug.LogError(string.Format("[NetworkManager] request failed : {0} {1}", arg_Error, arg_SystemError != null ? arg_SystemError.Data.ResultNumber : 0));
	}

	/// 유저 패킷 요청
	public bool Send<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET arg_Request, PacketParserObjectEx<BinaryPacket<RESPONSE_PACKET>, PacketBinaryHeader, RESPONSE_PACKET>.PacketHandler arg_Handler)
		where REQUEST_PACKET : IPacketData, new()
		where RESPONSE_PACKET : IPacketData, new()
	{
		if (m_TcpRequester == null)
			return false;

		m_TcpRequester.Send<REQUEST_PACKET, RESPONSE_PACKET>(arg_Request, arg_Handler);
		return true;
	}

	/// 시스템 패킷 요청 (유저 인증 전)
	public bool SendSystemPacket<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET arg_Request, PacketParserObjectEx<BinaryPacket<RESPONSE_PACKET>, PacketBinaryHeader, RESPONSE_PACKET>.PacketHandler arg_Handler)
		where REQUEST_PACKET : IPacketData, new()
		where RESPONSE_PACKET : IPacketData, new()
	{
		return Send<REQUEST_PACKET, RESPONSE_PACKET>(arg_Request, arg_Handler);
	}

	/// 유저키, UUID 를 싣는 시스템 패킷 요청
	public bool SendUserSystemPacket<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET arg_Request, PacketParserObjectEx<BinaryPacket<RESPONSE_PACKET>, PacketBinaryHeader, RESPONSE_PACKET>.PacketHandler arg_Handler)
		where REQUEST_PACKET : IPacketData, new()
		where RESPONSE_PACKET : IPacketData, new()
	{
		return Send<REQUEST_PACKET, RESPONSE_PACKET>(arg_Request, arg_Handler);
	}

	/// 주기적으로 확인하는 요청 등록
	public bool Regist<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET arg_Request, PacketParserObjectEx<BinaryPacket<RESPONSE_PACKET>, PacketBinaryHeader, RESPONSE_PACKET>.PacketHandler arg_Handler)
		where REQUEST_PACKET : IPacketData, new()
		where RESPONSE_PACKET : IPacketData, new()
	{
		return Send<REQUEST_PACKET, RESPONSE_PACKET>(arg_Request, arg_Handler);
	}

	/// 친구 웹 페이지(.aspx) 요청
	public void HttpSend<REQUEST_PACKET, RESPONSE_PACKET>(string arg_PageName, REQUEST_PACKET arg_Request, FOMHttpRequester.CompleteResponse<RESPONSE_PACKET> arg_Handler)
		where REQUEST_PACKET : IToServerWithHttp, new()
		where RESPONSE_PACKET : IToClientWithHttp, new()
	{
		m_HttpRequester.SendRequestCallback<REQUEST_PACKET, RESPONSE_PACKET>(arg_PageName, arg_Request, arg_Handler);
	}

	public void ValidateInternetState(Execution.Delegate arg_Delegate)
	{
		// Passes true whenever any network is reachable, carrier or local.
		arg_Delegate(Application.internetReachability != NetworkReachability.NotReachable);
	}

	/// 서버 상태 (JSON "State") 를 리소스 서버에서 읽는다
	public void ValidateServerState(Execution.Delegate arg_Delegate)
	{
		// Reads from the base address without the platform folder.
		StartCoroutine(cr_ReadText("ServerState.cfg", arg_Delegate));
	}

	/// 서버 버전 (JSON "Version") 을 리소스 서버에서 읽는다
	public void ValidateVersion(Execution.Delegate arg_Delegate)
	{
		StartCoroutine(cr_ReadText("Version.cfg", arg_Delegate));
	}

	/// <summary>
	/// Sets up the resource address itself if Initialize has not run, then calls the delegate with
	/// (true, text) on success or (false, error text) on failure.
	/// </summary>
	IEnumerator cr_ReadText(string arg_FileName, Execution.Delegate arg_Delegate)
	{
		if (prop_ResourceServerURL == null)
			SetResourceServer(Resources.Load("DevSettings/DevSettings") as DevSettingsSO);

		WWW www_This = new WWW(string.Format("{0}/{1}", prop_ResourceServerURL, arg_FileName));
		// Waits for the download to finish before checking the error.
		yield return www_This;

		if (www_This.error == null)
			arg_Delegate(true, www_This.text);
		else
			arg_Delegate(false, www_This.error);
	}
}
