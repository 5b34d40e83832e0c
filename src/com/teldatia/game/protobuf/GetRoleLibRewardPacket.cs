/*
 * Carries one int, reward_id, at tag 1. Undeclared fields read from the stream are kept in
 * extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRoleLibRewardPacket")]
    public partial class GetRoleLibRewardPacket : global::ProtoBuf.IExtensible
    {
        public GetRoleLibRewardPacket() {}

        private int _reward_id = default(int);
        /// <summary>
        /// Zero equals the DefaultValue and is skipped on write, so reward_id 0 and a missing field
        /// look the same. A value of 12 encodes as 0x08 0x0C.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int reward_id
        {
            get { return _reward_id; }
            set { _reward_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
