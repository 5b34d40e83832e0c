/*
 * Declares a protobuf-net message used as one entry of roleHpList in ExperimentFightingResult and
 * ExperimentInfoRes, with optional ints hp at tag 1, isTeam at tag 2 and role_sid at tag 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentRoleClass")]
    public partial class ExperimentRoleClass : global::ProtoBuf.IExtensible
    {
        public ExperimentRoleClass() {}

        /// <summary>
        /// An hp of 0 matches the default and is omitted, so a receiver sees 0 whether it was sent
        /// or absent; negative values take ten varint bytes.
        /// </summary>
        private int _hp = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        /// <summary>
        /// Typed as int, not bool, so any int value round-trips; 0 is the default and is not
        /// written.
        /// </summary>
        private int _isTeam = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isTeam
        {
            get { return _isTeam; }
            set { _isTeam = value; }
        }

        private int _role_sid = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int role_sid
        {
            get { return _role_sid; }
            set { _role_sid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
