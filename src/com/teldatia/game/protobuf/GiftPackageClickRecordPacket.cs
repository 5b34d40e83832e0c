/*
 * Records a gift package id and a gift type as fields 1 and 2 of a protobuf-net message; either is
 * left off the wire when it is 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftPackageClickRecordPacket")]
    public partial class GiftPackageClickRecordPacket : global::ProtoBuf.IExtensible
    {
        public GiftPackageClickRecordPacket() {}

        /// <summary>
        /// With giftPackageIdBuy 12 and giftType 1 the body is 0x08 0x0C 0x10 0x01: each header is
        /// (field&lt;&lt;3)|0, followed by a one-byte varint.
        /// </summary>
        private int _giftPackageIdBuy = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"giftPackageIdBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int giftPackageIdBuy
        {
            get { return _giftPackageIdBuy; }
            set { _giftPackageIdBuy = value; }
        }

        /// <summary>
        /// giftType has the same name as in GiftPackagePopRecordPacket, but it is field 2 here and
        /// field 3 there.
        /// </summary>
        private int _giftType = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"giftType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int giftType
        {
            get { return _giftType; }
            set { _giftType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
