/*
 * Wraps one 64-bit value, nextRefrshTime, as a protobuf-net message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasuerRefreshList")]
    public partial class TreasuerRefreshList : global::ProtoBuf.IExtensible
    {
        public TreasuerRefreshList() {}

        private long _nextRefrshTime = default(long);
        /// <summary>
        /// Written as varint field 1 only when nonzero, since 0 equals the declared default; 300,
        /// for example, goes out as tag byte 0x08 followed by 0xAC 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"nextRefrshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long nextRefrshTime
        {
            get { return _nextRefrshTime; }
            set { _nextRefrshTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields read from the wire are kept here so they are written out again on
        /// re-serialization.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
