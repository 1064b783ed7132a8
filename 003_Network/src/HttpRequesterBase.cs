/*
 * Sends an HTTP request without blocking, writes a byte body, reads the response as text and
 * reports the outcome through one callback. RequestPost builds a RequesterObject but does not send
 * it; the caller must call Start on the returned handle. Start begins the async chain: for POST,
 * GetRequestStreamCallback writes the body and then begins GetResponseCallback, which reads the
 * reply. Start, Abort, the properties and both callbacks all lock on the same object, so isWorking
 * and isSuccess change under one lock. Failures at any step become a ResponseState and the
 * exception message.
 */
using System;
using System.Net;
using System.Threading;
using System.IO;

namespace SyleRen.Network.Http
{
	public class HttpRequesterBase
	{
		/// <summary>
		/// Members from Success through RequestProhibitedByProxy mirror WebExceptionStatus by name;
		/// IsWebExceptionStatus depends on that block coming first, so add new members only after
		/// it.
		/// </summary>
		public enum ResponseState
		{
			Success,
			NameResolutionFailure,
			ConnectFailure,
			ReceiveFailure,
			SendFailure,
			PipelineFailure,
			RequestCanceled,
			ProtocolError,
			ConnectionClosed,
			TrustFailure,
			SecureChannelFailure,
			ServerProtocolViolation,
			KeepAliveFailure,
			Pending,
			Timeout,
			ProxyNameResolutionFailure,
			UnknownError,
			MessageLengthLimitExceeded,
			CacheEntryNotFound,
			RequestProhibitedByCachePolicy,
			RequestProhibitedByProxy,
			UnknownException,
			UnIdentifiedError
		}

		public const string METHOD_GET = "GET";
		public const string METHOD_POST = "POST";

		public const string CONTENTS_TYPE_PLAIN_TEXT = "";
		public const string CONTENTS_TYPE_JSON = "application/json; charset=UTF-8";
		public const string CONTENTS_TYPE_APPLICATION_URL_ENCODED = "application/x-www-form-urlencoded; charset=UTF-8";


		/// <summary>
		/// Handle given back to callers so they can start, cancel and poll a request without seeing
		/// the HttpWebRequest inside it.
		/// </summary>
		public interface IRequesterHandle
		{
			bool Start ();

			bool Abort ();

			bool IsWaiting {
				get;
			}

			bool IsSuccess {
				get;
			}
		}

		/// <summary>
		/// Compares declaration order: the 21 members up to RequestProhibitedByProxy give true,
		/// while UnknownException and UnIdentifiedError give false.
		/// </summary>
		public static bool IsWebExceptionStatus (ResponseState state)
		{
			return (int)state <= (int)ResponseState.RequestProhibitedByProxy;
		}

