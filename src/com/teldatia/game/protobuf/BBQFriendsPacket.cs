/*
 * Carries a list of ints and a single int menuID for protobuf-net; a zero menuID is left off the
 * wire and reads back as zero.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BBQFriendsPacket")]
    public partial class BBQFriendsPacket : global::ProtoBuf.IExtensible
    {
        public BBQFriendsPacket() {}

        /// <summary>
        /// Each element is written unpacked under its own field-1 key, so [3, 7] encodes as 0x08
        /// 0x03 0x08 0x07; decoding appends to this same list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _bbqFriendList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"bbqFriendList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> bbqFriendList
        {
            get { return _bbqFriendList; }
        }

        private int _menuID = default(int);
        /// <summary>
        /// With IsRequired false and a zero default, only nonzero values are written; menuID 5
        /// becomes 0x10 0x05.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"menuID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int menuID
        {
            get { return _menuID; }
            set { _menuID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
