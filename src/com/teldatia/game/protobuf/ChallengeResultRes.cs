namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChallengeResultRes")]
    public partial class ChallengeResultRes : global::ProtoBuf.IExtensible
    {
        public ChallengeResultRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Starts null and stays null when field 2 is absent, so readers must check it before use;
        /// while it is null, protobuf-net writes nothing for it.
        /// </summary>
        private PVPResultsClass _myResults = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myResults", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PVPResultsClass myResults
        {
            get { return _myResults; }
            set { _myResults = value; }
        }

        /// <summary>
        /// Unrecognized fields are held here and written back when the message is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
