/*
 * Describes one protobuf record of eight fields: two strings, a long, four ints and an IconClass
 * submessage, numbered 1 to 8 in alphabetical order of their names. protobuf-net maps each
 * property by number and writes only values that differ from their defaults. Any field missing
 * from the input stays at its initial value. No property validates what it is given.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReportClass")]
    public partial class ReportClass : global::ProtoBuf.IExtensible
    {
        public ReportClass() {}

        /// <summary>
        /// Strings are written as length-prefixed UTF-8 under tag 0x0A. The setter accepts null,
        /// and protobuf-net leaves a null value off the wire.
        /// </summary>
        private string _allianceName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        /// <summary>
        /// The only 64-bit field in the record: field 2, tag 0x10.
        /// </summary>
        private long _createDate = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"createDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long createDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        /// <summary>
        /// Field 3; negative values are stored unchanged and cost ten bytes as varints.
        /// </summary>
        private int _fighting = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fighting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fighting
        {
            get { return _fighting; }
            set { _fighting = value; }
        }

        /// <summary>
        /// Null by default and left null when field 4 is absent, so code that reads icon must
        /// handle null.
        /// </summary>
        private IconClass _icon = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Field 5, tag 0x28; 0 is not written.
        /// </summary>
        private int _integral = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"integral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int integral
        {
            get { return _integral; }
            set { _integral = value; }
        }

        /// <summary>
        /// Field 6, tag 0x32; a second length-prefixed string alongside allianceName.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Field 7; with playerID 150 the bytes are 38 96 01.
        /// </summary>
        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        /// <summary>
        /// Field 8, tag 0x40; the setter takes any int, and 0 is the default that goes unsent.
        /// </summary>
        private int _result = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
