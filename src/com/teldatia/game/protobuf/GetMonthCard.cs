/*
 * Serializes to zero bytes because it declares no fields of its own. Unknown fields read into it
 * are kept in extensionObject and written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMonthCard")]
    public partial class GetMonthCard : global::ProtoBuf.IExtensible
    {
        public GetMonthCard() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
