/*
 * Holds two 64-bit values, expireTimes and triggerTimes, around an int systemId, as fields 1 to 3
 * of a protobuf message. protobuf-net maps each property by its number, so the order of members in
 * the class does not change the encoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedDotHomePageClass")]
    public partial class RedDotHomePageClass : global::ProtoBuf.IExtensible
    {
        public RedDotHomePageClass() {}

        /// <summary>
        /// A long holds values above Int32.MaxValue (2147483647), which an int field could not. As
        /// a varint it still takes one to ten bytes depending on size.
        /// </summary>
        private long _expireTimes = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"expireTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long expireTimes
        {
            get { return _expireTimes; }
            set { _expireTimes = value; }
        }

        /// <summary>
        /// Field 2 sits between the two longs. A reader matches fields by tag, so a systemId of 0
        /// may simply be absent.
        /// </summary>
        private int _systemId = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"systemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int systemId
        {
            get { return _systemId; }
            set { _systemId = value; }
        }

        /// <summary>
        /// Field 3, tag 0x18; defaults to 0 like expireTimes, and 0 is not sent.
        /// </summary>
        private long _triggerTimes = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"triggerTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long triggerTimes
        {
            get { return _triggerTimes; }
            set { _triggerTimes = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
