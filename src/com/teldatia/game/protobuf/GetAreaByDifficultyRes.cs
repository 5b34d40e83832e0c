/*
 * Response message with a repeated field of AreaStateClass entries at tag 1; unknown tags survive
 * through the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAreaByDifficultyRes")]
    public partial class GetAreaByDifficultyRes : global::ProtoBuf.IExtensible
    {
        public GetAreaByDifficultyRes() {}

        /// <summary>
        /// Getter-only list, never null; protobuf-net appends each decoded AreaStateClass to it in
        /// wire order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AreaStateClass> _areaStateList = new global::System.Collections.Generic.List<AreaStateClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"areaStateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AreaStateClass> areaStateList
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
