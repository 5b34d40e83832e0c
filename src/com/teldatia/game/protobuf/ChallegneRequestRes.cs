namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChallegneRequestRes")]
    public partial class ChallegneRequestRes : global::ProtoBuf.IExtensible
    {
        public ChallegneRequestRes() {}

        /// <summary>
        /// Because 0 is omitted, a reader gets the same object whether the sender set errorCode to
        /// 0 or left it unset.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _fightToken = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fightToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightToken
        {
            get { return _fightToken; }
            set { _fightToken = value; }
        }

        /// <summary>
        /// Declared long, so values beyond the int range survive; it is still varint-encoded, and
        /// small values stay short.
        /// </summary>
        private long _recoverTime = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"recoverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long recoverTime
        {
            get { return _recoverTime; }
            set { _recoverTime = value; }
        }

        private int _topScore = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"topScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int topScore
        {
            get { return _topScore; }
            set { _topScore = value; }
        }

        /// <summary>
        /// Each element is written as its own length-delimited entry under field 5, with tag (5
        /// &lt;&lt; 3) | 2 = 42; the list stays non-null even when no entries arrive.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WorldBossAssistsClass> _worldBossAssistsList = new global::System.Collections.Generic.List<WorldBossAssistsClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"worldBossAssistsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldBossAssistsClass> worldBossAssistsList
        {
            get { return _worldBossAssistsList; }
        }

        /// <summary>
        /// Created lazily through GetExtensionObject; it stays null until unknown data is read or a
        /// caller asks for it with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
