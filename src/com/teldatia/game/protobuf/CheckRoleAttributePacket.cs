/*
 * A packet pairing a battle type integer (tag 1) with a list of CheckRoleDataClass records (tag
 * 2), each record being a nested message of integers.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckRoleAttributePacket")]
    public partial class CheckRoleAttributePacket : global::ProtoBuf.IExtensible
    {
        public CheckRoleAttributePacket() {}

        /// <summary>
        /// 0 is the default and is not written, so a battle type of 0 and an absent one read the
        /// same.
        /// </summary>
        private int _battleType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleType
        {
            get { return _battleType; }
            set { _battleType = value; }
        }

        /// <summary>
        /// No setter: callers add records to this list rather than replace it, and deserialization
        /// appends into the same instance. Each record becomes its own length-prefixed tag-2 entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CheckRoleDataClass> _rolevalue = new global::System.Collections.Generic.List<CheckRoleDataClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"rolevalue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CheckRoleDataClass> rolevalue
        {
            get { return _rolevalue; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
