namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatHistoryPacket")]
    public partial class ChatHistoryPacket : global::ProtoBuf.IExtensible
    {
        public ChatHistoryPacket() {}

        private int _chatChannel = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int chatChannel
        {
            get { return _chatChannel; }
            set { _chatChannel = value; }
        }

        /// <summary>
        /// When zero it is omitted, so chatChannel 2 with targetPlayerID 0 serializes to just the
        /// bytes 8, 2, and the reader sees targetPlayerID as 0.
        /// </summary>
        private int _targetPlayerID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int targetPlayerID
        {
            get { return _targetPlayerID; }
            set { _targetPlayerID = value; }
        }

        /// <summary>
        /// Created lazily and stores unrecognized fields so they round-trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
