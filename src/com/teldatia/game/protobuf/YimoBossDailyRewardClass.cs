/*
 * Two optional int fields, tags 1 and 2, serialized by protobuf-net as varints; both are dropped
 * from the wire when 0, so a default instance encodes to zero bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YimoBossDailyRewardClass")]
    public partial class YimoBossDailyRewardClass : global::ProtoBuf.IExtensible
    {
        public YimoBossDailyRewardClass() {}

        private int _rewardID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rewardID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardID
        {
            get { return _rewardID; }
            set { _rewardID = value; }
        }

        /// <summary>
        /// rewardState is an int with no range check in this class. Any value set here is written
        /// as is, and a merge that lacks tag 2 leaves the current value in place.
        /// </summary>
        private int _rewardState = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardState
        {
            get { return _rewardState; }
            set { _rewardState = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
