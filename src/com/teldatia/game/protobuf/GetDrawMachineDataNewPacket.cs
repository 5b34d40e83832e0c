/*
 * A protobuf-net contract with no declared fields, encoding to zero bytes except for any unknown
 * fields that extensionObject kept from earlier input.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetDrawMachineDataNewPacket")]
    public partial class GetDrawMachineDataNewPacket : global::ProtoBuf.IExtensible
    {
        public GetDrawMachineDataNewPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
