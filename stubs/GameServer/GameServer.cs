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
            for (List<byte[]> parts = ReadPacket(stream); parts != null; parts = ReadPacket(stream))
                Answer(stream, parts);
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException)
        {
        }
        client.Close();
    }

    // The parts of one packet; null when the peer has gone.
    public static List<byte[]> ReadPacket(Stream stream)
    {
        var parts = new List<byte[]>();
        while (true)
        {
            int size = 0;
            for (int shift = 0, b = 0x80; (b & 0x80) != 0; shift += 7)
            {
                b = stream.ReadByte();
                if (b < 0)
                    return null;
                size |= (b & 0x7F) << shift;
            }
            if (size == 0)
                return parts;
            var part = new byte[size - 1];
            stream.ReadExactly(part);
            parts.Add(part);
        }
    }

    public static byte[] Pack(IEnumerable<byte[]> parts)
    {
        var packet = new MemoryStream();
        foreach (byte[] part in parts)
        {
            uint size = (uint)part.Length + 1;
            for (; size > 0x7F; size >>= 7)
                packet.WriteByte((byte)(size & 0x7F | 0x80));
            packet.WriteByte((byte)size);
            packet.Write(part, 0, part.Length);
        }
        packet.WriteByte(0);
        return packet.ToArray();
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
        stream.Write(Pack(reply));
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
