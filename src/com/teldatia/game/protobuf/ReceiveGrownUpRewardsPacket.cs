/*
 * Carries the ReceiveGrownUpRewardsPacket request, a repeated list of integer rewardIds at field
 * 1, plus any unknown fields it keeps.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveGrownUpRewardsPacket")]
    public partial class ReceiveGrownUpRewardsPacket : global::ProtoBuf.IExtensible
    {
        public ReceiveGrownUpRewardsPacket() {}

        /// <summary>
        /// Each id is written with its own tag, so three ids take three tag-and-varint pairs.
        /// Duplicates and an empty list pass through unchecked.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _rewardIds = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"rewardIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> rewardIds
        {
            get { return _rewardIds; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
