/*
 * Protobuf message of five int level fields under tags 1 to 5. Every field follows the same rule:
 * a value of 0 is treated as the default and left out when written. A freshly constructed
 * SkillClass therefore serializes to zero bytes, and any field missing on read stays 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillClass")]
    public partial class SkillClass : global::ProtoBuf.IExtensible
    {
        public SkillClass() {}

        /// <summary>
        /// Tag numbers, not property order or names, identify each field on the wire. Changing a
        /// tag breaks compatibility with data already encoded.
        /// </summary>
        private int _activeLV = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activeLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int activeLV
        {
            get { return _activeLV; }
            set { _activeLV = value; }
        }

        private int _awakeningLV = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"awakeningLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int awakeningLV
        {
            get { return _awakeningLV; }
            set { _awakeningLV = value; }
        }

        private int _loopLV = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"loopLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int loopLV
        {
            get { return _loopLV; }
            set { _loopLV = value; }
        }

        /// <summary>
        /// passive1LV and passive2LV are separate tags 4 and 5 rather than a list, so each is read
        /// and written independently. Either one can be absent while the other is present.
        /// </summary>
        private int _passive1LV = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"passive1LV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int passive1LV
        {
            get { return _passive1LV; }
            set { _passive1LV = value; }
        }

        private int _passive2LV = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"passive2LV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int passive2LV
        {
            get { return _passive2LV; }
            set { _passive2LV = value; }
        }

        /// <summary>
        /// Stores unrecognized tags from a sender with more fields, so re-serializing this object
        /// keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
