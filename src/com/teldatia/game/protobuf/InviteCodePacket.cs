/*
 * Carries an integer action selector and an invite-code string as a protobuf-net contract, with
 * tags 1 and 2 fixing their wire positions. Fields read from the stream that this contract does
 * not name are held through the extension object, so they survive re-serialization.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InviteCodePacket")]
    public partial class InviteCodePacket : global::ProtoBuf.IExtensible
    {
        public InviteCodePacket() {}

        /// <summary>
        /// Stays 0 when tag 1 is absent. A value of 0 is also skipped on write because it matches
        /// the declared default.
        /// </summary>
        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private string _inviteCode = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"inviteCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inviteCode
        {
            get { return _inviteCode; }
            set { _inviteCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
