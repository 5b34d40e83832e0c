/*
 * Defines the protobuf-net response to a friend search, with an apply count, an error code and a
 * repeated list of FriendClass entries as fields 1 to 3. The serializer matches properties by
 * those numbers, and any undeclared fields it meets are kept in the extension object so a
 * read-then-write round trip does not drop them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SearchFriendRes")]
    public partial class SearchFriendRes : global::ProtoBuf.IExtensible
    {
        public SearchFriendRes() {}

        private int _applyCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"applyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int applyCount
        {
            get { return _applyCount; }
            set { _applyCount = value; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// The list is created once and has no setter, so deserializing adds decoded entries to
        /// this same instance and they pile up if one object is read into twice. An empty list
        /// writes nothing for field 3.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FriendClass> _friendClass = new global::System.Collections.Generic.List<FriendClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"friendClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendClass> friendClass
        {
            get { return _friendClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
