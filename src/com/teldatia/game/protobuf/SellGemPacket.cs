/*
 * Wraps a single repeated GemClass list, field 1, in a protobuf-net message with an unknown-field
 * store.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SellGemPacket")]
    public partial class SellGemPacket : global::ProtoBuf.IExtensible
    {
        public SellGemPacket() {}

        /// <summary>
        /// Callers fill this list through the getter because there is no setter; each GemClass is
        /// written as a separate nested message, and an empty list produces an empty message body.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemClass> _sellGemData = new global::System.Collections.Generic.List<GemClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sellGemData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemClass> sellGemData
        {
            get { return _sellGemData; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
