/*
 * Protobuf message pairing a questState with a shareQuestID. It is the element type of
 * socialQuestList in SocialQuestStateRes and SocialShareRes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SocialShareClass")]
    public partial class SocialShareClass : global::ProtoBuf.IExtensible
    {
        public SocialShareClass() {}

        /// <summary>
        /// Tag 1. A questState of 0 is the default and is not written, so only nonzero states add
        /// bytes to each list element.
        /// </summary>
        private int _questState = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"questState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int questState
        {
            get { return _questState; }
            set { _questState = value; }
        }

        /// <summary>
        /// An entry with both fields at 0 serializes to an empty sub-message, which still counts as
        /// one element in the list.
        /// </summary>
        private int _shareQuestID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shareQuestID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int shareQuestID
        {
            get { return _shareQuestID; }
            set { _shareQuestID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
