/*
 * Combines three optional integers with a repeated list of FriendTeamClass entries in one
 * protobuf-net message. errorCode, level and server_id are written only when nonzero, and team is
 * a read-only list created with the object, so decoding fills it in place.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouDetailRes")]
    public partial class WuDouDetailRes : global::ProtoBuf.IExtensible
    {
        public WuDouDetailRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// level defaults to zero, so an unset level and a level of zero look the same to a reader.
        /// </summary>
        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// server_id has no checks; it is stored and sent exactly as given, and zero is omitted.
        /// </summary>
        private int _server_id = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        /// <summary>
        /// With no entries the team list writes no bytes and decodes back empty, never null; its
        /// items keep the order in which they were added.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FriendTeamClass> _team = new global::System.Collections.Generic.List<FriendTeamClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendTeamClass> team
        {
            get { return _team; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
