/*
 * Empty message contract: nothing is declared to serialize, so the payload is empty unless
 * extension data read earlier is written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpenAllianceBattle")]
    public partial class OpenAllianceBattle : global::ProtoBuf.IExtensible
    {
        public OpenAllianceBattle() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
