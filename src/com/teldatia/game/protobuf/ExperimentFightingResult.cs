/*
 * Declares a protobuf-net message with optional ints monster_mana at tag 1 and role_mana at tag 3,
 * repeated nested lists monsterHpList of ExperimentTeamClass at tag 2 and roleHpList of
 * ExperimentRoleClass at tag 4, and an optional int winLose at tag 5. ExperimentInfoRes carries
 * the same four mana and list members at tags 2, 3, 5 and 6, so the two messages share element
 * types but not a byte layout.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentFightingResult")]
    public partial class ExperimentFightingResult : global::ProtoBuf.IExtensible
    {
        public ExperimentFightingResult() {}

        private int _monster_mana = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"monster_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int monster_mana
        {
            get { return _monster_mana; }
            set { _monster_mana = value; }
        }

        /// <summary>
        /// Each element is a length-prefixed ExperimentTeamClass; the list is never null and is
        /// filled in place, so an empty list sends no tag-2 entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExperimentTeamClass> _monsterHpList = new global::System.Collections.Generic.List<ExperimentTeamClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"monsterHpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExperimentTeamClass> monsterHpList
        {
            get { return _monsterHpList; }
        }

        private int _role_mana = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int role_mana
        {
            get { return _role_mana; }
            set { _role_mana = value; }
        }

        private readonly global::System.Collections.Generic.List<ExperimentRoleClass> _roleHpList = new global::System.Collections.Generic.List<ExperimentRoleClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"roleHpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExperimentRoleClass> roleHpList
        {
            get { return _roleHpList; }
        }

        /// <summary>
        /// Any int is accepted; 0 is the default and is not written, so a result with winLose 0
        /// cannot be told apart from one without the field.
        /// </summary>
        private int _winLose = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"winLose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int winLose
        {
            get { return _winLose; }
            set { _winLose = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
