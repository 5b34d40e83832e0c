/*
 * Defines a protobuf-net message with three optional ints, one nested GemClass mainGemData and a
 * repeated GemClass field stuffGemData, tagged 1 to 5. mainGemData is null unless it is set or
 * received. stuffGemData is a list that exists from construction and gathers every tag 5 entry on
 * read. Ints at 0 are not written.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemLevelUpPacket")]
    public partial class GemLevelUpPacket : global::ProtoBuf.IExtensible
    {
        public GemLevelUpPacket() {}

        private int _gemPlateID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gemPlateID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gemPlateID
        {
            get { return _gemPlateID; }
            set { _gemPlateID = value; }
        }

        /// <summary>
        /// Written only when non-null. A payload without tag 2 leaves it null, so readers need a
        /// null check.
        /// </summary>
        private GemClass _mainGemData = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mainGemData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GemClass mainGemData
        {
            get { return _mainGemData; }
            set { _mainGemData = value; }
        }

        /// <summary>
        /// This field uses tag 3 here, while GemEvolutionPacket puts number at tag 4. Each class
        /// numbers its tags independently.
        /// </summary>
        private int _number = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int number
        {
            get { return _number; }
            set { _number = value; }
        }

        private int _roleSID = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleSID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSID
        {
            get { return _roleSID; }
            set { _roleSID = value; }
        }

        /// <summary>
        /// Getter only, so callers fill it with Add. Each GemClass becomes a separate
        /// length-prefixed tag 5 entry, written in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemClass> _stuffGemData = new global::System.Collections.Generic.List<GemClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"stuffGemData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemClass> stuffGemData
        {
            get { return _stuffGemData; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
