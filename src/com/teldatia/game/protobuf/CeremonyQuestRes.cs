namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeremonyQuestRes")]
    public partial class CeremonyQuestRes : global::ProtoBuf.IExtensible
    {
        public CeremonyQuestRes() {}

        /// <summary>
        /// Field 1; TwosComplement writes it as a plain varint, so a small positive value takes one
        /// byte while a negative one takes ten.
        /// </summary>
        private int _ceremonyID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ceremonyID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ceremonyID
        {
            get { return _ceremonyID; }
            set { _ceremonyID = value; }
        }

        private int _daysSinceStart = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"daysSinceStart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int daysSinceStart
        {
            get { return _daysSinceStart; }
            set { _daysSinceStart = value; }
        }

        private int _gotFinalReward = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gotFinalReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gotFinalReward
        {
            get { return _gotFinalReward; }
            set { _gotFinalReward = value; }
        }

        /// <summary>
        /// Readonly with no setter, so the list is never null; protobuf-net appends each decoded
        /// element to it, so deserializing into a reused instance adds to the entries already
        /// there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CeremonyClass> _quests = new global::System.Collections.Generic.List<CeremonyClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CeremonyClass> quests
        {
            get { return _quests; }
        }

        /// <summary>
        /// Long varint field 5: the tag byte is (5 &lt;&lt; 3) | 0 = 40, and a value of 300 follows
        /// as the two bytes 0xAC 0x02.
        /// </summary>
        private long _timeLeft = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"timeLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long timeLeft
        {
            get { return _timeLeft; }
            set { _timeLeft = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
