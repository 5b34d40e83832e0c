/*
 * Message pairing two optional ints, days and status, as fields 1 and 2; both default to 0, and a
 * 0 is left off the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonthCardClass")]
    public partial class MonthCardClass : global::ProtoBuf.IExtensible
    {
        public MonthCardClass() {}

        private int _days = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int days
        {
            get { return _days; }
            set { _days = value; }
        }

        /// <summary>
        /// status is an int, not an enum, so any value passes through unchanged; its codes are not
        /// defined in this class, and a missing field reads as 0.
        /// </summary>
        private int _status = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
