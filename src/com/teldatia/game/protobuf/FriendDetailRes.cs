/*
 * Defines a protobuf-net message with five optional scalar fields and one repeated field of nested
 * FriendTeamClass messages, tagged 1 to 6 in declaration order. Scalars at their defaults are
 * omitted on write and come back as those defaults on read. teamData is always a non-null list
 * that the serializer appends to. Fields with tags not declared here are kept through
 * GetExtensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FriendDetailRes")]
    public partial class FriendDetailRes : global::ProtoBuf.IExtensible
    {
        public FriendDetailRes() {}

        private int _achievementPhoto = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"achievementPhoto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int achievementPhoto
        {
            get { return _achievementPhoto; }
            set { _achievementPhoto = value; }
        }

        /// <summary>
        /// 0 equals the DefaultValue, so a reply with errorCode 0 carries no bytes for tag 2.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// An empty groupName is not written, so a receiver cannot tell an empty name from one the
        /// sender never set.
        /// </summary>
        private string _groupName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"groupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        private int _ranking = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }

        /// <summary>
        /// Each FriendTeamClass entry is written in list order as its own length-prefixed
        /// submessage under tag 5, and is read back in the same order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FriendTeamClass> _teamData = new global::System.Collections.Generic.List<FriendTeamClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"teamData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendTeamClass> teamData
        {
            get { return _teamData; }
        }

        private int _wins = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"wins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wins
        {
            get { return _wins; }
            set { _wins = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
