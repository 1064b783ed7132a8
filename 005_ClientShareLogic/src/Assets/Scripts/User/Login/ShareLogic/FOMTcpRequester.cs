/*
 * Queues request packets and sends them one at a time over a ConnectionlessNormal link, matching
 * each incoming response to the request at the head of the queue. Send appends caller requests,
 * while internal follow-ups (token refresh, version check, relocation, login token refresh) are
 * pushed to the front so they go out before anything already waiting. Update is driven by the
 * caller with a frame delta: it counts down retry cooldowns, stamps the current user token into
 * the head request, sends that request when the link is idle and pumps the link. Server
 * SystemError packets, unexpected responses and link errors share one retry counter; once retries
 * run out or a code is not handled, the whole queue is cleared and the error goes to the error
 * callback and the optional failed observer. Responses of the account-creation and login types are
 * intercepted so the user key and UUID are captured before the caller's handler sees them.
 */
using System;
using System.IO;
using System.Security.Cryptography;

using SyleRen;
using SyleRen.DesignPattern;
using SyleRen.Network;
using SyleRen.Network.Tcp;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

using SyleRen.Encript;

using ShareLogic.FOMPacketEncripter;


// ---------------------------------------------------------------------------
namespace ShareLogic
{
	/// <summary>
	/// Request Packet 송 수신을 담당한다.
	/// 자세하게는 Tcp 연결과 User 관리를 담당한다
	/// </summary>

	public class FOMTcpRequester
	{
		/// <summary>
		/// FOMTcpRequester에 Request 도중 에러가 발생하였을 경우 호출된다.
		/// </summary>
		/// <param name="error"> FOMTcpRequester에서 발생한 내부적 에러 </param>
		/// <param name="systemErrorPacket"> 서버로 부터 수신한 SystemError 패킷 </param>
		public delegate void CallbackError( FOMTcpRequesterError error, BinaryPacket<SystemError> systemErrorPacket );
		/// <summary>
		/// Optional second error sink. Unlike callbackErrorHandler it is null-checked, and it is
		/// also the target of CallResponseNotSuccess.
		/// </summary>
		private CallbackFailedObserver failedObserver = null;
		public CallbackFailedObserver FailedObserver 
		{ set{ this.failedObserver = value; } }
		
		/// <summary>
		/// CallbackSystemError 에서 처리 후 반환하는 타입
		/// </summary>
		public enum FOMTcpRequesterError
		{
			/// <summary>
			/// Produced only by CallbackNetworkError when the link reports NONE; even then the link
			/// is reset and a retry is counted.
			/// </summary>
			NONE,
			UNKNOWN,
			
			FAILED_CONNECT,				// 연결 자체가 실패
			NETWORK_UNSTABLE,			// 연결 패킷 앞뒤 구조가 깨진 상태
			SERVER_STATE_UNSTABLE,		// vesrion check 등에서 문제가 발생한 상태
			RESPONSE_SYSTEM_ERROR,		// 처리하지 못한 SystemError 패킷이 반환된 상태
			NOT_SUPPORT_PACKET,			// 수신한 패킷을 처리하지 못한 상태
			/// <summary>
			/// Raised only from SystemErrorProcess when code 702 keeps arriving after
			/// retryLimitCount retries; link failures report their mapped code instead.
			/// </summary>
			FAILED_REQUEST,				// 패킷 요청 재시도 횟수 초과
		}

		/// <summary>
		/// Tells a CallbackFailedObserver which of its nullable arguments are filled.
		/// </summary>
		public enum FailedCategoryTypes
		{
			FOM_TCP_REQUESTER_ERROR,				// FOMTcpRequester 에서 체크한 에러
			RESPONSE_NOT_SUCCESS,					// 서버로 protocol 요청이 성공하였지만, 그 결과가 ResultNumber 가 0이 아닐 경우
		}

		/// <summary>
		/// Both serializers are handed to the network. Here only the response serializer's
		/// DataSerializer is used, for both the default parse and the per-request parse.
		/// </summary>
		private readonly PacketSerializer<PacketBinaryHeader> requestPacketSerializer;
		private readonly PacketSerializer<PacketBinaryHeader> responsePacketSerializer;
		/// <summary>
		/// Optional. It is called with the key and the new token after each successful
		/// AccessInfoResponse, before the host is switched.
		/// </summary>
		private readonly ChangedUserToken changeUserTokenReceiver;
		/// <summary>
		/// Written into the header of every request this instance builds; it is set once in the
		/// constructor.
		/// </summary>
		private byte sendPacketEncriptType;
		/// <summary>
		/// Supplies the m_EntriptKey of each header at the moment the request is enqueued, not when
		/// it is sent.
		/// </summary>
		private FOMPacketEncripter.FOMPacketEncripterStore.EncriptRandomKeyGenerator encriptRandomKeyGenerator = null;

		public delegate void ChangedUserToken( long userKey, string userToken );
		
		/// <summary>
		/// 해당 요청에 대한 응답 패킷이 반환 됬을 때 호출되는 콜백의 대상을 Response 패킷의 핸들러로 처리하지 않고
		/// 가로채서 처리한다
		/// </summary>
		/// <param name="response"> 서버로 부터 수신한 Response 패킷 </param>
		/// <param name="originalHandler"> Request 를 보낼 때 등록된 콜백 대상 </param>
		public delegate void InterceptHandler< INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET >( BinaryPacket<INTERCEPT_RESPONSE_PACKET> response, PacketParserObjectEx<BinaryPacket<ORIGINAL_RESPONSE_PACKET>, PacketBinaryHeader, ORIGINAL_RESPONSE_PACKET>.PacketHandler originalHandler )
			where INTERCEPT_RESPONSE_PACKET : IPacketData, new()
			where ORIGINAL_RESPONSE_PACKET : IPacketData, new();
		
		/// <summary>
		/// For FOM_TCP_REQUESTER_ERROR the error is set, and the SystemError is set only when a
		/// server or synthesized packet exists. For RESPONSE_NOT_SUCCESS only the result number is
		/// set.
		/// </summary>
		public delegate void CallbackFailedObserver ( FailedCategoryTypes failedCategoryType, FOMTcpRequesterError? error, SystemError? systemErrorPacket, int? responseNonSuccessNumber );
		

		// Network Member

		private ConnectionlessNormal network = null;
		/// <summary>
		/// Update, Send, Reset, ClearUserAccessInfo and the query properties serialize on this
		/// object.
		/// </summary>
		private object lockObject;
		private long lastRecievedTransactionSerial;
		
		// Request Queue

