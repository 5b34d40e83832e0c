/*
 * Wraps one repeated field, tag 1, of WuDouReportClass messages; each element goes on the wire as
 * its own length-prefixed entry with that tag, so the list order is the order read back.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouReportRes")]
    public partial class WuDouReportRes : global::ProtoBuf.IExtensible
    {
        public WuDouReportRes() {}

        /// <summary>
        /// No setter: callers add to or clear this list, and decoding appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WuDouReportClass> _reportList = new global::System.Collections.Generic.List<WuDouReportClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"reportList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WuDouReportClass> reportList
        {
            get { return _reportList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
