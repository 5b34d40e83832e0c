/*
 * Protobuf-net message for one log entry: a content string, a 64-bit create_date, a name, a
 * targetName and an integer type under tags 1 to 5. Strings start empty and numbers start at zero,
 * matching their DefaultValue attributes. Protobuf-net leaves out any field still at that default,
 * and a decoded entry reads back the same default for it.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceLogClass")]
    public partial class AllianceLogClass : global::ProtoBuf.IExtensible
    {
        public AllianceLogClass() {}

        private string _content = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Held as a long and written as a two's-complement varint under tag 2; values that need
        /// more than 32 bits survive the round trip, and 0 is not written at all.
        /// </summary>
        private long _create_date = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"create_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long create_date
        {
            get { return _create_date; }
            set { _create_date = value; }
        }

        private string _name = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Tag 4; defaults to an empty string like name, so an entry without a target reads
        /// targetName as empty rather than null.
        /// </summary>
        private string _targetName = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string targetName
        {
            get { return _targetName; }
            set { _targetName = value; }
        }

        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