		private PacketParserWithExcutorEx<PacketBinaryHeader> defaultParser = null;
		/// <summary>
		/// CallError invokes this without a null check, so the constructor's callbackError must not
		/// be null.
		/// </summary>
		private readonly CallbackError callbackErrorHandler;
		/// <summary>
		/// While this is positive, Update only counts it down and neither sends nor pumps the link.
		/// It is set by retries, by code 702 and by a successful relocation.
		/// </summary>
		private TimeSpan coolDownLeftTime = TimeSpan.Zero;
		/// <summary>
		/// The head is the request in flight. It leaves the queue only when a response matching its
		/// id is parsed, or when ClearQueueEndCallError empties the queue.
		/// </summary>
		private System.Collections.Generic.LinkedList<IRequestItem> requestQueue = null;
		
		// UserToken

		private UserAccessInfo userAccessInfo = null;
		
		// Version

		private int contentsVersion = 0;
		private int logicVersion = 0;
		/// <summary>
		/// Read when a request header is built, so a change affects only requests enqueued
		/// afterwards, not ones already queued.
		/// </summary>
		public int ContentsVersion { get{ return contentsVersion; } set{ contentsVersion = value; } }
		public int LogicVersion { get{ return logicVersion; } set{ logicVersion = value; } }
				
		// Retry
		
		private readonly int retryLimitCount;
		/// <summary>
		/// Cooldown applied after a link error; code 702 and relocation use a fixed one second
		/// instead.
		/// </summary>
		private readonly TimeSpan retryCooldownTime;
		/// <summary>
		/// Shared by link errors and code 702. It returns to zero after any parsed response and
		/// whenever the queue is cleared.
		/// </summary>
		private int retryCount = 0;
		
		// Relocate
		
		private readonly string masterHost;
		private readonly int masterPort;

		/// <summary>
		/// retryCooldownTime is read as seconds. networkTimeout and keepConnectionTime are passed
		/// to ConnectionlessNormal unchanged.
		/// </summary>
		public FOMTcpRequester( string host, int port, int conectionBufferSize, int socketReceiveBufferSize, double networkTimeout, double retryCooldownTime, int retryLimitCount, double keepConnectionTime, PacketSerializer<PacketBinaryHeader> requestPacketSerializer, PacketSerializer<PacketBinaryHeader> responsePacketSerializer, CallbackError callbackError, ChangedUserToken changeUserTokenReceiver = null )
		{
			this.lockObject = new object();
			// The seed comes from a cryptographic source, so each instance's key sequence starts
			// at a different point.
			this.encriptRandomKeyGenerator = new FOMPacketEncripter.FOMPacketEncripterStore.EncriptRandomKeyGenerator( new System.Random( FOMTcpRequester.CreateRandomSeed() ) );
			this.sendPacketEncriptType = 1;
			
			this.retryCooldownTime = TimeSpan.FromSeconds( retryCooldownTime );
			this.retryLimitCount = retryLimitCount;

			this.requestPacketSerializer = requestPacketSerializer;
			this.responsePacketSerializer = responsePacketSerializer;
			
			this.changeUserTokenReceiver = changeUserTokenReceiver;

			this.retryCount = 0;

			this.callbackErrorHandler = callbackError;

			// The network reports back through CallbackNetworkReceived and CallbackNetworkError,
			// so both run against this instance's queue and retry state.
			this.network = new ConnectionlessNormal( host, port, conectionBufferSize, socketReceiveBufferSize, networkTimeout, keepConnectionTime, requestPacketSerializer, responsePacketSerializer, this.CallbackNetworkReceived, this.CallbackNetworkError, FOMPacketEncripter.FOMPacketEncripterStore.CreateClientSendEncriptStore(), FOMPacketEncripter.FOMPacketEncripterStore.CreateClientRecvDecriptStore() );

			this.userAccessInfo = null;
			
			this.masterHost = host;
			this.masterPort = port;
			
			this.defaultParser = new PacketParserWithExcutorEx<PacketBinaryHeader>();
			this.requestQueue = new System.Collections.Generic.LinkedList<IRequestItem>();
			this.coolDownLeftTime = TimeSpan.Zero;
			// Must exist before InitSystemRegist, which registers the login and account-creation
			// intercepts into it.
			this.interceptReuqestBuilder = new InterceptRequestBuilder();
			
			this.InitSystemRegist();
		}
		/// <summary>
		/// Resets the link when the instance is collected. This runs on the finalizer thread and
		/// does not take lockObject.
		/// </summary>
		~FOMTcpRequester()
		{
			if( this.network != null )
				this.network.Reset();
			this.network = null;
		}

		/// <summary>
		/// Draws four bytes from RNGCryptoServiceProvider and reads them as one Int32, which can be
		/// negative. That value seeds the System.Random used for header keys.
		/// </summary>
		private static int CreateRandomSeed()
		{
			byte[] seed = new byte[4];
			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
			rng.GetBytes( seed );
			return BitConverter.ToInt32( seed, 0 );
		}

		/// <summary>
		/// Empty before SetUserAccessInfo, after ClearUserAccessInfo, and until the first
		/// successful AccessInfoResponse stores a token.
		/// </summary>
		public string UserToken
		{
			get
			{
				lock( this.lockObject )
				{
					if( this.userAccessInfo == null )
						return string.Empty;
				
					return this.userAccessInfo.UserToken;
				}
			}
		}
		
		/// <summary>
		/// With a one-second cooldown and deltaTime 0.4, three calls leave 0.6, 0.2 and -0.2 and
		/// return early. The fourth call finds the value no longer positive, so it sends and pumps.
		/// </summary>
		public void Update( double deltaTime )
		{
			lock( this.lockObject )
			{
				if( TimeSpan.Zero < this.coolDownLeftTime )
				{
					this.coolDownLeftTime -= TimeSpan.FromSeconds( deltaTime );
					return;
				}
				
				// Sends only when the link has nothing outgoing or pending and the queue is not
				// empty. The head is not removed here, so after a reset it is sent again on a
				// later call.
				if( false == this.network.IsSendQueueOrWaitingReceive && 0 < this.requestQueue.Count )
				{
					// Check user access info
					if( this.userAccessInfo != null )
						this.requestQueue.First.Value.SetUserToken( this.userAccessInfo.UserToken );
					
					// The token is written just before sending because a refresh may have replaced
					// it while the request waited in the queue.
					this.network.Send( this.requestQueue.First.Value.RequestPacket );
				}

				// Pumps the link even on frames when nothing new is sent.
				this.network.Update( deltaTime );
			}
		}
		
