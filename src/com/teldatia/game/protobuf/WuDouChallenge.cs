/*
 * Bundles two lists of WuDouResultRecord with five optional integers into one protobuf-net
 * message. The lists use field numbers 1 and 4 and have no setters, so callers add to them rather
 * than assign them; the integers use 2, 3, 5, 6 and 7 and are skipped on output when zero. Members
 * are matched by these numbers, not by property names, so the numbers must stay fixed for both
 * ends to agree.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouChallenge")]
    public partial class WuDouChallenge : global::ProtoBuf.IExtensible
    {
        public WuDouChallenge() {}

        /// <summary>
        /// Each WuDouResultRecord is written as its own length-prefixed field 1 entry, so an empty
        /// list produces no bytes and decodes back to an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WuDouResultRecord> _enemyTeamRecord = new global::System.Collections.Generic.List<WuDouResultRecord>();
        [global::ProtoBuf.ProtoMember(1, Name=@"enemyTeamRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WuDouResultRecord> enemyTeamRecord
        {
            get { return _enemyTeamRecord; }
        }

        private int _fightingNumber = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fightingNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightingNumber
        {
            get { return _fightingNumber; }
            set { _fightingNumber = value; }
        }

        private int _fightToken = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fightToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightToken
        {
            get { return _fightToken; }
            set { _fightToken = value; }
        }

        /// <summary>
        /// Treated the same way as enemyTeamRecord but under field 4; the two lists are kept apart
        /// on the wire only by their numbers, so swapping the numbers would swap the contents of
        /// the two lists on decode.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WuDouResultRecord> _myTeamRecord = new global::System.Collections.Generic.List<WuDouResultRecord>();
        [global::ProtoBuf.ProtoMember(4, Name=@"myTeamRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WuDouResultRecord> myTeamRecord
        {
            get { return _myTeamRecord; }
        }

        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private int _result = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// type is zero by default and is then not sent; whatever meaning zero has here is also the
        /// meaning of an absent field.
        /// </summary>
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
