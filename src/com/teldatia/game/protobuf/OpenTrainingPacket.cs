/*
 * Defines a protobuf-net message with no fields of its own, so a fresh instance serializes to an
 * empty body and deserializes from one.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpenTrainingPacket")]
    public partial class OpenTrainingPacket : global::ProtoBuf.IExtensible
    {
        public OpenTrainingPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Returns the holder for unknown wire fields, creating it only when createIfMissing is
        /// true; fields kept there are written back out on re-serialization.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