		/// <summary>
		/// Called after a successful login, account creation or login token refresh. It replaces
		/// the identity with an empty token and queues a token refresh ahead of everything else.
		/// </summary>
		public void SetUserAccessInfo( long userKey, string uuid )
		{
			this.userAccessInfo = new UserAccessInfo();
			this.userAccessInfo.UserKey = userKey;
			this.userAccessInfo.UserUUID = uuid;
			this.userAccessInfo.UserToken = string.Empty;

			// Request Refresh User Eoken
			lock( this.lockObject )
			{
				// With an empty UUID nothing is queued, and the token stays empty.
				this.RequestRefreshUserToken( userKey, uuid );
			}
		}

		/// <summary>
		/// Only the stored identity is dropped; queued requests and the link are untouched. Update
		/// stops stamping a token into outgoing requests.
		/// </summary>
		public void ClearUserAccessInfo()
		{
			lock( this.lockObject )
			{
				this.userAccessInfo = null;
			}
		}

		/// <summary>
		/// Resets only the link and the cooldown. The queue, retry count and user identity are
		/// kept, so the head request is sent again by Update.
		/// </summary>
		public void Reset()
		{
			lock( this.lockObject )
			{
				this.network.Reset();
				
				this.coolDownLeftTime = TimeSpan.Zero;
			}
		}

		/// <summary>
		/// Request Queue 에 아직 처리되지 않는 요청이 존재하는 지 확인
		/// </summary>
		public bool IsRservedRequestQueue
		{
			get
			{
				lock( this.lockObject )
				{
					return ( 0 < this.requestQueue.Count );
				}
			}
		}
		
		/// <summary>
		/// 서버와 연결이 되었는지 연결 상태를 반환
		/// </summary>
		private bool IsConnected
		{
			get
			{
				lock( this.lockObject )
				{
					return this.network.IsConnected;
				}
			}
		}

		/// <summary>
		/// Maps response types to interceptors. Send consults it so a caller asking for an
		/// intercepted response type gets a wrapped queue item.
		/// </summary>
		private InterceptRequestBuilder interceptReuqestBuilder;
		/// <summary>
		/// 특정 작업이 완료되었을 때 반환되는 Response 패킷에 대한 콜백을 숨기고, specifiedHandler 를 추가로 콜백받는 작업 큐를 생성한다
		/// </summary>
		private void SendPrioritSystemHideInterceptPacket< REQUEST_PACKET, INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET >( REQUEST_PACKET packetData, InterceptHandler< INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET > interceptResponseHandler, PacketParserObjectEx< BinaryPacket< ORIGINAL_RESPONSE_PACKET >, PacketBinaryHeader, ORIGINAL_RESPONSE_PACKET >.PacketHandler originalHandler )
			where REQUEST_PACKET : IPacketData, new()
			where INTERCEPT_RESPONSE_PACKET : IPacketData, new()
			where ORIGINAL_RESPONSE_PACKET : IPacketData, new()
		{
			// Request Queue 에 요청 추가
			IRequestItem requestItem = RequestItemWithIntercept< REQUEST_PACKET, INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET >.CreateRequestItem( new BinaryPacket< REQUEST_PACKET>( new PacketBinaryHeader() { m_PacketId = packetData.packet_id, m_LogicVersion = this.logicVersion, m_ContentsVersion = this.contentsVersion, m_EncriptType = this.sendPacketEncriptType, m_EntriptKey = this.encriptRandomKeyGenerator.Next(), m_PacketSize = 0 }, packetData ), interceptResponseHandler, originalHandler );
			this.requestQueue.AddFirst( requestItem );

			return;
		}
		
		/// <summary>
		/// 요청을 큐에 추가한다. 응답 패킷이 오면 handler 가 호출된다 (가로채기가 등록된 응답이면 가로챈 뒤 전달)
		/// </summary>
		public void Send< REQUEST_PACKET, RESPONSE_PACKET >( REQUEST_PACKET packetData, PacketParserObjectEx< BinaryPacket< RESPONSE_PACKET >, PacketBinaryHeader, RESPONSE_PACKET >.PacketHandler handler )
			where REQUEST_PACKET : IPacketData, new()
			where RESPONSE_PACKET : IPacketData, new()
		{
			lock( this.lockObject )
			{
				// The header is fixed at enqueue time. Versions, encrypt type and a fresh key are
				// captured now, and the size is left at zero here.
				BinaryPacket< REQUEST_PACKET > requestPacket = new BinaryPacket< REQUEST_PACKET >( new PacketBinaryHeader() { m_PacketId = packetData.packet_id, m_LogicVersion = this.logicVersion, m_ContentsVersion = this.contentsVersion, m_EncriptType = this.sendPacketEncriptType, m_EntriptKey = this.encriptRandomKeyGenerator.Next(), m_PacketSize = 0 }, packetData );
				// Create returns null when no interceptor is registered for RESPONSE_PACKET, which
				// falls back to a plain item calling handler directly.
				IRequestItem requestItem = this.interceptReuqestBuilder.Create( requestPacket, handler ) ?? RequestItem< REQUEST_PACKET >.CreateRequestItem( requestPacket, handler );
				// Caller requests go to the back, behind internal follow-ups that were pushed to
				// the front.
				this.requestQueue.AddLast( requestItem );
			}
		}

		// Master Server

		private void ChangeHost( string host, int port )
		{
			// Redirects the same link; the queue is kept, so pending requests go to the new host.
			this.network.ChangeHost( host, port );
		}

		// 각종 에러 핸들링

		private void InitSystemRegist()
		{
			// The default parser is tried on every received packet before the head request's own
			// parser; SystemError is the only type it handles.
			this.defaultParser.Regist< BinaryPacket< SystemError >, SystemError >( this.Handle_SystemError );
			
			// Each response type may be registered once, because the builder's table uses
			// Dictionary.Add.
			this.interceptReuqestBuilder.Regist< CreateAccountResponse >( this.InterceptHandle_CreateAccountResponse );
			this.interceptReuqestBuilder.Regist< LoginAccountResponse >( this.InterceptHandle_LoginAccountResponse );
		}
		
		/// <summary>
		/// Drops every pending request without calling its handler, resets the retry count, then
		/// reports.
		/// </summary>
		private void ClearQueueEndCallError( FOMTcpRequesterError error, BinaryPacket<SystemError> systemPacket = null )
		{
			this.retryCount = 0;
			this.requestQueue.Clear();
			this.CallError( error, systemPacket );
		}
		
		private void CallError( FOMTcpRequesterError error, BinaryPacket<SystemError> systemPacket = null )
		{
			// The observer is told first, then the mandatory error callback.
			this.failedObserver?.Invoke( FailedCategoryTypes.FOM_TCP_REQUESTER_ERROR, error, systemPacket?.Data, null );

			this.callbackErrorHandler( error, systemPacket );
		}

