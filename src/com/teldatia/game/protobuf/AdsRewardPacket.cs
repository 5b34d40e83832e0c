/*
 * Declares a protobuf-net message of three optional 32-bit integers, difficultyType, sectionID and
 * type, numbered 1 to 3 and written as varints only when nonzero.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdsRewardPacket")]
    public partial class AdsRewardPacket : global::ProtoBuf.IExtensible
    {
        public AdsRewardPacket() {}

        /// <summary>
        /// Worked example: difficultyType 1, sectionID 0 and type 2 encode as 0x08 0x01 0x18 0x02;
        /// sectionID is left out because it equals its default.
        /// </summary>
        private int _difficultyType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"difficultyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int difficultyType
        {
            get { return _difficultyType; }
            set { _difficultyType = value; }
        }

        private int _sectionID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        /// <summary>
        /// A type of 0 is never written, so a decoder cannot tell it from a missing field.
        /// </summary>
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
