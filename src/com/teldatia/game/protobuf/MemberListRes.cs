/*
 * Reply message whose only field is a repeated MemberClass list, field 1, with each entry written
 * as its own length-delimited sub-message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberListRes")]
    public partial class MemberListRes : global::ProtoBuf.IExtensible
    {
        public MemberListRes() {}

        /// <summary>
        /// The list is readonly and created up front, so it is never null; the serializer adds
        /// decoded entries into this same instance, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MemberClass> _memberList = new global::System.Collections.Generic.List<MemberClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"memberList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MemberClass> memberList
        {
            get { return _memberList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
