/*
 * Defines a protobuf-net message carrying one optional integer, roleRepresentativeSid, as field 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetRepresentativePacket")]
    public partial class SetRepresentativePacket : global::ProtoBuf.IExtensible
    {
        public SetRepresentativePacket() {}

        private int _roleRepresentativeSid = default(int);
        /// <summary>
        /// Omitted at 0, so a receiver cannot tell 0 from an unset value; any other int, including
        /// a negative one, round-trips unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleRepresentativeSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleRepresentativeSid
        {
            get { return _roleRepresentativeSid; }
            set { _roleRepresentativeSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
