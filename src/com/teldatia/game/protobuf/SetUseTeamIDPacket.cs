/*
 * Protobuf message carrying a single teamID under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetUseTeamIDPacket")]
    public partial class SetUseTeamIDPacket : global::ProtoBuf.IExtensible
    {
        public SetUseTeamIDPacket() {}

        /// <summary>
        /// A teamID of 0 matches the DefaultValue and is not serialized, so an empty message and
        /// one with teamID 0 decode to the same object.
        /// </summary>
        private int _teamID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }

        /// <summary>
        /// Lazily holds fields with unrecognized tags so they survive a read-then-write round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
