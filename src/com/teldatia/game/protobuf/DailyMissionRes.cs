/*
 * Defines the protobuf-net message DailyMissionRes, which has three repeated message fields
 * numbered 1 to 3 and a store for unknown fields. amInitList holds ActivityMissionListClass items.
 * dmInitList and mmInitList both hold DailyMissionListClass items, so on the wire only their field
 * numbers tell them apart.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyMissionRes")]
    public partial class DailyMissionRes : global::ProtoBuf.IExtensible
    {
        public DailyMissionRes() {}

        /// <summary>
        /// The list is get-only and readonly, so protobuf-net fills it in place while reading and
        /// appends one element for each field-1 record it meets. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ActivityMissionListClass> _amInitList = new global::System.Collections.Generic.List<ActivityMissionListClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"amInitList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ActivityMissionListClass> amInitList
        {
            get { return _amInitList; }
        }

        private readonly global::System.Collections.Generic.List<DailyMissionListClass> _dmInitList = new global::System.Collections.Generic.List<DailyMissionListClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"dmInitList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DailyMissionListClass> dmInitList
        {
            get { return _dmInitList; }
        }

        private readonly global::System.Collections.Generic.List<DailyMissionListClass> _mmInitList = new global::System.Collections.Generic.List<DailyMissionListClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"mmInitList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DailyMissionListClass> mmInitList
        {
            get { return _mmInitList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Fields read from the stream that this contract does not declare are kept here and
        /// written back on serialization. The store is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
