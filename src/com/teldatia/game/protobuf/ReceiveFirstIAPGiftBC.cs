/*
 * Declares the ReceiveFirstIAPGiftBC message, which has no fields of its own. Its encoded form is
 * empty except for any unknown fields it was read with, which it keeps for re-encoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveFirstIAPGiftBC")]
    public partial class ReceiveFirstIAPGiftBC : global::ProtoBuf.IExtensible
    {
        public ReceiveFirstIAPGiftBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
