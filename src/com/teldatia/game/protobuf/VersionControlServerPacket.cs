/*
 * A protobuf-net message holding one int and two strings under field numbers 1 to 3. The strings
 * start empty and the int starts at 0, and each is left off the wire while it still equals that
 * default, so an absent field decodes to the same value as an unset one.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VersionControlServerPacket")]
    public partial class VersionControlServerPacket : global::ProtoBuf.IExtensible
    {
        public VersionControlServerPacket() {}

        private int _channelPlatformType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"channelPlatformType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int channelPlatformType
        {
            get { return _channelPlatformType; }
            set { _channelPlatformType = value; }
        }

        private string _clientVersion = "";
        /// <summary>
        /// Strings are written as length-prefixed UTF-8. A null value is skipped on write just like
        /// an empty one, but the getter then returns null rather than an empty string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"clientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string clientVersion
        {
            get { return _clientVersion; }
            set { _clientVersion = value; }
        }

        private string _languageCode = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"languageCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string languageCode
        {
            get { return _languageCode; }
            set { _languageCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
