/*
 * Drives KpNetworkManager against a local TCP peer. Each test starts the game, points the manager
 * at a free loopback port and has Lua callbacks record reply codes and push names. Requests go out
 * through Send or the Lua wrap, and Until steps the player loop frame by frame. Results are read
 * back from the Lua tables through Replies and Pushes. The peer is either a GameServer on that
 * port or the Script listener with hand-built replies, and Dispose resets the static encryption
 * mode and tears everything down so one test can't leak into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using com.norbelio.common.proto;
using LuaInterface;
using Xunit;

public class NetworkTests : IDisposable
{
    /// <summary>
    /// One Lua state per test; it holds the replies and pushes tables and the callbacks registered
    /// in the constructor.
    /// </summary>
    readonly LuaState lua = Helpers.BoundLua();
    readonly KpNetworkManager network;
    readonly int port;
    GameServer server;
    TcpListener listener;

    public NetworkTests()
    {
        Helpers.StartGame();
        network = AppFacade.Instance.GetManager<KpNetworkManager>("KpNetworkManager");
        // Binding port 0 lets the OS pick a free port. The probe is stopped at once so a
        // GameServer or Script listener can bind the same number later, and InitNet gets it before
        // anything listens, which the timeout test relies on.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        network.InitNet("127.0.0.1:" + port);
        // Replies are stored as "code:body", then joined with spaces and split again, so reply
        // bodies in these tests must not contain spaces.
        lua.DoString(@"replies, pushes = {}, {}
            function onResp(code, bytes) replies[#replies + 1] = code .. ':' .. tostring(bytes) end
            function onPush(name, bytes) pushes[#pushes + 1] = name end");
        network.RegisterPush(lua.GetFunction("onPush"));
    }

    public void Dispose()
    {
        // mode is static, so a test that changes it would otherwise change encryption for every
        // later test.
        NRpcParams.mode = 0;
        network.Close();
        server?.Dispose();
        listener?.Stop();
        lua.Dispose();
    }

    string[] Replies()
    {
        return lua.DoString("return table.concat(replies, ' ')")[0].ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    }

    string[] Pushes()
    {
        return lua.DoString("return table.concat(pushes, ' ')")[0].ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    }

    // Frames of the player loop, in real time, until the condition holds.
    static void Until(Func<bool> condition)
    {
        // Runs at most 500 rounds of one 0.02-second frame plus 4 ms of real sleep, which gives
        // the socket threads time to catch up; the final assert fails the test if the condition
        // never held.
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Helpers.Frames(1, 0.02f);
            Thread.Sleep(4);
        }
        Assert.True(condition());
    }

    void Send(string name, string bytes, double timeout = 10)
    {
        network.SendLuaMessage(name, timeout, lua.GetFunction("onResp"), System.Text.Encoding.UTF8.GetBytes(bytes));
    }

    // A listener in the test: it accepts one client, reads a request before each reply, and sends each
    // reply in pieces.
    void Script(params byte[][][] replies)
    {
        // Binds the port the manager was given in the constructor, in place of a GameServer.
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(() =>
        {
            using TcpClient client = listener.AcceptTcpClient();
            var stream = client.GetStream();
            foreach (byte[][] pieces in replies)
            {
                // Each reply waits for one request, so no reply can arrive before the request it
                // answers.
                GameServer.ReadPacket(stream);
                foreach (byte[] piece in pieces)
                {
                    stream.Write(piece);
                    // The 30 ms pause between pieces makes the client receive each piece
                    // separately and join them itself.
                    Thread.Sleep(30);
                }
            }
            // One more read after the last reply holds the connection open until the client sends
            // again or closes, instead of letting using close it right away.
            GameServer.ReadPacket(stream);
        });
    }

    static byte[] Header(string name, int error)
    {
        return MessageHeaderResponse.CreateBuilder().SetName(name).SetError(error).Build().ToByteArray();
    }

    [Fact]
    public void LuaRequestsAreAnsweredInOrderThroughTheWrap()
    {
        server = new GameServer(port);
        // In one pass the chunk checks several things: ProtoBufferTemp accepts a Lua string, and
        // HandleError reads back as the same object. A call missing arguments and an IsNetSending
        // call without self both fail under pcall. Both SendLuaMessage forms work, with and
        // without a timeout, and ParseHostAndPort returns host and port.
        var results = ((LuaFunction)lua.DoString(@"return function(net)
            KpNetworkManager.ProtoBufferTemp = 'temp'
            local handler = net.HandleError
            net.HandleError = handler
            local ok, err = pcall(net.SendLuaMessage, net, 'Echo')
            local countOk = pcall(net.IsNetSending)
            net:SendLuaMessage('First', onResp, 'one')
            net:SendLuaMessage('Second', 5, onResp, 'two')
            return KpNetworkManager.ProtoBufferTemp, net.HandleError == handler, ok, err, countOk, net:ParseHostAndPort('example.host:9933', 0, 0)
        end")[0]).Call(network);
        Assert.Equal(new object[] { "temp", true, false }, results[..3]);
        Assert.Contains("invalid arguments to method: KpNetworkManager.SendLuaMessage", (string)results[3]);
        // The port comes back as a Lua number, so it is compared as the double 9933.0.
        Assert.Equal(new object[] { false, "example.host", 9933.0 }, results[4..]);
        Assert.Equal(new byte[] { 116, 101, 109, 112 }, KpNetworkManager.ProtoBufferTemp.buffer);

        // Replies must come back in send order, and the server must have seen the requests in that
        // order.
        Until(() => Replies().Length == 2);
        Assert.Equal(new[] { "0:one", "0:two" }, Replies());
        Assert.Equal(new[] { "First", "Second" }, server.Requests.Select(r => r.Name));
        Assert.True(network.IsSocketOnLine());
        Assert.False(network.IsNetSending());
    }

    [Fact]
    public void HeartBeatComesBackAsAPush()
    {
        server = new GameServer(port);
        // The heartbeat is answered as a push named "#HeartBeat", not through onResp. The first
        // connect also raises "#SocketReconnectPush", so two pushes are expected.
        network.SendHeartBeat();
        // The connect's event comes on another thread, so the reconnect push may come before or after.
        Until(() => Pushes().Length == 2);
        Assert.Equal(new[] { "#HeartBeat", "#SocketReconnectPush" }, Pushes().Order());
        Assert.False(network.IsNetSending());
    }

    [Fact]
    public void CommonDataGoesInTheNextHeader()
    {
        server = new GameServer(port);
        network.GamePackage.UserToken = "token";
        network.GamePackage.MyIp = "10.1.2.3";
        network.GamePackage.ZoneID = 7;
        network.GamePackage.CID = "channel";
        network.GamePackage.UserID = 42;
        // RoomID is "", and the expected header below has no room id, so an empty room id is left
        // out. Version is never set here, yet the header must carry 1.0.1.
        network.GamePackage.RoomID = "";
        network.GamePackage.Sign = "sign";
        // The info goes only into the next request: WithInfo carries it, and WithoutInfo has no
        // UserInfo at all.
        network.UpdateCommonData();
        Send("WithInfo", "a");
        Send("WithoutInfo", "b");
        Until(() => Replies().Length == 2);
        // After ClearCommonData the next request still has UserInfo, but it equals the empty
        // default instance.
        network.ClearCommonData();
        Send("Cleared", "c");
        Until(() => Replies().Length == 3);

        MessageHeaderInfo info = server.Requests[0].UserInfo;
        Assert.Equal(MessageHeaderInfo.CreateBuilder().SetUserToken("token").SetVersion("1.0.1").SetClientIp("10.1.2.3")
            .SetZoneId(7).SetChannelId("channel").SetUserId(42).SetSign("sign").Build(), info);
        Assert.False(server.Requests[1].HasUserInfo);
        Assert.True(server.Requests[2].HasUserInfo);
        Assert.Equal(MessageHeaderInfo.DefaultInstance, server.Requests[2].UserInfo);
    }

    [Fact]
    public void ServerGoingAwayAndComingBackIsPushed()
    {
        server = new GameServer(port);
        Send("Before", "a");
        Until(() => Replies().Length == 1);
        server.Dispose();
        Until(() => Pushes().Contains("#SocketCloseLocalPush"));
        Assert.False(network.IsSocketOnLine());
        // A request sent while offline is held. Once the new server is up, that request is
        // delivered with user info and answered with "0:b", and the reconnect is pushed last.
        Send("Queued", "b");
        Helpers.Frames(10, 0.02f);
        server = new GameServer(port);
        Until(() => Replies().Length == 2);
        Assert.Equal("0:b", Replies()[1]);
        Assert.Equal("#SocketReconnectPush", Pushes().Last());
        Assert.Equal("Queued", server.Requests.Single().Name);
        Assert.True(server.Requests.Single().HasUserInfo);
    }

    [Fact]
    public void TimeOutGoesToTheErrorHandlerAndReworkSendsAgain()
    {
        // With timeout 5, sixty 0.1-second frames pass 6 seconds of game time, so the request
        // fails with -4 and no reply is recorded.
        Send("Slow", "late", 5);
        string log = Helpers.Log(() => Helpers.Frames(60, 0.1f));
        Assert.Contains("Game.OnNetError: -4", log);
        Assert.Empty(Replies());
        server = new GameServer(port);
        // Thirty frames with the server up show that a timed-out request isn't resent by itself;
        // ReworkSendMessage sends it again.
        Helpers.Frames(30, 0.02f);
        Assert.Empty(server.Requests);
        network.ReworkSendMessage();
        Until(() => Replies().Length == 1);
        Assert.Equal("0:late", Replies()[0]);
    }

    [Fact]
    public void ErrorRepliesGoToTheErrorHandler()
    {
        // Four replies serve three sends. The listener reads a request before each reply, and 'a'
        // reaches onResp before Broken is sent, so the client must send Again a second time after
        // the error-300 reply.
        Script(new[] { GameServer.Pack(new[] { Header("Fail", 5) }) },
            new[] { GameServer.Pack(new[] { Header("Again", 300) }) },
            new[] { GameServer.Pack(new[] { Header("Again", 0), new byte[] { 0x61 } }) },
            new[] { GameServer.Pack(new[] { new byte[] { 0x0A, 0x09 } }) });
        string log = Helpers.Log(() =>
        {
            Send("Fail", "x");
            // Waits on IsNetSending rather than Replies, since a failed request never reaches
            // onResp.
            Until(() => !network.IsNetSending());
            Send("Again", "y");
            Until(() => Replies().Length == 1);
            Send("Broken", "z");
            Until(() => !network.IsNetSending());
        });
        Assert.Contains("Game.OnNetError: 5", log);
        Assert.Contains("Game.OnNetError: -2", log);
        Assert.Equal(new[] { "0:a" }, Replies());
    }

    [Fact]
    public void EncryptionModesEncryptRequestsAndDecryptReplies()
    {
        server = new GameServer(port);
        // Mode is switched to 3 before the reply to the mode-2 request arrives, and that reply
        // must still decode as "two".
        NRpcParams.mode = 4;
        Send("Both", "four");
        Until(() => Replies().Length == 1);
        NRpcParams.mode = 2;
        Send("Encrypted", "two");
        NRpcParams.mode = 3;
        Until(() => Replies().Length == 2);
        string log = Helpers.Log(() =>
        {
            Send("Plain", "three");
            Until(() => !network.IsNetSending());
        });
        Assert.Equal(new[] { "0:four", "0:two" }, Replies());
        Assert.Contains("Game.OnNetError: -2", log);
        // Decrypt gives null for this buffer instead of throwing.
        Assert.Null(NRpcParams.Decrypt(new byte[40]));
    }

    [Fact]
    public void RepliesInPiecesAreJoined()
    {
        byte[] big = Enumerable.Range(0, 300).Select(i => (byte)'b').ToArray();
        byte[] reply = GameServer.Pack(new[] { Header("Pieces", 0), big, new byte[0] });
        Assert.Equal(new byte[] { 0xAD, 0x02 }, reply.Skip(Header("Pieces", 0).Length + 1).Take(2));
        // The split points at 3, 20 and two bytes from the end, together with the 30 ms pauses,
        // force the client to reassemble one reply from four reads.
        Script(new[] { reply[..3], reply[3..20], reply[20..^2], reply[^2..] });
        // onResp is redefined to record the body length, so the check reads 300.
        lua.DoString("function onResp(code, bytes) replies[#replies + 1] = code .. ':' .. #bytes end");
        Send("Pieces", "x");
        Until(() => Replies().Length == 1);
        Assert.Equal("0:300", Replies()[0]);
    }

    [Fact]
    public void CloseStopsSendingAndOpenGoesOn()
    {
        server = new GameServer(port);
        Send("Queued", "a");
        // Close drops the already queued request: it never reaches the server, and IsNetSending
        // turns false at once.
        network.Close();
        Assert.False(network.IsNetSending());
        Send("Held", "b");
        Helpers.Frames(30, 0.02f);
        Assert.Empty(server.Requests);
        // Requests sent after Close are held until Open, then delivered and answered.
        network.Open();
        Until(() => Replies().Length == 1);
        Assert.Equal(new[] { "0:b" }, Replies());
        Assert.Equal("Held", server.Requests.Single().Name);

        // After ReInit the same server keeps answering, and Renewed arrives right after Held.
        network.ReInit();
        Send("Renewed", "c");
        Until(() => Replies().Length == 2);
        Assert.Equal(new[] { "Held", "Renewed" }, server.Requests.Select(r => r.Name));
    }
}
