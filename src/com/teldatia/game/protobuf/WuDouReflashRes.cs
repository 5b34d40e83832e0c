/*
 * Combines two lists of PVPListClass with two 32-bit integers and one 64-bit integer in a
 * protobuf-net message numbered 1 to 5. challengeList at field 1 and topList at field 5 share an
 * element type, so the field number alone decides which list a decoded entry lands in. Scalars are
 * skipped on output when zero, and both lists exist from construction and are never null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouReflashRes")]
    public partial class WuDouReflashRes : global::ProtoBuf.IExtensible
    {
        public WuDouReflashRes() {}

        /// <summary>
        /// Entries are appended during decoding, so merging a second payload into the same instance
        /// grows this list instead of replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PVPListClass> _challengeList = new global::System.Collections.Generic.List<PVPListClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"challengeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> challengeList
        {
            get { return _challengeList; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _myRanking = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"myRanking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int myRanking
        {
            get { return _myRanking; }
            set { _myRanking = value; }
        }

        /// <summary>
        /// reflash_time is a long, so values past 2,147,483,647 fit; zero is not written and reads
        /// back as zero when absent.
        /// </summary>
        private long _reflash_time = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reflash_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long reflash_time
        {
            get { return _reflash_time; }
            set { _reflash_time = value; }
        }

        private readonly global::System.Collections.Generic.List<PVPListClass> _topList = new global::System.Collections.Generic.List<PVPListClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"topList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> topList
        {
            get { return _topList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
