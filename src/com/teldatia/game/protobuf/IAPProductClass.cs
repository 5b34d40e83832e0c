/*
 * Pairs two optional strings with an int type at tags 1 to 3. Empty strings and a type of 0 are
 * left off the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IAPProductClass")]
    public partial class IAPProductClass : global::ProtoBuf.IExtensible
    {
        public IAPProductClass() {}

        /// <summary>
        /// identifier and productName are stored exactly as given, and this class does no lookup or
        /// validation. An unset identifier reads back as the empty string, not null.
        /// </summary>
        private string _identifier = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"identifier", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        private string _productName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"productName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string productName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        /// <summary>
        /// type is a plain int; the class sets no range on it, so any value, including a negative
        /// one, round-trips unchanged.
        /// </summary>
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
