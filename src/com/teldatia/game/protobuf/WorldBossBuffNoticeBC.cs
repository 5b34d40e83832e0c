/*
 * A protobuf-net message of three ints and one string in fields 1 to 4, each left off the wire
 * while at its default of 0 or empty. A message with every field at its default therefore encodes
 * to an empty payload, and decoding one yields a fresh-looking object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossBuffNoticeBC")]
    public partial class WorldBossBuffNoticeBC : global::ProtoBuf.IExtensible
    {
        public WorldBossBuffNoticeBC() {}

        private int _battlePlayerID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battlePlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battlePlayerID
        {
            get { return _battlePlayerID; }
            set { _battlePlayerID = value; }
        }

        private string _battlePlayerName = "";
        /// <summary>
        /// The name travels as its own field next to the ID in field 1. Nothing ties the two
        /// together, so either may arrive without the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battlePlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string battlePlayerName
        {
            get { return _battlePlayerName; }
            set { _battlePlayerName = value; }
        }

        private int _buffGroup = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"buffGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buffGroup
        {
            get { return _buffGroup; }
            set { _buffGroup = value; }
        }

        private int _token = default(int);
        /// <summary>
        /// A plain int with no meaning enforced here; 0 is both the default and the absent value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int token
        {
            get { return _token; }
            set { _token = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
