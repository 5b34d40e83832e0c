/*
 * Holds a repeated CostumeClass field 1 in a protobuf-net message; an empty list writes nothing,
 * so a reply with no costumes encodes to an empty body.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWearCostumeRes")]
    public partial class GetWearCostumeRes : global::ProtoBuf.IExtensible
    {
        public GetWearCostumeRes() {}

        /// <summary>
        /// This list is never null, because it is initialized here and has no setter; reading a
        /// message appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CostumeClass> _costumeClass = new global::System.Collections.Generic.List<CostumeClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"costumeClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CostumeClass> costumeClass
        {
            get { return _costumeClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
