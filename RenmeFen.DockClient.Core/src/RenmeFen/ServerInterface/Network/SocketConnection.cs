using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace RenmeFen.ServerInterface.Network
{
	public enum ConnectionStatuses
	{
		Disconnected,
		Connecting,
		Connected,
	}

	public class ConnectionStatusEventArgs : EventArgs
	{
		public ConnectionStatuses Status { get; set; }
	}

	public class ConnectionErrorEventArgs : EventArgs
	{
		public string ErrorMessage { get; set; }
	}

	/// <summary>
	/// TCP connection to a Crossfire server. Every packet is framed by a 2 byte big-endian length;
	/// a reader thread connects, reads whole packets and hands them to the MessageHandler.
	/// Events are raised on the reader thread (Disconnected also on the thread calling Disconnect).
	/// </summary>
	public class SocketConnection
	{
		private readonly object _lock = new object();
		private TcpClient _client;
		private NetworkStream _stream;

		public string Host { get; private set; } = string.Empty;
		public int Port { get; private set; }
		public ConnectionStatuses ConnectionStatus { get; private set; } = ConnectionStatuses.Disconnected;

		public event EventHandler<ConnectionStatusEventArgs> OnStatusChanged;
		public event EventHandler<ConnectionErrorEventArgs> OnError;
		internal event Action<byte[]> OnPacket;

		/// <summary>
		/// Starts connecting in the background; false if a connection is already open.
		/// </summary>
		public bool Connect(string host, int port)
		{
			var client = new TcpClient();
			lock (_lock)
			{
				if (_client != null)
					return false;

				_client = client;
				Host = host;
				Port = port;
			}
			SetStatus(ConnectionStatuses.Connecting);
			new Thread(ReadPackets) { IsBackground = true, Name = "SocketConnection " + host }.Start(client);
			return true;
		}

		public void Disconnect()
		{
			Close(_client, null);
		}

		/// <summary>
		/// Sends one packet (the length prefix is added here).
		/// </summary>
		internal bool Send(byte[] data)
		{
			var packet = new byte[data.Length + 2];
			packet[0] = (byte)(data.Length >> 8);
			packet[1] = (byte)data.Length;
			Buffer.BlockCopy(data, 0, packet, 2, data.Length);
			lock (_lock)
			{
				if (_stream == null)
					return false;
				try
				{
					_stream.Write(packet, 0, packet.Length);
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		private void ReadPackets(object state)
		{
			var client = (TcpClient)state;
			string error = null;
			try
			{
				client.Connect(Host, Port);
				lock (_lock)
				{
					if (client != _client)
						return;
					_stream = client.GetStream();
				}
				SetStatus(ConnectionStatuses.Connected);

				var stream = client.GetStream();
				var header = new byte[2];
				while (ReadFully(stream, header))
				{
					var packet = new byte[(header[0] << 8) | header[1]];
					if (!ReadFully(stream, packet))
						break;
					OnPacket?.Invoke(packet);
				}
			}
			catch (Exception ex) when (ex is SocketException || ex is IOException || ex is ObjectDisposedException)
			{
				error = $"Connection to {Host}:{Port} failed: {ex.Message}";
			}
			Close(client, error);
		}

		private static bool ReadFully(Stream stream, byte[] buffer)
		{
			for (int read = 0, n; read < buffer.Length; read += n)
			{
				n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Closes the connection once; a later call for the same client (or an error after
		/// Disconnect) does nothing.
		/// </summary>
		private void Close(TcpClient client, string error)
		{
			lock (_lock)
			{
				if (client == null || client != _client)
					return;
				_client = null;
				_stream = null;
				client.Close();
			}
			if (error != null)
				OnError?.Invoke(this, new ConnectionErrorEventArgs { ErrorMessage = error });
			SetStatus(ConnectionStatuses.Disconnected);
		}

		private void SetStatus(ConnectionStatuses status)
		{
			ConnectionStatus = status;
			OnStatusChanged?.Invoke(this, new ConnectionStatusEventArgs { Status = status });
		}
	}
}
