/*
 * Defines a message with no fields of its own; unless unknown fields were retained, it serializes
 * to an empty body.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPAchieveSuccessBC")]
    public partial class PVPAchieveSuccessBC : global::ProtoBuf.IExtensible
    {
        public PVPAchieveSuccessBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields read from the wire are stored through this holder and written back out if
        /// the instance is serialized again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
