/*
 * Protobuf message pairing a list of int roleSid values (tag 1) with a single teamID (tag 2).
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetTeamPacket")]
    public partial class SetTeamPacket : global::ProtoBuf.IExtensible
    {
        public SetTeamPacket() {}

        /// <summary>
        /// Repeated int field that is not packed, so each element is written as its own tag
        /// followed by a varint. An empty list writes nothing and reads back as empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _roleSid = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> roleSid
        {
            get { return _roleSid; }
        }

        /// <summary>
        /// A teamID of 0 equals the DefaultValue, so it is left off the wire and a receiver cannot
        /// tell 0 from an unset field.
        /// </summary>
        private int _teamID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
