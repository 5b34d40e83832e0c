/*
 * A protobuf-net message pairing two ints under fields 1 and 2. Each is omitted on the wire while
 * 0, so 0 is the value a reader sees for a missing field.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VipGiftClass")]
    public partial class VipGiftClass : global::ProtoBuf.IExtensible
    {
        public VipGiftClass() {}

        private int _buyState = default(int);
        /// <summary>
        /// Stored as a raw int with no set of allowed states enforced, so any value, including a
        /// negative one, round-trips as sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyState
        {
            get { return _buyState; }
            set { _buyState = value; }
        }

        private int _vipGiftID = default(int);
        /// <summary>
        /// Field number 2 is the wire identity: renaming the property keeps the encoding
        /// compatible, but renumbering breaks it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"vipGiftID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
