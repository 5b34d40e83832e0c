/*
 * Three optional int fields (tags 1 to 3), each dropped from the wire when 0. It shares the field
 * name fightToken, at tag 2, with YimoBattleResult.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YimoBattleRequestRes")]
    public partial class YimoBattleRequestRes : global::ProtoBuf.IExtensible
    {
        public YimoBattleRequestRes() {}

        /// <summary>
        /// errorCode 0 costs no bytes. A negative code such as -1 is written under TwosComplement
        /// as the key byte plus ten varint bytes, eleven in all.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// fightToken is a 32-bit int: a value at or above 2^28 needs five varint bytes after the
        /// key, and a negative one needs ten.
        /// </summary>
        private int _fightToken = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fightToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightToken
        {
            get { return _fightToken; }
            set { _fightToken = value; }
        }

        private int _hpRate = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hpRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hpRate
        {
            get { return _hpRate; }
            set { _hpRate = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
