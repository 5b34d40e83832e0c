/*
 * Describes one protobuf-net entry of two integers, serverID and serverState, and two strings,
 * serverName and serverNote, numbered 1 to 4. Every member is optional and left off the wire when
 * it equals its DefaultValue, so an entry with only serverID set carries a single field.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerListClass")]
    public partial class ServerListClass : global::ProtoBuf.IExtensible
    {
        public ServerListClass() {}

        private int _serverID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serverID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serverID
        {
            get { return _serverID; }
            set { _serverID = value; }
        }

        private string _serverName = "";
        /// <summary>
        /// serverName and serverNote are written as length-prefixed UTF-8 strings under
        /// DataFormat.Default, so their size depends on their content, unlike the varint integers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string serverName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        private string _serverNote = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"serverNote", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string serverNote
        {
            get { return _serverNote; }
            set { _serverNote = value; }
        }

        private int _serverState = default(int);
        /// <summary>
        /// serverState is a plain int with no range check here; any value, including a negative
        /// one, round-trips, and negatives cost ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"serverState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serverState
        {
            get { return _serverState; }
            set { _serverState = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
