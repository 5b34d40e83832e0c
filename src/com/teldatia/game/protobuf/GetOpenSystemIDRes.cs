/*
 * Its only field is a repeated int list, SystemID, at tag 1. Undeclared fields go to
 * extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetOpenSystemIDRes")]
    public partial class GetOpenSystemIDRes : global::ProtoBuf.IExtensible
    {
        public GetOpenSystemIDRes() {}

        /// <summary>
        /// Written unpacked, with each int under its own 0x08 tag, so IDs 4 and 9 encode as 0x08
        /// 0x04 0x08 0x09. Duplicates and order are kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _SystemID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"SystemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> SystemID
        {
            get { return _SystemID; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
