/*
 * Carries one int costumeID on field 1 for protobuf-net, along with an extension buffer for
 * unknown fields; a zero ID is not written, so it and an absent ID decode alike.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyCostumePacket")]
    public partial class BuyCostumePacket : global::ProtoBuf.IExtensible
    {
        public BuyCostumePacket() {}

        private int _costumeID = default(int);
        /// <summary>
        /// Nonzero IDs are written as varints; costumeID 1001 encodes as 0x08 0xE9 0x07.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"costumeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int costumeID
        {
            get { return _costumeID; }
            set { _costumeID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
