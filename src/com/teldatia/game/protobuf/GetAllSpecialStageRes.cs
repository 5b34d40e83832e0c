/*
 * Response message pairing a repeated field of SectionStateClass entries at tag 1 with an optional
 * 32-bit integer at tag 2. protobuf-net appends the list entries through the getter and keeps
 * unknown tags in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllSpecialStageRes")]
    public partial class GetAllSpecialStageRes : global::ProtoBuf.IExtensible
    {
        public GetAllSpecialStageRes() {}

        /// <summary>
        /// Getter-only and never null. An empty list writes nothing for tag 1, so the reader also
        /// gets an empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SectionStateClass> _sectionStateList = new global::System.Collections.Generic.List<SectionStateClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sectionStateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SectionStateClass> sectionStateList
        {
            get { return _sectionStateList; }
        }

        /// <summary>
        /// Not written when 0, so a receiver sees 0 both when the sender set 0 and when the tag was
        /// absent.
        /// </summary>
        private int _weekDay = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"weekDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int weekDay
        {
            get { return _weekDay; }
            set { _weekDay = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
