/*
 * Wraps a TCP socket in callback-driven asynchronous I/O. Create starts the connect; Connected
 * finishes it, reports through callbackCreated, starts the receive loop and signals that sending
 * can begin. Each received chunk goes to callbackReceived, and the next receive is posted only
 * after that callback returns, so chunks arrive one at a time and in order. Send resends partial
 * writes until every byte is out and then calls the send-ready callback again. m_IsClosed, guarded
 * by m_Lock, makes the close happen once, whether it starts from Close or from an I/O failure.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace SyleRen.Network.Tcp
{
	/// <summary>
	/// 비동기 TCP 연결 (연결, 송신, 수신, 종료를 콜백으로 통보)
	/// </summary>
	public sealed class AsyncConnection
	{
		readonly Socket m_Socket;
		/// <summary>
		/// One buffer serves every receive, and the next BeginReceive starts right after
		/// callbackReceived returns, so the callback must copy any bytes it keeps.
		/// </summary>
		readonly byte[] m_ReceiveBuffer;
		readonly Action<AsyncConnection, IAsyncResult> m_CallbackSendReady;
		readonly Func<AsyncConnection, byte[], int, int, int> m_CallbackReceived;
		readonly Action<AsyncConnection> m_CallbackClosed;
		readonly object m_Lock = new object();
		bool m_IsClosed;

		AsyncConnection(Socket socket, int connectionBufferSize,
						Action<AsyncConnection, IAsyncResult> callbackSendReady,
						Func<AsyncConnection, byte[], int, int, int> callbackReceived,
						Action<AsyncConnection> callbackClosed)
		{
			m_Socket = socket;
			m_ReceiveBuffer = new byte[connectionBufferSize];
			m_CallbackSendReady = callbackSendReady;
			m_CallbackReceived = callbackReceived;
			m_CallbackClosed = callbackClosed;
		}

		/// <summary>
		/// 연결을 시작한다. 연결되면 callbackCreated(연결, 결과) 후 callbackSendReady(연결, null),
		/// 실패하면 callbackCreated(null, 결과). 바로 실패하면 null 을 반환한다.
		/// </summary>
		public static IAsyncResult Create(string host, int port, int connectionBufferSize, int socketReceiveBufferSize,
										Action<AsyncConnection, IAsyncResult> callbackCreated,
										Action<AsyncConnection, IAsyncResult> callbackSendReady,
										Func<AsyncConnection, byte[], int, int, int> callbackReceived,
										Action<AsyncConnection> callbackClosed)
		{
			try
			{
				Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
				// Turning NoDelay on disables Nagle's algorithm, so small packets are sent at once
				// instead of being batched.
				socket.NoDelay = true;
				socket.ReceiveBufferSize = socketReceiveBufferSize;

				return socket.BeginConnect(host, port, (IAsyncResult result) =>
				{
					// 호출자가 결과를 받기 전에 통보하지 않도록 동기 완료는 다른 스레드로 넘긴다
					if (result.CompletedSynchronously)
						ThreadPool.QueueUserWorkItem(_ => Connected(socket, result, connectionBufferSize, callbackCreated, callbackSendReady, callbackReceived, callbackClosed));
					else
						Connected(socket, result, connectionBufferSize, callbackCreated, callbackSendReady, callbackReceived, callbackClosed);
				}, null);
			}
			catch (Exception)
			{
				return null;
			}
		}

		static void Connected(Socket socket, IAsyncResult result, int connectionBufferSize,
							Action<AsyncConnection, IAsyncResult> callbackCreated,
							Action<AsyncConnection, IAsyncResult> callbackSendReady,
							Func<AsyncConnection, byte[], int, int, int> callbackReceived,
							Action<AsyncConnection> callbackClosed)
		{
			AsyncConnection connection = null;
			try
			{
				// EndConnect throws if the connect failed; the catch then closes the socket, and
				// connection stays null.
				socket.EndConnect(result);
				connection = new AsyncConnection(socket, connectionBufferSize, callbackSendReady, callbackReceived, callbackClosed);
			}
			catch (Exception)
			{
				socket.Close();
			}

			// callbackCreated runs before the receive loop starts, so the caller gets the
			// connection before any data or send-ready callback arrives.
			callbackCreated(connection, result);
			if (connection == null)
				return;

			connection.BeginReceive();
			callbackSendReady(connection, null);
		}

		public bool IsConnected()
		{
			lock (m_Lock)
			{
				return !m_IsClosed && m_Socket.Connected;
			}
		}

		public void Send(byte[] buffer, int offset, int size)
		{
			try
			{
				m_Socket.BeginSend(buffer, offset, size, SocketFlags.None, (IAsyncResult result) => SendCompleted(result, buffer, offset, size), null);
			}
			catch (Exception)
			{
				Closed();
			}
		}

		void SendCompleted(IAsyncResult result, byte[] buffer, int offset, int size)
		{
			try
			{
				int sent = m_Socket.EndSend(result);
				// Example: for size 100 with 60 bytes sent, Send is called again at offset + 60
				// for the remaining 40, and the send-ready callback fires only after the last
				// piece.
				if (sent < size)
				{
					Send(buffer, offset + sent, size - sent);
					return;
				}
			}
			catch (Exception)
			{
				Closed();
				return;
			}
			m_CallbackSendReady(this, result);
		}

		void BeginReceive()
		{
			try
			{
				m_Socket.BeginReceive(m_ReceiveBuffer, 0, m_ReceiveBuffer.Length, SocketFlags.None, ReceiveCompleted, null);
			}
			catch (Exception)
			{
				Closed();
			}
		}

		void ReceiveCompleted(IAsyncResult result)
		{
			int received;
			try
			{
				received = m_Socket.EndReceive(result);
			}
			catch (Exception)
			{
				received = 0;
			}

			// Zero bytes means the peer shut down the connection, and an exception from EndReceive
			// takes the same path.
			if (received <= 0)
			{
				Closed();
				return;
			}

			// The next receive is posted only after the callback returns, so callbacks on one
			// connection never overlap.
			m_CallbackReceived(this, m_ReceiveBuffer, 0, received);
			BeginReceive();
		}

		/// 상대가 끊었거나 오류, 직접 Close 한 경우에는 통보하지 않는다
		void Closed()
		{
			// Only the first caller past the flag check closes the socket and calls
			// m_CallbackClosed; the socket close itself runs outside the lock.
			lock (m_Lock)
			{
				if (m_IsClosed)
					return;
				m_IsClosed = true;
			}
			m_Socket.Close();
			m_CallbackClosed(this);
		}

		/// <summary>
		/// After this, an outstanding receive that then fails reaches Closed, sees the flag set and
		/// returns without calling m_CallbackClosed.
		/// </summary>
		public void Close()
		{
			lock (m_Lock)
			{
				if (m_IsClosed)
					return;
				m_IsClosed = true;
			}
			m_Socket.Close();
		}
	}
}
