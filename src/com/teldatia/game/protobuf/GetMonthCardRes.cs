/*
 * Writing it yields an empty payload because it has no fields. Reading keeps each unrecognized
 * field in extensionObject, so a later write sends it back.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMonthCardRes")]
    public partial class GetMonthCardRes : global::ProtoBuf.IExtensible
    {
        public GetMonthCardRes() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
