/*
 * Sends two optional protobuf-net integers, teachingActionID on field 1 and teachingCheckID on
 * field 2, each stored in a private field that starts at 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeachingPreGetObjPacket")]
    public partial class TeachingPreGetObjPacket : global::ProtoBuf.IExtensible
    {
        public TeachingPreGetObjPacket() {}

        private int _teachingActionID = default(int);
        /// <summary>
        /// Because 0 is the declared default, an ID of 0 is never written, so the receiving side
        /// cannot tell ID 0 apart from an unset field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"teachingActionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teachingActionID
        {
            get { return _teachingActionID; }
            set { _teachingActionID = value; }
        }

        private int _teachingCheckID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teachingCheckID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teachingCheckID
        {
            get { return _teachingCheckID; }
            set { _teachingCheckID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
