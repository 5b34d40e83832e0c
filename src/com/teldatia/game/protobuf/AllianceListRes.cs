/*
 * Protobuf-net response message made of two repeated fields: allianceList of AllianceClass
 * messages (tag 1) and applyList of integers (tag 2). Both lists exist from construction and are
 * exposed without setters, so decoding and callers add to them in place.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceListRes")]
    public partial class AllianceListRes : global::ProtoBuf.IExtensible
    {
        public AllianceListRes() {}

        private readonly global::System.Collections.Generic.List<AllianceClass> _allianceList = new global::System.Collections.Generic.List<AllianceClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"allianceList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AllianceClass> allianceList
        {
            get { return _allianceList; }
        }

        /// <summary>
        /// Not marked IsPacked, so each integer is written with its own tag 2 key followed by a
        /// two's-complement varint; an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _applyList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"applyList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> applyList
        {
            get { return _applyList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
