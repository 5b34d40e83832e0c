/*
 * Holds two optional integers, player_id and teamID, as protobuf-net fields 1 and 2; either is
 * omitted from output when zero and reads back as zero when absent.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouChallengeReady")]
    public partial class WuDouChallengeReady : global::ProtoBuf.IExtensible
    {
        public WuDouChallengeReady() {}

        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        /// <summary>
        /// teamID has no range check here; any int, including a negative one, is accepted and
        /// encoded as a varint, which takes ten bytes when negative.
        /// </summary>
        private int _teamID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
