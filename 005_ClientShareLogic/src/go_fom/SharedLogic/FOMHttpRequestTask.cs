/*
 * Sends a protobuf request to the server by HTTP POST and reads the reply. SendRequest writes one
 * random key byte followed by the serialized packet, encrypts everything after that byte with the
 * key, and posts it with the UserKey and UserToken headers. It then decrypts the reply using the
 * reply's own first byte as key and deserializes the rest. BeginRequest runs an access delegate on
 * a pool task and hands the finished task to a callback. CallbackRequest, given such a task,
 * queues a failure report on actionList when the task ended with an exception.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ShareLogic
{
    /// @brief http 요청 본문 : [암호 키 1byte][암호화된 protobuf 패킷], 응답도 같은 형식
    public partial class FOMHttpRequester
    {
        private partial class FOMHttpRequestTask
        {
            /// @brief 요청을 보내고 응답을 받을 때까지 기다린다 (작업 스레드에서 실행)
            public ResponsePacket SendRequest<RequestPacket, ResponsePacket>(string uri, RequestPacket requestData, ResponsePacket responseData, CompleteResponse<ResponsePacket> completeResponse, out RequestItem requestItem)
                where RequestPacket : IToServerWithHttp, new()
                where ResponsePacket : IToClientWithHttp, new()
            {
                // The upper bound of Next is exclusive, so the key is 0 to 254.
                byte key = (byte)Random.Shared.Next(0, 255);
                MemoryStream requestStream = new MemoryStream();
                requestStream.WriteByte(key);
                RequestModel.Serialize(requestStream, ref requestData);
                byte[] body = requestStream.ToArray();
                // Offset 1 leaves the key byte in plain form so the server can read it; a 10-byte
                // packet gives an 11-byte body with bytes 1 to 10 encrypted.
                requestEncripter.Encript(body, 1, body.Length - 1, key);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = "POST";
                request.ContentType = "application/octet-stream";
                request.Headers["UserKey"] = UserKey.ToString();
                request.Headers["UserToken"] = UserToken;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }

                MemoryStream responseStream = new MemoryStream();
                // GetResponse throws WebException for failed connections and error status codes,
                // and when run through BeginRequest this leaves the task faulted.
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    stream.CopyTo(responseStream);
                }
                byte[] received = responseStream.ToArray();
                responseDecripter.Decript(received, 1, received.Length - 1, received[0]);

                MemoryStream packetStream = new MemoryStream(received, 1, received.Length - 1);
                ResponseModel.Deserialize(packetStream, ref responseData);

                requestItem = new RequestItem(responseData.packet_id, completeResponse, responseData);
                completeResponse(responseData);
                return responseData;
            }
        }

        /// @brief 요청을 작업 스레드에서 실행하고 끝나면 callback 을 부른다
        void BeginRequest<RequestPacket, ResponsePacket>(FOMHttpRequestTask.AccessResponse<RequestPacket, ResponsePacket> accessResponse, string uri, RequestPacket requestData, ResponsePacket responseData, CompleteResponse<ResponsePacket> completeResponse, out RequestItem requestItem, AsyncCallback callback, object state)
            where RequestPacket : IToServerWithHttp, new()
            where ResponsePacket : IToClientWithHttp, new()
        {
            requestItem = null;
            // ContinueWith runs whether the task succeeded or threw, so the callback gets every
            // finished task.
            Task.Run(() =>
            {
                RequestItem item;
                accessResponse(uri, requestData, responseData, completeResponse, out item);
            }).ContinueWith(task => callback(task));
        }

        /// @brief 요청 완료 콜백, 실패했으면 옵저버에 결과 번호를 알린다 (main thread 에서)
        void CallbackRequest<RequestPacket, ResponsePacket>(IAsyncResult result)
            where RequestPacket : IToServerWithHttp, new()
            where ResponsePacket : IToClientWithHttp, new()
        {
            Exception exception = ((Task)result).Exception?.GetBaseException();
            if (exception == null)
                return;

            WebException webException = exception as WebException;
            int resultNumber = (int)(webException != null ? CustomEnumFunction.WebErrorToErrorNumbes(webException.Status) : ErrorNumbers.UNKNOWN_ERROR);
            lock (lockAddObj)
            {
                // failedObserver is read when the queued action runs, not when it is queued.
                actionList.AddLast(() => failedObserver?.Invoke(resultNumber));
            }
        }
    }
}
