/*
 * Carries the ReceiveBoxPacket request, a single integer sid as optional field 1, plus any unknown
 * fields read alongside it.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveBoxPacket")]
    public partial class ReceiveBoxPacket : global::ProtoBuf.IExtensible
    {
        public ReceiveBoxPacket() {}

        private int _sid = default(int);
        /// <summary>
        /// At 0 the field is left out, so a reader cannot tell a sid of 0 from a message that never
        /// set it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
