/*
 * Holds four scalar fields (tags 1 to 4) and a repeated list of FriendTeamClass messages (tag 5),
 * serialized by protobuf-net. The scalars are skipped when they equal their defaults, 0 or the
 * empty string, so readers cannot tell an unset value from a zero or empty one.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouWeekRankClass")]
    public partial class WuDouWeekRankClass : global::ProtoBuf.IExtensible
    {
        public WuDouWeekRankClass() {}

        private int _fighting = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fighting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fighting
        {
            get { return _fighting; }
            set { _fighting = value; }
        }

        /// <summary>
        /// Starts as "" to match its DefaultValue, so a message without tag 2 decodes with name
        /// empty rather than null; an empty name is not written.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _ranking = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }

        private int _server_id = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        /// <summary>
        /// Unlike the scalar fields, this one has no IsRequired or DefaultValue: an empty list
        /// writes nothing, and each element is written as its own length-prefixed tag 5 entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FriendTeamClass> _team = new global::System.Collections.Generic.List<FriendTeamClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
