/*
 * A reply pairing an error code under tag 1 with a list of GetObjClass rewards under tag 2, the
 * same layout as DMActRewardRes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DMRewardRes")]
    public partial class DMRewardRes : global::ProtoBuf.IExtensible
    {
        public DMRewardRes() {}

        /// <summary>
        /// 0 is the default and is not written, so a reader sees 0 both when the sender set it and
        /// when the field was left out.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Readonly and allocated with the object, so code can iterate it without a null check;
        /// deserializing into an object that already holds entries appends to them rather than
        /// replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _rewardList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"rewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> rewardList
        {
            get { return _rewardList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
