/*
 * Request message with two optional ints, an action code and integralID, as fields 1 and 2. Both
 * default to 0 and a 0 is not written, so leaving integralID unset and setting it to 0 produce the
 * same bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpenIntegralBoxPacket")]
    public partial class OpenIntegralBoxPacket : global::ProtoBuf.IExtensible
    {
        public OpenIntegralBoxPacket() {}

        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// With TwosComplement, the field-2 tag is one byte (16) and an id of 150 takes two varint
        /// bytes, so the whole field takes three bytes.
        /// </summary>
        private int _integralID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"integralID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int integralID
        {
            get { return _integralID; }
            set { _integralID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
