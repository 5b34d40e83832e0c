/*
 * Carries one integer, vipGiftID, as protobuf field 1, and keeps any unrecognised fields in the
 * extension object so they round-trip.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyVipGiftPacket")]
    public partial class BuyVipGiftPacket : global::ProtoBuf.IExtensible
    {
        public BuyVipGiftPacket() {}

        /// <summary>
        /// Starts at 0 and stays 0 when field 1 is missing. Setting it to 0 also suppresses the
        /// field on write, because 0 equals the DefaultValue.
        /// </summary>
        private int _vipGiftID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"vipGiftID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vipGiftID
        {
            get { return _vipGiftID; }
            set { _vipGiftID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
