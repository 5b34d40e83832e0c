/*
 * Sends a single optional protobuf-net integer, roleSid, on field 1, stored in a private field
 * that starts at 0. A roleSid of 0 is not written, which leaves the message empty on the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TransferRolePacket")]
    public partial class TransferRolePacket : global::ProtoBuf.IExtensible
    {
        public TransferRolePacket() {}

        private int _roleSid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
