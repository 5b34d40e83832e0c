/*
 * Response message with a repeated field of CostumeClass entries at tag 1; unknown tags survive a
 * round trip through the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllCostumeRes")]
    public partial class GetAllCostumeRes : global::ProtoBuf.IExtensible
    {
        public GetAllCostumeRes() {}

        /// <summary>
        /// Always present and initially empty. Deserialization appends each decoded CostumeClass to
        /// it through the getter.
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
