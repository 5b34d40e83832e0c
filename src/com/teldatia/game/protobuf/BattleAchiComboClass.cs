/*
 * Holds two int counters, killBossCount on field 1 and totalComboCount on field 2, for
 * protobuf-net; each is omitted when zero, so an all-zero instance encodes to nothing beyond kept
 * unknown fields.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleAchiComboClass")]
    public partial class BattleAchiComboClass : global::ProtoBuf.IExtensible
    {
        public BattleAchiComboClass() {}

        private int _killBossCount = default(int);
        /// <summary>
        /// Written only when nonzero; killBossCount 3 encodes as 0x08 0x03, and a negative value
        /// would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"killBossCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killBossCount
        {
            get { return _killBossCount; }
            set { _killBossCount = value; }
        }

        private int _totalComboCount = default(int);
        /// <summary>
        /// Uses key 0x10; a value of 150 needs two varint bytes, giving 0x10 0x96 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"totalComboCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalComboCount
        {
            get { return _totalComboCount; }
            set { _totalComboCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
