/*
 * Carries the PurchasePacket request: billingData, chargeId and confirmTransactions as strings at
 * fields 1 to 3, refillActiveID at field 4 and sid at field 5. Every field is optional, so an
 * instance with only sid set encodes to that one field. Unrecognised fields read from the wire are
 * kept and written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PurchasePacket")]
    public partial class PurchasePacket : global::ProtoBuf.IExtensible
    {
        public PurchasePacket() {}

        private string _billingData = "";
        /// <summary>
        /// Defaults to an empty string rather than null. Reading a message without field 1 leaves
        /// "" here, and assigning "" keeps the field off the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"billingData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string billingData
        {
            get { return _billingData; }
            set { _billingData = value; }
        }

        private string _chargeId = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chargeId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string chargeId
        {
            get { return _chargeId; }
            set { _chargeId = value; }
        }

        private string _confirmTransactions = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"confirmTransactions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string confirmTransactions
        {
            get { return _confirmTransactions; }
            set { _confirmTransactions = value; }
        }

        private int _refillActiveID = default(int);
        /// <summary>
        /// refillActiveID is a plain varint. A value such as 300 encodes as two bytes after the
        /// one-byte tag, while 0 is left out entirely.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"refillActiveID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refillActiveID
        {
            get { return _refillActiveID; }
            set { _refillActiveID = value; }
        }

        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields read from the wire are kept here and written back on the next encode.
        /// Passing createIfMissing as false returns whatever is stored, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
