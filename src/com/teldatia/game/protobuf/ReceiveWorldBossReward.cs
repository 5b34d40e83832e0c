/*
 * Sends one int, worldBossRewardDataID, in field 1 of a protobuf message through protobuf-net,
 * with an extension slot for fields this type lacks.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveWorldBossReward")]
    public partial class ReceiveWorldBossReward : global::ProtoBuf.IExtensible
    {
        public ReceiveWorldBossReward() {}

        /// <summary>
        /// Zero equals the default, so it is omitted, and the receiving side sees the same 0 it
        /// would see for a missing field.
        /// </summary>
        private int _worldBossRewardDataID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"worldBossRewardDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int worldBossRewardDataID
        {
            get { return _worldBossRewardDataID; }
            set { _worldBossRewardDataID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
