/*
 * Defines a nested message of four ints, myIntegral, myRanking, victory and winning_streak, as
 * fields 1 to 4; PVPHomeRes carries it as its myResults field. Each int is written only when
 * nonzero, so an all-zero instance serializes to an empty body.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPResultsClass")]
    public partial class PVPResultsClass : global::ProtoBuf.IExtensible
    {
        public PVPResultsClass() {}

        private int _myIntegral = default(int);
        /// <summary>
        /// myIntegral is varint-encoded; a negative value would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"myIntegral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int myIntegral
        {
            get { return _myIntegral; }
            set { _myIntegral = value; }
        }

        private int _myRanking = default(int);
        /// <summary>
        /// myRanking is omitted when 0, so a reader sees 0 both for zero and for an unset value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myRanking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int myRanking
        {
            get { return _myRanking; }
            set { _myRanking = value; }
        }

        private int _victory = default(int);
        /// <summary>
        /// victory is a plain int; nothing here relates it to winning_streak.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"victory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int victory
        {
            get { return _victory; }
            set { _victory = value; }
        }

        private int _winning_streak = default(int);
        /// <summary>
        /// The contract Name keeps the underscore, and both sides must use the same field number 4;
        /// the property name itself does not travel on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"winning_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int winning_streak
        {
            get { return _winning_streak; }
            set { _winning_streak = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
