/*
 * Defines a protobuf-net message contract with no data members; serializing it writes no fields of
 * its own, and any unknown fields read from input are kept in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossRewardState")]
    public partial class WorldBossRewardState : global::ProtoBuf.IExtensible
    {
        public WorldBossRewardState() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
