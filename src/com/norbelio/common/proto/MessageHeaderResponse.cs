/*
 * Encodes and decodes the reply and push header as a lite protocol buffer message with a name and
 * an int32 error. The Builder shares a read-only message until its first change, then works on a
 * private copy made by PrepareBuilder; BuildPartial freezes it again. Only fields whose has-flag
 * is set are written or counted, so an error left unset and one set to 0 both read as 0 from
 * Error, and only HasError tells them apart.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.norbelio.common.proto {
  /// <summary>
  /// Header of every reply and push: the RPC name ('#' marks a push) and an error code, 0 for
  /// success.
  /// </summary>
  public sealed class MessageHeaderResponse : pb::GeneratedMessageLite<MessageHeaderResponse, MessageHeaderResponse.Builder> {
    private MessageHeaderResponse() {}
    private static readonly MessageHeaderResponse defaultInstance = new MessageHeaderResponse();
    /// <summary>
    /// Sorted by name: index 0 is error and index 1 is name, the reverse of field order.
    /// </summary>
    private static readonly string[] _messageHeaderResponseFieldNames = new string[] { "error", "name" };
    public static MessageHeaderResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MessageHeaderResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MessageHeaderResponse ThisMessage {
      get { return this; }
    }
    
    public const int NameFieldNumber = 1;
    private bool hasName;
    private string name_ = "";
    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return name_; }
    }
    
    public const int ErrorFieldNumber = 2;
    private bool hasError;
    private int error_;
    public bool HasError {
      get { return hasError; }
    }
    public int Error {
      get { return error_; }
    }
    
    public override bool IsInitialized {
      get {
        // Both fields are optional, so nothing can be missing.
        return true;
      }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      string[] field_names = _messageHeaderResponseFieldNames;
      if (hasName) {
        output.WriteString(1, field_names[1], Name);
      }
      if (hasError) {
        output.WriteInt32(2, field_names[0], Error);
      }
    }
    
    public override int SerializedSize {
      get {
        int size = 0;
        if (hasName) {
          size += pb::CodedOutputStream.ComputeStringSize(1, Name);
        }
        if (hasError) {
          // As int32, a negative error such as -4 is encoded in ten bytes, so with its one-byte
          // tag the field costs eleven; 0 costs two.
          size += pb::CodedOutputStream.ComputeInt32Size(2, Error);
        }
        return size;
      }
    }
    
    public static MessageHeaderResponse ParseFrom(byte[] data) {
      // Parses the bytes through a fresh builder and returns its message.
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MessageHeaderResponse prototype) {
      return new Builder(prototype);
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<MessageHeaderResponse, Builder> {
      private bool resultIsReadOnly;
      private MessageHeaderResponse result;
      
      public Builder() {
        // No copy is made until a setter or merge needs one.
        result = DefaultInstance;
        resultIsReadOnly = true;
      }
      internal Builder(MessageHeaderResponse cloneFrom) {
        result = cloneFrom;
        resultIsReadOnly = true;
      }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      private MessageHeaderResponse PrepareBuilder() {
        if (resultIsReadOnly) {
          MessageHeaderResponse original = result;
          result = new MessageHeaderResponse();
          // Cleared before MergeFrom, so the merge's own PrepareBuilder call does not copy a
          // second time.
          resultIsReadOnly = false;
          MergeFrom(original);
        }
        return result;
      }
      
      public override bool IsInitialized {
        get { return result.IsInitialized; }
      }
      
      protected override MessageHeaderResponse MessageBeingBuilt {
        get { return PrepareBuilder(); }
      }
      
      public override Builder Clear() {
        // Drops any copy and returns to the shared default.
        result = DefaultInstance;
        resultIsReadOnly = true;
        return this;
      }
      
      public override Builder Clone() {
        if (resultIsReadOnly) {
          return new Builder(result);
        }
        else {
          // A writable result is copied, so the clone and this builder do not share it.
          return new Builder().MergeFrom(result);
        }
      }
      
      public override MessageHeaderResponse DefaultInstanceForType {
        get { return global::com.norbelio.common.proto.MessageHeaderResponse.DefaultInstance; }
      }
      
      public override MessageHeaderResponse BuildPartial() {
        // Later setters copy again instead of changing the message returned here.
        resultIsReadOnly = true;
        return result;
      }
      
      public override Builder MergeFrom(MessageHeaderResponse other) {
        // Merging the default changes nothing, so no copy is made.
        if (other == global::com.norbelio.common.proto.MessageHeaderResponse.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasName) {
          SetName(other.Name);
        }
        if (other.HasError) {
          SetError(other.Error);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          switch (tag) {
            // Tag 0 cannot occur in valid input.
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // Ends a group being parsed; other unrecognized tags go to ParseUnknownField and the
              // loop goes on.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              break;
            }
            case 10: {
              result.hasName = input.ReadString(ref result.name_);
              break;
            }
            // Field 2 with wire type 0 (varint) gives 2*8+0 = 16; tag 10 is field 1 as
            // length-delimited, 1*8+2.
            case 16: {
              // A second error field overwrites the first.
              result.hasError = input.ReadInt32(ref result.error_);
              break;
            }
          }
        }
        
        return this;
      }
      
      public Builder SetName(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasName = true;
        result.name_ = value;
        return this;
      }
      
      public Builder SetError(int value) {
        // An int cannot be null, so unlike SetName there is no null check.
        PrepareBuilder();
        result.hasError = true;
        result.error_ = value;
        return this;
      }
    }
  }
  
}
