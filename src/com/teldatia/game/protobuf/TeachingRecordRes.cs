/*
 * Returns three repeated protobuf-net integer lists on fields 1, 2 and 3:
 * currentTeachingActionIDList, finishTriggerTeachingCheckIDList and
 * SkipTriggerTeachingCheckIDList_byPlayer. Each list is created with the object and has no setter,
 * so callers fill it with Add and never see null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeachingRecordRes")]
    public partial class TeachingRecordRes : global::ProtoBuf.IExtensible
    {
        public TeachingRecordRes() {}

        private readonly global::System.Collections.Generic.List<int> _currentTeachingActionIDList = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Values are written one tag each and not packed, so [5, 5] encodes as 08 05 08 05.
        /// Duplicates are kept and order is preserved.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"currentTeachingActionIDList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> currentTeachingActionIDList
        {
            get { return _currentTeachingActionIDList; }
        }

        private readonly global::System.Collections.Generic.List<int> _finishTriggerTeachingCheckIDList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"finishTriggerTeachingCheckIDList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> finishTriggerTeachingCheckIDList
        {
            get { return _finishTriggerTeachingCheckIDList; }
        }

        private readonly global::System.Collections.Generic.List<int> _SkipTriggerTeachingCheckIDList_byPlayer = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Only the field number 3 reaches the binary output, and the Name string is not encoded,
        /// so renaming the property leaves the wire format unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"SkipTriggerTeachingCheckIDList_byPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> SkipTriggerTeachingCheckIDList_byPlayer
        {
            get { return _SkipTriggerTeachingCheckIDList_byPlayer; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
