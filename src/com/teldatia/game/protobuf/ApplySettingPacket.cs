/*
 * Protobuf-net request message carrying two optional integers, applySetting (tag 1) and levelLimit
 * (tag 2), each encoded as a two's-complement varint.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ApplySettingPacket")]
    public partial class ApplySettingPacket : global::ProtoBuf.IExtensible
    {
        public ApplySettingPacket() {}

        /// <summary>
        /// Tag 1; protobuf-net keys the field on this number, not on the property name.
        /// </summary>
        private int _applySetting = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"applySetting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int applySetting
        {
            get { return _applySetting; }
            set { _applySetting = value; }
        }

        /// <summary>
        /// Defaults to 0; like applySetting, a zero value is not written, so a message with both
        /// fields at 0 has an empty body apart from kept unknown fields.
        /// </summary>
        private int _levelLimit = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"levelLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int levelLimit
        {
            get { return _levelLimit; }
            set { _levelLimit = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
