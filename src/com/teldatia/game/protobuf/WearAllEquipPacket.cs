/*
 * A protobuf-net message sending a list of EquipClass entries plus an int. Each list element is
 * written as its own length-delimited field 1 entry, and an empty list writes nothing.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WearAllEquipPacket")]
    public partial class WearAllEquipPacket : global::ProtoBuf.IExtensible
    {
        public WearAllEquipPacket() {}

        /// <summary>
        /// The list is readonly and has no setter, so callers fill it in place. protobuf-net adds
        /// decoded items to this existing instance, appending them if the object already held
        /// entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EquipClass> _equipClass = new global::System.Collections.Generic.List<EquipClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"equipClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EquipClass> equipClass
        {
            get { return _equipClass; }
        }

        private int _roleSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSid
        {
            get { return _roleSid; }
            set { _roleSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
