/*
 * Holds a single int totalInterupCount as field 1 of a protobuf-net contract, laid out on the wire
 * exactly like BattleAchiAwakeClass.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleAchiInterupClass")]
    public partial class BattleAchiInterupClass : global::ProtoBuf.IExtensible
    {
        public BattleAchiInterupClass() {}

        private int _totalInterupCount = default(int);
        /// <summary>
        /// Written only when nonzero, so an absent field and an explicit 0 read back alike; a count
        /// of 12 encodes as 0x08 0x0C.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"totalInterupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalInterupCount
        {
            get { return _totalInterupCount; }
            set { _totalInterupCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
