/*
 * A client packet with one integer gift package type ID under tag 1, written as a plain varint and
 * skipped when 0, so a packet left at its default is empty on the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientFirstIAPGiftPacket")]
    public partial class ClientFirstIAPGiftPacket : global::ProtoBuf.IExtensible
    {
        public ClientFirstIAPGiftPacket() {}

        private int _giftPackageTypeID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"giftPackageTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int giftPackageTypeID
        {
            get { return _giftPackageTypeID; }
            set { _giftPackageTypeID = value; }
        }

        /// <summary>
        /// Null until extension data is read or requested, so an ordinary packet carries no extra
        /// allocation.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
