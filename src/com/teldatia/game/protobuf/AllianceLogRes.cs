/*
 * Protobuf-net response message whose only field is a repeated list of AllianceLogClass entries
 * under tag 1, each encoded as a nested length-delimited message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceLogRes")]
    public partial class AllianceLogRes : global::ProtoBuf.IExtensible
    {
        public AllianceLogRes() {}

        /// <summary>
        /// Created with the instance and never replaced; decoding appends to it in wire order, and
        /// an empty list puts nothing on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AllianceLogClass> _allianceLogList = new global::System.Collections.Generic.List<AllianceLogClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"allianceLogList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AllianceLogClass> allianceLogList
        {
            get { return _allianceLogList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
