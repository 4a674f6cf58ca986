/*
 * Connect drops any old connection and waits up to five seconds for a new one. It then stores the
 * client and stream under the lock, calls onConnected, and starts a background reader bound to
 * that client. The reader loops over frames, handing each payload to onReceive, until an error or
 * until it sees its stream replaced. Send frames a payload and writes it on the caller's thread,
 * closing the connection if the write fails.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Basic.Net.Sockets
{
    // The client's TCP connection. Every frame is a 4-byte big-endian length, then that many bytes of payload.
    // Connect and Send run on the caller's thread; frames are read on a thread of their own and handed to
    // onReceive there.
    public class ClientSocket
    {
        /// <summary>
        /// 64 &lt;&lt; 20 is 64 MiB. A header outside 0 to that is taken as a broken stream and
        /// closes the connection.
        /// </summary>
        private const int MAX_FRAME = 64 << 20;

        public Action onConnected;
        public Action<byte[]> onReceive;

        private readonly object _lock = new object();
        private TcpClient _client;
        private NetworkStream _stream;

        public bool Connected
        {
            get
            {
                lock (_lock)
                {
                    return _client != null && _client.Connected;
                }
            }
        }

        // Closes the current connection and opens a new one; true when connected.
        public bool Connect(string ip, int port)
        {
            // Closing as manual keeps the replaced connection from logging a loss.
            Close(true);
            TcpClient client = new TcpClient();
            try
            {
                // Blocks the calling thread up to five seconds. A failed connect surfaces from
                // Wait as an AggregateException, hence GetBaseException in the log.
                if (!client.ConnectAsync(ip, port).Wait(5000))
                {
                    throw new TimeoutException("connect timed out");
                }
            }
            catch (Exception e)
            {
                client.Dispose();
                UnityEngine.Debug.LogError("socket cannot connect to " + ip + ":" + port + ": " + e.GetBaseException().Message);
                return false;
            }
            lock (_lock)
            {
                _client = client;
                _stream = client.GetStream();
            }
            if (onConnected != null)
            {
                onConnected();
            }
            // The reader holds this client, not the field, so it can tell when a later Connect has
            // replaced it. As a background thread it does not keep the process alive.
            Thread reader = new Thread(() => _Read(client));
            reader.IsBackground = true;
            reader.Start();
            return true;
        }

        public void Send(byte[] payload)
        {
            // A 10-byte payload becomes a 14-byte frame starting 00 00 00 0A.
            byte[] frame = new byte[4 + payload.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, payload.Length);
            payload.CopyTo(frame, 4);
            NetworkStream stream;
            lock (_lock)
            {
                stream = _stream;
            }
            if (stream == null)
            {
                UnityEngine.Debug.LogWarning("socket is closed: a package is dropped");
                return;
            }
            try
            {
                stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("socket send failed: " + e.Message);
                _Close(stream, false);
            }
        }

        // manual: closed by the game, not lost.
        public void Close(bool manual)
        {
            NetworkStream stream;
            lock (_lock)
            {
                stream = _stream;
            }
            _Close(stream, manual);
        }

        private void _Close(NetworkStream stream, bool manual)
        {
            TcpClient client;
            lock (_lock)
            {
                // Only the stream that is still current may close. A late error from a replaced
                // connection returns here and leaves the newer one open.
                if (stream == null || stream != _stream)
                {
                    return;
                }
                client = _client;
                _client = null;
                _stream = null;
            }
            // Disposing ends the reader's pending read with an error. The reader's own _Close call
            // then returns at the check above, so a manual close logs no loss.
            client.Dispose();
            if (!manual)
            {
                UnityEngine.Debug.LogWarning("socket connection lost");
            }
        }

        private void _Read(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            byte[] header = new byte[4];
            try
            {
                while (true)
                {
                    stream.ReadExactly(header, 0, 4);
                    int length = BinaryPrimitives.ReadInt32BigEndian(header);
                    if (length < 0 || length > MAX_FRAME)
                    {
                        throw new IOException("bad frame length " + length);
                    }
                    byte[] payload = new byte[length];
                    stream.ReadExactly(payload, 0, length);
                    lock (_lock)
                    {
                        // A frame that arrives after its connection was replaced is dropped, not
                        // delivered.
                        if (_stream != stream)
                        {
                            return; // replaced by a newer connection
                        }
                    }
                    if (onReceive != null)
                    {
                        // Runs on the reader thread, so the handler must pass work to the main
                        // thread itself.
                        onReceive(payload);
                    }
                }
            }
            catch (Exception)
            {
                _Close(stream, false);
            }
        }
    }
}
