/*
 * Carries one repeated field, a list of PVPListClass entries under field 1, as a protobuf message
 * for protobuf-net.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReflashRes")]
    public partial class ReflashRes : global::ProtoBuf.IExtensible
    {
        public ReflashRes() {}

        /// <summary>
        /// Each entry is a length-prefixed submessage under tag 0x0A. The list is created with the
        /// object and filled in place during decoding.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PVPListClass> _pvpList = new global::System.Collections.Generic.List<PVPListClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"pvpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> pvpList
        {
            get { return _pvpList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
