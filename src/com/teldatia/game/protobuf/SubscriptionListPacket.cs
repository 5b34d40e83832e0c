/*
 * Carries cashType, channelType and platform as optional protobuf-net integers on wire fields 1, 2
 * and 3, each backed by a private field that starts at 0. A value of 0 matches the declared
 * default, so the serializer leaves it out, and a reader cannot tell 0 apart from an absent field.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SubscriptionListPacket")]
    public partial class SubscriptionListPacket : global::ProtoBuf.IExtensible
    {
        public SubscriptionListPacket() {}

        private int _cashType = default(int);
        /// <summary>
        /// Varint field 1 starts with tag byte 0x08, so cashType 5 goes out as 08 05, while a
        /// negative value sign-extends to a ten-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cashType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cashType
        {
            get { return _cashType; }
            set { _cashType = value; }
        }

        private int _channelType = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channelType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int channelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }

        private int _platform = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int platform
        {
            get { return _platform; }
            set { _platform = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Gives the serializer its store for fields this contract does not declare, and creates
        /// that store on first need when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
