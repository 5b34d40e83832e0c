/*
 * Four optional int fields (tags 1 to 4) written by protobuf-net as varints; a message of this
 * type is one element of WuDouReportDetailRes's two record lists. A field left at 0 is not
 * written, so a record with all four at 0 still appears as an element of length 0 and keeps the
 * list count.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouResultRecord")]
    public partial class WuDouResultRecord : global::ProtoBuf.IExtensible
    {
        public WuDouResultRecord() {}

        /// <summary>
        /// TwosComplement writes a plain varint: 300 goes as key byte 0x08 then 0xAC 0x02, while a
        /// negative value takes ten bytes after the key. DefaultValue 0 means 0 is skipped, and an
        /// absent field reads as 0.
        /// </summary>
        private int _dps = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dps
        {
            get { return _dps; }
            set { _dps = value; }
        }

        private int _heal = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"heal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int heal
        {
            get { return _heal; }
            set { _heal = value; }
        }

        private int _role_sid = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int role_sid
        {
            get { return _role_sid; }
            set { _role_sid = value; }
        }

        private int _tank = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tank
        {
            get { return _tank; }
            set { _tank = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
