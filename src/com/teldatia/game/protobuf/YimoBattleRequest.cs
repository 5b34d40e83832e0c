/*
 * Two optional int fields, tags 1 and 2, written by protobuf-net as varints; with both at 0 the
 * message serializes to no bytes at all.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YimoBattleRequest")]
    public partial class YimoBattleRequest : global::ProtoBuf.IExtensible
    {
        public YimoBattleRequest() {}

        private int _bossLv = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossLv
        {
            get { return _bossLv; }
            set { _bossLv = value; }
        }

        /// <summary>
        /// Tag 2's key is one byte, (2 &lt;&lt; 3) | 0 = 0x10. part = 0 is not sent, so the other
        /// side reads an absent part as 0 and cannot tell it from an explicit 0.
        /// </summary>
        private int _part = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int part
        {
            get { return _part; }
            set { _part = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
