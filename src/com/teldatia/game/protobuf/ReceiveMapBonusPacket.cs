/*
 * Wraps a single int, sectionID, as field 1 of a protobuf message for protobuf-net, plus an
 * extension slot for any fields this type does not declare.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveMapBonusPacket")]
    public partial class ReceiveMapBonusPacket : global::ProtoBuf.IExtensible
    {
        public ReceiveMapBonusPacket() {}

        /// <summary>
        /// A zero sectionID equals the DefaultValue, so it is left off the wire and reads back as
        /// 0; a zero and a missing value can't be told apart.
        /// </summary>
        private int _sectionID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
