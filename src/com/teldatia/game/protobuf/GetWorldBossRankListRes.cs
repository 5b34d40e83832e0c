/*
 * Returns two independent repeated fields, roleUseCountClass as field 1 and worldBossList as field
 * 2, in a protobuf-net message. Nothing here ties one list to the other, so their lengths need not
 * match.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWorldBossRankListRes")]
    public partial class GetWorldBossRankListRes : global::ProtoBuf.IExtensible
    {
        public GetWorldBossRankListRes() {}

        /// <summary>
        /// Both lists are created with the object and have no setter, so they are never null;
        /// reading a message appends to whatever they already hold.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RoleUseCountClass> _roleUseCountClass = new global::System.Collections.Generic.List<RoleUseCountClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"roleUseCountClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RoleUseCountClass> roleUseCountClass
        {
            get { return _roleUseCountClass; }
        }

        /// <summary>
        /// Field 2 uses WorldBossRankClass, the same element type as the rank lists in
        /// GetWorldBossStateRes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WorldBossRankClass> _worldBossList = new global::System.Collections.Generic.List<WorldBossRankClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"worldBossList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldBossRankClass> worldBossList
        {
            get { return _worldBossList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
