/*
 * Defines ExchangeItem, a protobuf-net message with two optional ints: exchangeID at field 1 and
 * type at field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExchangeItem")]
    public partial class ExchangeItem : global::ProtoBuf.IExtensible
    {
        public ExchangeItem() {}

        private int _exchangeID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"exchangeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exchangeID
        {
            get { return _exchangeID; }
            set { _exchangeID = value; }
        }

        /// <summary>
        /// The property name type is only a C# identifier, and on the wire field 2 is identified by
        /// its number. A value of 0 is not written. For example, exchangeID 4 with type 1 encodes
        /// as 0x08 0x04 0x10 0x01.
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
