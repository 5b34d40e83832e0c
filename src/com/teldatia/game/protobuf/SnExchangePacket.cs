/*
 * Protobuf message sending a SnNumber string (tag 1) together with an int type (tag 2).
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SnExchangePacket")]
    public partial class SnExchangePacket : global::ProtoBuf.IExtensible
    {
        public SnExchangePacket() {}

        /// <summary>
        /// Starts as the empty string, which is also the DefaultValue, so an empty SnNumber is not
        /// written. Strings go on the wire as UTF-8 bytes after a length prefix.
        /// </summary>
        private string _SnNumber = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SnNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SnNumber
        {
            get { return _SnNumber; }
            set { _SnNumber = value; }
        }

        /// <summary>
        /// A type of 0 is omitted when serializing, and 0 is also what the field reads as when it
        /// is absent.
        /// </summary>
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
