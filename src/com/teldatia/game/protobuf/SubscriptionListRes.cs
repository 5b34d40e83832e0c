/*
 * Wraps one repeated field 1 of SubscriptionClass entries in a protobuf-net message. The list is
 * created with the object and has no setter, so it is never null and deserialization appends items
 * into it.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SubscriptionListRes")]
    public partial class SubscriptionListRes : global::ProtoBuf.IExtensible
    {
        public SubscriptionListRes() {}

        private readonly global::System.Collections.Generic.List<SubscriptionClass> _itemList = new global::System.Collections.Generic.List<SubscriptionClass>();
        /// <summary>
        /// Each entry is written as its own length-prefixed record under tag 0x0A, and an empty
        /// list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SubscriptionClass> itemList
        {
            get { return _itemList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
