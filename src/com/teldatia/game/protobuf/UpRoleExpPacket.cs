/*
 * Carries a list of ItemClass entries and an int roleSid as a protobuf-net message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpRoleExpPacket")]
    public partial class UpRoleExpPacket : global::ProtoBuf.IExtensible
    {
        public UpRoleExpPacket() {}

        private readonly global::System.Collections.Generic.List<ItemClass> _itemClass = new global::System.Collections.Generic.List<ItemClass>();
        /// <summary>
        /// Each ItemClass is written as a separate length-delimited entry under field 1; the getter
        /// exposes the one list created with the object, so callers fill it with Add rather than
        /// assigning.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"itemClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemClass> itemClass
        {
            get { return _itemClass; }
        }

        private int _roleSid = default(int);
        /// <summary>
        /// Field 2, omitted when 0, so a roleSid of 0 cannot be told apart from an unset one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSid
        {
            get { return _roleSid; }
            set { _roleSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
