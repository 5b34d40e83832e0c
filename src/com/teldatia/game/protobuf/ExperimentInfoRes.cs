/*
 * Declares a protobuf-net response message with optional ints finalTestCount at tag 1,
 * monster_mana at tag 2, restoreCount at tag 4, role_mana at tag 5 and sectionID at tag 7, and
 * repeated nested lists monsterHpList of ExperimentTeamClass at tag 3 and roleHpList of
 * ExperimentRoleClass at tag 6. Its mana and list members mirror ExperimentFightingResult at
 * different tags; role_mana, for example, is tag 5 here but tag 3 there, so converting between the
 * two means copying property by property.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentInfoRes")]
    public partial class ExperimentInfoRes : global::ProtoBuf.IExtensible
    {
        public ExperimentInfoRes() {}

        /// <summary>
        /// Optional ints in this message drop out when 0, so a count of 0 and a missing count read
        /// back the same.
        /// </summary>
        private int _finalTestCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"finalTestCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int finalTestCount
        {
            get { return _finalTestCount; }
            set { _finalTestCount = value; }
        }

        private int _monster_mana = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"monster_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int monster_mana
        {
            get { return _monster_mana; }
            set { _monster_mana = value; }
        }

        /// <summary>
        /// Getter-only and never null; each ExperimentTeamClass is written as its own
        /// length-prefixed tag-3 entry in list order, and an empty list writes none.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExperimentTeamClass> _monsterHpList = new global::System.Collections.Generic.List<ExperimentTeamClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"monsterHpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExperimentTeamClass> monsterHpList
        {
            get { return _monsterHpList; }
        }

        private int _restoreCount = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"restoreCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int restoreCount
        {
            get { return _restoreCount; }
            set { _restoreCount = value; }
        }

        private int _role_mana = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"role_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int role_mana
        {
            get { return _role_mana; }
            set { _role_mana = value; }
        }

        /// <summary>
        /// Same append-in-place rules as monsterHpList, under tag 6.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExperimentRoleClass> _roleHpList = new global::System.Collections.Generic.List<ExperimentRoleClass>();
        [global::ProtoBuf.ProtoMember(6, Name=@"roleHpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExperimentRoleClass> roleHpList
        {
            get { return _roleHpList; }
        }

        /// <summary>
        /// sectionID is tag 1 in ExperimentFightingRequest, ExtraRefreshLimitItemPacket and
        /// FightingRequestPacket but tag 7 here, so only the name and type are shared, not the wire
        /// position.
        /// </summary>
        private int _sectionID = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
