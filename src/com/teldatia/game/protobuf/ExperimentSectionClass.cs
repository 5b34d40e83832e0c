/*
 * Declares a protobuf-net message used as one entry of sectionList in ExperimentSectionListRes,
 * holding optional ints buffID at tag 1 and lineUpID at tag 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentSectionClass")]
    public partial class ExperimentSectionClass : global::ProtoBuf.IExtensible
    {
        public ExperimentSectionClass() {}

        /// <summary>
        /// Both ints here are varint-encoded and left out when 0, so an entry with both at 0
        /// serializes to a nested message of length zero, which still counts as one list element.
        /// </summary>
        private int _buffID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buffID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buffID
        {
            get { return _buffID; }
            set { _buffID = value; }
        }

        private int _lineUpID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"lineUpID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lineUpID
        {
            get { return _lineUpID; }
            set { _lineUpID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
