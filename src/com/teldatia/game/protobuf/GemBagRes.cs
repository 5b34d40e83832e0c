/*
 * Defines a protobuf-net message whose only declared field is gemList, a repeated GemClass under
 * tag 1. The list exists from construction and deserialization appends to it, so an absent field
 * leaves it empty rather than null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemBagRes")]
    public partial class GemBagRes : global::ProtoBuf.IExtensible
    {
        public GemBagRes() {}

        private readonly global::System.Collections.Generic.List<GemClass> _gemList = new global::System.Collections.Generic.List<GemClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"gemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemClass> gemList
        {
            get { return _gemList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
