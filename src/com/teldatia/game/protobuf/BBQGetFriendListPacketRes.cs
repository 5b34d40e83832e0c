/*
 * Carries a repeated list of FriendClass messages as field 1 of a protobuf-net contract, with
 * unknown fields kept for re-encoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BBQGetFriendListPacketRes")]
    public partial class BBQGetFriendListPacketRes : global::ProtoBuf.IExtensible
    {
        public BBQGetFriendListPacketRes() {}

        /// <summary>
        /// Each friend is a separate length-prefixed entry with key 0x0A; decoding into this
        /// readonly list appends, so an existing instance accumulates entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FriendClass> _bbqFriendList = new global::System.Collections.Generic.List<FriendClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"bbqFriendList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendClass> bbqFriendList
        {
            get { return _bbqFriendList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
