namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChallegneResult")]
    public partial class ChallegneResult : global::ProtoBuf.IExtensible
    {
        public ChallegneResult() {}

        /// <summary>
        /// Both fields default to zero, so an instance with both fields at zero serializes to zero
        /// bytes.
        /// </summary>
        private int _fightToken = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fightToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightToken
        {
            get { return _fightToken; }
            set { _fightToken = value; }
        }

        private int _totalValue = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"totalValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalValue
        {
            get { return _totalValue; }
            set { _totalValue = value; }
        }

        /// <summary>
        /// Holds wire fields that this class does not declare, so they round-trip unchanged when
        /// the message is written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
