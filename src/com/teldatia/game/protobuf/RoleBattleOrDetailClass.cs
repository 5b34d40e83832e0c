/*
 * Groups a RoleClass submessage, an int roleCostumeID and three lists (EquipClass entries and two
 * int lists) as a protobuf message for protobuf-net. The lists are created with the object and
 * decoded into in place, while roleClassData stays null unless field 3 arrives. Nothing ties the
 * lengths of the lists to each other.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleBattleOrDetailClass")]
    public partial class RoleBattleOrDetailClass : global::ProtoBuf.IExtensible
    {
        public RoleBattleOrDetailClass() {}

        /// <summary>
        /// Field 1, tag 0x0A per entry; each EquipClass is encoded as its own length-prefixed
        /// submessage.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EquipClass> _equipClassDataList = new global::System.Collections.Generic.List<EquipClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"equipClassDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EquipClass> equipClassDataList
        {
            get { return _equipClassDataList; }
        }

        /// <summary>
        /// Not packed: each int gets its own tag 0x10, so a list of 5, 5 writes 10 05 10 05, and
        /// both duplicates come back.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _equipDestiny = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"equipDestiny", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> equipDestiny
        {
            get { return _equipDestiny; }
        }

        /// <summary>
        /// Null until set or decoded, and a null value is not written, so callers must check it
        /// before reading role fields.
        /// </summary>
        private RoleClass _roleClassData = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleClassData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RoleClass roleClassData
        {
            get { return _roleClassData; }
            set { _roleClassData = value; }
        }

        /// <summary>
        /// Field 4, tag 0x20; omitted when 0.
        /// </summary>
        private int _roleCostumeID = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleCostumeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleCostumeID
        {
            get { return _roleCostumeID; }
            set { _roleCostumeID = value; }
        }

        /// <summary>
        /// Field 5, also unpacked ints, with tag 0x28 per element; created with the object, so it
        /// is never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _roleDestiny = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name=@"roleDestiny", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> roleDestiny
        {
            get { return _roleDestiny; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