		/// <summary>
		/// Maps each listed WebExceptionStatus to the ResponseState with the same name.
		/// </summary>
		public static ResponseState ConvertWebExceptionStatusToResponseState(
			WebExceptionStatus state)
		{
			switch (state) {
			case WebExceptionStatus.Success:
				return ResponseState.Success;

			case WebExceptionStatus.NameResolutionFailure:
				return ResponseState.NameResolutionFailure;

			case WebExceptionStatus.ConnectFailure:
				return ResponseState.ConnectFailure;

			case WebExceptionStatus.ReceiveFailure:
				return ResponseState.ReceiveFailure;

			case WebExceptionStatus.SendFailure:
				return ResponseState.SendFailure;

			case WebExceptionStatus.PipelineFailure:
				return ResponseState.PipelineFailure;

			case WebExceptionStatus.RequestCanceled:
				return ResponseState.RequestCanceled;

			case WebExceptionStatus.ProtocolError:
				return ResponseState.ProtocolError;

			case WebExceptionStatus.ConnectionClosed:
				return ResponseState.ConnectionClosed;

			case WebExceptionStatus.TrustFailure:
				return ResponseState.TrustFailure;

			case WebExceptionStatus.SecureChannelFailure:
				return ResponseState.SecureChannelFailure;

			case WebExceptionStatus.ServerProtocolViolation:
				return ResponseState.ServerProtocolViolation;

			case WebExceptionStatus.KeepAliveFailure:
				return ResponseState.KeepAliveFailure;

			case WebExceptionStatus.Pending:
				return ResponseState.Pending;

			case WebExceptionStatus.Timeout:
				return ResponseState.Timeout;

			case WebExceptionStatus.ProxyNameResolutionFailure:
				return ResponseState.ProxyNameResolutionFailure;

			case WebExceptionStatus.UnknownError:
				return ResponseState.UnknownError;

			case WebExceptionStatus.MessageLengthLimitExceeded:
				return ResponseState.MessageLengthLimitExceeded;

			case WebExceptionStatus.CacheEntryNotFound:
				return ResponseState.CacheEntryNotFound;

			case WebExceptionStatus.RequestProhibitedByCachePolicy:
				return ResponseState.RequestProhibitedByCachePolicy;

			case WebExceptionStatus.RequestProhibitedByProxy:
				return ResponseState.RequestProhibitedByProxy;

			// Any status not listed above, such as one added to the platform later, becomes
			// UnIdentifiedError.
			default:
				return ResponseState.UnIdentifiedError;
			}
		}

		/// <summary>
		/// Returns a handle that is not yet started, or null when building it threw, in which case
		/// the callback has already been called.
		/// </summary>
		public static IRequesterHandle RequestPost(
			string url,
			string contentTypes,
			byte[] parammeters,
			Action<ResponseState, string> responseCallback, TimeSpan timeOut)
		{
			try {
				var requesterObject = RequesterObject.Create(url, contentTypes, parammeters, responseCallback);

				return requesterObject;
			} catch (Exception exception) {
				// The callback runs here on the caller's thread, before null is returned.
				responseCallback (ResponseState.UnknownException, exception.Message);
			}
			
			return null;
		}


		/// <summary>
		/// One request that Start can run; its state is shared with async callbacks on pool
		/// threads.
		/// </summary>
		private class RequesterObject : IRequesterHandle
		{
			private HttpWebRequest requester;
			private readonly byte[] parammeter;
			private readonly Action<ResponseState, string> responseCallback;
			private readonly string url;
			private readonly string contentType;
			private bool isGet;

			private bool isWorking;
			private bool isSuccess;
			/// <summary>
			/// Guards requester, isWorking and isSuccess against concurrent use by callers and
			/// async callbacks.
			/// </summary>
			private object lockObject;

			public bool Start()
			{
				lock (lockObject) {
					// A second Start while a request is still running is refused, so only one
					// chain runs at a time.
					if (isWorking == true) {	return false;	}
					try{
						requester = WebRequest.Create(url) as HttpWebRequest;
						requester.ContentType = contentType;

						// Set before the Begin call so that, if Begin throws, the catch blocks can
						// reset it; the async callbacks take this lock, so they cannot run until
						// Start returns.
						isWorking = true;

						// The constructor sets isGet to false, so Start takes the POST branch.
						if (isGet == false) {
							requester.Method = METHOD_POST;
							requester.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), this);
						}
						else {
							requester.Method = METHOD_GET;
							requester.BeginGetResponse(new AsyncCallback(GetResponseCallback), this);
						}
					}
					catch(WebException exception){
						isWorking = false;
						responseCallback(ConvertWebExceptionStatusToResponseState(exception.Status), exception.Message);
					}

					catch(Exception e){
						isWorking = false;
						responseCallback(ResponseState.UnknownException, e.Message);
					}
	 
				}
				// Also reached when the catch blocks reported a failure, so true means only that
				// no request was already running.
				return true;
			}

			public bool Abort ()
			{
				lock (lockObject) {
					if (isWorking == true) {
						isWorking = false;
						// A pending End call then normally throws a WebException, which the
						// callback reports with its mapped state.
						requester.Abort();
						return true;
					}
					else {
						return false;
					}
				}
			}

