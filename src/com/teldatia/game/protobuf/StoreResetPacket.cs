/*
 * Protobuf message carrying a single storeType under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StoreResetPacket")]
    public partial class StoreResetPacket : global::ProtoBuf.IExtensible
    {
        public StoreResetPacket() {}

        /// <summary>
        /// Encoded as a two's-complement varint: storeType 0 is omitted, 1..127 take one byte,
        /// 128..16383 take two, and a negative storeType takes ten.
        /// </summary>
        private int _storeType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"storeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int storeType
        {
            get { return _storeType; }
            set { _storeType = value; }
        }

        /// <summary>
        /// Per-instance holder for fields without a matching property, created only when
        /// protobuf-net asks for it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
