/*
 * Exercises the protobuf message header classes. A header with every field set must round-trip
 * through plain parsing, length-delimited parsing and nesting in a request. Merging and equality
 * must follow which fields are set. The parser must skip unknown fields of each wire type and
 * reject malformed input with InvalidProtocolBufferException.
 */
using System;
using System.IO;
using System.Linq;
using com.norbelio.common.proto;
using Google.ProtocolBuffers;
using Xunit;

public class ProtoTests
{
    /// <summary>
    /// Every field is set, including a negative ZoneId and an enum made from a raw value, so the
    /// round trip covers each one.
    /// </summary>
    static MessageHeaderInfo Full()
    {
        return MessageHeaderInfo.CreateBuilder().SetUserToken("token").SetUserDevice((EDeviceType)2).SetVersion("1.0.1")
            .SetRequestToken("request").SetClientIp("127.0.0.1").SetZoneId(-3).SetChannelId("channel").SetUserId(42)
            .SetRoomId("room").SetBattleId("battle").SetSign("sign").Build();
    }

    [Fact]
    public void HeaderInfoRoundTripsEveryField()
    {
        MessageHeaderInfo info = Full();
        byte[] bytes = info.ToByteArray();
        // ToByteArray must write exactly SerializedSize bytes.
        Assert.Equal(info.SerializedSize, bytes.Length);
        // Fields 80, 89 and 90 take two-byte tags.
        foreach (byte[] tag in new[] { new byte[] { 0x82, 0x05 }, new byte[] { 0xCA, 0x05 }, new byte[] { 0xD2, 0x05 } })
            Assert.Contains(tag, Enumerable.Range(0, bytes.Length - 1).Select(i => bytes.Skip(i).Take(2).ToArray()), new BytesComparer());

        MessageHeaderInfo parsed = MessageHeaderInfo.ParseFrom(bytes);
        Assert.Equal(info, parsed);
        Assert.Equal(info.GetHashCode(), parsed.GetHashCode());
        Assert.Equal(-3, parsed.ZoneId);
        Assert.Equal("sign", parsed.Sign);
        // A one-byte length prefix is a valid varint only while the message is under 128 bytes,
        // which this header is.
        Assert.Equal(info, MessageHeaderInfo.ParseDelimitedFrom(new MemoryStream(new[] { (byte)bytes.Length }.Concat(bytes).ToArray())));

        var request = MessageHeaderRequest.CreateBuilder().SetName("Login").SetUserInfo(info).SetRequestToken("t").Build();
        MessageHeaderRequest parsedRequest = MessageHeaderRequest.ParseFrom(request.ToByteArray());
        Assert.Equal("Login", parsedRequest.Name);
        Assert.Equal(info, parsedRequest.UserInfo);
        Assert.Equal("t", parsedRequest.RequestToken);
    }

    [Fact]
    public void HeaderInfoMergesAndComparesOnlySetFields()
    {
        // Merging overwrites the fields set in the other message, so ZoneId 1 becomes 2 and Sign
        // is added. Fields it doesn't set are kept, so UserToken stays "a".
        var merged = MessageHeaderInfo.CreateBuilder().SetUserToken("a").SetZoneId(1)
            .MergeFrom(MessageHeaderInfo.CreateBuilder().SetZoneId(2).SetSign("s").Build()).Build();
        Assert.Equal("a", merged.UserToken);
        Assert.Equal(2, merged.ZoneId);
        Assert.Equal("s", merged.Sign);
        Assert.False(merged.HasRoomId);

        // A field set to "" still counts as present, so this message differs from the default even
        // though both read RoomId as "".
        var empty = MessageHeaderInfo.CreateBuilder().SetRoomId("").Build();
        Assert.NotEqual(MessageHeaderInfo.DefaultInstance, empty);
        Assert.Equal("", MessageHeaderInfo.DefaultInstance.RoomId);
        Assert.Equal(MessageHeaderInfo.CreateBuilder().SetRoomId("r").Build(), MessageHeaderInfo.CreateBuilder().SetRoomId("r").Build());
        Assert.Equal(merged, merged.ToBuilder().Clone().Build());
        // Setters reject null with ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => MessageHeaderInfo.CreateBuilder().SetSign(null));
    }

    [Fact]
    public void HeaderInfoSkipsUnknownFieldsAndRejectsBrokenInput()
    {
        byte[] bytes = Full().ToByteArray();
        byte[] unknown = {
            0x98, 0x06, 0x96, 0x01,              // field 99, varint
            0xA1, 0x06, 1, 2, 3, 4, 5, 6, 7, 8,  // field 100, fixed64
            0xAD, 0x06, 1, 2, 3, 4,              // field 101, fixed32
            0xB2, 0x06, 2, 0x61, 0x62,           // field 102, bytes
            0xBB, 0x06, 0x08, 0x01, 0xBC, 0x06,  // field 103, a group holding a varint
        };
        // Unknown fields placed ahead of the known ones are skipped, and the parsed header still
        // equals Full().
        Assert.Equal(Full(), MessageHeaderInfo.ParseFrom(unknown.Concat(bytes).ToArray()));

        // The input cut short by one byte, two short hand-built inputs, and a group opened as in
        // the table above but never closed must all fail as InvalidProtocolBufferException.
        Assert.Throws<InvalidProtocolBufferException>(() => MessageHeaderInfo.ParseFrom(bytes[..^1]));
        Assert.Throws<InvalidProtocolBufferException>(() => MessageHeaderInfo.ParseFrom(new byte[] { 0x0A, 0x05, 0x61 }));
        Assert.Throws<InvalidProtocolBufferException>(() => MessageHeaderInfo.ParseFrom(new byte[] { 0x00 }));
        Assert.Throws<InvalidProtocolBufferException>(() => MessageHeaderInfo.ParseFrom(new byte[] { 0xBB, 0x06, 0x08 }));
    }

    class BytesComparer : System.Collections.Generic.IEqualityComparer<byte[]>
    {
        public bool Equals(byte[] a, byte[] b) => a.SequenceEqual(b);
        /// <summary>
        /// Hashing by length agrees with SequenceEqual, since equal arrays have equal lengths.
        /// </summary>
        public int GetHashCode(byte[] a) => a.Length;
    }
}
