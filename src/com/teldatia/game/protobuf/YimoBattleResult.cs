/*
 * Three optional int fields, tags 1 to 3, serialized by protobuf-net. fightToken sits at tag 2
 * here as in YimoBattleRequestRes, so the two messages carry it under the same name and wire tag.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YimoBattleResult")]
    public partial class YimoBattleResult : global::ProtoBuf.IExtensible
    {
        public YimoBattleResult() {}

        /// <summary>
        /// Tag 1 with wire type 0 makes the key byte 0x08; a dmgHpRate of 0 is omitted and decodes
        /// as 0.
        /// </summary>
        private int _dmgHpRate = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dmgHpRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dmgHpRate
        {
            get { return _dmgHpRate; }
            set { _dmgHpRate = value; }
        }

        private int _fightToken = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fightToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightToken
        {
            get { return _fightToken; }
            set { _fightToken = value; }
        }

        /// <summary>
        /// score follows the same default rule: a score of 0 and an absent score read back the
        /// same.
        /// </summary>
        private int _score = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
