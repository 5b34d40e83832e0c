/*
 * Gathers five 32-bit integers, two 64-bit integers and a list of PVPListClass entries into one
 * protobuf-net message numbered 1 to 7. Scalar members are optional and left off the wire when
 * they hold zero, so a receiver sees zero both for unset and for zero values. The challengeList
 * list is created with the object and filled by appending during decoding, so it never comes back
 * null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouChallengeHomeRes")]
    public partial class WuDouChallengeHomeRes : global::ProtoBuf.IExtensible
    {
        public WuDouChallengeHomeRes() {}

        private int _buyedCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyedCount
        {
            get { return _buyedCount; }
            set { _buyedCount = value; }
        }

        /// <summary>
        /// challenge_time is a long encoded as a varint, so values beyond the int range, such as
        /// 4,000,000,000, round-trip intact; copying it into an int would wrap.
        /// </summary>
        private long _challenge_time = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"challenge_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long challenge_time
        {
            get { return _challenge_time; }
            set { _challenge_time = value; }
        }

        /// <summary>
        /// challenge_times differs from challenge_time only by its trailing s and its type; they
        /// are separate fields 3 and 2, so mixing them up changes which number is written.
        /// </summary>
        private int _challenge_times = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"challenge_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int challenge_times
        {
            get { return _challenge_times; }
            set { _challenge_times = value; }
        }

        /// <summary>
        /// Merging a second payload into the same instance appends the new PVPListClass entries
        /// after the old ones; clear the list first if only the new entries are wanted.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PVPListClass> _challengeList = new global::System.Collections.Generic.List<PVPListClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"challengeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> challengeList
        {
            get { return _challengeList; }
        }

        private int _myRanking = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"myRanking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int myRanking
        {
            get { return _myRanking; }
            set { _myRanking = value; }
        }

        private int _npc_times = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"npc_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int npc_times
        {
            get { return _npc_times; }
            set { _npc_times = value; }
        }

        /// <summary>
        /// reflash_time, like challenge_time, is a 64-bit field omitted when zero, so a zero here
        /// cannot be told apart from a missing value.
        /// </summary>
        private long _reflash_time = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"reflash_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long reflash_time
        {
            get { return _reflash_time; }
            set { _reflash_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
