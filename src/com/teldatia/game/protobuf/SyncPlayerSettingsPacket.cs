/*
 * Sends an integer requireType on field 1 and a string settingsString on field 2 as a protobuf-net
 * message. Both start at their declared defaults, 0 and the empty string, and are left off the
 * wire while they keep them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncPlayerSettingsPacket")]
    public partial class SyncPlayerSettingsPacket : global::ProtoBuf.IExtensible
    {
        public SyncPlayerSettingsPacket() {}

        private int _requireType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"requireType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int requireType
        {
            get { return _requireType; }
            set { _requireType = value; }
        }

        private string _settingsString = "";
        /// <summary>
        /// The string is sent as length-prefixed UTF-8 after tag 0x12, and the setter checks
        /// neither its length nor its format.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"settingsString", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string settingsString
        {
            get { return _settingsString; }
            set { _settingsString = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
