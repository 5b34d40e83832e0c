/*
 * Two optional int fields, tags 1 and 2, serialized by protobuf-net; one instance is an element of
 * YimoBossDataClass.bossPart.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YimoBossPartDataClass")]
    public partial class YimoBossPartDataClass : global::ProtoBuf.IExtensible
    {
        public YimoBossPartDataClass() {}

        /// <summary>
        /// bossPartHp of 0 is not written, so a part with 0 here decodes the same as one whose
        /// field was never set. A negative value takes ten bytes after the key under
        /// TwosComplement.
        /// </summary>
        private int _bossPartHp = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossPartHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossPartHp
        {
            get { return _bossPartHp; }
            set { _bossPartHp = value; }
        }

        private int _bossPartID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bossPartID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossPartID
        {
            get { return _bossPartID; }
            set { _bossPartID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
