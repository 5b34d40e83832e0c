/*
 * Response message holding a repeated field of ActivityLoginRewardsData entries at tag 1, with
 * unknown tags preserved through the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetActivityLoginRewardsRes")]
    public partial class GetActivityLoginRewardsRes : global::ProtoBuf.IExtensible
    {
        public GetActivityLoginRewardsRes() {}

        /// <summary>
        /// Readonly and never null. Decoded entries are added to this same list in wire order, and
        /// merging into a used instance appends rather than replaces.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ActivityLoginRewardsData> _activityData = new global::System.Collections.Generic.List<ActivityLoginRewardsData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"activityData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ActivityLoginRewardsData> activityData
        {
            get { return _activityData; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
