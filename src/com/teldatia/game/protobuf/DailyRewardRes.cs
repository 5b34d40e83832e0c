/*
 * Defines the protobuf-net message DailyRewardResponse under the contract name DailyRewardRes,
 * with a single repeated field of PVPDailyRewardClass elements at number 1; unknown fields are
 * kept for round-tripping.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyRewardRes")]
    public partial class DailyRewardRes : global::ProtoBuf.IExtensible
    {
        public DailyRewardRes() {}

        /// <summary>
        /// The list reference never changes and deserialization appends to it. Reading into an
        /// instance that already holds items therefore adds to them rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PVPDailyRewardClass> _dailyReward = new global::System.Collections.Generic.List<PVPDailyRewardClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"dailyReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPDailyRewardClass> dailyReward
        {
            get { return _dailyReward; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
