/*
 * Holds a single repeated SectionStateClass list at tag 1. Unrecognized fields are kept in
 * extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSectionByAreaRes")]
    public partial class GetSectionByAreaRes : global::ProtoBuf.IExtensible
    {
        public GetSectionByAreaRes() {}

        /// <summary>
        /// Created here and never reassigned, so it is never null. Each entry is written after tag
        /// 0x0A, and an empty list produces an empty message body.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SectionStateClass> _sectionStateList = new global::System.Collections.Generic.List<SectionStateClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sectionStateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SectionStateClass> sectionStateList
        {
            get { return _sectionStateList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
