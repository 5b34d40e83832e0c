/*
 * Carries roleSid, skillPlace and a list of int targetLV values as a protobuf-net message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpgradeSkillPacket")]
    public partial class UpgradeSkillPacket : global::ProtoBuf.IExtensible
    {
        public UpgradeSkillPacket() {}

        private int _roleSid = default(int);
        /// <summary>
        /// Fields 1 and 2 are varints skipped when 0, so a roleSid or skillPlace of 0 never appears
        /// on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSid
        {
            get { return _roleSid; }
            set { _roleSid = value; }
        }

        private int _skillPlace = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skillPlace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skillPlace
        {
            get { return _skillPlace; }
            set { _skillPlace = value; }
        }

        private readonly global::System.Collections.Generic.List<int> _targetLV = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Repeated field 3, written unpacked with one tag per element in list order; for targetLV
        /// [3, 4] the bytes are 0x18 0x03 0x18 0x04. Because the list is read-only, the serializer
        /// appends to it on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"targetLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> targetLV
        {
            get { return _targetLV; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds unknown fields; the store is created only on demand.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
