/*
 * Declares a protobuf-net response message with a repeated GetObjClass getRewardList at tag 1, an
 * optional int isAutoReward at tag 2 and a repeated ExperimentSectionClass sectionList at tag 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentSectionListRes")]
    public partial class ExperimentSectionListRes : global::ProtoBuf.IExtensible
    {
        public ExperimentSectionListRes() {}

        /// <summary>
        /// Filled in place; an empty list sends no tag-1 entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _getRewardList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"getRewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> getRewardList
        {
            get { return _getRewardList; }
        }

        /// <summary>
        /// An int rather than a bool, so any value is carried as sent; 0 is the default and is not
        /// written.
        /// </summary>
        private int _isAutoReward = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isAutoReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isAutoReward
        {
            get { return _isAutoReward; }
            set { _isAutoReward = value; }
        }

        /// <summary>
        /// Getter-only and never null; each section is written as a length-prefixed tag-3 entry in
        /// list order, and a section whose fields are all 0 still produces one entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExperimentSectionClass> _sectionList = new global::System.Collections.Generic.List<ExperimentSectionClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"sectionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExperimentSectionClass> sectionList
        {
            get { return _sectionList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
