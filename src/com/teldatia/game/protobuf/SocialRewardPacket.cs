/*
 * Protobuf message carrying a single socialQuestID under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SocialRewardPacket")]
    public partial class SocialRewardPacket : global::ProtoBuf.IExtensible
    {
        public SocialRewardPacket() {}

        /// <summary>
        /// The default of 0 is not serialized. A packet with socialQuestID 0 is sent as an empty
        /// message, and a receiver sees 0 either way.
        /// </summary>
        private int _socialQuestID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"socialQuestID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int socialQuestID
        {
            get { return _socialQuestID; }
            set { _socialQuestID = value; }
        }

        /// <summary>
        /// Kept per instance so that fields this class has no property for are preserved.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
