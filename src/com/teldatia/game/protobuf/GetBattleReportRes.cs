/*
 * Response message carrying a repeated field of BattleReportClass entries at tag 1, with unknown
 * tags kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetBattleReportRes")]
    public partial class GetBattleReportRes : global::ProtoBuf.IExtensible
    {
        public GetBattleReportRes() {}

        /// <summary>
        /// Created once and filled by adding through the getter; an absent tag 1 leaves it empty
        /// rather than null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BattleReportClass> _battleReportClass = new global::System.Collections.Generic.List<BattleReportClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"battleReportClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BattleReportClass> battleReportClass
        {
            get { return _battleReportClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