			public bool IsWaiting 
			{
				get {
					lock (lockObject) {
						return isWorking;
					}
				}
			}

			public bool IsSuccess
			{
				get {
					lock (lockObject) {
						return isSuccess;
					}
				}
			}

			private RequesterObject(string url, string contentType, byte[] parammeter, Action<ResponseState, string> responseCallback)
			{	
				this.url= url;
				this.contentType = contentType;
				isGet = false;
				requester = null;
				this.parammeter = parammeter;
				this.responseCallback = responseCallback;
				isWorking = false;
				isSuccess = false;
				lockObject = new object();
			}

			public static RequesterObject Create(string url, string contentType, byte[] parammeter, Action<ResponseState, string> responseCallback)
			{
				return new RequesterObject(url, contentType, parammeter, responseCallback);
			}

			/// <summary>
			/// Runs on a pool thread when the request stream is ready; it sends the body, then
			/// waits for the response.
			/// </summary>
			private static void GetRequestStreamCallback (IAsyncResult asyncResult)
			{
				RequesterObject	 requesterObject = asyncResult.AsyncState as RequesterObject;

				lock (requesterObject.lockObject) {
					try {
						// The body must be fully written and the stream closed before the response
						// is requested.
						using (Stream stream = requesterObject.requester.EndGetRequestStream(asyncResult)) {
							stream.Write( requesterObject.parammeter, 0, requesterObject.parammeter.Length );
							stream.Close();
						}
						
						// Continues the chain; isWorking stays true until GetResponseCallback ends
						// it.
						requesterObject.requester.BeginGetResponse(new AsyncCallback(GetResponseCallback), requesterObject);
						
#region Exception 예외처리

					} catch (NotImplementedException exception) {
						requesterObject.isWorking = false;
						requesterObject.responseCallback(ResponseState.UnknownException, exception.Message);
					}
					catch (WebException exception) {
						requesterObject.isWorking = false;
						requesterObject.responseCallback(ConvertWebExceptionStatusToResponseState(exception.Status), exception.Message);
					}
					catch (Exception exception) {
						requesterObject.isWorking = false;
						requesterObject.responseCallback(ResponseState.UnknownException, exception.Message);
					}
#endregion
				}
			}

			/// <summary>
			/// Last step of the chain: reads the whole reply and reports it.
			/// </summary>
			private static void GetResponseCallback (IAsyncResult asyncResult)
			{
				RequesterObject requesterObject = asyncResult.AsyncState as RequesterObject;
				
				lock (requesterObject.lockObject) {
					try{
						// Error status codes make EndGetResponse throw a WebException with
						// ProtocolError, so only the exception message reaches the callback, not
						// the reply body.
						using (HttpWebResponse httpWebResponse = requesterObject.requester.EndGetResponse(asyncResult) as HttpWebResponse) {
							using ( Stream stream = httpWebResponse.GetResponseStream()) {
								using ( StreamReader streamReader = new StreamReader(stream)) {
									string responseText = streamReader.ReadToEnd();
									// State is updated before the callback so that code inside it
									// sees IsWaiting as false and IsSuccess as true; the lock is
									// reentrant, so the callback can call Start or the properties.
									requesterObject.isWorking = false;
									requesterObject.isSuccess = true;
		
									requesterObject.responseCallback(ResponseState.Success, responseText);
									
									streamReader.Close();
									stream.Close();
									httpWebResponse.Close();
								}
							}
						}
						
					} 
					
#region Exception 예외처리
					catch (WebException exception) {
						// isSuccess is left as it was; only isWorking is cleared.
						requesterObject.isWorking = false;
						requesterObject.responseCallback(ConvertWebExceptionStatusToResponseState(exception.Status), exception.Message);
					}
					catch (Exception exception) {
						requesterObject.isWorking = false;
						requesterObject.responseCallback(ResponseState.UnknownException, exception.Message);
					}
#endregion
				}

			}
		}
	}

}
