/*
 * Returns an integer count on field 1, a 64-bit endTime on field 2 and an integer poolId on field
 * 3 as protobuf-net members. Each starts at 0 and is omitted from the output while it stays 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncGoddessWishRes")]
    public partial class SyncGoddessWishRes : global::ProtoBuf.IExtensible
    {
        public SyncGoddessWishRes() {}

        private int _count = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private long _endTime = default(long);
        /// <summary>
        /// endTime is a long written as a varint after tag 0x10. Each byte carries seven bits, so a
        /// value near 2^40 needs six bytes and the largest positive long needs nine.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private int _poolId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"poolId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int poolId
        {
            get { return _poolId; }
            set { _poolId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
