/*
 * Its only member is a repeated int list, sectionIDs, at tag 1. Fields it does not declare are
 * held in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSectionLimitItemAmount")]
    public partial class GetSectionLimitItemAmount : global::ProtoBuf.IExtensible
    {
        public GetSectionLimitItemAmount() {}

        /// <summary>
        /// Unpacked encoding gives every id its own 0x08 tag, so ids 10 and 11 become 0x08 0x0A
        /// 0x08 0x0B. Order and duplicates are preserved.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _sectionIDs = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sectionIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> sectionIDs
        {
            get { return _sectionIDs; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
