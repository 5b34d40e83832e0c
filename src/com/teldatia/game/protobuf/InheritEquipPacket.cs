/*
 * Names two equipment items by int, mainEquipSid at tag 1 and materialEquipSid at tag 2. Both
 * default to 0, which is not written, so a packet with neither set serializes empty and the
 * receiver sees 0 for both. Nothing here prevents the two values from being equal.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InheritEquipPacket")]
    public partial class InheritEquipPacket : global::ProtoBuf.IExtensible
    {
        public InheritEquipPacket() {}

        private int _mainEquipSid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mainEquipSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mainEquipSid
        {
            get { return _mainEquipSid; }
            set { _mainEquipSid = value; }
        }

        /// <summary>
        /// A materialEquipSid of 0 is indistinguishable from an unset one on the receiving side.
        /// </summary>
        private int _materialEquipSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"materialEquipSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int materialEquipSid
        {
            get { return _materialEquipSid; }
            set { _materialEquipSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
