namespace com.norbelio.common.proto {
  /// <summary>
  /// Holder of the proto file's descriptor. The lite runtime has no descriptors, so reading it only
  /// runs this class's static initialization.
  /// </summary>
  public static partial class BasePro {
    private static readonly object descriptor = new object();
    public static object Descriptor {
      get { return descriptor; }
    }
  }
  
  public enum EDeviceType {
    None = 0,
  }
  
}
