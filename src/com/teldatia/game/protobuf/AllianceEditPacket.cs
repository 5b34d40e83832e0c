/*
 * Protobuf-net request message pairing an integer actionType (tag 1) with a free-text content
 * string (tag 2). Both fields are optional with declared defaults, so an actionType of 0 or an
 * empty content is left out of the encoded bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceEditPacket")]
    public partial class AllianceEditPacket : global::ProtoBuf.IExtensible
    {
        public AllianceEditPacket() {}

        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// Initialised to an empty string, not null, so reading content on a fresh instance, or on
        /// one decoded without tag 2, yields an empty string.
        /// </summary>
        private string _content = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
