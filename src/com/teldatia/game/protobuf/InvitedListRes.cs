/*
 * Holds a repeated field of WorldBossInvitedClass entries under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InvitedListRes")]
    public partial class InvitedListRes : global::ProtoBuf.IExtensible
    {
        public InvitedListRes() {}

        /// <summary>
        /// Has no setter, so deserialization appends into this instance. An empty list writes
        /// nothing, and merging into an object that already holds entries adds to them rather than
        /// replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WorldBossInvitedClass> _canInviteList = new global::System.Collections.Generic.List<WorldBossInvitedClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"canInviteList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldBossInvitedClass> canInviteList
        {
            get { return _canInviteList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
