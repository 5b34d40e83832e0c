/*
 * Defines a message with one int, integralID, as field 1; an instance left at 0 serializes to no
 * bytes at all.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpenYimoRewardPacket")]
    public partial class OpenYimoRewardPacket : global::ProtoBuf.IExtensible
    {
        public OpenYimoRewardPacket() {}

        private int _integralID = default(int);
        /// <summary>
        /// IsRequired false together with DefaultValue 0 makes protobuf-net omit 0, so the receiver
        /// reads an unset integralID as 0 too.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"integralID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int integralID
        {
            get { return _integralID; }
            set { _integralID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
