/*
 * Response message carrying a repeated field of ActivityAreaStateClass entries at tag 1, with
 * unrecognised tags kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllActivityStageRes")]
    public partial class GetAllActivityStageRes : global::ProtoBuf.IExtensible
    {
        public GetAllActivityStageRes() {}

        /// <summary>
        /// protobuf-net fills this getter-only list by adding to it, so an empty response leaves it
        /// as an empty list rather than null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ActivityAreaStateClass> _areaStateList = new global::System.Collections.Generic.List<ActivityAreaStateClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"areaStateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ActivityAreaStateClass> areaStateList
        {
            get { return _areaStateList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
