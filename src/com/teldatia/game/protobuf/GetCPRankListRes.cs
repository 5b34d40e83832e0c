/*
 * Response message with a repeated field of CPRankClass entries at tag 1; unknown tags are
 * retained in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCPRankListRes")]
    public partial class GetCPRankListRes : global::ProtoBuf.IExtensible
    {
        public GetCPRankListRes() {}

        /// <summary>
        /// The backing field has two leading underscores because the property itself is named
        /// _CPRankClass, and that same name is the wire name. The list is getter-only and filled by
        /// appending.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CPRankClass> __CPRankClass = new global::System.Collections.Generic.List<CPRankClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"_CPRankClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CPRankClass> _CPRankClass
        {
            get { return __CPRankClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