		/// <summary>
		/// Reports only to the observer, not to callbackErrorHandler.
		/// </summary>
		private void CallResponseNotSuccess( int resultNumber )
		{
			this.failedObserver?.Invoke( FailedCategoryTypes.RESPONSE_NOT_SUCCESS, null, null, resultNumber );
		}
		
		private bool RequestRefreshUserToken( long userKey, string uuid )
		{
			AccessInfoRequest request = new AccessInfoRequest(); 

			if( string.IsNullOrEmpty( uuid ) )
				return false;

			request.AccountUUID = uuid;
			request.UserKey = userKey;

			// The request is pushed to the front with a null original handler.
			// InterceptHandle_AccessInfoResponse acts on the reply and ignores that handler.
			SendPrioritSystemHideInterceptPacket<AccessInfoRequest, AccessInfoResponse, AccessInfoResponse>( request, this.InterceptHandle_AccessInfoResponse, null );

			return true;
		}
		
		private void Handle_AccessInfoRelocate( BinaryPacket< AccessInfoRelocationResponse > packet, PacketParserObjectEx< BinaryPacket< AccessInfoRelocationResponse >, PacketBinaryHeader, AccessInfoRelocationResponse >.PacketHandler originalHandler )
		{
			// Reply to the relocation request queued by Handle_VersionCheck for code 108.
			switch( packet.Data.ResultNumber )
			{
				case 0:
					// Waits one second, then queues a fresh token refresh for the same stored
					// identity.
					this.coolDownLeftTime = TimeSpan.FromSeconds( 1.0 );
					this.RequestRefreshUserToken( this.userAccessInfo.UserKey, this.userAccessInfo.UserUUID );
					return;
				case 102:
				case 103:
				{
					var systemError = new SystemError();
					systemError.ResultNumber = packet.Data.ResultNumber;
					var dummyPacket = FOMTcpRequester.CreateDummyPacket( packet.Header, systemError );
					// Handled like a server SystemError. These two codes are not special in
					// SystemErrorProcess, so they end in RESPONSE_SYSTEM_ERROR with the queue
					// cleared.
					SystemErrorProcess(dummyPacket);
				}
					return;
				default:
					// Any other result aborts the queue as SERVER_STATE_UNSTABLE.
					this.ClearQueueEndCallError( FOMTcpRequesterError.SERVER_STATE_UNSTABLE );
					break;
			}
		}

		/// <summary>
		/// Reply to the version check that Handle_SystemError queues for codes 102 and 103. On most
		/// results the request that drew the SystemError is still queued behind it.
		/// </summary>
		private void Handle_VersionCheck( BinaryPacket< VersionCheckResponse > packet, PacketParserObjectEx< BinaryPacket< VersionCheckResponse >, PacketBinaryHeader, VersionCheckResponse >.PacketHandler originalHandler )
		{
			switch( packet.Data.ResultNumber )
			{
				case 0:	// 성공
					// AccessServerAddress is expected as host:port; for example "alpha:7001"
					// becomes ChangeHost("alpha", 7001). An empty address keeps the current host.
					if( false == string.IsNullOrEmpty( packet.Data.AccessServerAddress ) )
					{
						string[] hostStrings = packet.Data.AccessServerAddress.Split( ':' );
						ChangeHost( hostStrings[0], int.Parse( hostStrings[1] ) );
					}
					break;
				case 102:
				case 103:
				case 1004:
				case 1010:
				case 1022:
				{
					SystemError systemError = new SystemError();
					systemError.ResultNumber = packet.Data.ResultNumber;
					BinaryPacket<SystemError> dummyPacket = FOMTcpRequester.CreateDummyPacket( packet.Header, systemError );
					// These codes abort the queue with a SystemError carrying the same result
					// number, built from this reply's header.
					this.ClearQueueEndCallError( FOMTcpRequesterError.RESPONSE_SYSTEM_ERROR, dummyPacket );
				}
					break;
				case 108:
				{
					AccessInfoRelocationRequest request = new AccessInfoRelocationRequest();
					request.UserKey = this.userAccessInfo.UserKey;
					request.AccountUUID = this.userAccessInfo.UserUUID;

					// Code 108 asks for relocation ahead of the waiting request; the reply goes to
					// Handle_AccessInfoRelocate.
					SendPrioritSystemHideInterceptPacket<AccessInfoRelocationRequest, AccessInfoRelocationResponse, AccessInfoRelocationResponse>(request, this.Handle_AccessInfoRelocate, null);
				}
			        break;
				default: // 확인되지 않은 ResultNumber
					// Any other result aborts the queue as SERVER_STATE_UNSTABLE.
					this.ClearQueueEndCallError( FOMTcpRequesterError.SERVER_STATE_UNSTABLE );
					break;
			}
		}

		/// <summary>
		/// Runs through the default parser for any SystemError packet. Returning from here makes
		/// CallbackNetworkReceived leave the head request queued.
		/// </summary>
		private void Handle_SystemError( BinaryPacket<SystemError> packet )
		{
			switch( packet.Data.ResultNumber )
			{
			case 102:
			case 103:
            // With a known identity the server is asked for a version check before anything else.
            // Without one, these codes go straight to SystemErrorProcess and abort the queue.
            if (null != userAccessInfo)
            {
                // Check Inspection
                VersionCheckRequest request = new VersionCheckRequest();
                request.UserKey = userAccessInfo.UserKey;
                request.AccountUUID = userAccessInfo.UserUUID;

                SendPrioritSystemHideInterceptPacket<VersionCheckRequest, VersionCheckResponse, VersionCheckResponse>(request, Handle_VersionCheck, null);
            }
            else
            {
                SystemErrorProcess(packet);
            }
            break;
			default:
            SystemErrorProcess(packet);
            break;
			}
		}

		/// <summary>
		/// Shared by server SystemErrors and the synthesized ones. Any code not named here aborts
		/// the queue with RESPONSE_SYSTEM_ERROR; for example, code 106 from an unexpected response
		/// lands there.
		/// </summary>
		private void SystemErrorProcess(BinaryPacket<SystemError> packet)
		{
			switch (packet.Data.ResultNumber)
			{
			case 105:
			case 107:
				
				// Codes 105 and 107 trigger a token refresh when an identity is known. Otherwise
				// the queue is aborted as UNKNOWN.
				if (null != this.userAccessInfo)
					this.RequestRefreshUserToken(userAccessInfo.UserKey, userAccessInfo.UserUUID);
				else
					this.ClearQueueEndCallError(FOMTcpRequesterError.UNKNOWN);
				return;
			case 702:
				// With retryLimitCount 3, the first three 702 codes each cost one second and a
				// link reset. A fourth consecutive one, with no parsed response in between, aborts
				// with FAILED_REQUEST.
				if (this.retryLimitCount > this.retryCount)
				{
					this.retryCount++;
					this.coolDownLeftTime = TimeSpan.FromSeconds(1.0);
					this.network.Reset();
				}
				else
				{
					this.ClearQueueEndCallError(FOMTcpRequesterError.FAILED_REQUEST, packet);
				}
				return;
			}
			this.ClearQueueEndCallError(FOMTcpRequesterError.RESPONSE_SYSTEM_ERROR, packet);
		}
		
