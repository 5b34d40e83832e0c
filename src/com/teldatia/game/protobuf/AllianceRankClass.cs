/*
 * Protobuf-net message for one ranking row made of seven integer fields and a name string, under
 * tags 1 to 8. Each field is optional and declares a DefaultValue equal to its initial value, zero
 * for the integers and an empty string for name. Protobuf-net therefore omits any field still at
 * its default, and a decoded row shows that default for anything absent. The integers use
 * two's-complement varints, so a negative value costs ten bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceRankClass")]
    public partial class AllianceRankClass : global::ProtoBuf.IExtensible
    {
        public AllianceRankClass() {}

        /// <summary>
        /// Tag 1; protobuf-net matches fields by this number, so renaming the property leaves the
        /// wire format unchanged, while changing the tag breaks compatibility with peers.
        /// </summary>
        private int _alliacneIcon = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"alliacneIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int alliacneIcon
        {
            get { return _alliacneIcon; }
            set { _alliacneIcon = value; }
        }

        private int _exp = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// The only string field, tag 4; it starts as an empty string, so a row decoded without a
        /// name reads empty rather than null.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Tag 5, optional like the rest: a ranking of 0 is not written and cannot be told apart
        /// from a missing ranking after decoding.
        /// </summary>
        private int _ranking = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }

        private int _serverId = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private int _teamNumber = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"teamNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamNumber
        {
            get { return _teamNumber; }
            set { _teamNumber = value; }
        }

        /// <summary>
        /// Holds fields whose tags this class does not declare, created on demand by
        /// Extensible.GetExtensionObject, so they are written back when the row is serialized
        /// again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
