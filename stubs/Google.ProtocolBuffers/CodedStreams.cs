// Replaces the Google.ProtocolBuffers runtime's coded streams: the protobuf wire format (varints,
// length-delimited strings and messages, tags of any length), with the members generated lite code calls.
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
    public interface ICodedInputStream
    {
        bool ReadTag(out uint fieldTag, out string fieldName);
        bool ReadString(ref string value);
        bool ReadInt32(ref int value);
        bool ReadEnum(ref int value, out string unknown);
        void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry);
        bool SkipField();
    }

    public interface ICodedOutputStream
    {
        void WriteString(int fieldNumber, string fieldName, string value);
        void WriteInt32(int fieldNumber, string fieldName, int value);
        void WriteEnum(int fieldNumber, string fieldName, int value, object rawValue);
        void WriteMessage(int fieldNumber, string fieldName, IMessageLite value);
    }

    public sealed class CodedInputStream : ICodedInputStream
    {
        readonly byte[] m_Buffer;
        int m_Pos;
        int m_Limit;
        uint m_LastTag;

        public CodedInputStream(byte[] buffer)
        {
            m_Buffer = buffer;
            m_Limit = buffer.Length;
        }

        // False at the end of the input (or of the message being read).
        public bool ReadTag(out uint fieldTag, out string fieldName)
        {
            fieldName = null;
            if (m_Pos == m_Limit)
            {
                fieldTag = m_LastTag = 0;
                return false;
            }
            // A zero tag is returned here like any other tag, while the Google.ProtocolBuffers
            // runtime rejects a zero tag with InvalidProtocolBufferException.InvalidTag.
            fieldTag = m_LastTag = (uint)ReadRawVarint64();
            return true;
        }

        public bool ReadString(ref string value)
        {
            int size = (int)ReadRawVarint64();
            value = Encoding.UTF8.GetString(ReadRawBytes(size));
            return true;
        }

        public bool ReadInt32(ref int value)
        {
            value = (int)ReadRawVarint64();
            return true;
        }

        public bool ReadEnum(ref int value, out string unknown)
        {
            unknown = null;
            value = (int)ReadRawVarint64();
            return true;
        }

        public void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry)
        {
            int size = (int)ReadRawVarint64();
            if (size < 0 || size > m_Limit - m_Pos)
                throw InvalidProtocolBufferException.TruncatedMessage();
            int oldLimit = m_Limit;
            // This stub reads nested messages with no depth limit and moves the position to the
            // message's end whatever the builder left unread. The runtime counts recursion against
            // a limit and throws once it is passed. It also checks that the nested merge stopped
            // at the end of its bytes rather than on an end-group tag.
            m_Limit = m_Pos + size;
            builder.WeakMergeFrom(this, extensionRegistry);
            m_Pos = m_Limit;
            m_Limit = oldLimit;
        }

        // Skips the field whose tag was read last, of any wire type; false for an end-group tag.
        public bool SkipField()
        {
            uint tag = m_LastTag;
            switch (tag & 7)
            {
                case 0:
                    ReadRawVarint64();
                    return true;
                case 1:
                    ReadRawBytes(8);
                    return true;
                case 2:
                    ReadRawBytes((int)ReadRawVarint64());
                    return true;
                case 3:
                    string name;
                    uint inner;
                    while (true)
                    {
                        if (!ReadTag(out inner, out name))
                            throw InvalidProtocolBufferException.TruncatedMessage();
                        if (inner == (tag & ~7u | 4))
                            return true;
                        SkipField();
                    }
                case 4:
                    return false;
                case 5:
                    ReadRawBytes(4);
                    return true;
                default:
                    throw new InvalidProtocolBufferException("Protocol message tag had invalid wire type.");
            }
        }

        ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRawBytes(1)[0];
                result |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return result;
            }
            throw new InvalidProtocolBufferException("CodedInputStream encountered a malformed varint.");
        }

        byte[] ReadRawBytes(int size)
        {
            if (size < 0 || size > m_Limit - m_Pos)
                throw InvalidProtocolBufferException.TruncatedMessage();
            var bytes = new byte[size];
            System.Array.Copy(m_Buffer, m_Pos, bytes, 0, size);
            m_Pos += size;
            return bytes;
        }
    }

    /// <summary>
    /// This stub collects its bytes in memory and is made with new, and ToArray gives them back.
    /// The runtime's CodedOutputStream is made with CreateInstance over a stream or array, is
    /// flushed by the caller and has no ToArray.
    /// </summary>
    public sealed class CodedOutputStream : ICodedOutputStream
    {
        readonly MemoryStream m_Output = new MemoryStream();

        public byte[] ToArray()
        {
            return m_Output.ToArray();
        }

        public void WriteString(int fieldNumber, string fieldName, string value)
        {
            WriteTag(fieldNumber, 2);
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteRawVarint((uint)bytes.Length);
            m_Output.Write(bytes, 0, bytes.Length);
        }

        public void WriteInt32(int fieldNumber, string fieldName, int value)
        {
            WriteTag(fieldNumber, 0);
            WriteRawVarint((ulong)(long)value);
        }

        public void WriteEnum(int fieldNumber, string fieldName, int value, object rawValue)
        {
            WriteInt32(fieldNumber, fieldName, value);
        }

        public void WriteMessage(int fieldNumber, string fieldName, IMessageLite value)
        {
            WriteTag(fieldNumber, 2);
            WriteRawVarint((uint)value.SerializedSize);
            value.WriteTo(this);
        }

        void WriteTag(int fieldNumber, int wireType)
        {
            WriteRawVarint((uint)(fieldNumber << 3 | wireType));
        }

        // A negative int32 takes ten bytes, sign-extended to 64 bits, as protobuf writes it.
        void WriteRawVarint(ulong value)
        {
            for (; value > 0x7F; value >>= 7)
                m_Output.WriteByte((byte)(value & 0x7F | 0x80));
            m_Output.WriteByte((byte)value);
        }

        static int ComputeRawVarintSize(ulong value)
        {
            int size = 1;
            for (; value > 0x7F; value >>= 7)
                size++;
            return size;
        }

        static int ComputeTagSize(int fieldNumber)
        {
            return ComputeRawVarintSize((uint)(fieldNumber << 3));
        }

        public static int ComputeStringSize(int fieldNumber, string value)
        {
            int size = Encoding.UTF8.GetByteCount(value);
            return ComputeTagSize(fieldNumber) + ComputeRawVarintSize((uint)size) + size;
        }

        public static int ComputeInt32Size(int fieldNumber, int value)
        {
            return ComputeTagSize(fieldNumber) + ComputeRawVarintSize((ulong)(long)value);
        }

        public static int ComputeEnumSize(int fieldNumber, int value)
        {
            return ComputeInt32Size(fieldNumber, value);
        }

        public static int ComputeMessageSize(int fieldNumber, IMessageLite value)
        {
            int size = value.SerializedSize;
            return ComputeTagSize(fieldNumber) + ComputeRawVarintSize((uint)size) + size;
        }
    }
}
