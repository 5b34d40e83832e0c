/*
 * A protobuf-net message pairing an int with a nested WorldBossInvitedDetailClass, which is
 * encoded as a length-delimited submessage under field 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossInvitedClass")]
    public partial class WorldBossInvitedClass : global::ProtoBuf.IExtensible
    {
        public WorldBossInvitedClass() {}

        /// <summary>
        /// Null by default and left null when field 1 is missing. A null value is not written, so a
        /// sender can omit the detail entirely and readers must null-check it.
        /// </summary>
        private WorldBossInvitedDetailClass _detailClass = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"detailClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public WorldBossInvitedDetailClass detailClass
        {
            get { return _detailClass; }
            set { _detailClass = value; }
        }

        private int _playerID = default(int);
        /// <summary>
        /// Omitted on the wire while 0, so an unset ID reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
