/*
 * Three optional int fields (tags 1 to 3) and a repeated list of YimoBossPartDataClass messages
 * (tag 4), serialized by protobuf-net. Each list element is written as its own tag 4 entry holding
 * that part's fields, so the whole structure round-trips in one message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YimoBossDataClass")]
    public partial class YimoBossDataClass : global::ProtoBuf.IExtensible
    {
        public YimoBossDataClass() {}

        private int _bossLv = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossLv
        {
            get { return _bossLv; }
            set { _bossLv = value; }
        }

        /// <summary>
        /// bossRate is stored as a raw int; nothing in this class scales or bounds it.
        /// </summary>
        private int _bossRate = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bossRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossRate
        {
            get { return _bossRate; }
            set { _bossRate = value; }
        }

        private int _bossID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bossID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossID
        {
            get { return _bossID; }
            set { _bossID = value; }
        }

        /// <summary>
        /// Read-only list: decoding appends parts in wire order. A part whose two ints are both 0
        /// still counts as one element, written as key 0x22, (4 &lt;&lt; 3) | 2, and length 0.
        /// </summary>
        private readonly global::System.Collections.Generic.List<YimoBossPartDataClass> _bossPart = new global::System.Collections.Generic.List<YimoBossPartDataClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"bossPart", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<YimoBossPartDataClass> bossPart
        {
            get { return _bossPart; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
