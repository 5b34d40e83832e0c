/*
 * Defines the protobuf-net message for a friend search request. It carries an integer action code
 * as field 1 and a search keyword as field 2, and the serializer reads and writes the properties
 * by those numbers.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SearchFriendPacket")]
    public partial class SearchFriendPacket : global::ProtoBuf.IExtensible
    {
        public SearchFriendPacket() {}

        private int _actionType = default(int);
        /// <summary>
        /// Encoded as a plain varint, so a negative value takes ten bytes. A value of 0 equals the
        /// declared default and is left out of the output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private string _keyWord = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"keyWord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string keyWord
        {
            get { return _keyWord; }
            set { _keyWord = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
