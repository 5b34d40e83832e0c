/*
 * A field-less protobuf-net message that encodes to zero bytes. Anything received in it lands in
 * the extension object and is written back on re-encode.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WholeServerCPList")]
    public partial class WholeServerCPList : global::ProtoBuf.IExtensible
    {
        public WholeServerCPList() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
