/*
 * Builds the protobuf file descriptor for a service definition once and exposes it through
 * Descriptor. The static constructor decodes an embedded base64 serialized descriptor. It then
 * links that descriptor with the descriptors for the Empty well-known type and for the request and
 * response definition files. Those three descriptors are read during construction, so their own
 * reflection classes are initialized first.
 */
using pbr = global::Google.Protobuf.Reflection;

#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code
namespace JalsaDex.Service.Proto.Service {

  /// <summary>Holder for reflection information generated from Proto/Source/Service.proto</summary>
  public static class ServiceReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first read of Descriptor, so the descriptor is built a single time and
    /// then served from the cached field.
    /// </summary>
    static ServiceReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChpQcm90by9Tb3VyY2UvU2VydmljZS5wcm90bxobZ29vZ2xlL3Byb3RvYnVm",
            "L2VtcHR5LnByb3RvGhpQcm90by9Tb3VyY2UvUmVxdWVzdC5wcm90bxobUHJv",
            "dG8vU291cmNlL1Jlc3BvbnNlLnByb3RvMvUDCgdPcGVuRnJwEi0KBFN5bmMS",
            "Fi5nb29nbGUucHJvdG9idWYuRW1wdHkaDS5TeW5jUmVzcG9uc2USNwoOU3lu",
            "Y1dpdGhMYXVuY2gSFi5TeW5jV2l0aExhdW5jaFJlcXVlc3QaDS5CYXNlUmVz",
            "cG9uc2USOQoPU3luY1dpdGhTZXR0aW5nEhcuU3luY1dpdGhTZXR0aW5nUmVx",
            "dWVzdBoNLkJhc2VSZXNwb25zZRIlCgVMb2dpbhINLkxvZ2luUmVxdWVzdBoN",
            "LkJhc2VSZXNwb25zZRIvCgZMb2dvdXQSFi5nb29nbGUucHJvdG9idWYuRW1w",
            "dHkaDS5CYXNlUmVzcG9uc2USKwoIQ2xlYXJMb2cSEC5DbGVhckxvZ1JlcXVl",
            "c3QaDS5CYXNlUmVzcG9uc2USPwoMVHVubmVsU3RyZWFtEhQuVHVubmVsU3Ry",
            "ZWFtUmVxdWVzdBoVLlR1bm5lbFN0cmVhbVJlc3BvbnNlKAEwARI0CglMb2dT",
            "dHJlYW0SES5Mb2dTdHJlYW1SZXF1ZXN0GhIuTG9nU3RyZWFtUmVzcG9uc2Uw",
            "ARJLChJOb3RpZmljYXRpb25TdHJlYW0SFi5nb29nbGUucHJvdG9idWYuRW1w",
            "dHkaGy5Ob3RpZmljYXRpb25TdHJlYW1SZXNwb25zZTABQiCqAh1PcGVuRnJw",
            "LlNlcnZpY2UuUHJvdG8uU2VydmljZWIGcHJvdG8z"));
      // The dependency array must supply descriptors for the files that the serialized data
      // imports. The null type info registers no message or enum classes from this file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.EmptyReflection.Descriptor, global::JalsaDex.Service.Proto.Request.RequestReflection.Descriptor, global::JalsaDex.Service.Proto.Response.ResponseReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion

  }
}
#endregion Designer generated code
