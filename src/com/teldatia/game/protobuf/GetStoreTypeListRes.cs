/*
 * Holds one repeated int list, typeIDList, at tag 1. Unknown fields go to extensionObject and are
 * written back on the next serialization.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetStoreTypeListRes")]
    public partial class GetStoreTypeListRes : global::ProtoBuf.IExtensible
    {
        public GetStoreTypeListRes() {}

        /// <summary>
        /// Written unpacked with a 0x08 tag per element, so type IDs 1, 5 and 5 become 0x08 0x01
        /// 0x08 0x05 0x08 0x05. Duplicates are not removed.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _typeIDList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"typeIDList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> typeIDList
        {
            get { return _typeIDList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
