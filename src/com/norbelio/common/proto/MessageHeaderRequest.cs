/*
 * Encodes and decodes the request header as a lite protocol buffer message. A message is not
 * changed once built: the Builder points at a shared read-only message and copies it only on the
 * first change, and BuildPartial marks it read-only again. WriteTo and SerializedSize both visit
 * only the fields whose has-flag is set, in field order, so the size matches what is written.
 * Parsing fills a builder from the wire, tag by tag.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.norbelio.common.proto {
  /// <summary>
  /// Header of every request: the RPC name, the user info (only on the first request of a
  /// connection) and a token unique to the request.
  /// </summary>
  public sealed class MessageHeaderRequest : pb::GeneratedMessageLite<MessageHeaderRequest, MessageHeaderRequest.Builder> {
    private MessageHeaderRequest() {}
    private static readonly MessageHeaderRequest defaultInstance = new MessageHeaderRequest();
    /// <summary>
    /// Sorted by name, not by field number: index 1 is requestToken and index 2 is userInfo, as
    /// WriteTo uses them.
    /// </summary>
    private static readonly string[] _messageHeaderRequestFieldNames = new string[] { "name", "requestToken", "userInfo" };
    public static MessageHeaderRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MessageHeaderRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MessageHeaderRequest ThisMessage {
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
    
    public const int UserInfoFieldNumber = 2;
    private bool hasUserInfo;
    private global::com.norbelio.common.proto.MessageHeaderInfo userInfo_;
    public bool HasUserInfo {
      get { return hasUserInfo; }
    }
    public global::com.norbelio.common.proto.MessageHeaderInfo UserInfo {
      // Never null: an unset user info reads as the shared default.
      get { return userInfo_ ?? global::com.norbelio.common.proto.MessageHeaderInfo.DefaultInstance; }
    }
    
    public const int RequestTokenFieldNumber = 3;
    private bool hasRequestToken;
    private string requestToken_ = "";
    public bool HasRequestToken {
      get { return hasRequestToken; }
    }
    public string RequestToken {
      get { return requestToken_; }
    }
    
    public override bool IsInitialized {
      get {
        // No field is required, so any message counts as complete.
        return true;
      }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      string[] field_names = _messageHeaderRequestFieldNames;
      if (hasName) {
        output.WriteString(1, field_names[0], Name);
      }
      if (hasUserInfo) {
        output.WriteMessage(2, field_names[2], UserInfo);
      }
      if (hasRequestToken) {
        output.WriteString(3, field_names[1], RequestToken);
      }
    }
    
    public override int SerializedSize {
      get {
        int size = 0;
        if (hasName) {
          size += pb::CodedOutputStream.ComputeStringSize(1, Name);
        }
        if (hasUserInfo) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, UserInfo);
        }
        if (hasRequestToken) {
          size += pb::CodedOutputStream.ComputeStringSize(3, RequestToken);
        }
        return size;
      }
    }
    
    public static MessageHeaderRequest ParseFrom(byte[] data) {
      // A fresh builder takes the parsed fields, then hands out its message.
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MessageHeaderRequest prototype) {
      return new Builder(prototype);
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<MessageHeaderRequest, Builder> {
      private bool resultIsReadOnly;
      private MessageHeaderRequest result;
      
      public Builder() {
        // Starts on the shared default with no copy; PrepareBuilder copies before the first
        // change.
        result = DefaultInstance;
        resultIsReadOnly = true;
      }
      internal Builder(MessageHeaderRequest cloneFrom) {
        result = cloneFrom;
        resultIsReadOnly = true;
      }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      private MessageHeaderRequest PrepareBuilder() {
        if (resultIsReadOnly) {
          MessageHeaderRequest original = result;
          result = new MessageHeaderRequest();
          // The flag is cleared before MergeFrom, whose own PrepareBuilder call would otherwise
          // copy again and recurse without end.
          resultIsReadOnly = false;
          MergeFrom(original);
        }
        return result;
      }
      
      public override bool IsInitialized {
        get { return result.IsInitialized; }
      }
      
      protected override MessageHeaderRequest MessageBeingBuilt {
        get { return PrepareBuilder(); }
      }
      
      public override Builder Clear() {
        result = DefaultInstance;
        resultIsReadOnly = true;
        return this;
      }
      
      public override Builder Clone() {
        if (resultIsReadOnly) {
          // A read-only result can be shared, since either builder copies it before writing.
          return new Builder(result);
        }
        else {
          return new Builder().MergeFrom(result);
        }
      }
      
      public override MessageHeaderRequest DefaultInstanceForType {
        get { return global::com.norbelio.common.proto.MessageHeaderRequest.DefaultInstance; }
      }
      
      public override MessageHeaderRequest BuildPartial() {
        // Marking the result read-only means later setters on this builder copy it rather than
        // change the message just handed out.
        resultIsReadOnly = true;
        return result;
      }
      
      public override Builder MergeFrom(MessageHeaderRequest other) {
        // Reference check: merging the default adds nothing, so no copy is made.
        if (other == global::com.norbelio.common.proto.MessageHeaderRequest.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasName) {
          SetName(other.Name);
        }
        if (other.HasUserInfo) {
          // Replaces the user info whole; the parse path for tag 18 merges instead.
          SetUserInfo(other.UserInfo);
        }
        if (other.HasRequestToken) {
          SetRequestToken(other.RequestToken);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          switch (tag) {
            case 0: {
              // Tag 0 is never valid on the wire.
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag closes the group being read, so parsing stops here; other unknown
              // tags go to ParseUnknownField.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              break;
            }
            // A tag is the field number shifted left 3 plus the wire type: field 1 as
            // length-delimited (2) gives 1*8+2 = 10; likewise 18 and 26 for fields 2 and 3.
            case 10: {
              // ReadString reports success, which becomes the has-flag.
              result.hasName = input.ReadString(ref result.name_);
              break;
            }
            case 18: {
              global::com.norbelio.common.proto.MessageHeaderInfo.Builder subBuilder = global::com.norbelio.common.proto.MessageHeaderInfo.CreateBuilder();
              // When user info appears more than once, each occurrence merges into what was read
              // before.
              if (result.hasUserInfo) {
                subBuilder.MergeFrom(result.UserInfo);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              // BuildPartial freezes the sub-builder, and SetUserInfo stores that message.
              SetUserInfo(subBuilder.BuildPartial());
              break;
            }
            case 26: {
              result.hasRequestToken = input.ReadString(ref result.requestToken_);
              break;
            }
          }
        }
        
        return this;
      }
      
      public Builder SetName(string value) {
        // Null is rejected before PrepareBuilder, so a failed call leaves the builder untouched.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasName = true;
        result.name_ = value;
        return this;
      }
      
      public bool HasUserInfo {
        get { return result.hasUserInfo; }
      }
      public Builder SetUserInfo(global::com.norbelio.common.proto.MessageHeaderInfo value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasUserInfo = true;
        result.userInfo_ = value;
        return this;
      }
      
      public Builder SetRequestToken(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasRequestToken = true;
        result.requestToken_ = value;
        return this;
      }
    }
  }
  
}
