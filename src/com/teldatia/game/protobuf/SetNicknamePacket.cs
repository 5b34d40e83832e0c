/*
 * Defines a protobuf-net message carrying one optional string, nickname, as field 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetNicknamePacket")]
    public partial class SetNicknamePacket : global::ProtoBuf.IExtensible
    {
        public SetNicknamePacket() {}

        private string _nickname = "";
        /// <summary>
        /// No length or content check happens here; the string is written as length-prefixed UTF-8
        /// and omitted when it equals the DefaultValue.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
