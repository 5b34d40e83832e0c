namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouChallengeHome")]
    public partial class WuDouChallengeHome : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No fields; it serializes to zero bytes, though unknown incoming fields are kept.
        /// </summary>
        public WuDouChallengeHome() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
