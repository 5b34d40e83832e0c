/*
 * A protobuf-net message combining a repeated FriendClass list at tag 1, an optional string
 * inviteCode at tag 2 and a repeated string list blockCode at tag 3, with unknown fields kept in
 * extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetFriendListRes")]
    public partial class GetFriendListRes : global::ProtoBuf.IExtensible
    {
        public GetFriendListRes() {}

        /// <summary>
        /// Each FriendClass is written as its own length-delimited entry tagged 1, in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FriendClass> _friendClass = new global::System.Collections.Generic.List<FriendClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"friendClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendClass> friendClass
        {
            get { return _friendClass; }
        }

        private string _inviteCode = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"inviteCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inviteCode
        {
            get { return _inviteCode; }
            // The setter accepts any string; protobuf-net writes it as UTF-8 bytes behind a length
            // prefix under tag 2.
            set { _inviteCode = value; }
        }

        /// <summary>
        /// Each string becomes a separate tag-3 entry; duplicates and order are kept exactly as in
        /// the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _blockCode = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(3, Name=@"blockCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> blockCode
        {
            get { return _blockCode; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
