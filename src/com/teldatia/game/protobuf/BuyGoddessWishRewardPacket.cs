/*
 * Carries one int poolId on field 1 for protobuf-net, with an extension buffer keeping any unknown
 * fields for re-encoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyGoddessWishRewardPacket")]
    public partial class BuyGoddessWishRewardPacket : global::ProtoBuf.IExtensible
    {
        public BuyGoddessWishRewardPacket() {}

        private int _poolId = default(int);
        /// <summary>
        /// Written only when nonzero, so pool 0 cannot be told apart from an unset pool; poolId 4
        /// encodes as 0x08 0x04.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"poolId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int poolId
        {
            get { return _poolId; }
            set { _poolId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
