namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWorldBossState")]
    public partial class GetWorldBossState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This message declares no fields. Its body encodes to zero bytes unless extensionObject
        /// holds captured unknown fields.
        /// </summary>
        public GetWorldBossState() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