		// AccountInfoProtocol Handle

		private void InterceptHandle_CreateAccountResponse( BinaryPacket<CreateAccountResponse> packet, PacketParserObjectEx< BinaryPacket< CreateAccountResponse >, PacketBinaryHeader, CreateAccountResponse >.PacketHandler originalHandler )
		{
			// Only a zero result stores the new identity, which queues a token refresh. The
			// caller's handler gets the packet either way.
			if( packet.Data.ResultNumber == 0 )
			{
				this.SetUserAccessInfo( packet.Data.UserKey, packet.Data.UUID );
			}

			originalHandler( packet );
		}

		private void InterceptHandle_LoginAccountResponse( BinaryPacket<LoginAccountResponse> packet, PacketParserObjectEx< BinaryPacket< LoginAccountResponse >, PacketBinaryHeader, LoginAccountResponse >.PacketHandler originalHandler )
		{
			// The caller's handler is called directly on success and on unlisted results. On
			// Relocate it is called later, from the refresh reply.
			switch( (LoginAccountResponse.LoginAccountResult)packet.Data.ResultNumber )
			{
				case LoginAccountResponse.LoginAccountResult.Success:
				{
					this.SetUserAccessInfo( packet.Data.UserKey, packet.Data.UUID );

					originalHandler( packet );
				}
					return;
				case LoginAccountResponse.LoginAccountResult.Relocate:
				{
					// Same host:port format as in Handle_VersionCheck. The split result is indexed
					// without a length check.
					string[] hostStrings = packet.Data.AccessServerAddress.Split(':');
					this.ChangeHost( hostStrings[0], int.Parse( hostStrings[1] ) );

					LoginAccountRefreshUserTokenRequest request = new LoginAccountRefreshUserTokenRequest();
					request.UserKey = packet.Data.UserKey;
					request.AccountUUID = packet.Data.UUID;

					// The caller's LoginAccountResponse handler travels with this request, so the
					// caller still gets a login response, converted from the refresh reply.
					SendPrioritSystemHideInterceptPacket<LoginAccountRefreshUserTokenRequest, LoginAccountRefreshUserTokenResponse, LoginAccountResponse>( request, this.InterceptHandle_LoginAccountRefreshUserTokenResponse, originalHandler );
				}
					return;
				default:
				{
					originalHandler( packet );
				}
					return;
			}
		}

		/// <summary>
		/// Converts the refresh reply into the LoginAccountResponse the original login caller
		/// expects, copying the header from the refresh reply.
		/// </summary>
		private void InterceptHandle_LoginAccountRefreshUserTokenResponse( BinaryPacket<LoginAccountRefreshUserTokenResponse> packet, PacketParserObjectEx< BinaryPacket< LoginAccountResponse >, PacketBinaryHeader, LoginAccountResponse >.PacketHandler originalHandler )
		{
			switch( (LoginAccountRefreshUserTokenResponse.ResultCode)packet.Data.ResultNumber )
			{
				case LoginAccountRefreshUserTokenResponse.ResultCode.Success:
				{
					// On success the identity is stored and a token refresh is queued before the
					// caller is told.
					this.SetUserAccessInfo( packet.Data.UserKey, packet.Data.AccountUUID );

					LoginAccountResponse response = new LoginAccountResponse();
					response.ResultNumber = (int)LoginAccountResponse.LoginAccountResult.Success;
					response.UserKey = packet.Data.UserKey;
					response.UUID = packet.Data.AccountUUID;
					response.ServiceSerial = packet.Data.ServiceSerial;
					
					BinaryPacket<LoginAccountResponse> dummyPacket = FOMTcpRequester.CreateDummyPacket( packet.Header, response );
					originalHandler( dummyPacket );
				}
					return;
				case LoginAccountRefreshUserTokenResponse.ResultCode.Fail:
				{
					LoginAccountResponse response = new LoginAccountResponse();
					// A Fail reply reaches the caller as NotFoundAccount, with no user key or UUID
					// filled.
					response.ResultNumber = (int)LoginAccountResponse.LoginAccountResult.NotFoundAccount;

					BinaryPacket<LoginAccountResponse> dummyPacket = FOMTcpRequester.CreateDummyPacket( packet.Header, response );
					originalHandler( dummyPacket );
				}
					return;
				default:
				{
					LoginAccountResponse response = new LoginAccountResponse();
					// Any other code reaches the caller as a plain Fail.
					response.ResultNumber = (int)LoginAccountResponse.LoginAccountResult.Fail;

					BinaryPacket<LoginAccountResponse> dummyPacket = FOMTcpRequester.CreateDummyPacket( packet.Header, response );
					originalHandler( dummyPacket );
				}
					return;
			}
		}

		/// <summary>
		/// Reply to every AccessInfoRequest. It writes into userAccessInfo, so it expects the
		/// identity set when the request was queued to still be there.
		/// </summary>
		private void InterceptHandle_AccessInfoResponse( BinaryPacket<AccessInfoResponse> packet, PacketParserObjectEx< BinaryPacket< AccessInfoResponse >, PacketBinaryHeader, AccessInfoResponse >.PacketHandler originalHandler )
		{
			switch( packet.Data.ResultNumber )
			{
				case 0:
				{
					// The token is stored before the receiver is notified, so the receiver and
					// later Update calls see the new token.
					this.userAccessInfo.UserToken = packet.Data.UserToken;
				
					string[] hostStrings = packet.Data.AccessServerAddress.Split(':');

					if(null != this.changeUserTokenReceiver)
						this.changeUserTokenReceiver(this.userAccessInfo.UserKey, this.userAccessInfo.UserToken);
				
					// The host from the reply is applied last. The split result is indexed without
					// a length check.
					this.ChangeHost( hostStrings[0], int.Parse( hostStrings[1] ) );
				}
					return;
				case (int)AccessInfoResponse.ErrorCode.UserKeyInvalid:
					this.ClearQueueEndCallError( FOMTcpRequesterError.UNKNOWN );
					return;
				case 102:
				case 103:
				case 1004:
				case 1010:
				case 1022:
				{
					SystemError systemError = new SystemError();
					systemError.ResultNumber = packet.Data.ResultNumber;
					BinaryPacket<SystemError> dummyPacket = FOMTcpRequester.CreateDummyPacket( packet.Header, systemError );
					// These codes abort the queue with a SystemError that carries the reply's
					// result number.
					this.ClearQueueEndCallError( FOMTcpRequesterError.RESPONSE_SYSTEM_ERROR, dummyPacket );
				}
					return;
				default:
					this.ClearQueueEndCallError( FOMTcpRequesterError.UNKNOWN );
					return;
			}
		}
		
