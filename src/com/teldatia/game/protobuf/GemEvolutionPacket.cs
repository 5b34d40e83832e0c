/*
 * Defines a protobuf-net message that combines four optional ints with two nested GemClass
 * messages, evoGemData and stuffGemData, tagged 1 to 6. Each nested gem is written as a
 * length-prefixed submessage only when its property is non-null, and it stays null after reading a
 * payload that lacks it. The int fields are skipped when 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemEvolutionPacket")]
    public partial class GemEvolutionPacket : global::ProtoBuf.IExtensible
    {
        public GemEvolutionPacket() {}

        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// Null by default and left null when tag 2 is missing, so code reading this property must
        /// handle null before touching the gem's fields.
        /// </summary>
        private GemClass _evoGemData = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"evoGemData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GemClass evoGemData
        {
            get { return _evoGemData; }
            set { _evoGemData = value; }
        }

        private int _gemPlateID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gemPlateID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gemPlateID
        {
            get { return _gemPlateID; }
            set { _gemPlateID = value; }
        }

        /// <summary>
        /// An int under tag 4. Negative values are accepted by the type and would be encoded as
        /// ten-byte varints.
        /// </summary>
        private int _number = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int number
        {
            get { return _number; }
            set { _number = value; }
        }

        private int _roleSID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roleSID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSID
        {
            get { return _roleSID; }
            set { _roleSID = value; }
        }

        /// <summary>
        /// A single GemClass here, unlike GemLevelUpPacket, where stuffGemData is a list under a
        /// different tag. The two classes are not interchangeable on the wire.
        /// </summary>
        private GemClass _stuffGemData = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"stuffGemData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GemClass stuffGemData
        {
            get { return _stuffGemData; }
            set { _stuffGemData = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
