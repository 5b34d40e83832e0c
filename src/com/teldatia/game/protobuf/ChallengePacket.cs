namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChallengePacket")]
    public partial class ChallengePacket : global::ProtoBuf.IExtensible
    {
        public ChallengePacket() {}

        /// <summary>
        /// No range is enforced; any int, including a negative one, is accepted and encoded.
        /// </summary>
        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        /// <summary>
        /// Field 3; its tag byte is (3 &lt;&lt; 3) | 0 = 24.
        /// </summary>
        private int _teamID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }

        /// <summary>
        /// Lazily created storage for unrecognized fields, reached only through the explicit
        /// IExtensible implementation.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
