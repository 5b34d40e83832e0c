/*
 * Protobuf response with two int counters at tags 1 and 2 and a repeated list of SocialShareClass
 * messages at tag 3. SocialShareRes puts sharedCount at tag 1 rather than 2, so the tag numbers
 * must be checked for each message separately.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SocialQuestStateRes")]
    public partial class SocialQuestStateRes : global::ProtoBuf.IExtensible
    {
        public SocialQuestStateRes() {}

        /// <summary>
        /// A count of 0 is omitted when written, and the field reads back as 0 when it is absent.
        /// </summary>
        private int _invitedCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"invitedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int invitedCount
        {
            get { return _invitedCount; }
            set { _invitedCount = value; }
        }

        /// <summary>
        /// Tag 2 here; in SocialShareRes the same property name uses tag 1.
        /// </summary>
        private int _sharedCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sharedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sharedCount
        {
            get { return _sharedCount; }
            set { _sharedCount = value; }
        }

        /// <summary>
        /// Each SocialShareClass is written as its own length-delimited entry under tag 3, and list
        /// order is kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SocialShareClass> _socialQuestList = new global::System.Collections.Generic.List<SocialShareClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"socialQuestList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SocialShareClass> socialQuestList
        {
            get { return _socialQuestList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
