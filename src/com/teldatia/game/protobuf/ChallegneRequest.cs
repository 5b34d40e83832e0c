namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChallegneRequest")]
    public partial class ChallegneRequest : global::ProtoBuf.IExtensible
    {
        public ChallegneRequest() {}

        /// <summary>
        /// Element order is kept on the wire, duplicates are kept as separate entries, and an empty
        /// list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _invitedList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"invitedList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> invitedList
        {
            get { return _invitedList; }
        }

        /// <summary>
        /// Zero is the default, so a mode of 0 is never sent and an absent field reads back as 0.
        /// </summary>
        private int _mode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        private readonly global::System.Collections.Generic.List<int> _roleSid = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> roleSid
        {
            get { return _roleSid; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
