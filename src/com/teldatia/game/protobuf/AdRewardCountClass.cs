/*
 * Declares a protobuf-net message of two optional 32-bit integers, limitCount as field 1 and
 * remainCount as field 2, each written as a varint only when nonzero. AdsRewardCountRes and
 * AdsRewardRes in this document nest it as a sub-message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdRewardCountClass")]
    public partial class AdRewardCountClass : global::ProtoBuf.IExtensible
    {
        public AdRewardCountClass() {}

        private int _limitCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"limitCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int limitCount
        {
            get { return _limitCount; }
            set { _limitCount = value; }
        }

        /// <summary>
        /// With remainCount = 5 and limitCount = 0, the message encodes as just 0x10 0x05: key (2
        /// &lt;&lt; 3) | 0, then the value, with field 1 omitted.
        /// </summary>
        private int _remainCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"remainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int remainCount
        {
            get { return _remainCount; }
            set { _remainCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
