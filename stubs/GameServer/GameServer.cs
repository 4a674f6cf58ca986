// Stand-in for the game's server (which can't be had here): takes the client's connection on 127.0.0.1, prints each frame the client sends as "<- description" (the describer comes from the host), and sends only the payloads it is given.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class GameServer
{
    private readonly TcpListener _listener;
    private readonly Func<byte[], string> _describer;
    private readonly TextWriter _output;
    private readonly List<string> _lines = new List<string>();
    private readonly object _lock = new object();
    private TcpClient _client;
    private bool _stopped;

    public readonly int port;

    // port 0 picks a free port. The port is not shared: on Linux ReuseAddress also sets SO_REUSEPORT, and another
    // process's server on it would take this client's connections.
    public GameServer(int port, Func<byte[], string> describer, TextWriter output = null)
    {
        _describer = describer;
        _output = output ?? Console.Out;
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        this.port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        Thread accept = new Thread(_Accept);
        accept.IsBackground = true;
        accept.Start();
    }

    // The "<- ..." lines printed so far.
    public string[] lines
    {
        get
        {
            lock (_lock)
            {
                return _lines.ToArray();
            }
        }
    }

    // Waits until at least count lines are printed; false on timeout.
    public bool WaitForLines(int count, int timeoutMs = 2000)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        lock (_lock)
        {
            while (_lines.Count < count)
            {
                int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                if (left <= 0 || !Monitor.Wait(_lock, left))
                {
                    return _lines.Count >= count;
                }
            }
            return true;
        }
    }

    // Frames the payload and writes it to the latest client (waits a moment for one to connect).
    public void Send(byte[] payload)
    {
        byte[] frame = new byte[4 + payload.Length];
        BinaryPrimitives.WriteInt32BigEndian(frame, payload.Length);
        payload.CopyTo(frame, 4);
        TcpClient client;
        lock (_lock)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(2);
            while (_client == null && !_stopped && DateTime.UtcNow < end)
            {
                Monitor.Wait(_lock, 50);
            }
            client = _client;
            if (client == null)
            {
                throw new InvalidOperationException("no client is connected to the game server");
            }
            client.GetStream().Write(frame, 0, frame.Length);
        }
    }

    public void Stop()
    {
        lock (_lock)
        {
            _stopped = true;
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
            Monitor.PulseAll(_lock);
        }
        _listener.Stop();
    }

    private void _Accept()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = _listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return; // stopped
            }
            lock (_lock)
            {
                if (_stopped)
                {
                    client.Dispose();
                    return;
                }
                _client = client; // a new connection replaces the old; the old one is still read to its end
                Monitor.PulseAll(_lock);
            }
            Thread reader = new Thread(() => _Read(client));
            reader.IsBackground = true;
            reader.Start();
        }
    }

    private void _Read(TcpClient client)
    {
        byte[] header = new byte[4];
        try
        {
            NetworkStream stream = client.GetStream();
            while (true)
            {
                stream.ReadExactly(header, 0, 4);
                byte[] payload = new byte[BinaryPrimitives.ReadInt32BigEndian(header)];
                stream.ReadExactly(payload, 0, payload.Length);
                string description;
                try
                {
                    description = _describer(payload);
                }
                catch (Exception e)
                {
                    description = "(" + payload.Length + " bytes: " + e.Message + ")";
                }
                lock (_lock)
                {
                    string line = "<- " + description;
                    _lines.Add(line);
                    _output.WriteLine(line);
                    _output.Flush();
                    Monitor.PulseAll(_lock);
                }
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            lock (_lock)
            {
                if (_client == client)
                {
                    _client = null;
                }
            }
            client.Dispose();
        }
    }
}
