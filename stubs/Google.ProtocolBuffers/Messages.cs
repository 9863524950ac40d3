// Replaces the Google.ProtocolBuffers (protobuf-csharp "lite") runtime, which no registry serves: the base
// classes that generated lite code derives from, with the members that code overrides and calls.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    public interface IMessageLite
    {
        int SerializedSize { get; }
        void WriteTo(ICodedOutputStream output);
        byte[] ToByteArray();
    }

    public interface IBuilderLite
    {
        IBuilderLite WeakMergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);
    }

    public abstract class GeneratedMessageLite<TMessage, TBuilder> : IMessageLite
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        public abstract TMessage DefaultInstanceForType { get; }
        protected abstract TMessage ThisMessage { get; }
        public abstract bool IsInitialized { get; }
        public abstract int SerializedSize { get; }
        public abstract void WriteTo(ICodedOutputStream output);
        public abstract TBuilder ToBuilder();
        public abstract TBuilder CreateBuilderForType();

        /// <summary>
        /// The bytes go into a growing buffer, so nothing checks that WriteTo wrote exactly
        /// SerializedSize bytes. The runtime sizes an array from SerializedSize and checks that it
        /// was filled exactly.
        /// </summary>
        public byte[] ToByteArray()
        {
            var output = new CodedOutputStream();
            WriteTo(output);
            return output.ToArray();
        }
    }

    public abstract class GeneratedBuilderLite<TMessage, TBuilder> : IBuilderLite
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        protected abstract TBuilder ThisBuilder { get; }
        protected abstract TMessage MessageBeingBuilt { get; }
        public abstract bool IsInitialized { get; }
        public abstract TMessage DefaultInstanceForType { get; }
        public abstract TBuilder Clear();
        public abstract TBuilder Clone();
        public abstract TMessage BuildPartial();
        public abstract TBuilder MergeFrom(TMessage other);
        public abstract TBuilder MergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);

        public virtual TBuilder MergeFrom(ICodedInputStream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        // A message of another type is merged through its wire form.
        public virtual TBuilder MergeFrom(IMessageLite other)
        {
            return MergeFrom(other.ToByteArray());
        }

        public TBuilder MergeFrom(ByteString data)
        {
            return MergeFrom(data.ToByteArray());
        }

        public TBuilder MergeFrom(ByteString data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(data.ToByteArray(), extensionRegistry);
        }

        public TBuilder MergeFrom(byte[] data)
        {
            return MergeFrom(data, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(byte[] data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(new CodedInputStream(data), extensionRegistry);
        }

        public TBuilder MergeFrom(Stream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            var data = new MemoryStream();
            input.CopyTo(data);
            return MergeFrom(data.ToArray(), extensionRegistry);
        }

        public TBuilder MergeDelimitedFrom(Stream input)
        {
            return MergeDelimitedFrom(input, ExtensionRegistry.Empty);
        }

        // A varint length, then that many bytes of message.
        public TBuilder MergeDelimitedFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            int size = 0;
            for (int shift = 0, b = 0x80; (b & 0x80) != 0; shift += 7)
            {
                b = input.ReadByte();
                if (b < 0)
                    throw InvalidProtocolBufferException.TruncatedMessage();
                size |= (b & 0x7F) << shift;
            }
            var data = new byte[size];
            if (input.ReadAtLeast(data, size, false) < size)
                throw InvalidProtocolBufferException.TruncatedMessage();
            return MergeFrom(data, extensionRegistry);
        }

        public TMessage Build()
        {
            // There is no IsInitialized check, so a message missing required fields is built
            // anyway, while the runtime's Build throws UninitializedMessageException for it.
            return BuildPartial();
        }

        public TMessage BuildParsed()
        {
            // This is likewise unchecked, while the runtime's BuildParsed throws
            // InvalidProtocolBufferException for a parsed message missing required fields.
            return BuildPartial();
        }

        // Unknown fields are skipped, not kept.
        protected virtual bool ParseUnknownField(ICodedInputStream input, ExtensionRegistry extensionRegistry, uint tag, string fieldName)
        {
            return input.SkipField();
        }

        IBuilderLite IBuilderLite.WeakMergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(input, extensionRegistry);
        }
    }

    public sealed class ByteString
    {
        readonly byte[] m_Bytes;

        ByteString(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public static ByteString CopyFrom(byte[] bytes)
        {
            return new ByteString((byte[])bytes.Clone());
        }

        public byte[] ToByteArray()
        {
            return (byte[])m_Bytes.Clone();
        }
    }

    public sealed class ExtensionRegistry
    {
        public static readonly ExtensionRegistry Empty = new ExtensionRegistry();
    }

    public static class ThrowHelper
    {
        public static void ThrowIfNull(object value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }
    }

    public class InvalidProtocolBufferException : IOException
    {
        public InvalidProtocolBufferException(string message) : base(message)
        {
        }

        public static InvalidProtocolBufferException InvalidTag()
        {
            return new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
        }

        public static InvalidProtocolBufferException TruncatedMessage()
        {
            return new InvalidProtocolBufferException("The input ended unexpectedly in the middle of a field.");
        }
    }

    public static class WireFormat
    {
        public static bool IsEndGroupTag(uint tag)
        {
            return (tag & 7) == 4;
        }
    }
}
