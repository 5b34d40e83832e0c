/*
 * Carries a text message with an integer priority and a times count, plus a repeated string list,
 * on tags 1 to 4.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MarqueesBC")]
    public partial class MarqueesBC : global::ProtoBuf.IExtensible
    {
        public MarqueesBC() {}

        /// <summary>
        /// Not validated here. It is empty by default and omitted on write when empty.
        /// </summary>
        private string _message = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Plain integer with no range check; 0 is the default.
        /// </summary>
        private int _priority = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"priority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>
        /// Any integer round-trips, including 0 and negatives. A negative count encodes as a
        /// ten-byte varint under TwosComplement.
        /// </summary>
        private int _times = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }

        /// <summary>
        /// Unpacked repeated strings: each entry gets its own tag-4 length-delimited record, kept
        /// in order, and the read-only list is appended to on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _glossary = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, Name=@"glossary", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> glossary
        {
            get { return _glossary; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
