/*
 * Wraps one integer, questSid, as protobuf field 1 of the CQReward contract.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CQReward")]
    public partial class CQReward : global::ProtoBuf.IExtensible
    {
        public CQReward() {}

        /// <summary>
        /// Encoded as a varint only when nonzero. Because 0 equals the DefaultValue, a questSid of
        /// 0 sends an empty message that reads back as 0.
        /// </summary>
        private int _questSid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"questSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int questSid
        {
            get { return _questSid; }
            set { _questSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
