/*
 * Declares a protobuf-net message with two 32-bit integers, boxID (1) and boxSid (2), a 64-bit
 * endTime (3) and a string name (4). Each is written only when it differs from its DefaultValue,
 * and AllianceBoxRes in this document carries a list of them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceBoxClass")]
    public partial class AllianceBoxClass : global::ProtoBuf.IExtensible
    {
        public AllianceBoxClass() {}

        private int _boxID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"boxID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int boxID
        {
            get { return _boxID; }
            set { _boxID = value; }
        }

        private int _boxSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"boxSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int boxSid
        {
            get { return _boxSid; }
            set { _boxSid = value; }
        }

        /// <summary>
        /// A long varint; 0 is skipped, so an unset endTime and 0 decode alike.
        /// </summary>
        private long _endTime = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// Written length-delimited as UTF-8: name "ab" encodes as 0x22 0x02 0x61 0x62, where 0x22
        /// is (4 &lt;&lt; 3) | 2. An empty name is not written, and the "" initializer restores it
        /// on decoding.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
