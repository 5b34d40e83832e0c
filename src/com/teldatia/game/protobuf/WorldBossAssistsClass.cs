/*
 * A protobuf-net message combining a nested RoleBattleOrDetailClass, an int and a list of
 * CostumeClass entries under fields 1 to 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossAssistsClass")]
    public partial class WorldBossAssistsClass : global::ProtoBuf.IExtensible
    {
        public WorldBossAssistsClass() {}

        /// <summary>
        /// Starts null and stays null if field 1 is absent, so readers must check it before use. A
        /// null value is skipped when encoding.
        /// </summary>
        private RoleBattleOrDetailClass _battleClass = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RoleBattleOrDetailClass battleClass
        {
            get { return _battleClass; }
            set { _battleClass = value; }
        }

        private int _bossRankExp = default(int);
        /// <summary>
        /// Omitted at 0 like the other ints here; a negative value would cost ten bytes as a
        /// varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bossRankExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossRankExp
        {
            get { return _bossRankExp; }
            set { _bossRankExp = value; }
        }

        /// <summary>
        /// Each CostumeClass is encoded as its own length-delimited field 3 entry. Decoding appends
        /// to this instance rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CostumeClass> _costumeList = new global::System.Collections.Generic.List<CostumeClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"costumeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CostumeClass> costumeList
        {
            get { return _costumeList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
