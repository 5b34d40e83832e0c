/*
 * Sends one optional protobuf-net bool, isShowMySocialIcon, on field 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SwitchShowMySocialIconPacket")]
    public partial class SwitchShowMySocialIconPacket : global::ProtoBuf.IExtensible
    {
        public SwitchShowMySocialIconPacket() {}

        private bool _isShowMySocialIcon = default(bool);
        /// <summary>
        /// A bool goes out as a varint, so true encodes as 08 01. False equals the default and is
        /// omitted, so a false message serializes to no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isShowMySocialIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isShowMySocialIcon
        {
            get { return _isShowMySocialIcon; }
            set { _isShowMySocialIcon = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
