/*
 * Describes one record with six optional scalars and a nested IconClass, mapped to protobuf-net
 * fields 1 to 7. Each scalar is omitted on output when zero and each absent field decodes to zero,
 * so zero doubles as "not set" for before_ranking, createDate, fighting, player_id, score and sid.
 * icon is null until set or decoded, and a null icon is not written.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouReportClass")]
    public partial class WuDouReportClass : global::ProtoBuf.IExtensible
    {
        public WuDouReportClass() {}

        private int _before_ranking = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"before_ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int before_ranking
        {
            get { return _before_ranking; }
            set { _before_ranking = value; }
        }

        /// <summary>
        /// createDate is a 64-bit field encoded as a varint; the code puts no unit or range on it,
        /// so any long round-trips unchanged.
        /// </summary>
        private long _createDate = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"createDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long createDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        private int _fighting = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fighting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fighting
        {
            get { return _fighting; }
            set { _fighting = value; }
        }

        /// <summary>
        /// icon starts null and stays null if field 4 is missing from input, so code reading it
        /// must check for null first.
        /// </summary>
        private IconClass _icon = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        /// <summary>
        /// score is a signed int, so negatives are accepted and written as ten-byte varints; zero
        /// is not written at all.
        /// </summary>
        private int _score = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        /// <summary>
        /// sid sits at field 7 here and at field 1 in WuDouReportDetail; matching names across
        /// messages do not imply matching field numbers.
        /// </summary>
        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
