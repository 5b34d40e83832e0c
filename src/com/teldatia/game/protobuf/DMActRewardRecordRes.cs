/*
 * A reply with one integer under tag 1, written as a plain varint and omitted at 0, so an empty
 * payload decodes to actRewardRecord 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DMActRewardRecordRes")]
    public partial class DMActRewardRecordRes : global::ProtoBuf.IExtensible
    {
        public DMActRewardRecordRes() {}

        /// <summary>
        /// Held as a single int with no range check; the class gives the value no further meaning.
        /// </summary>
        private int _actRewardRecord = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actRewardRecord", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actRewardRecord
        {
            get { return _actRewardRecord; }
            set { _actRewardRecord = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
