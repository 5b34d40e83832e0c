/*
 * Reply message holding an error code and two int fields named leader and secondLeader1, numbered
 * 1 to 3. Each int defaults to 0 and is omitted at 0, so reading a reply that lacks a field yields
 * 0 for it.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberEditRes")]
    public partial class MemberEditRes : global::ProtoBuf.IExtensible
    {
        public MemberEditRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// Meanings of errorCode values are not defined in this class; a reply that leaves the
        /// field out reads back as 0, the same as a reply that sends 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _leader = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int leader
        {
            get { return _leader; }
            set { _leader = value; }
        }

        private int _secondLeader1 = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"secondLeader1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int secondLeader1
        {
            get { return _secondLeader1; }
            set { _secondLeader1 = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
