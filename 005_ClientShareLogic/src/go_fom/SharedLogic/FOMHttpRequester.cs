using VELROVIK.ClientServerPacket;
using SyleRen.Encript.StaticSizeEncripter;
using SyleRen.Network.Network;
using SyleRen.Network.NetworkSocket.Client.HttpHandler;
using SyleRen.Network.Packet;
using SyleRen.Util;
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace ShareLogic
{
    /// @brief http 처리자
    /// @since 2014.02.13 문서 최종 수정
    public partial class FOMHttpRequester
    {
        /// @brief 완료 응답
        public delegate void CompleteResponse<ResponsePacket>(ResponsePacket returnResponsePacket) where ResponsePacket : IToClientWithHttp, new();

        /// @brief 요청이 실패했을때 통보받는 옵저버, null이라면 통보에 관심없는것이다.
        public delegate void CallbackFailedObserver(int resultNumber);
        CallbackFailedObserver failedObserver;

        /// @brief 현재 받은 액션 리스트, main thread 처리를 위해 존재
        System.Collections.Generic.LinkedList<Action> actionList;
        public CallbackFailedObserver FailedObserver
        {
            // Set-only. A new value replaces the previous observer, and null turns notification
            // off.
            set { failedObserver = value; }
        }

        /// @brief 요청 아이템
        public class RequestItem
        {
            /// @brief 응답 패킷 아이디
            public int ResponsePacketId { get; }
            /// @brief 응답시 불러 드릴 델리게이트
            public object ResponseDelegate { get; }
            /// @brief 완료 응답시 함수의 인자로 전달될 응답 패킷
            public object Response { get; }

            /// @param responsePacketId 응답 패킷 아이디
            public RequestItem(int responsePacketId, object responseDelegate, object response)
            {
                ResponsePacketId = responsePacketId;
                ResponseDelegate = responseDelegate;
                Response = response;
            }
        }

        /// @brief 동기 처리 문제를 위한 조건 락
        Object lockObj = new Object();

        /// @brief 사용자 고유 코드, 이 속성의 설정은 로그인이나 회원 가입 완료 이후에 해주면 된다. 
        public long UserKey { get; set; }
        
        /// @brief 사용자 토큰 정보, 로그인 인증과 비슷한 용도로 사용된다. 
        public string UserToken { get; set; }
        
        /// @brief Uri
        public string Uri { get; set; }
        /// @brief LoginRequest로 부터 데이터를 받아오기위한 프로토콜 시리얼 라이져
        public IDataSerializer RequestModel { get; }
        /// @brief 응답 모델
        public IDataSerializer ResponseModel { get; }

        Object lockAddObj = new Object();

        /// @brief 요청 패킷 인코더
        readonly IStaticSizeEncripter requestEncripter;
        /// @brief 응답 패킷 디코더
        readonly IStaticSizeEncripter responseDecripter;
        public FOMHttpRequester(long userKey, string userToken, string uri, IDataSerializer request, IDataSerializer response)
        {
            UserKey = userKey;
            UserToken = userToken;

            Uri = uri;

            RequestModel = request;

            ResponseModel = response;

            failedObserver = null;
            actionList = new System.Collections.Generic.LinkedList<Action>();

            // 패킷 인코더/디코더 생성
            requestEncripter = FOMPacketEncripter.FOMPacketEncripterStore.CreateClientHttpRequestEncriper();
            // Created once per requester and shared by every task it builds.
            responseDecripter = FOMPacketEncripter.FOMPacketEncripterStore.CreateClientHttpResponseDecripter();
        }

        /// @brief http 요청 처리 자
        private partial class FOMHttpRequestTask
        {
            public delegate ResponsePacket AccessResponse<RequestPacket, ResponsePacket> (
                string uri, 
                RequestPacket requestData, 
                ResponsePacket responseData, 
                CompleteResponse<ResponsePacket> completeResponse, 
                out RequestItem requestItem)
                where RequestPacket : IToServerWithHttp, new()
                where ResponsePacket : IToClientWithHttp, new();

            /// @brief 요청 패킷 인코더
            readonly IStaticSizeEncripter requestEncripter;
            /// @brief 응답 패킷 디코더
            readonly IStaticSizeEncripter responseDecripter;
            
            /// @brief 사용자 키
            public long UserKey { get; set; }
            /// @brief 사용자 토큰
            public string UserToken { get; set; }

            /// @brief 요청 라이져
            public IDataSerializer RequestModel { get; }
            /// @brief 응답 라이져
            public IDataSerializer ResponseModel { get; }

            /// @brief 응답 스트림 수신 버퍼 제한 크기
            readonly int limitResponseStreamSize;

            /// @brief http 요청 처리자
            /// @param request 로그인 요청 프로토콜
            public FOMHttpRequestTask(long userKey, string userToken, IDataSerializer request, IDataSerializer response, IStaticSizeEncripter requestEncripter, IStaticSizeEncripter responseDecripter)
            {
                limitResponseStreamSize = 12328960;

                UserKey = userKey;
                UserToken = userToken;

                RequestModel = request;
                ResponseModel = response;

                this.requestEncripter = requestEncripter;
                this.responseDecripter = responseDecripter;

                // 인증서 설정, 참고: http://msdn.microsoft.com/ko-kr/library/system.net.httpwebrequest.servercertificatevalidationcallback(v=vs.90).aspx
                ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
            }

            /// <summary>
            /// Accepts a certificate only when there are no SSL policy errors; any error rejects
            /// the connection. The handler is attached to the process-wide ServicePointManager,
            /// once per task construction, so it applies to every request in the process.
            /// </summary>
            public bool ServerCertificateValidationCallback(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                bool result = false;
                switch (sslPolicyErrors)
                {
                    case SslPolicyErrors.None:
                        result = true;
                        break;
                }
                return result;
            }
        }

        /// @brief http 요청
        /// @param pageName http 요청시 페이지 이름
        /// @param requestData 요청 데이터 패킷
        /// @param completeResponse 응답 완료 델리게이트 함수
        public void SendRequestCallback<RequestPacket, ResponsePacket>(string pageName, RequestPacket requestData, CompleteResponse<ResponsePacket> completeResponse)
            where RequestPacket : IToServerWithHttp, new()
            where ResponsePacket : IToClientWithHttp, new()
        {
            RequestItem outRequestItem;
            // A new task is built for every request, copying UserKey and UserToken as they are
            // now. Changing those properties later does not affect a request already in flight.
            BeginRequest(new FOMHttpRequestTask.AccessResponse<RequestPacket, ResponsePacket>(new FOMHttpRequestTask(UserKey, UserToken, RequestModel, ResponseModel, requestEncripter, responseDecripter).SendRequest<RequestPacket, ResponsePacket>)
                , FullUri(pageName), requestData, new ResponsePacket(), (ResponsePacket returnResponsePacket) =>
                {
                    // Same lock as Update, so adding a response and draining the list never
                    // interleave.
                    lock (lockAddObj)
                    {
                        // 요청 아이템 생성
                        RequestItem requestItem = null;
                        // The packet id is taken from the response itself, not from the request.
                        requestItem = new RequestItem(returnResponsePacket.packet_id, completeResponse, returnResponsePacket);

                        // The completion delegate is not called here. It is queued so that it runs
                        // on whichever thread calls Update, per the actionList comment about
                        // main-thread handling.
                        this.actionList.AddLast(() =>
                       {
                           ((CompleteResponse<ResponsePacket>)requestItem.ResponseDelegate).Invoke(
                               (ResponsePacket)requestItem.Response);
                       });
                    }

                }, out outRequestItem, new AsyncCallback(CallbackRequest<RequestPacket, ResponsePacket>), null);
        }

        /// <summary>
        /// Runs at most one queued completion per call, so a burst of responses is spread over
        /// several calls. The action runs while lockAddObj is held, and it is removed only after it
        /// returns; if it throws, it stays at the head and runs again on the next call.
        /// </summary>
        public void Update(double deltaTime)
        {
            lock (lockAddObj)
            {
                if (actionList.Count > 0)
                {
                    actionList.First.Value();
                    actionList.RemoveFirst();
                }
            }
        }

        // 요청 위치의 Uri를 반환한다.
        string FullUri(string pageName)
        {
            // Uri "base" with pageName "Login" gives "base/Login.aspx". A Uri ending in "/"
            // produces a double slash.
            return Uri + "/" + pageName + ".aspx";
        }
    }
}
