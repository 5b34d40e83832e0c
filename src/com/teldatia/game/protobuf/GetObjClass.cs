/*
 * Groups five repeated lists of nested messages under tags 1 to 5: CostumeClass, EquipClass,
 * GemClass, ItemClass and RoleClass. GetMonthInfoBuyRes, GetMonthInfoRewardRes and
 * GetRoleLibRewardRes each hold lists of it. Every list is created with the object and exposed
 * without a setter, so callers fill it in place and readers append to it. Unknown fields land in
 * extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetObjClass")]
    public partial class GetObjClass : global::ProtoBuf.IExtensible
    {
        public GetObjClass() {}

        /// <summary>
        /// Tag 1: each element is a length-delimited record prefixed by byte 0x0A, and an empty
        /// list adds no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CostumeClass> _costumeList = new global::System.Collections.Generic.List<CostumeClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"costumeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CostumeClass> costumeList
        {
            get { return _costumeList; }
        }

        private readonly global::System.Collections.Generic.List<EquipClass> _equipList = new global::System.Collections.Generic.List<EquipClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"equipList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EquipClass> equipList
        {
            get { return _equipList; }
        }

        /// <summary>
        /// Tag 3, prefix 0x1A. Elements are written and read back in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemClass> _gemList = new global::System.Collections.Generic.List<GemClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"gemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemClass> gemList
        {
            get { return _gemList; }
        }

        private readonly global::System.Collections.Generic.List<ItemClass> _itemList = new global::System.Collections.Generic.List<ItemClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemClass> itemList
        {
            get { return _itemList; }
        }

        /// <summary>
        /// Tag 5, prefix 0x2A. Tags 1 to 5 are the wire contract, so renumbering any member breaks
        /// compatibility with existing senders.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RoleClass> _roleList = new global::System.Collections.Generic.List<RoleClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"roleList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RoleClass> roleList
        {
            get { return _roleList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
