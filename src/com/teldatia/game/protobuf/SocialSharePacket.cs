/*
 * Protobuf message sending an sbyte socialPlatform (tag 1) with a socialQuestID (tag 2). The
 * platform field matches the one in SocialQuestStatePacket.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SocialSharePacket")]
    public partial class SocialSharePacket : global::ProtoBuf.IExtensible
    {
        public SocialSharePacket() {}

        /// <summary>
        /// Range -128..127. 0 is skipped as the default, and negatives take ten bytes as
        /// sign-extended varints.
        /// </summary>
        private sbyte _socialPlatform = default(sbyte);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"socialPlatform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(sbyte))]
        public sbyte socialPlatform
        {
            get { return _socialPlatform; }
            set { _socialPlatform = value; }
        }

        /// <summary>
        /// Both fields default to 0, so a new SocialSharePacket with nothing set encodes to zero
        /// bytes.
        /// </summary>
        private int _socialQuestID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"socialQuestID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int socialQuestID
        {
            get { return _socialQuestID; }
            set { _socialQuestID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
