/*
 * Protobuf-net message carrying an errorCode, icon, name and sid under tags 1 to 4. Each field is
 * optional and declares a DefaultValue equal to its initial value, so protobuf-net writes a field
 * only when it differs from zero or the empty string. A reader then sees that same default for a
 * value that was never set.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceDataToOtherSysRes")]
    public partial class AllianceDataToOtherSysRes : global::ProtoBuf.IExtensible
    {
        public AllianceDataToOtherSysRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// Tag 1, encoded as a two's-complement varint: a negative code such as -1 takes ten bytes
        /// on the wire, while small positive codes take one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _icon = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, matching the DefaultValue below, so an
        /// absent tag 3 reads back as an empty name.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
