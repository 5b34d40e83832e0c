/*
 * Protobuf message holding one sbyte socialPlatform under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SocialQuestStatePacket")]
    public partial class SocialQuestStatePacket : global::ProtoBuf.IExtensible
    {
        public SocialQuestStatePacket() {}

        /// <summary>
        /// The sbyte type limits the value to -128..127. It is encoded as a varint like an int, so
        /// 0 is skipped as the default and a negative value is sign-extended to ten bytes.
        /// </summary>
        private sbyte _socialPlatform = default(sbyte);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"socialPlatform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(sbyte))]
        public sbyte socialPlatform
        {
            get { return _socialPlatform; }
            set { _socialPlatform = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
