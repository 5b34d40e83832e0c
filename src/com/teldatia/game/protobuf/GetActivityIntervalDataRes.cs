/*
 * Response message whose content is a repeated field of ActivityIntervalDataClass entries at tag
 * 1. Unknown tags are kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetActivityIntervalDataRes")]
    public partial class GetActivityIntervalDataRes : global::ProtoBuf.IExtensible
    {
        public GetActivityIntervalDataRes() {}

        /// <summary>
        /// The list is created once and has no setter, so protobuf-net adds decoded entries through
        /// the getter. Merging into an existing instance therefore appends to the entries already
        /// there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ActivityIntervalDataClass> _activityIntervalDataList = new global::System.Collections.Generic.List<ActivityIntervalDataClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"activityIntervalDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ActivityIntervalDataClass> activityIntervalDataList
        {
            get { return _activityIntervalDataList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
