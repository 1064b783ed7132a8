/*
 * Runs one request-and-response exchange at a time over TCP, opening the connection only when a
 * packet is waiting and closing it again after an idle period. Send queues a packet, and the
 * caller's regular Update call drives everything else: it connects, parses responses, ticks the
 * timeout timers and reports errors. Socket callbacks arrive on other threads and only change
 * shared state under m_ConnectionLock. Each callback is checked against the current attempt handle
 * or connection so that results from a replaced connection are ignored. Failures are stored in
 * m_LastConectionError and handed to the error callback during the next Update.
 */
using SyleRen.Encript.StaticSizeEncripter;
using SyleRen.MemoryUtil;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace SyleRen.Network.Tcp
{
	public class ConnectionlessNormal
	{
		public delegate void CallbackError(ConnectionlessNormalError error);
		public delegate bool CallbackReceived(PacketBinaryHeader header, MemoryStream receivedStream);

		public enum ConnectionlessNormalError
		{
			NONE,
			UNKOWN,
			FAILED_CONNECT,
			NETWORK_UNSTABLE,
			SERVER_STATE_UNSTABLE
		}

		/// <summary>
		/// Keys for the timers in m_TimeTaskManager, so each kind of timer can be added, checked or
		/// removed on its own.
		/// </summary>
		private enum TimeTaskType
		{
			CANCEL_TRY_CONNECT = 1,
			CANCEL_SEND,
			CANCEL_RECEIVE,
			CONECTION_CLOSE,
		}

		/// <summary>
		/// Derived on demand by GetCurrentConnectionState and never stored.
		/// </summary>
		private enum ConnectState
		{
			NONE = 0,
			TRY_CONNECT,
			CONNECTED
		}

		private enum StateFlag
		{
			SENDING = 2,
			SEND_AND_RECEIVE_WAIT
		}

		public string CurrentHost { get; private set; }
		public int CurrentPort { get; private set; }

		public ConnectionlessNormal(string host,
									int port,
									int conectionBufferSize,
									int socketReceiveBufferSize,
									double networkTimeoutSecond,
									double keepConnectionTimeSecond,
									PacketSerializer<PacketBinaryHeader> requestPacketSerializer,
									PacketSerializer<PacketBinaryHeader> responsePacketSerializer,
									CallbackReceived callbackReceiveHandler,
									CallbackError callbackErrorHandler,
									StaticSizeEncripterStore<byte> sendPacketEncriptStore,
									StaticSizeEncripterStore<byte> recvPacketDecriptStore)
		{
			m_RequestPacketEncripStore = sendPacketEncriptStore;
			m_ResponsePacketDecripStore = recvPacketDecriptStore;
			m_KeepConnectionTimeSecond = keepConnectionTimeSecond;
			m_TryConnectAsyncResult = null;
			m_LastConectionError = ConnectionlessNormalError.NONE;
			m_StateFlags = new BitFlag32<StateFlag>();
			m_ReceivedStream = new MemoryWrapper(new byte[conectionBufferSize], 0, conectionBufferSize);
			m_TimeTaskManager = new TaskExcuterManager();
			m_SendQueue = new Queue<IPacketWrapper<PacketBinaryHeader>>();
			m_RequestPacketSerializer = requestPacketSerializer;
			m_ResponsePacketSerializer = responsePacketSerializer;
			m_CallbackErrorHandler = callbackErrorHandler;
			m_CallbackReceiveHandler = callbackReceiveHandler;
			CurrentHost = host;
			CurrentPort = port;
			m_ConnectionLock = new object();
			m_TcpConection = null;
			m_DefaultConnectionBufferSize = conectionBufferSize;
			m_DefaultSocketReceiveBufferSize = socketReceiveBufferSize;
			m_DefaultTimeoutSecond = networkTimeoutSecond;
		}

		~ConnectionlessNormal()
		{
			if (m_TcpConection != null)
				m_TcpConection.Close();

			m_TcpConection = null;
		}

		/// <summary>
		/// Returns false while any packet is still queued, so the queue holds at most one request.
		/// Without a connection, StartSend returns at once and the next Update connects instead.
		/// </summary>
		public bool Send(IPacketWrapper<PacketBinaryHeader> packet)
		{
			lock (m_ConnectionLock)
			{
				if (0 < m_SendQueue.Count)
				{
					return false;
				}

				m_SendQueue.Enqueue(packet);
				StartSend();
			}
			return true;
		}

		public void Update(double deltaTime)
		{
			lock (m_ConnectionLock)
			{
				// TRY_CONNECT has no case here; the attempt finishes in AsyncCallbackCreated or is
				// ended by the connect timer.
				switch (GetCurrentConnectionState())
				{
					case ConnectState.NONE:
						if (0 < m_SendQueue.Count)
						{
							Connect();
						}
						break;

					case ConnectState.CONNECTED:
						// At most one packet is parsed per Update. Once a response is parsed, the
						// receive timeout is dropped and StartSend either sends the next request
						// or starts the idle-close timer.
						if (ReceivedPacketParsing())
						{
							m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_RECEIVE);
							StartSend();
						}
						break;
				}

				// Timer callbacks run inside this call, so a timeout error they record is
				// delivered in this same Update.
				m_TimeTaskManager.Update(deltaTime);
				if (m_LastConectionError != ConnectionlessNormalError.NONE)
				{
					m_TryConnectAsyncResult = null;
					m_TimeTaskManager.Clear();
					ErrorDelivery();
				}
			}
		}

		public void Reset()
		{
			lock (m_ConnectionLock)
			{
				m_SendQueue.Clear();
				m_TimeTaskManager.Clear();
				ReleaseConnection();
			}
		}

		public void ChangeHost(string host, int port)
		{
			lock (m_ConnectionLock)
			{
				CurrentHost = host;
				CurrentPort = port;
				// Clearing the attempt handle means a late connect result for the old host no
				// longer matches and its client is closed in AsyncCallbackCreated.
				m_TryConnectAsyncResult = null;
				m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_TRY_CONNECT);
				ReleaseConnection();
			}
		}

		public bool IsConnected
		{
			get
			{
				lock (m_ConnectionLock)
				{
					if (m_TcpConection == null)
					{
						return false;
					}

					return m_TcpConection.IsConnected();
				}
			}
		}

		private bool IsTryConnect
		{
			get
			{
				lock (m_ConnectionLock)
				{
					if (m_TryConnectAsyncResult == null)
					{
						return false;
					}

					return true;
				}
			}
		}

		/// <summary>
		/// Also true while an error is waiting to be delivered, so a caller polling this keeps
		/// calling Update until the error callback has run.
		/// </summary>
		public bool IsSendQueueOrWaitingReceive
		{
			get
			{
				lock (m_ConnectionLock)
				{
					if (0 < m_SendQueue.Count)
					{
						return true;
					}

					if (m_StateFlags.IsEnable(StateFlag.SEND_AND_RECEIVE_WAIT))
					{
						return true;
					}

					if (m_LastConectionError != ConnectionlessNormalError.NONE)
					{
						return true;
					}

					return false;
				}
			}
		}

		private ConnectionlessNormal.ConnectState GetCurrentConnectionState()
		{
			// A live connection counts as connected even if an attempt handle is still set.
			if (IsConnected)
			{
				return ConnectState.CONNECTED;
			}

			if (IsTryConnect)
			{
				return ConnectState.TRY_CONNECT;
			}

			return ConnectState.NONE;
		}

		private bool Connect()
		{
			lock (m_ConnectionLock)
			{
				if (GetCurrentConnectionState() == ConnectState.NONE)
				{
					// The object can exist while IsConnected is false, for example after the peer
					// closed it, so it is released before a new attempt.
					if (m_TcpConection != null)
					{
						ReleaseConnection();
					}

					TimeTaskExcuter timerAddTask = new TimeTaskExcuter((int)TimeTaskType.CANCEL_TRY_CONNECT, m_DefaultTimeoutSecond, WaitConnectCancel);
					m_TimeTaskManager.AddWithIgnoreDuplicate(timerAddTask);
					m_TryConnectAsyncResult = AsyncConnection.Create(CurrentHost,
																	CurrentPort,
																	m_DefaultConnectionBufferSize,
																	m_DefaultSocketReceiveBufferSize,
																	AsyncCallbackCreated,
																	AsyncCallbackSendReady,
																	AsyncCallbackReceived,
																	AsyncCallClosed);

					if (m_TryConnectAsyncResult == null)
					{
						m_LastConectionError = ConnectionlessNormalError.FAILED_CONNECT;
						return false;
					}

					// If the connection was already stored by the time Create returned, the handle
					// is dropped so the state does not read as a pending attempt.
					if (m_TcpConection != null)
					{
						m_TryConnectAsyncResult = null;
					}
					return true;
				}
				return false;
			}
		}

		private void StartSend()
		{
			if (m_TcpConection == null)
				return;

			// With nothing left to send, only the idle-close timer is started; an existing one
			// keeps its running time.
			if (0 >= m_SendQueue.Count)
			{
				if (!m_TimeTaskManager.IsExistTask((int)TimeTaskType.CONECTION_CLOSE))
				{
					TimeTaskExcuter timerAddTask = new TimeTaskExcuter((int)TimeTaskType.CONECTION_CLOSE, m_KeepConnectionTimeSecond, KeepConnectionClose);
					m_TimeTaskManager.AddWithIgnoreDuplicate(timerAddTask);
				}
				return;
			}

			// Either flag means a request is already in flight, so a second one waits until the
			// response arrives.
			if (m_StateFlags.IsEnable(StateFlag.SENDING))
				return;

			if (m_StateFlags.IsEnable(StateFlag.SEND_AND_RECEIVE_WAIT))
				return;

			// Peek rather than Dequeue: the packet is removed only when AsyncCallbackSendReady
			// reports that the send finished.
			IPacketWrapper<PacketBinaryHeader> path = m_SendQueue.Peek();
			MemoryStream memoryStream = new MemoryStream();

			path.Serialize(m_RequestPacketSerializer, memoryStream);

			if (path.EncriptType != 0)
			{
				if (m_RequestPacketEncripStore == null)
				{
					throw new InvalidOperationException("ConnectionlessNormal.StartSend, RequestPacketEncripStore is null");
				}

				// Only the body after the header is encrypted, so the receiver can still read the
				// header. With a 16-byte header and Position 100, bytes 16 to 99 (84 bytes) are
				// encrypted.
				m_RequestPacketEncripStore.Encript(path.EncriptType,
														memoryStream.GetBuffer(),
														m_RequestPacketSerializer.HeaderSize,
														(int)(memoryStream.Position - m_RequestPacketSerializer.HeaderSize),
														path.EncriptKey);
			}

			// Flags are set before Send so that a send callback on another thread cannot run
			// before them.
			m_StateFlags.SetEnable(StateFlag.SENDING);
			m_StateFlags.SetEnable(StateFlag.SEND_AND_RECEIVE_WAIT);
			m_TcpConection.Send(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);

			TimeTaskExcuter timerAddTaskForSend = new TimeTaskExcuter((int)TimeTaskType.CANCEL_SEND, m_DefaultTimeoutSecond, WaitSendCancel);
			m_TimeTaskManager.AddWithIgnoreDuplicate(timerAddTaskForSend);

			// The response timeout is twice the network timeout, for example 10 seconds when
			// m_DefaultTimeoutSecond is 5.
			TimeTaskExcuter timerAddTaskForReceive = new TimeTaskExcuter((int)TimeTaskType.CANCEL_RECEIVE, m_DefaultTimeoutSecond + m_DefaultTimeoutSecond, WaitReceiveCancel);
			m_TimeTaskManager.AddWithIgnoreDuplicate(timerAddTaskForReceive);

			// A request is now in flight, so the idle close must not fire.
			m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CONECTION_CLOSE);
		}

		private bool ReceivedPacketParsing()
		{
			if (m_ReceivedStream.Position >= m_ResponsePacketSerializer.HeaderSize)
			{
				using (MemoryStream tstream = m_ReceivedStream.GetReadStreamOnWrited())
				{
					PacketBinaryHeader header = m_ResponsePacketSerializer.HeaderSerializer.Deserialize(tstream);
					// A size smaller than the header, or smaller than the bytes the header took,
					// cannot be valid. The stream is treated as corrupt and the connection is
					// dropped.
					if (header.m_PacketSize < m_ResponsePacketSerializer.HeaderSize || header.m_PacketSize < tstream.Position)
					{
						ErrorProcess(ConnectionlessNormalError.SERVER_STATE_UNSTABLE);
						return false;
					}

					// The packet is not complete yet; the bytes stay buffered until more arrive.
					if (header.m_PacketSize > tstream.Length)
						return false;

					int totalPacketSize = header.m_PacketSize;
					// resize by protocol length field
					tstream.SetLength(totalPacketSize);
					MemoryStream packetStream = new MemoryStream(totalPacketSize);

					// After SetLength the stream holds exactly one packet, so the copy excludes
					// any bytes of a following packet.
					tstream.WriteTo(packetStream);
					// The position after the header is kept, so the handler and the decrypter
					// start at the body.
					packetStream.Position = tstream.Position;

					// remove responsed packet
					m_ReceivedStream.Remove(totalPacketSize);

					if (header.EncriptType != 0)
					{
						if (m_ResponsePacketDecripStore == null)
						{
							throw new InvalidOperationException("ConnectionlessNormal.ReceivedPacketParsing, ResponsePacketDecripStore is null");
						}

						// Decrypts from the body start to the end. For a 40-byte packet with a
						// 16-byte header, 24 bytes at offset 16 are decrypted.
						m_ResponsePacketDecripStore.Decript(header.EncriptType,
																packetStream.GetBuffer(),
																(int)packetStream.Position,
																(int)(packetStream.Length - packetStream.Position),
																header.EntriptKey);
					}

					// The handler's bool result is not used; the wait flag is cleared regardless.
					m_CallbackReceiveHandler(header, packetStream);
					m_StateFlags.SetDisable(StateFlag.SEND_AND_RECEIVE_WAIT);
					return true;
				}
			}
			return false;
		}

		private void AsyncCallbackCreated(AsyncConnection client, IAsyncResult connectAsyncResult)
		{
			lock (m_ConnectionLock)
			{
				// A result from an abandoned attempt, such as one ended by timeout or ChangeHost,
				// is closed and discarded.
				if (connectAsyncResult != m_TryConnectAsyncResult)
				{
					if (client != null)
					{
						client.Close();
					}

					return;
				}

				if (m_TcpConection != null)
				{
					throw new InvalidOperationException("[BUG]TcpRequester.CallbackCreated, m_TcpConection is not null, duplicate tried connect");
				}

				// Runs even when client is null, so the attempt and its timer are cleared before
				// the failure is recorded.
				ConnectedProcess(client);

				if (client == null)
				{
					ErrorProcess(ConnectionlessNormalError.FAILED_CONNECT);
				}
			}
		}

		private void ConnectedProcess(AsyncConnection aconnection)
		{
			m_TryConnectAsyncResult = null;
			m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_TRY_CONNECT);
			// A new connection starts with no flags set and an empty receive buffer.
			m_StateFlags.Clear();
			m_ReceivedStream.RemoveAll();
			m_TcpConection = aconnection;
		}

		private void AsyncCallbackSendReady(AsyncConnection client, IAsyncResult sendAsyncResult)
		{
			lock (m_ConnectionLock)
			{
				// Callbacks from a connection that has since been replaced are ignored.
				if (client != m_TcpConection)
				{
					return;
				}

				m_StateFlags.SetDisable(StateFlag.SENDING);
				m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_SEND);

				// A null result leads to StartSend, sending any queued packet. Otherwise a send
				// finished and its packet is dequeued. SEND_AND_RECEIVE_WAIT stays set until the
				// response is parsed.
				if (sendAsyncResult == null)
				{
					StartSend();
				}
				else
				{
					if (0 >= m_SendQueue.Count)
					{
						throw new InvalidOperationException("[BUG]TcpRequester.CallbackSendReady, empty sending queue");
					}

					m_SendQueue.Dequeue();
				}
			}
		}

		private int AsyncCallbackReceived(AsyncConnection client, byte[] buffer, int offset, int receivedSize)
		{
			lock (m_ConnectionLock)
			{
				if (client != m_TcpConection)
				{
					client.Close();
					return 0;
				}

				// The buffer grows by exactly the shortfall source: capacity plus incoming size.
				// For capacity 1024 with 24 bytes free and 100 arriving, it becomes 1124 and the
				// unread bytes are copied over first.
				if (m_ReceivedStream.GetLeftLength() < receivedSize)
				{
					int newSize = m_ReceivedStream.GetCapacity() + receivedSize;
					MemoryWrapper newstream = new MemoryWrapper(new byte[newSize], 0, newSize);
					MemoryStream tstream = m_ReceivedStream.GetReadStreamOnWrited();

					newstream.Write(tstream.GetBuffer(), (int)tstream.Position, (int)(tstream.Length - tstream.Position));
					m_ReceivedStream = newstream;
				}

				m_ReceivedStream.Write(buffer, offset, receivedSize);
			}
			return 0;
		}

		private void AsyncCallClosed(AsyncConnection client)
		{
			lock (m_ConnectionLock)
			{
				if (client != m_TcpConection)
				{
					return;
				}

				// A close with nothing queued, such as after the idle close, is not reported.
				if (0 < m_SendQueue.Count)
				{
					ErrorProcess(ConnectionlessNormalError.NETWORK_UNSTABLE);
				}
			}
		}

		private void ErrorDelivery()
		{
			// The handler runs before the error is cleared, and it runs inside Update's lock.
			m_CallbackErrorHandler(m_LastConectionError);
			m_LastConectionError = ConnectionlessNormalError.NONE;
		}

		private void WaitConnectCancel()
		{
			lock (m_ConnectionLock)
			{
				if (m_TryConnectAsyncResult != null)
				{
					// The handle is cleared so that a later result for this attempt is discarded
					// in AsyncCallbackCreated.
					m_TryConnectAsyncResult.AsyncWaitHandle.Close();
					m_TryConnectAsyncResult = null;
					ErrorProcess(ConnectionlessNormalError.FAILED_CONNECT);
				}
			}
		}

		private void WaitSendCancel()
		{
			ErrorProcess(ConnectionlessNormalError.NETWORK_UNSTABLE);
		}

		private void WaitReceiveCancel()
		{
			ErrorProcess(ConnectionlessNormalError.SERVER_STATE_UNSTABLE);
		}

		/// <summary>
		/// Fired by the idle timer that StartSend starts when nothing is queued; no error is left
		/// pending afterwards.
		/// </summary>
		private void KeepConnectionClose()
		{
			ReleaseConnection();
			m_LastConectionError = ConnectionlessNormalError.NONE;
		}

		/// <summary>
		/// Records the error, drops the connection and discards queued packets. The error reaches
		/// the handler in the next Update.
		/// </summary>
		private void ErrorProcess(ConnectionlessNormalError error)
		{
			m_LastConectionError = error;
			ReleaseConnection();
			lock (m_ConnectionLock)
			{
				m_SendQueue.Clear();
			}
		}

		private void ReleaseConnection()
		{
			lock (m_ConnectionLock)
			{
				if (m_TcpConection != null)
				{
					m_TcpConection.Close();
					m_TcpConection = null;
				}
				// Flags and buffered bytes belong to the dropped connection, so they are cleared
				// even when no connection existed.
				m_StateFlags.Clear();
				m_ReceivedStream.RemoveAll();
			}
		}

		readonly StaticSizeEncripterStore<byte> m_RequestPacketEncripStore;
		readonly StaticSizeEncripterStore<byte> m_ResponsePacketDecripStore;
		ConnectionlessNormalError m_LastConectionError;
		/// <summary>
		/// Identifies the current connect attempt; null means no attempt is pending.
		/// </summary>
		IAsyncResult m_TryConnectAsyncResult;
		BitFlag32<StateFlag> m_StateFlags;
		TaskExcuterManager m_TimeTaskManager;
		readonly object m_ConnectionLock;
		/// <summary>
		/// Holds at most one packet, because Send refuses while it is non-empty.
		/// </summary>
		Queue<IPacketWrapper<PacketBinaryHeader>> m_SendQueue;
		AsyncConnection m_TcpConection;
		/// <summary>
		/// Replaced by a larger wrapper in AsyncCallbackReceived when incoming data does not fit.
		/// </summary>
		MemoryWrapper m_ReceivedStream;

		readonly PacketSerializer<PacketBinaryHeader> m_RequestPacketSerializer;
		readonly PacketSerializer<PacketBinaryHeader> m_ResponsePacketSerializer;
		readonly CallbackError m_CallbackErrorHandler;
		readonly CallbackReceived m_CallbackReceiveHandler;
		readonly int m_DefaultConnectionBufferSize;
		readonly int m_DefaultSocketReceiveBufferSize;
		readonly double m_DefaultTimeoutSecond;
		readonly double m_KeepConnectionTimeSecond;
	}
}
