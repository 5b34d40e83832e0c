/*
 * A request with an integer icon under tag 1 and a name string under tag 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CreateAlliancePacket")]
    public partial class CreateAlliancePacket : global::ProtoBuf.IExtensible
    {
        public CreateAlliancePacket() {}

        /// <summary>
        /// 0 is the default and is omitted, so an icon of 0 and no icon read the same.
        /// </summary>
        private int _icon = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Starts as "" and "" is not sent; no length or character check is made here, so the
        /// setter accepts any string, and null also leaves the field off the wire.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
