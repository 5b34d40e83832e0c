/*
 * Protobuf message mixing three string fields at tags 1 to 3 with three int fields at tags 4 to 6.
 * String fields default to the empty string and int fields to 0. Any field equal to its default is
 * left off the wire, so a new SubscriptionClass serializes to zero bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SubscriptionClass")]
    public partial class SubscriptionClass : global::ProtoBuf.IExtensible
    {
        public SubscriptionClass() {}

        /// <summary>
        /// Strings are written as a length prefix followed by UTF-8 bytes. A 3-character ASCII
        /// value costs one tag byte, one length byte and three data bytes.
        /// </summary>
        private string _identifier = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"identifier", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// price is a string, not a number, so the text is kept exactly as set; this class does no
        /// numeric parsing or rounding.
        /// </summary>
        private string _price = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// A separate string at tag 3, independent of price. Either one can be empty and omitted
        /// while the other is sent.
        /// </summary>
        private string _price_nt = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"price_nt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string price_nt
        {
            get { return _price_nt; }
            set { _price_nt = value; }
        }

        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        /// <summary>
        /// state reads as 0 both when it is sent as 0 and when it is absent.
        /// </summary>
        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _subscriptionID = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"subscriptionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int subscriptionID
        {
            get { return _subscriptionID; }
            set { _subscriptionID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
