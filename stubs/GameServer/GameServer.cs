// Stand-in for the game's real server, which is not rebuilt: it reads the packets NRpcNetwork writes (each
// part a varint of its length + 1 and its bytes, a zero byte ending the packet), answers each request with
// a header of the same name and error 0 followed by the request's own argument parts, and answers
// "HeartBeat" with a "#HeartBeat" push.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using com.norbelio.common.proto;

public class GameServer : IDisposable
{
    readonly TcpListener m_Listener;
    readonly List<TcpClient> m_Clients = new List<TcpClient>();

    // Every request header read so far, for whoever runs the server in-process.
    public readonly List<MessageHeaderRequest> Requests = new List<MessageHeaderRequest>();

    public GameServer(int port)
    {
        m_Listener = new TcpListener(IPAddress.Loopback, port);
        m_Listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        m_Listener.Start();
        Task.Run(Accept);
    }

    async Task Accept()
    {
        try
        {
            while (true)
            {
                TcpClient client = await m_Listener.AcceptTcpClientAsync();
                lock (m_Clients)
                    m_Clients.Add(client);
                _ = Task.Run(() => Serve(client));
            }
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
        }
    }

    void Serve(TcpClient client)
    {
        try
        {
            Stream stream = client.GetStream();
            var parts = new List<byte[]>();
            for (int size = ReadSize(stream); size >= 0; size = ReadSize(stream))
            {
                if (size == 0)
                {
                    Answer(stream, parts);
                    parts = new List<byte[]>();
                    continue;
                }
                var part = new byte[size - 1];
                stream.ReadExactly(part);
                parts.Add(part);
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException)
        {
        }
        client.Close();
    }

    // The varint at the head of a part; -1 when the client has gone.
    static int ReadSize(Stream stream)
    {
        int size = 0;
        for (int shift = 0; ; shift += 7)
        {
            int b = stream.ReadByte();
            if (b < 0)
                return -1;
            size |= (b & 0x7F) << shift;
            if ((b & 0x80) == 0)
                return size;
        }
    }

    void Answer(Stream stream, List<byte[]> parts)
    {
        MessageHeaderRequest request = MessageHeaderRequest.ParseFrom(parts[0]);
        lock (Requests)
            Requests.Add(request);
        Console.WriteLine("request {0} with {1} argument(s), user {2}", request.Name, parts.Count - 1, request.HasUserInfo ? request.UserInfo.UserId.ToString() : "-");

        var reply = new List<byte[]>();
        if (request.Name == "HeartBeat")
        {
            reply.Add(MessageHeaderResponse.CreateBuilder().SetName("#HeartBeat").Build().ToByteArray());
        }
        else
        {
            reply.Add(MessageHeaderResponse.CreateBuilder().SetName(request.Name).SetError(0).Build().ToByteArray());
            reply.AddRange(parts.GetRange(1, parts.Count - 1));
        }
        var packet = new MemoryStream();
        foreach (byte[] part in reply)
        {
            for (uint size = (uint)part.Length + 1; ; size >>= 7)
            {
                packet.WriteByte((byte)(size > 0x7F ? size & 0x7F | 0x80 : size));
                if (size <= 0x7F)
                    break;
            }
            packet.Write(part, 0, part.Length);
        }
        packet.WriteByte(0);
        stream.Write(packet.ToArray());
    }

    public void Dispose()
    {
        m_Listener.Stop();
        lock (m_Clients)
        {
            foreach (TcpClient client in m_Clients)
                client.Close();
            m_Clients.Clear();
        }
    }
}
