/*
 * Sends typed request packets as HTTP POSTs and hands decoded replies or errors to caller
 * callbacks, driven by a periodic Update. Bind maps each request packet type to a URL under host.
 * Request builds a header from the current versions and encryption settings, serializes the
 * packet, starts a RequestTask and queues it under a lock. Update polls each active task's
 * CheckExpire, which counts down the timeout, aborts and restarts the handle for retries, and on
 * completion deserializes the reply and calls the response or error handler. Finished tasks are
 * removed first, and queued tasks then join the active list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SyleRen.TimeUtil;
using SyleRen.Log;
using SyleRen.Network.Http;
using SyleRen.Network.Packet.Headers;
using SyleRen.Cache;

namespace SyleRen.Network.Http
{
    /// <summary>
    /// HEADER_TYPE must carry encryption and version fields and have a parameterless constructor,
    /// because Request creates a fresh header for every call.
    /// </summary>
    public class HttpRequesterForClient<HEADER_TYPE> : IHttpRequesterForClient, IDeltaTimeUpdatable
        where HEADER_TYPE : IEncriptHeader, IVersionHeader, new()
    {
        #region Interface
        /// <summary>
        /// The request serializer produces the POST body, and the response serializer parses
        /// replies inside Update. The encryption type, encryption key and contents version all
        /// start at 0 until they are set through the properties.
        /// </summary>
        public HttpRequesterForClient(
            string host,
            Action<string, Exception> unhandledErrorCallback,
            IHttpSerializer<HEADER_TYPE> httpRequesterSerializer,
            IHttpSerializer<HEADER_TYPE> httpResponseSerializer,
            int logicVersion)
        {
            this.host = host;
            this.httpRequesterSerializer = httpRequesterSerializer;
            this.httpResponseSerializer = httpResponseSerializer;
            this.logicVersion = logicVersion;
            this.waitUpdateTaskList = new List<IRequestTask>();
            this.waitUpdateTaskLockObject = new object();
            this.updateTaskList = new LinkedList<IRequestTask>();
            this.unhandledErrorCallback = unhandledErrorCallback;

            contentsVersion = 0;
            requestEncriptType = (byte)0;
            requestEncriptKey = (byte)0;
            packetToUrlTable = new Dictionary<int, string>();
        }

        /// <summary>
        /// The value is copied into each header at Request time, so a change affects only later
        /// requests and never tasks that are already queued or retrying.
        /// </summary>
        public int ContentsVersion
        {
            get { return contentsVersion; }
            set { contentsVersion = value; }
        }

        /// <summary>
        /// These are the default encryption settings used by the Request overload that takes no
        /// encryption arguments.
        /// </summary>
        public byte RequestEncriptType
        {
            get { return requestEncriptType; }
            set { requestEncriptType = value; }
        }

        public byte RequestEncriptKey
        {
            get { return requestEncriptKey; }
            set { requestEncriptKey = value; }
        }

        public Action<string, Exception> UnhandledErrorCallback
        {
            get { return unhandledErrorCallback; }
            set { unhandledErrorCallback = value; }
        }

        /// <summary>
        /// The key is the packet type's hash from StaticType, so each request type has one page;
        /// Dictionary.Add throws ArgumentException if the same type is bound twice. For example,
        /// host "api" and page "login" give the url "api/login".
        /// </summary>
        public void Bind<REQUEST_PACKET>(string page)
        {
            int packetHash = StaticType<REQUEST_PACKET>.ObjectDynamicHash;
            string url = string.Format("{0}/{1}", host, page);
            
            packetToUrlTable.Add(packetHash, url);
        }

        public void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
            REQUEST_PACKET requestPacket,
            RESPONSE_DELIVERY responseDeliveryObject,
            Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
            Action<HttpRequesterBase.ResponseState, string> errorHandler,
            TimeSpan timeout,
            int retryCount,
            bool isWeakReferenceHandler)
        {
            Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
                requestEncriptType, 
                requestEncriptKey,
                requestPacket,
                responseDeliveryObject,
                responseHandler,
                errorHandler,
                timeout,
                retryCount,
                isWeakReferenceHandler);
        }

        public void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
            byte encriptType,
            byte encriptKey,
            REQUEST_PACKET requestPacket, 
            RESPONSE_DELIVERY responseDeliveryObject,
            Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
            Action<HttpRequesterBase.ResponseState, string> errorHandler,
            TimeSpan timeout,
            int retryCount,
            bool isWeakReferenceHandler)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // A new header per request snapshots the current logic version, contents version
                // and encryption values.
                HEADER_TYPE header = new HEADER_TYPE();
                header.EncriptType = encriptType;
                header.EntriptKey = encriptKey;
                header.LogicVersion = logicVersion;
                header.ContentsVersion = contentsVersion;

                IRequestTask requestTask = null;

                // retryCount + 1 becomes maxTryCount because it counts the first attempt, so
                // retryCount 2 allows three attempts. The URL lookup throws
                // InvalidOperationException for an unbound type before any task is created or
                // queued.
                if (true == isWeakReferenceHandler)
                {
                    requestTask = RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY>.CreateRequestTaskWithWeakReference<REQUEST_PACKET>(
                        GetUrlFromRequestPacket<REQUEST_PACKET>(),
                        header,
                        requestPacket,
                        responseDeliveryObject,
                        httpRequesterSerializer,
                        responseHandler,
                        errorHandler,
                        timeout,
                        retryCount + 1);
                }
                else
                {
                    requestTask = RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY>.CreateRequestTaskWithNormal<REQUEST_PACKET>(
                        GetUrlFromRequestPacket<REQUEST_PACKET>(),
                        header,
                        requestPacket,
                        responseDeliveryObject,
                        httpRequesterSerializer,
                        responseHandler,
                        errorHandler,
                        timeout,
                        retryCount + 1);
                }
                
                // The task has already been started by CreateRequestTask, but it joins the polled
                // list only at the end of the next Update. The lock is needed because Update
                // drains waitUpdateTaskList.
                lock (waitUpdateTaskLockObject)
                {
                    waitUpdateTaskList.Add(requestTask);
                }
            }
        }

        /// <summary>
        /// Active tasks are checked first and pending tasks are appended afterwards. A task queued
        /// during this pass, even from inside a response handler, is therefore first checked on the
        /// following call. Only Update changes updateTaskList after construction, so that list is
        /// not locked.
        /// </summary>
        public void Update(TimeSpan deltaTime)
        {
            LinkedListNode<IRequestTask> currentNode = updateTaskList.First;
            LinkedListNode<IRequestTask> nextNode = null;
            while (null != currentNode)
            {
                bool isExpire = false;
                try
                {
                    // A return value of true means the task has finished and must be dropped from
                    // the list.
                    isExpire = currentNode.Value.CheckExpire(deltaTime, httpResponseSerializer, unhandledErrorCallback);
                }
                catch (Exception e)
                {
                    // Without unhandledErrorCallback, the exception is logged and rethrown, so the
                    // rest of this pass and the merge of pending tasks do not run. With a
                    // callback, the error is reported and the failing task is dropped so it is not
                    // checked again.
                    if (unhandledErrorCallback == null)
                    {
                        Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.Update, Exception : {0}", e.Message);
                        throw;
                    }

                    unhandledErrorCallback(
                        "CheckExpire, unhandled exception",
                        e);
                    isExpire = true;
                }
            
                // Next must be read before Remove, because a removed LinkedListNode no longer
                // links to its neighbours.
                nextNode = currentNode.Next;

                if (true == isExpire)
                {
                    updateTaskList.Remove(currentNode);
                }

                currentNode = nextNode;
            }
            
            // Count is read outside the lock as a quick check; a task added just after this check
            // is picked up on the next Update.
            if (0 < waitUpdateTaskList.Count)
            {
                lock (waitUpdateTaskLockObject)
                {
                    // Tasks are appended in queue order, and the list is cleared while the lock is
                    // still held, so no task is lost or added twice.
                    int count = waitUpdateTaskList.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        updateTaskList.AddLast(waitUpdateTaskList[i]);
                    }
                    waitUpdateTaskList.Clear();
                }
            }
        }
        #endregion

        #region Not Public
        /// <summary>
        /// Resolves the URL bound for REQUEST_PACKET, or throws InvalidOperationException naming
        /// the type if Bind was never called for it.
        /// </summary>
        private string GetUrlFromRequestPacket<REQUEST_PACKET>()
        {
            int packetHash = StaticType<REQUEST_PACKET>.ObjectDynamicHash;
            string url = string.Empty;

            if (false == packetToUrlTable.TryGetValue(packetHash, out url))
            {
                throw new InvalidOperationException(string.Format("can not support packet or not bind packet : {0}",
                    StaticType<REQUEST_PACKET>.ObjectName));
            }

            return url;
        }
            
        /// <summary>
        /// This non-generic interface lets one active list hold tasks whose response types differ.
        /// </summary>
        private interface IRequestTask
        {
            bool CheckExpire(
                TimeSpan deltaTime, 
                IHttpSerializer<HEADER_TYPE> httpResponseSerializer, 
                Action<string, Exception> unhandledErrorCallback);
        }

        /// <summary>
        /// Represents one in-flight request. It owns the handle from HttpRequesterBase.RequestPost,
        /// the retry counters, and the last reply stored by ResponseCallback; CheckExpire advances
        /// it on each Update.
        /// </summary>
        private class RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> : IRequestTask
        {
            #region Interface
            // WeakReference
            internal static RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> CreateRequestTaskWithWeakReference<REQUEST_PACKET>(
                string url,
                HEADER_TYPE header,
                REQUEST_PACKET requestPacket,
                RESPONSE_DELIVERY responseDeliveryObject,
                IHttpSerializer<HEADER_TYPE> httpRequesterSerializer,
                Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                Action<HttpRequesterBase.ResponseState, string> errorHandler,
                TimeSpan timeout,
                int maxTryCount)
            {
                // Wrapping both handlers in WeakReferenceAction makes delivery check IsAlive
                // first; if the target is gone, a broken link is reported instead of making the
                // call.
                WeakReferenceHandler handler = new WeakReferenceHandler(responseHandler, errorHandler);
                return CreateRequestTask<REQUEST_PACKET>(url, header, requestPacket, responseDeliveryObject, httpRequesterSerializer, handler, timeout, maxTryCount);
            }

            // Normal
            internal static RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> CreateRequestTaskWithNormal<REQUEST_PACKET>(
                string url,
                HEADER_TYPE header,
                REQUEST_PACKET requestPacket,
                RESPONSE_DELIVERY responseDeliveryObject,
                IHttpSerializer<HEADER_TYPE> httpRequesterSerializer,
                Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                Action<HttpRequesterBase.ResponseState, string> errorHandler,
                TimeSpan timeout,
                int maxTryCount)
            {
                // The handlers are kept as ordinary delegates and are called without a liveness
                // check.
                NormalHandler handler = new NormalHandler(responseHandler, errorHandler);
                return CreateRequestTask<REQUEST_PACKET>(url, header, requestPacket, responseDeliveryObject, httpRequesterSerializer, handler, timeout, maxTryCount);
            }
            #endregion
            
            #region Not Public
            RequestTask(
                string url,
                byte[] requestBuffer, 
                RESPONSE_DELIVERY responseDeliveryObject,
                IHandler responseHandler,
                TimeSpan timeout,
                int maxTryCount)
            {
                // The POST handle is built once with a form-urlencoded content type and the
                // serialized body, and ResponseCallback is registered as the receiver of replies.
                requestHandle = HttpRequesterBase.RequestPost(url, "application/x-www-form-urlencoded; charset=UTF-8", requestBuffer, ResponseCallback, timeout); 
                this.timeout = timeout;
                this.maxTryCount = maxTryCount;
                
                // These starting values are overwritten by the object initializer in
                // CreateRequestTask. If leftWaitTime stayed zero, the waiting branch of
                // CheckExpire would never count down or abort.
                currentTryCount = 0;
                leftWaitTime = TimeSpan.Zero;
                this.responseDeliveryObject = responseDeliveryObject;
                this.responseHandler = responseHandler;

                responseState = null;
                responseValue = null;
            }

            static RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> CreateRequestTask<REQUEST_PACKET>(
                string url,
                HEADER_TYPE header,
                REQUEST_PACKET requestPacket,
                RESPONSE_DELIVERY responseDeliveryObject,
                IHttpSerializer<HEADER_TYPE> httpRequesterSerializer,
                IHandler responseHandler,
                TimeSpan timeout,
                int maxTryCount)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The header and packet are serialized once and encoded as UTF-8. Retries
                    // restart the same handle with these bytes rather than building a new one.
                    string strBuffer = httpRequesterSerializer.Serializer<REQUEST_PACKET>(header, requestPacket);
                    byte[] buffer = System.Text.Encoding.UTF8.GetBytes(strBuffer);
                    
                    RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> requestTask = new RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY>(url, buffer,
                        responseDeliveryObject,
                        responseHandler,
                        timeout,
                        maxTryCount)
                        {
                            leftWaitTime = timeout,
                            currentTryCount = 1
                        };

                    // Start runs only after the initializer has set currentTryCount to 1 and
                    // leftWaitTime to the full timeout, so the first CheckExpire sees attempt one
                    // with its whole wait.
                    requestTask.requestHandle.Start();

                    return requestTask;
                }
            }

            /// <summary>
            /// Stores the state and body reported by the handle; CheckExpire reads them and clears
            /// them after dispatch.
            /// </summary>
            void ResponseCallback(HttpRequesterBase.ResponseState state, string response)
            {
                responseState = state;
                responseValue = response;
            }

            /// <summary>
            /// Returns true when the task has finished: on success, after dispatch, or on failure
            /// once the last attempt is used. It returns false while the request is waiting or
            /// right after a restart.
            /// </summary>
            public bool CheckExpire(
                TimeSpan deltaTime, 
                IHttpSerializer<HEADER_TYPE> httpResponseSerializer,
                Action<string, Exception> unhandledErrorCallback)
            {
                // The task ends as soon as the handle reports success; the response or error
                // handler runs only if ResponseCallback has recorded a state.
                if (true == requestHandle.IsSuccess)
                {
                    if (null != responseState)
                    {
                        try
                        {
                            if (null != responseState &&
                                (responseState ?? 0) == HttpRequesterBase.ResponseState.Success)
                            {
                                HEADER_TYPE serverHeader = default(HEADER_TYPE);
                                RESPONSE_PACKET packet = httpResponseSerializer.Deserializer<RESPONSE_PACKET>(responseValue, out serverHeader);

                                CallResponse(packet, unhandledErrorCallback);
                            }
                            else
                            {
                                // Any state other than Success goes to the error handler, with the
                                // raw reply text as the message.
                                CallError(responseState.Value, responseValue, unhandledErrorCallback);
                            }
                        }
                        catch (Exception e)
                        {
                            // This is the same rule as in Update. Without a callback, the
                            // exception is logged and rethrown, and Update then logs and rethrows
                            // it again. With a callback, the error is reported and the task still
                            // completes.
                            if (unhandledErrorCallback == null)
                            {
                                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.CheckExpire, Exception : {0}", e.Message);
                                throw;
                            }

                            unhandledErrorCallback(
                                "CheckExpire Packet Deserialize Process, unhandled exception",
                                e);
                        }
                        
                        // The stored reply is cleared whether dispatch succeeded or raised a
                        // reported exception.
                        responseState = null;
                        responseValue = null; 
                    }                    

                    return true;
                }
                else if (true == requestHandle.IsWaiting)
                {
                    // The countdown runs only while leftWaitTime is positive. For example, a 5 s
                    // timeout with Update called every 0.1 s reaches zero after 50 calls, and the
                    // handle is then aborted.
                    if (TimeSpan.Zero < leftWaitTime)
                    {
                        leftWaitTime -= deltaTime;
                        
                        if (TimeSpan.Zero >= leftWaitTime)
                        {
                            requestHandle.Abort();
                        }
                    }    
                }
                else
                {
                    // This branch handles a handle that reports neither success nor waiting. With
                    // maxTryCount 3, attempts one and two lead to a restart; after the third, the
                    // error handler is called and the task ends.
                    if (currentTryCount >= maxTryCount)
                    {
                        CallError(responseState.Value, responseValue, unhandledErrorCallback);
                        return true;
                    }

                    // Each restart increments the try count and refills the full timeout before
                    // starting the same handle again.
                    ++currentTryCount;
                    
                    leftWaitTime = timeout;
                    requestHandle.Start();
                }
                return false;
            }
            
            /// <summary>
            /// Forwards to whichever IHandler was chosen at creation, adding the stored delivery
            /// object.
            /// </summary>
            void CallResponse(RESPONSE_PACKET responsePacket, Action<string, Exception> unhandledErrorCallback)
            {
                responseHandler.CallResponse(
                    responsePacket,
                    responseDeliveryObject,
                    unhandledErrorCallback);
            }

            void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback)
            {
                responseHandler.CallError(
                    state, 
                    message,
                    unhandledErrorCallback);
            }
            #endregion

            #region Nested
            /// <summary>
            /// Lets RequestTask call the caller's handlers the same way whether they are held
            /// weakly or strongly.
            /// </summary>
            interface IHandler
            {
                void CallResponse(RESPONSE_PACKET responsePacket, RESPONSE_DELIVERY responseDelivery, Action<string, Exception> unhandledErrorCallback);
                void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback);
            }

            /// <summary>
            /// A handler is called only while its WeakReferenceAction reports IsAlive. Otherwise
            /// the call is dropped, and if unhandledErrorCallback is set, it receives a broken-link
            /// message naming RESPONSE_PACKET with a null exception.
            /// </summary>
            class WeakReferenceHandler : IHandler
            {
                public WeakReferenceHandler(Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                    Action<HttpRequesterBase.ResponseState, string> errorHandler)
                {
                    this.responseHandler = new WeakReferenceAction<RESPONSE_PACKET, RESPONSE_DELIVERY>(responseHandler);
                    this.errorHandler = new WeakReferenceAction<HttpRequesterBase.ResponseState, string>(errorHandler);
                }

                public void CallResponse(RESPONSE_PACKET responsePacket, RESPONSE_DELIVERY responseDelivery, Action<string, Exception> unhandledErrorCallback)
                {
                    if (true == responseHandler.IsAlive)
                    {
                        try
                        {
                            responseHandler.Invoke(responsePacket, responseDelivery);
                        }
                        catch (Exception e)
                        {
                            // Handler exceptions follow the shared rule: without a callback, they
                            // are logged with the packet type name and rethrown; with one, they
                            // are reported.
                            if (unhandledErrorCallback == null)
                            {
                                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.WeakReferenceHandler.CallResponse<{0}>, Exception : {1}", 
                                    StaticType<RESPONSE_PACKET>.ObjectName, 
                                    e.Message);
                                throw;
                            }
                            
                            unhandledErrorCallback(
                                string.Format("HttpRequesterForClient.RequestTask.WeakReferenceHandler.CallResponse<{0}>, unhandled exception in response handler",
                                    StaticType<RESPONSE_PACKET>.ObjectName),
                                e);
                        }
                    }
                    else
                    {
                        if (unhandledErrorCallback == null)
                        {
                            return;
                        }

                        unhandledErrorCallback(
                            string.Format("broken link, can not found Response Handle callback object, Packet : {0}",
                            StaticType<RESPONSE_PACKET>.ObjectName),
                            null);
                    }
                }

                /// <summary>
                /// Mirrors CallResponse for the error handler, including the broken-link report
                /// when the target is no longer alive.
                /// </summary>
                public void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback)
                {
                    if (true == errorHandler.IsAlive)
                    {
                        try
                        {
                            errorHandler.Invoke(state, message);
                        }
                        catch (Exception e)
                        {
                            if (unhandledErrorCallback == null)
                            {
                                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.WeakReferenceHandler.CallError, Exception : {0}",
                                   e.Message);
                                throw;
                            }

                            unhandledErrorCallback(
                                "CallError, unhandled exception in error handler",
                                e);
                        }
                    }
                    else
                    {
                        if (unhandledErrorCallback == null)
                        {
                            return;
                        }

                        unhandledErrorCallback(
                            string.Format("broken link, can not found ErrorHandle callback object, Packet : {0}",
                                StaticType<RESPONSE_PACKET>.ObjectName),
                            null);
                    }
                }

                readonly WeakReferenceAction<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler;
                readonly WeakReferenceAction<HttpRequesterBase.ResponseState, string> errorHandler;
            }

            /// <summary>
            /// Both delegates are called directly. A handler exception is logged and rethrown, or
            /// passed to unhandledErrorCallback, as in the weak variant.
            /// </summary>
            class NormalHandler : IHandler
            {
                public NormalHandler(Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                   Action<HttpRequesterBase.ResponseState, string> errorHandler)
                {
                    this.responseHandler = responseHandler;
                    this.errorHandler = errorHandler;
                }

                public void CallResponse(RESPONSE_PACKET responsePacket, RESPONSE_DELIVERY responseDelivery, Action<string, Exception> unhandledErrorCallback)
                {
                    try
                    {
                       responseHandler(responsePacket, responseDelivery);
                    }
                    catch (Exception e)
                    {
                        if (unhandledErrorCallback == null)
                        {
                            Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.NormalHandler.CallResponse<{0}>, Exception : {1}",
                                StaticType<RESPONSE_PACKET>.ObjectName,
                                e.Message);
                            throw;
                        }

                        unhandledErrorCallback(
                            string.Format("HttpRequesterForClient.RequestTask.NormalHandler.CallResponse<{0}>, unhandled exception in response handler",
                                StaticType<RESPONSE_PACKET>.ObjectName),
                            e);
                    }
                }

                public void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback)
                {
                    try
                    {
                        errorHandler.Invoke(state, message);
                    }
                    catch (Exception e)
                    {
                        if (unhandledErrorCallback == null)
                        {
                            Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.NormalHandler.CallError, Exception : {0}",
                                e.Message);
                            throw;
                        }

                        unhandledErrorCallback(
                            "CallError, unhandled exception in error handler",
                            e);
                    }
                }

                readonly Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler;
                readonly Action<HttpRequesterBase.ResponseState, string> errorHandler;
            }
            #endregion

            /// <summary>
            /// The handle is created once per task and restarted for every retry.
            /// </summary>
            readonly HttpRequesterBase.IRequesterHandle requestHandle;
            /// <summary>
            /// This is the total number of allowed attempts: the caller's retryCount plus one.
            /// </summary>
            readonly int maxTryCount;
            readonly TimeSpan timeout;

            readonly RESPONSE_DELIVERY responseDeliveryObject;

            /// <summary>
            /// Counts the attempts started so far; it is 1 right after creation.
            /// </summary>
            int currentTryCount;
            /// <summary>
            /// Holds the time left before the current attempt is aborted; it is refilled from
            /// timeout on each restart.
            /// </summary>
            TimeSpan leftWaitTime;

            /// <summary>
            /// Stays null until ResponseCallback runs, and becomes null again after CheckExpire
            /// dispatches the reply.
            /// </summary>
            HttpRequesterBase.ResponseState? responseState;
            string responseValue;
            
            IHandler responseHandler;
        }
        #endregion
        #region Member
        readonly string host;
        /// <summary>
        /// Set only in the constructor and copied into every header.
        /// </summary>
        int logicVersion;

        int contentsVersion;
        byte requestEncriptType;
        byte requestEncriptKey;

        Action<string, Exception> unhandledErrorCallback;

        /// <summary>
        /// Filled by Bind and read by every Request to find the target URL.
        /// </summary>
        readonly Dictionary<int, string> packetToUrlTable;

        readonly IHttpSerializer<HEADER_TYPE> httpRequesterSerializer;
        readonly IHttpSerializer<HEADER_TYPE> httpResponseSerializer;

        LinkedList<IRequestTask> updateTaskList;

        object waitUpdateTaskLockObject;
        /// <summary>
        /// Holds tasks created by Request until Update moves them into updateTaskList; it is
        /// guarded by waitUpdateTaskLockObject.
        /// </summary>
        List<IRequestTask> waitUpdateTaskList;
        #endregion
    }
}
