/*
 * Defines a message carrying one repeated field: a list of ReportClass entries as field 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPReportRes")]
    public partial class PVPReportRes : global::ProtoBuf.IExtensible
    {
        public PVPReportRes() {}

        private readonly global::System.Collections.Generic.List<ReportClass> _report = new global::System.Collections.Generic.List<ReportClass>();
        /// <summary>
        /// The readonly list is never null. Each entry is written as its own field-1 record, and an
        /// empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"report", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ReportClass> report
        {
            get { return _report; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
