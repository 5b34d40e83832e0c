/*
 * A protobuf-net message of three int scores in fields 1 to 3, each dropped from the wire while 0,
 * so an all-zero record encodes to nothing.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossPersonalScoreClass")]
    public partial class WorldBossPersonalScoreClass : global::ProtoBuf.IExtensible
    {
        public WorldBossPersonalScoreClass() {}

        private int _nowRanking = default(int);
        /// <summary>
        /// No link between the three values is enforced, so a ranking and scores that disagree
        /// decode and round-trip unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"nowRanking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowRanking
        {
            get { return _nowRanking; }
            set { _nowRanking = value; }
        }

        private int _sumScore = default(int);
        /// <summary>
        /// A plain 32-bit int, so totals above 2147483647 cannot be held. Small positive values
        /// take one to five varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sumScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sumScore
        {
            get { return _sumScore; }
            set { _sumScore = value; }
        }

        private int _topScore = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"topScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int topScore
        {
            get { return _topScore; }
            set { _topScore = value; }
        }

        /// <summary>
        /// Retains unknown fields, so when this object is re-encoded, a fourth field sent by a peer
        /// is not lost.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