		/// <summary>
		/// 더미 패킷을 생성하기 위한 함수
		/// </summary>
		/// <param name="baseHeader"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		private static BinaryPacket<PACKET_DATA> CreateDummyPacket<PACKET_DATA>( PacketBinaryHeader baseHeader, PACKET_DATA data ) where PACKET_DATA : IPacketData, new()
		{
			// The clone keeps versions, encrypt type and key from the base header. Only the packet
			// id is changed, to match the synthesized data, and the size is reset to zero.
			var headerData = baseHeader.Clone();
			
			headerData.m_PacketId    = data.packet_id;
			headerData.PacketSize    = 0;

			return new BinaryPacket<PACKET_DATA>( headerData, data );
		}
		
		// Netowrk Callback
		private bool CallbackNetworkReceived( PacketBinaryHeader header, MemoryStream receivedStream )
		{
			// 큐에 요청이 없는데 받았을 경우
			if( 1 > this.requestQueue.Count )
				throw new ShareLogicInvalidOperationException( "CallbackNetworkReceived, Request Queue Empty" );

			System.Collections.Generic.LinkedListNode<IRequestItem> user = requestQueue.First;
			// The position is saved because the default parser reads the stream first. When that
			// parser reports true, the method returns false and the head request stays queued for
			// another send.
			long position = receivedStream.Position;

			// 파싱 실패
			if (this.defaultParser.Parse(this.responsePacketSerializer.DataSerializer, header, receivedStream))
				return false;

			// 파싱 성공

			this.retryCount = 0;

			// Reaching here means the default parser did not claim the packet, so the head is
			// dequeued before any handler runs. Follow-ups that handlers push to the front
			// therefore go out next.
			IRequestItem requestItem = user.Value;
			requestQueue.Remove( user );  // 큐에서 제거

			// A response is accepted only if its id equals the one recorded for the head request's
			// response type.
			if( requestItem.ResponsePacketId == header.m_PacketId )
			{
				// 예상한 응답일 경우
				if( requestItem.ResponseParser != null )
				{
					// Rewinds to the saved position so the request's own parser reads the same
					// bytes the default parser examined.
					receivedStream.Position = position;
					try
					{
						// When the item was created with no handler its parser is null, and a
						// matching response is dropped without a callback.
						requestItem.ResponseParser.Parse( this.responsePacketSerializer.DataSerializer, header, receivedStream );
					}
					catch(Exception e)
					{
						throw new ShareLogicInvalidOperationException( string.Format("CallbackNetworkReceived, Response Parsing exception : {0}\n{1}", e.Message, e.StackTrace ), e );
					}
				}
			}
			else
			{
				// 예상하지 못한 응답일 경우
				try
				{
					SystemError systemError = new SystemError();
					// A mismatched response is turned into SystemError 106. SystemErrorProcess
					// gives that code no case of its own, so the queue is cleared with
					// RESPONSE_SYSTEM_ERROR.
					systemError.ResultNumber = 106;
				
					// 발생한 에런 작업 후 처리 해주기
					BinaryPacket<SystemError> dummyPacket = FOMTcpRequester.CreateDummyPacket( header, systemError );
					
					this.SystemErrorProcess( dummyPacket );
				}
				catch(Exception e)
				{
					throw new ShareLogicInvalidOperationException( string.Format("CallbackNetworkReceived, Response Call ErrorHandler exception : {0}\n{1}", e.Message, e.StackTrace ), e );
				}
			}
			
			// Returned for any dequeued response, whether it matched or not.
			return true;
		}

		private void CallbackNetworkError( ConnectionlessNormal.ConnectionlessNormalError error )
		{
			// Maps the link's error onto this class's enum. Any value not listed becomes UNKNOWN.
			FOMTcpRequesterError nowError = FOMTcpRequesterError.UNKNOWN;
			switch( error )
			{
				case ConnectionlessNormal.ConnectionlessNormalError.NONE:
					nowError = FOMTcpRequesterError.NONE;
					break;
				case ConnectionlessNormal.ConnectionlessNormalError.UNKOWN:
					nowError = FOMTcpRequesterError.UNKNOWN;
					break;
				case ConnectionlessNormal.ConnectionlessNormalError.FAILED_CONNECT:
					nowError = FOMTcpRequesterError.FAILED_CONNECT;
					break;
				case ConnectionlessNormal.ConnectionlessNormalError.NETWORK_UNSTABLE:
					nowError = FOMTcpRequesterError.NETWORK_UNSTABLE;
					break;
				case ConnectionlessNormal.ConnectionlessNormalError.SERVER_STATE_UNSTABLE:
					nowError = FOMTcpRequesterError.SERVER_STATE_UNSTABLE;
					break;
				default:
					nowError = FOMTcpRequesterError.UNKNOWN;
					break;
			}

			// The link is reset on every error, including NONE, before the retry decision.
			this.network.Reset();

			// Uses the same counter and limit as code 702. With retryLimitCount 0, the first error
			// aborts at once.
			if( this.retryLimitCount > this.retryCount )
			{
				this.retryCount++;
				// The head request stays queued, and Update sends it again once this cooldown has
				// run out.
				this.coolDownLeftTime = this.retryCooldownTime;
			}
			else
			{
				this.ClearQueueEndCallError(nowError);
			}
		}
		
		// User Access Token
		
		/// <summary>
		/// 유저 액세스 인증, 매치 메이커 서버에서 받아온 AccessInfo 를 간직함.
		/// 또한, 서버에 Request 전송 시 UserToken 를 삽입해줌
		/// </summary>
		private class UserAccessInfo
		{
			/// <summary>
			/// Each value sits in its own AESSealed holder with a separately generated key. The
			/// properties read and write through Value.
			/// </summary>
			private AESSealed<long> userKey;
			private AESSealed<string> userToken;
			private AESSealed<string> userUUID;

			public UserAccessInfo()
			{
				this.userKey = new AESSealed<long>( AESEncript.GenerateRandomKey() );
				this.userToken = new AESSealed<string>( AESEncript.GenerateRandomKey() );
				this.userUUID = new AESSealed<string>( AESEncript.GenerateRandomKey() );
			}

