/*
 * Sends one string, GiftCode, as field 1 of a protobuf-net message, written as UTF-8 with a length
 * prefix.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftCodePacket")]
    public partial class GiftCodePacket : global::ProtoBuf.IExtensible
    {
        public GiftCodePacket() {}

        /// <summary>
        /// An empty value equals the declared default and is not written, so the receiver sees the
        /// field as absent.
        /// </summary>
        private string _GiftCode = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GiftCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string GiftCode
        {
            get { return _GiftCode; }
            set { _GiftCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
