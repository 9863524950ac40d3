/*
 * Defines an immutable protocol buffer message carrying per-request header data (tokens, device,
 * version, client address, zone, user, room, battle, channel and sign) along with its mutable
 * Builder. Each field keeps a separate presence flag, and only present fields are serialized,
 * hashed, compared and merged. Messages are built by mutating a Builder, which starts out sharing
 * a read-only instance and copies it on the first write. The static ParseFrom methods feed bytes,
 * streams or coded input into a fresh Builder's MergeFrom. WriteTo and SerializedSize turn a built
 * message back into protocol buffer wire format.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.norbelio.common.proto {
  public sealed class MessageHeaderInfo : pb::GeneratedMessageLite<MessageHeaderInfo, MessageHeaderInfo.Builder> {
    private MessageHeaderInfo() {}
    /// <summary>
    /// Shared empty message with no presence flag set. MakeReadOnly returns the same object, so
    /// every new Builder points at this one instance until its first write forces a copy.
    /// </summary>
    private static readonly MessageHeaderInfo defaultInstance = new MessageHeaderInfo().MakeReadOnly();
    /// <summary>
    /// Kept in ordinal sort order because MergeFrom looks names up with Array.BinarySearch. Adding
    /// a field means inserting its name at the sorted position and its tag at the same index in the
    /// parallel array below.
    /// </summary>
    private static readonly string[] _messageHeaderInfoFieldNames = new string[] { "battleId", "channelId", "clientIp", "requestToken", "roomId", "sign", "userDevice", "userId", "userToken", "version", "zoneId" };
    /// <summary>
    /// Each entry is the wire tag for the name at the same index: field number times 8 plus wire
    /// type, which is 2 for strings and 0 for varints. For example, battleId is field 80, so 80 * 8
    /// + 2 = 642, and userDevice is field 2, so 2 * 8 + 0 = 16.
    /// </summary>
    private static readonly uint[] _messageHeaderInfoFieldTags = new uint[] { 642, 714, 42, 34, 66, 722, 16, 56, 10, 26, 48 };
    
    public static MessageHeaderInfo DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MessageHeaderInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MessageHeaderInfo ThisMessage {
      get { return this; }
    }
    
    public const int UserTokenFieldNumber = 1;
    /// <summary>
    /// The presence flag is stored apart from the value, so a field explicitly set to "" counts as
    /// present, while an unset field also reads as "".
    /// </summary>
    private bool hasUserToken;
    /// <summary>
    /// Initialized to "" so the getter never returns null, even when the field was never set or
    /// parsed.
    /// </summary>
    private string userToken_ = "";
    public bool HasUserToken {
      get { return hasUserToken; }
    }
    public string UserToken {
      get { return userToken_; }
    }
    
    public const int UserDeviceFieldNumber = 2;
    private bool hasUserDevice;
    private global::com.norbelio.common.proto.EDeviceType userDevice_;
    public bool HasUserDevice {
      get { return hasUserDevice; }
    }
    public global::com.norbelio.common.proto.EDeviceType UserDevice {
      get { return userDevice_; }
    }
    
    public const int VersionFieldNumber = 3;
    private bool hasVersion;
    private string version_ = "";
    public bool HasVersion {
      get { return hasVersion; }
    }
    public string Version {
      get { return version_; }
    }
    
    public const int RequestTokenFieldNumber = 4;
    private bool hasRequestToken;
    private string requestToken_ = "";
    public bool HasRequestToken {
      get { return hasRequestToken; }
    }
    public string RequestToken {
      get { return requestToken_; }
    }
    
    public const int ClientIpFieldNumber = 5;
    private bool hasClientIp;
    private string clientIp_ = "";
    public bool HasClientIp {
      get { return hasClientIp; }
    }
    public string ClientIp {
      get { return clientIp_; }
    }
    
    public const int ZoneIdFieldNumber = 6;
    private bool hasZoneId;
    private int zoneId_;
    public bool HasZoneId {
      get { return hasZoneId; }
    }
    public int ZoneId {
      get { return zoneId_; }
    }
    
    /// <summary>
    /// Field numbers jump from 8 to 80, 89 and 90. The tags of these three fields (642, 714, 722)
    /// are above 127, so each takes two varint bytes on the wire instead of one.
    /// </summary>
    public const int ChannelIdFieldNumber = 89;
    private bool hasChannelId;
    private string channelId_ = "";
    public bool HasChannelId {
      get { return hasChannelId; }
    }
    public string ChannelId {
      get { return channelId_; }
    }
    
    public const int UserIdFieldNumber = 7;
    private bool hasUserId;
    private int userId_;
    public bool HasUserId {
      get { return hasUserId; }
    }
    public int UserId {
      get { return userId_; }
    }
    
    public const int RoomIdFieldNumber = 8;
    private bool hasRoomId;
    private string roomId_ = "";
    public bool HasRoomId {
      get { return hasRoomId; }
    }
    public string RoomId {
      get { return roomId_; }
    }
    
    public const int BattleIdFieldNumber = 80;
    private bool hasBattleId;
    private string battleId_ = "";
    public bool HasBattleId {
      get { return hasBattleId; }
    }
    public string BattleId {
      get { return battleId_; }
    }
    
    public const int SignFieldNumber = 90;
    private bool hasSign;
    private string sign_ = "";
    public bool HasSign {
      get { return hasSign; }
    }
    public string Sign {
      get { return sign_; }
    }
    
    /// <summary>
    /// Reports true whatever fields are set, because no field is checked here; a message with no
    /// presence flags set is still considered complete.
    /// </summary>
    public override bool IsInitialized {
      get {
        return true;
      }
    }
    
    /// <summary>
    /// Writes only fields whose presence flag is set, in ascending field number order: 1 to 8, then
    /// 80, 89 and 90. The names passed along come from the sorted name array by index, e.g. index 8
    /// is "userToken".
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _messageHeaderInfoFieldNames;
      if (hasUserToken) {
        output.WriteString(1, field_names[8], UserToken);
      }
      if (hasUserDevice) {
        // The enum is written by its integer value; the enum value itself is passed alongside.
        output.WriteEnum(2, field_names[6], (int) UserDevice, UserDevice);
      }
      if (hasVersion) {
        output.WriteString(3, field_names[9], Version);
      }
      if (hasRequestToken) {
        output.WriteString(4, field_names[3], RequestToken);
      }
      if (hasClientIp) {
        output.WriteString(5, field_names[2], ClientIp);
      }
      if (hasZoneId) {
        output.WriteInt32(6, field_names[10], ZoneId);
      }
      if (hasUserId) {
        output.WriteInt32(7, field_names[7], UserId);
      }
      if (hasRoomId) {
        output.WriteString(8, field_names[4], RoomId);
      }
      if (hasBattleId) {
        output.WriteString(MessageHeaderInfo.BattleIdFieldNumber, field_names[0], BattleId);
      }
      if (hasChannelId) {
        output.WriteString(MessageHeaderInfo.ChannelIdFieldNumber, field_names[1], ChannelId);
      }
      if (hasSign) {
        output.WriteString(MessageHeaderInfo.SignFieldNumber, field_names[5], Sign);
      }
    }
    
    /// <summary>
    /// -1 means the size has not been computed yet. Since a built message is not changed
    /// afterwards, the first computed value is reused.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Adds tag bytes plus payload bytes for each present field. For example, ZoneId 300 alone
    /// gives 1 tag byte for 48 plus 2 varint bytes for 300, which is 3. BattleId "ab" alone gives 2
    /// tag bytes for 642 plus 1 length byte plus 2 data bytes, which is 5.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (hasUserToken) {
          size += pb::CodedOutputStream.ComputeStringSize(1, UserToken);
        }
        if (hasUserDevice) {
          size += pb::CodedOutputStream.ComputeEnumSize(2, (int) UserDevice);
        }
        if (hasVersion) {
          size += pb::CodedOutputStream.ComputeStringSize(3, Version);
        }
        if (hasRequestToken) {
          size += pb::CodedOutputStream.ComputeStringSize(4, RequestToken);
        }
        if (hasClientIp) {
          size += pb::CodedOutputStream.ComputeStringSize(5, ClientIp);
        }
        if (hasZoneId) {
          // Negative int32 values are encoded as 10-byte varints in protocol buffers, so a
          // negative ZoneId or UserId adds 11 bytes including the tag.
          size += pb::CodedOutputStream.ComputeInt32Size(6, ZoneId);
        }
        if (hasChannelId) {
          size += pb::CodedOutputStream.ComputeStringSize(MessageHeaderInfo.ChannelIdFieldNumber, ChannelId);
        }
        if (hasUserId) {
          size += pb::CodedOutputStream.ComputeInt32Size(7, UserId);
        }
        if (hasRoomId) {
          size += pb::CodedOutputStream.ComputeStringSize(8, RoomId);
        }
        if (hasBattleId) {
          size += pb::CodedOutputStream.ComputeStringSize(MessageHeaderInfo.BattleIdFieldNumber, BattleId);
        }
        if (hasSign) {
          size += pb::CodedOutputStream.ComputeStringSize(MessageHeaderInfo.SignFieldNumber, Sign);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Starts from the type's hash and XORs in only present fields, so two messages that Equals
    /// treats as equal get the same hash.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasUserToken) hash ^= userToken_.GetHashCode();
      if (hasUserDevice) hash ^= userDevice_.GetHashCode();
      if (hasVersion) hash ^= version_.GetHashCode();
      if (hasRequestToken) hash ^= requestToken_.GetHashCode();
      if (hasClientIp) hash ^= clientIp_.GetHashCode();
      if (hasZoneId) hash ^= zoneId_.GetHashCode();
      if (hasChannelId) hash ^= channelId_.GetHashCode();
      if (hasUserId) hash ^= userId_.GetHashCode();
      if (hasRoomId) hash ^= roomId_.GetHashCode();
      if (hasBattleId) hash ^= battleId_.GetHashCode();
      if (hasSign) hash ^= sign_.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Compares field by field and returns false on the first mismatch. A null or
    /// non-MessageHeaderInfo argument returns false.
    /// </summary>
    public override bool Equals(object obj) {
      MessageHeaderInfo other = obj as MessageHeaderInfo;
      if (other == null) return false;
      // Presence must match before values are compared. A field set to "" on one side and unset on
      // the other is unequal, even though both getters return "".
      if (hasUserToken != other.hasUserToken || (hasUserToken && !userToken_.Equals(other.userToken_))) return false;
      if (hasUserDevice != other.hasUserDevice || (hasUserDevice && !userDevice_.Equals(other.userDevice_))) return false;
      if (hasVersion != other.hasVersion || (hasVersion && !version_.Equals(other.version_))) return false;
      if (hasRequestToken != other.hasRequestToken || (hasRequestToken && !requestToken_.Equals(other.requestToken_))) return false;
      if (hasClientIp != other.hasClientIp || (hasClientIp && !clientIp_.Equals(other.clientIp_))) return false;
      if (hasZoneId != other.hasZoneId || (hasZoneId && !zoneId_.Equals(other.zoneId_))) return false;
      if (hasChannelId != other.hasChannelId || (hasChannelId && !channelId_.Equals(other.channelId_))) return false;
      if (hasUserId != other.hasUserId || (hasUserId && !userId_.Equals(other.userId_))) return false;
      if (hasRoomId != other.hasRoomId || (hasRoomId && !roomId_.Equals(other.roomId_))) return false;
      if (hasBattleId != other.hasBattleId || (hasBattleId && !battleId_.Equals(other.battleId_))) return false;
      if (hasSign != other.hasSign || (hasSign && !sign_.Equals(other.sign_))) return false;
      return true;
    }
    
    /// <summary>
    /// Every ParseFrom overload creates a fresh Builder, merges the input into it and finishes with
    /// BuildParsed. Fields that appear more than once in the input keep the last value read.
    /// </summary>
    public static MessageHeaderInfo ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MessageHeaderInfo ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MessageHeaderInfo ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MessageHeaderInfo ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MessageHeaderInfo ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MessageHeaderInfo ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Reads a length prefix first and merges only that many bytes. This lets several messages be
    /// read one after another from the same stream.
    /// </summary>
    public static MessageHeaderInfo ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MessageHeaderInfo ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MessageHeaderInfo ParseFrom(pb::ICodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MessageHeaderInfo ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Does not copy or freeze anything; it returns the same object. Immutability comes from the
    /// Builder setting resultIsReadOnly and copying before any later write.
    /// </summary>
    private MessageHeaderInfo MakeReadOnly() {
      return this;
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// The new Builder shares this message without copying it. Only the Builder's first mutation
    /// creates a separate instance, so this message is never changed.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MessageHeaderInfo prototype) {
      return new Builder(prototype);
    }
    
    /// <summary>
    /// Copy-on-write builder: result is either a shared read-only message or a private one that
    /// this Builder alone mutates. Every setter, clearer and merge calls PrepareBuilder before
    /// writing.
    /// </summary>
    public sealed class Builder : pb::GeneratedBuilderLite<MessageHeaderInfo, Builder> {
      /// <summary>
      /// True while result may be shared with DefaultInstance, a prototype or a message already
      /// returned by BuildPartial. While it is true, result must not be written to directly.
      /// </summary>
      private bool resultIsReadOnly;
      private MessageHeaderInfo result;
      
      public Builder() {
        result = DefaultInstance;
        resultIsReadOnly = true;
      }
      internal Builder(MessageHeaderInfo cloneFrom) {
        result = cloneFrom;
        resultIsReadOnly = true;
      }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      /// <summary>
      /// On the first write after sharing, replaces result with a new empty instance and copies the
      /// old values into it. The flag is cleared before MergeFrom runs, so the PrepareBuilder call
      /// inside MergeFrom does not copy again. When the original is DefaultInstance, MergeFrom
      /// returns at once and the copy stays empty.
      /// </summary>
      private MessageHeaderInfo PrepareBuilder() {
        if (resultIsReadOnly) {
          MessageHeaderInfo original = result;
          result = new MessageHeaderInfo();
          resultIsReadOnly = false;
          MergeFrom(original);
        }
        return result;
      }
      
      public override bool IsInitialized {
        get { return result.IsInitialized; }
      }
      
      protected override MessageHeaderInfo MessageBeingBuilt {
        get { return PrepareBuilder(); }
      }
      
      /// <summary>
      /// Goes back to sharing DefaultInstance instead of clearing fields one by one. A message
      /// built earlier is not affected, because this Builder no longer points at it.
      /// </summary>
      public override Builder Clear() {
        result = DefaultInstance;
        resultIsReadOnly = true;
        return this;
      }
      
      /// <summary>
      /// A read-only result can be shared by both builders. A private one is copied field by field,
      /// so later writes through either builder do not affect the other.
      /// </summary>
      public override Builder Clone() {
        if (resultIsReadOnly) {
          return new Builder(result);
        }
        else {
          return new Builder().MergeFrom(result);
        }
      }
      
      public override MessageHeaderInfo DefaultInstanceForType {
        get { return global::com.norbelio.common.proto.MessageHeaderInfo.DefaultInstance; }
      }
      
      /// <summary>
      /// After the flag is set, the returned message is treated as shared. Any later setter on this
      /// Builder copies first, so the returned message keeps its values.
      /// </summary>
      public override MessageHeaderInfo BuildPartial() {
        if (resultIsReadOnly) {
          return result;
        }
        resultIsReadOnly = true;
        return result.MakeReadOnly();
      }
      
      /// <summary>
      /// Messages of this exact type take the field-by-field merge; any other IMessageLite is
      /// handled by the base class.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MessageHeaderInfo) {
          return MergeFrom((MessageHeaderInfo) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MessageHeaderInfo other) {
        // A reference check on DefaultInstance skips the merge and the copy, since it has no
        // fields present.
        if (other == global::com.norbelio.common.proto.MessageHeaderInfo.DefaultInstance) return this;
        PrepareBuilder();
        // Only fields present in other overwrite this builder's values; fields absent in other are
        // left as they are. For example, merging {ZoneId 3} into {UserId 5, ZoneId 1} gives
        // {UserId 5, ZoneId 3}.
        if (other.HasUserToken) {
          UserToken = other.UserToken;
        }
        if (other.HasUserDevice) {
          UserDevice = other.UserDevice;
        }
        if (other.HasVersion) {
          Version = other.Version;
        }
        if (other.HasRequestToken) {
          RequestToken = other.RequestToken;
        }
        if (other.HasClientIp) {
          ClientIp = other.ClientIp;
        }
        if (other.HasZoneId) {
          ZoneId = other.ZoneId;
        }
        if (other.HasChannelId) {
          ChannelId = other.ChannelId;
        }
        if (other.HasUserId) {
          UserId = other.UserId;
        }
        if (other.HasRoomId) {
          RoomId = other.RoomId;
        }
        if (other.HasBattleId) {
          BattleId = other.BattleId;
        }
        if (other.HasSign) {
          Sign = other.Sign;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::ICodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until the input ends or an end-group tag appears, storing each known field
      /// straight into the private result that PrepareBuilder made ready.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          // A zero tag with a field name comes from name-based input. The name is mapped to its
          // wire tag through the sorted name array, and an unknown name is passed to
          // ParseUnknownField and skipped.
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_messageHeaderInfoFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0)
              tag = _messageHeaderInfoFieldTags[field_ordinal];
            else {
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A zero tag with no name cannot be resolved to any field, so parsing stops with an
            // exception.
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag ends this message when it is nested as a group. It returns
              // without consuming anything further.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              break;
            }
            // ReadString's return value becomes the presence flag. If the field repeats in the
            // input, the later value overwrites the earlier one.
            case 10: {
              result.hasUserToken = input.ReadString(ref result.userToken_);
              break;
            }
            // Presence is only set once a value has been stored. If ReadEnum reports false, or the
            // name conversion throws, the catch leaves userDevice_ and its flag as they were.
            case 16: {
              int rawValue = 0;
              string unknown = null;
              if (input.ReadEnum(ref rawValue, out unknown)) {
              try {
              if (unknown != null) {
                  // A text name is converted with Enum.Parse, which matches a member name or a
                  // numeric string.
                  result.userDevice_ =(global::com.norbelio.common.proto.EDeviceType) global::System.Enum.Parse(typeof(global::com.norbelio.common.proto.EDeviceType), unknown);
                } else {
                  // The numeric value is cast without checking that EDeviceType defines it, so an
                  // undefined number is stored as is.
                  result.userDevice_ = (global::com.norbelio.common.proto.EDeviceType) rawValue;
                }
                result.hasUserDevice = true;
              } catch {
              }
              } 
              break;
            }
            case 26: {
              result.hasVersion = input.ReadString(ref result.version_);
              break;
            }
            case 34: {
              result.hasRequestToken = input.ReadString(ref result.requestToken_);
              break;
            }
            case 42: {
              result.hasClientIp = input.ReadString(ref result.clientIp_);
              break;
            }
            case 48: {
              result.hasZoneId = input.ReadInt32(ref result.zoneId_);
              break;
            }
            case 56: {
              result.hasUserId = input.ReadInt32(ref result.userId_);
              break;
            }
            case 66: {
              result.hasRoomId = input.ReadString(ref result.roomId_);
              break;
            }
            case 642: {
              result.hasBattleId = input.ReadString(ref result.battleId_);
              break;
            }
            case 714: {
              result.hasChannelId = input.ReadString(ref result.channelId_);
              break;
            }
            case 722: {
              result.hasSign = input.ReadString(ref result.sign_);
              break;
            }
          }
        }
        
        
        return this;
      }
      
      
      public bool HasUserToken {
        get { return result.hasUserToken; }
      }
      public string UserToken {
        get { return result.UserToken; }
        set { SetUserToken(value); }
      }
      /// <summary>
      /// Null is rejected before PrepareBuilder runs, so a failed call leaves the builder unchanged
      /// and does not trigger a copy. The same holds for every string setter.
      /// </summary>
      public Builder SetUserToken(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasUserToken = true;
        result.userToken_ = value;
        return this;
      }
      /// <summary>
      /// Clearing resets both the flag and the value, so the cleared field is no longer written,
      /// hashed or compared.
      /// </summary>
      public Builder ClearUserToken() {
        PrepareBuilder();
        result.hasUserToken = false;
        result.userToken_ = "";
        return this;
      }
      
      public bool HasUserDevice {
        get { return result.hasUserDevice; }
      }
      public global::com.norbelio.common.proto.EDeviceType UserDevice {
        get { return result.UserDevice; }
        set { SetUserDevice(value); }
      }
      public Builder SetUserDevice(global::com.norbelio.common.proto.EDeviceType value) {
        PrepareBuilder();
        result.hasUserDevice = true;
        result.userDevice_ = value;
        return this;
      }
      public Builder ClearUserDevice() {
        PrepareBuilder();
        result.hasUserDevice = false;
        // Resets to the named None member, while a freshly constructed message holds
        // default(EDeviceType).
        result.userDevice_ = global::com.norbelio.common.proto.EDeviceType.None;
        return this;
      }
      
      public bool HasVersion {
        get { return result.hasVersion; }
      }
      public string Version {
        get { return result.Version; }
        set { SetVersion(value); }
      }
      public Builder SetVersion(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasVersion = true;
        result.version_ = value;
        return this;
      }
      public Builder ClearVersion() {
        PrepareBuilder();
        result.hasVersion = false;
        result.version_ = "";
        return this;
      }
      
      public bool HasRequestToken {
        get { return result.hasRequestToken; }
      }
      public string RequestToken {
        get { return result.RequestToken; }
        set { SetRequestToken(value); }
      }
      public Builder SetRequestToken(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasRequestToken = true;
        result.requestToken_ = value;
        return this;
      }
      public Builder ClearRequestToken() {
        PrepareBuilder();
        result.hasRequestToken = false;
        result.requestToken_ = "";
        return this;
      }
      
      public bool HasClientIp {
        get { return result.hasClientIp; }
      }
      public string ClientIp {
        get { return result.ClientIp; }
        set { SetClientIp(value); }
      }
      public Builder SetClientIp(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasClientIp = true;
        result.clientIp_ = value;
        return this;
      }
      public Builder ClearClientIp() {
        PrepareBuilder();
        result.hasClientIp = false;
        result.clientIp_ = "";
        return this;
      }
      
      public bool HasZoneId {
        get { return result.hasZoneId; }
      }
      public int ZoneId {
        get { return result.ZoneId; }
        set { SetZoneId(value); }
      }
      /// <summary>
      /// Value-type setters need no null check, and any int, including negatives, is accepted.
      /// </summary>
      public Builder SetZoneId(int value) {
        PrepareBuilder();
        result.hasZoneId = true;
        result.zoneId_ = value;
        return this;
      }
      public Builder ClearZoneId() {
        PrepareBuilder();
        result.hasZoneId = false;
        result.zoneId_ = 0;
        return this;
      }
      
      public bool HasChannelId {
        get { return result.hasChannelId; }
      }
      public string ChannelId {
        get { return result.ChannelId; }
        set { SetChannelId(value); }
      }
      public Builder SetChannelId(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasChannelId = true;
        result.channelId_ = value;
        return this;
      }
      public Builder ClearChannelId() {
        PrepareBuilder();
        result.hasChannelId = false;
        result.channelId_ = "";
        return this;
      }
      
      public bool HasUserId {
        get { return result.hasUserId; }
      }
      public int UserId {
        get { return result.UserId; }
        set { SetUserId(value); }
      }
      public Builder SetUserId(int value) {
        PrepareBuilder();
        result.hasUserId = true;
        result.userId_ = value;
        return this;
      }
      public Builder ClearUserId() {
        PrepareBuilder();
        result.hasUserId = false;
        result.userId_ = 0;
        return this;
      }
      
      public bool HasRoomId {
        get { return result.hasRoomId; }
      }
      public string RoomId {
        get { return result.RoomId; }
        set { SetRoomId(value); }
      }
      public Builder SetRoomId(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasRoomId = true;
        result.roomId_ = value;
        return this;
      }
      public Builder ClearRoomId() {
        PrepareBuilder();
        result.hasRoomId = false;
        result.roomId_ = "";
        return this;
      }
      
      public bool HasBattleId {
        get { return result.hasBattleId; }
      }
      public string BattleId {
        get { return result.BattleId; }
        set { SetBattleId(value); }
      }
      public Builder SetBattleId(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasBattleId = true;
        result.battleId_ = value;
        return this;
      }
      public Builder ClearBattleId() {
        PrepareBuilder();
        result.hasBattleId = false;
        result.battleId_ = "";
        return this;
      }
      
      public bool HasSign {
        get { return result.hasSign; }
      }
      public string Sign {
        get { return result.Sign; }
        set { SetSign(value); }
      }
      public Builder SetSign(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasSign = true;
        result.sign_ = value;
        return this;
      }
      public Builder ClearSign() {
        PrepareBuilder();
        result.hasSign = false;
        result.sign_ = "";
        return this;
      }
    }
    /// <summary>
    /// Reading BasePro.Descriptor runs BasePro's type initialization before this type is first
    /// used. The comparison result is discarded; only the access matters.
    /// </summary>
    static MessageHeaderInfo() {
      object.ReferenceEquals(global::com.norbelio.common.proto.BasePro.Descriptor, null);
    }
  }
  
}