			public long UserKey { get{ return this.userKey.Value; } set{ this.userKey.Value = value; } }
			public string UserToken { get{ return this.userToken.Value; } set{ this.userToken.Value = value; } }
			public string UserUUID { get{ return this.userUUID.Value; } set{ this.userUUID.Value = value; } }
		}

		/// <summary>
		/// RequestQueue 가 관리하는 요청 한개에 대한 요청 정보와 핸들(처리기) 정보가 담겨 있다
		/// </summary>
		private class RequestItem< REQUEST_PACKET_TYPE > : IRequestItem
			where REQUEST_PACKET_TYPE : new()
		{
			private BinaryPacket<REQUEST_PACKET_TYPE> requestPacket = null;
			public IPacketWrapper< PacketBinaryHeader > RequestPacket { get{ return this.requestPacket; } }
			
			private readonly int responsePacketId;
			public int ResponsePacketId { get{ return this.responsePacketId; } }
			
			private readonly IPacketParserObject< PacketBinaryHeader > responseParser;
			public IPacketParserObject< PacketBinaryHeader > ResponseParser { get{ return this.responseParser; } }

			public void SetUserToken( string userToken )
			{
				// Requests whose data does not implement IToServerWithUser are sent without a
				// token.
				IToServerWithUser toServerWithUser = this.requestPacket.Data as IToServerWithUser;

				if( toServerWithUser != null )
				{
					toServerWithUser.UserToken = userToken;
					// If the request type is a value type, the cast boxes a copy. Rebuilding the
					// packet from that copy, with the original header, is what carries the token
					// into what is sent.
					this.requestPacket = new BinaryPacket<REQUEST_PACKET_TYPE>( this.requestPacket.Header, (REQUEST_PACKET_TYPE)toServerWithUser );
				}
			}

			private RequestItem( BinaryPacket<REQUEST_PACKET_TYPE> requestPacket, int responsePacketId, IPacketParserObject< PacketBinaryHeader > responseParser )
			{
				this.requestPacket = requestPacket;
				
				this.responsePacketId = responsePacketId;
				// This may be null when the caller passed no handler; see CallbackNetworkReceived.
				this.responseParser = responseParser;
			}

			public static IRequestItem CreateRequestItem< REQUEST_PACKET, RESPONSE_PACKET >( BinaryPacket<REQUEST_PACKET> requestPacket, PacketParserObjectEx< BinaryPacket< RESPONSE_PACKET >, PacketBinaryHeader, RESPONSE_PACKET >.PacketHandler handler )
				where RESPONSE_PACKET : IPacketData, new()
				where REQUEST_PACKET : new()
			{
				RESPONSE_PACKET responsePacket = new RESPONSE_PACKET();
				IPacketParserObject< PacketBinaryHeader > parser = null;
				if ( null != handler )
					parser = new PacketParserObjectEx< BinaryPacket< RESPONSE_PACKET >, PacketBinaryHeader, RESPONSE_PACKET >( handler );
				
				return new RequestItem<REQUEST_PACKET>( requestPacket, responsePacket.packet_id, parser );
			}
		}

		/// <summary>
		/// RequestQueue 가 관리하는 요청 한 개에 대한 요청 정보가 담겨 있으며,
		/// 해당 요청에 대한 응답 패킷이 반환되었을 때 Response 패킷의 핸들러에 호출된다
		/// </summary>
		private class RequestItemWithIntercept< REQUEST_PACKET, INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET > : IRequestItem
			where REQUEST_PACKET : new()
			where INTERCEPT_RESPONSE_PACKET : IPacketData, new()
			where ORIGINAL_RESPONSE_PACKET : IPacketData, new()
		{
			private class ResponseWrapper
			{
				/// <summary>
				/// Called in place of a direct handler. It receives the parsed reply together with
				/// originalHandler, which may be null for internal requests.
				/// </summary>
				private InterceptHandler<INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET> interceptHandler;
				private PacketParserObjectEx<BinaryPacket<ORIGINAL_RESPONSE_PACKET>, PacketBinaryHeader, ORIGINAL_RESPONSE_PACKET>.PacketHandler originalHandler;
			
				public ResponseWrapper( InterceptHandler<INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET> interceptHandler, PacketParserObjectEx<BinaryPacket<ORIGINAL_RESPONSE_PACKET>, PacketBinaryHeader, ORIGINAL_RESPONSE_PACKET>.PacketHandler originalHandler )
				{ this.interceptHandler = interceptHandler; this.originalHandler = originalHandler; }
			
				/// <summary>
				/// The parser calls this with the intercepted reply type. It forwards to the
				/// interceptor, which decides whether and how originalHandler is called.
				/// </summary>
				internal void Response( BinaryPacket< INTERCEPT_RESPONSE_PACKET > response )
				{
					this.interceptHandler( response, this.originalHandler );
				}
			}
			
			private BinaryPacket<REQUEST_PACKET> requestPacket = null;
			public IPacketWrapper<PacketBinaryHeader> RequestPacket { get { return this.requestPacket; } }

			private readonly int responsePacketId;
			public int ResponsePacketId { get { return this.responsePacketId; } }

			private readonly IPacketParserObject<PacketBinaryHeader> responseParser;
			public IPacketParserObject<PacketBinaryHeader> ResponseParser { get { return this.responseParser; } }

			public void SetUserToken(string userToken)
			{
				// Same token stamping as RequestItem.SetUserToken, including the rebuild needed
				// when the request type is a value type.
				IToServerWithUser toServerWithUser = this.requestPacket.Data as IToServerWithUser;

				if (toServerWithUser != null)
				{
					toServerWithUser.UserToken = userToken;
					this.requestPacket = new BinaryPacket<REQUEST_PACKET>(this.requestPacket.Header, (REQUEST_PACKET)toServerWithUser);
				}
			}

			private RequestItemWithIntercept(BinaryPacket<REQUEST_PACKET> requestPacket, int responsePacketId, InterceptHandler<INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET> interceptHandler, PacketParserObjectEx<BinaryPacket<ORIGINAL_RESPONSE_PACKET>, PacketBinaryHeader, ORIGINAL_RESPONSE_PACKET>.PacketHandler originalHandler)
			{
				this.requestPacket = requestPacket;

				// The expected id is taken from INTERCEPT_RESPONSE_PACKET, which may differ from
				// the original caller's response type, as in the login token refresh.
				this.responsePacketId = responsePacketId;

				ResponseWrapper wrapper = new ResponseWrapper(interceptHandler, originalHandler);
				// The parser is always present here, so a matching reply always reaches the
				// interceptor.
				this.responseParser = new PacketParserObjectEx<BinaryPacket<INTERCEPT_RESPONSE_PACKET>, PacketBinaryHeader, INTERCEPT_RESPONSE_PACKET>(wrapper.Response);
			}
			
			public static IRequestItem CreateRequestItem(BinaryPacket<REQUEST_PACKET> requestPacket, InterceptHandler<INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET> interceptHandler, PacketParserObjectEx<BinaryPacket<ORIGINAL_RESPONSE_PACKET>, PacketBinaryHeader, ORIGINAL_RESPONSE_PACKET>.PacketHandler originalHandler)
			{
				// A blank instance is created only to read its packet_id.
				INTERCEPT_RESPONSE_PACKET responsePacket = new INTERCEPT_RESPONSE_PACKET();

				return new RequestItemWithIntercept<REQUEST_PACKET, INTERCEPT_RESPONSE_PACKET, ORIGINAL_RESPONSE_PACKET>(requestPacket, responsePacket.packet_id, interceptHandler, originalHandler);
			}
		}

