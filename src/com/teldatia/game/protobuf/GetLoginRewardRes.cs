/*
 * A protobuf-net message with a single optional int field, days, at tag 1, encoded as a
 * two's-complement varint, plus storage for unknown fields.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetLoginRewardRes")]
    public partial class GetLoginRewardRes : global::ProtoBuf.IExtensible
    {
        public GetLoginRewardRes() {}

        /// <summary>
        /// days = 0 writes nothing; days = 7 encodes as 0x08 0x07, and values from 128 upward take
        /// two or more varint bytes.
        /// </summary>
        private int _days = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int days
        {
            get { return _days; }
            set { _days = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
