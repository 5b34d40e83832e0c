/*
 * Carries two ints, itemAmount and itemID, as fields 1 and 2 of a protobuf-net message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UseItemPacket")]
    public partial class UseItemPacket : global::ProtoBuf.IExtensible
    {
        public UseItemPacket() {}

        private int _itemAmount = default(int);
        /// <summary>
        /// Left off the wire when 0, so an amount of 0 and an unset amount read back the same;
        /// itemAmount 3 with itemID 10 encodes as 0x08 0x03 0x10 0x0A.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"itemAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemAmount
        {
            get { return _itemAmount; }
            set { _itemAmount = value; }
        }

        private int _itemID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields are stored here, and the store is created on first request.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