		/// <summary>
		/// RequestItemWithIntercept 를 빌드하여 생성한다
		/// </summary>
		private class InterceptRequestBuilder
		{
			/// <summary>
			/// Keyed by StaticType&lt;T&gt;.ObjectDynamicHash of the response type, with one
			/// interceptor per key.
			/// </summary>
			private System.Collections.Generic.Dictionary< int, IInterceptItem > interceptHandleTable;
			
			public InterceptRequestBuilder()
			{ this.interceptHandleTable = new System.Collections.Generic.Dictionary< int, IInterceptItem >(); }

			/// <summary>
			/// Returns null when the response type has no interceptor, so Send falls back to a
			/// plain RequestItem.
			/// </summary>
			public IRequestItem Create< REQUEST_PACKET, RESPONSE_PACKET >( BinaryPacket<REQUEST_PACKET> requestPacket, PacketParserObjectEx<BinaryPacket<RESPONSE_PACKET>, PacketBinaryHeader, RESPONSE_PACKET>.PacketHandler handler)
				where REQUEST_PACKET : IPacketData, new()
				where RESPONSE_PACKET : IPacketData, new()
			{
				IInterceptItem item;
				if (this.interceptHandleTable.TryGetValue(StaticType<RESPONSE_PACKET>.ObjectDynamicHash, out item))
					return item.Create(requestPacket, handler);

				return null;
			}

			/// <summary>
			/// Registered interceptors take the same type for the intercepted and original
			/// response, so the caller's handler can be passed through unchanged.
			/// </summary>
			public void Regist< INTERCEPT_RESPONSE_PACKET >( InterceptHandler< INTERCEPT_RESPONSE_PACKET, INTERCEPT_RESPONSE_PACKET > interceptHandler )
				where INTERCEPT_RESPONSE_PACKET : IPacketData, new()
			{
				IInterceptItem item = new InterceptItem< INTERCEPT_RESPONSE_PACKET >( interceptHandler );
				this.interceptHandleTable.Add( StaticType<INTERCEPT_RESPONSE_PACKET>.ObjectDynamicHash, item );
			}

			/// <summary>
			/// Holds one registered interceptor and builds wrapped queue items for its response
			/// type.
			/// </summary>
			private class InterceptItem< INTERCEPT_RESPONSE_PACKET > : IInterceptItem
				where INTERCEPT_RESPONSE_PACKET : IPacketData, new()
			{
				private InterceptHandler<INTERCEPT_RESPONSE_PACKET, INTERCEPT_RESPONSE_PACKET> interceptHandler;

				public InterceptItem( InterceptHandler<INTERCEPT_RESPONSE_PACKET, INTERCEPT_RESPONSE_PACKET> interceptHandler )
				{ this.interceptHandler = interceptHandler; }
				
				public InterceptHandler< INTERCEPT_RESPONSE_PACKET, INTERCEPT_RESPONSE_PACKET> InterceptHandler { get { return interceptHandler; } }

				public IRequestItem Create< REQUEST_PACKET, RESPONSE_PACKET >( BinaryPacket<REQUEST_PACKET> requestPacket, PacketParserObjectEx<BinaryPacket<RESPONSE_PACKET>, PacketBinaryHeader, RESPONSE_PACKET>.PacketHandler handler)
					where REQUEST_PACKET : IPacketData, new()
					where RESPONSE_PACKET : IPacketData, new()
				{
					if( typeof( RESPONSE_PACKET ) != typeof( INTERCEPT_RESPONSE_PACKET ) )
						throw new ShareLogicInvalidOperationException( string.Format( "InterceptItem.Create Failed, origin response : {0}, input response : {1}", typeof(RESPONSE_PACKET), typeof(INTERCEPT_RESPONSE_PACKET) ) );

					return FOMTcpRequester.RequestItemWithIntercept<REQUEST_PACKET, INTERCEPT_RESPONSE_PACKET, INTERCEPT_RESPONSE_PACKET>.CreateRequestItem(requestPacket, this.interceptHandler, (PacketParserObjectEx<BinaryPacket<INTERCEPT_RESPONSE_PACKET>, PacketBinaryHeader, INTERCEPT_RESPONSE_PACKET>.PacketHandler)(object)handler );
				}
			}
		
			/// <summary>
			/// Lets the table hold interceptors for different response types behind one non-generic
			/// interface.
			/// </summary>
			private interface IInterceptItem
			{
				IRequestItem Create< REQUEST_PACKET, RESPONSE_PACKET >( BinaryPacket<REQUEST_PACKET> requestPacket, PacketParserObjectEx<BinaryPacket<RESPONSE_PACKET>, PacketBinaryHeader, RESPONSE_PACKET>.PacketHandler handler)
					where REQUEST_PACKET : IPacketData, new()
					where RESPONSE_PACKET : IPacketData, new();
			}
		}

		/// <summary>
		/// 해당 요쳥에 대한 응답 패킷이 반환되었을 때 호출되는 콜백, 콜백과 함께 해당 요청에 대한 응답 패킷 타입 ID 를 갖고있다
		/// </summary>
		private interface IRequestItem
		{
			/// <summary>
			/// The packet Update sends; it is built again when a token is stamped into a value-type
			/// request.
			/// </summary>
			IPacketWrapper<PacketBinaryHeader> RequestPacket { get; }
			/// <summary>
			/// Compared with the received header's packet id to accept the response or treat it as
			/// unexpected.
			/// </summary>
			int ResponsePacketId { get; }
			/// <summary>
			/// Parses the accepted response and calls the handler; may be null.
			/// </summary>
			IPacketParserObject<PacketBinaryHeader> ResponseParser { get; }
			/// <summary>
			/// Called by Update before each send with the current token.
			/// </summary>
			void SetUserToken( string userToken );
		}
	}
}
