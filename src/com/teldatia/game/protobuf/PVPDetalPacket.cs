/*
 * Defines a message with a single int, playerID, as field 1; a default instance serializes to
 * nothing.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPDetalPacket")]
    public partial class PVPDetalPacket : global::ProtoBuf.IExtensible
    {
        public PVPDetalPacket() {}

        private int _playerID = default(int);
        /// <summary>
        /// Omitted when 0, so a playerID of 0 arrives the same as no playerID at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
