/*
 * Returns an integer result on field 1 and a string settingsString on field 2, the same field
 * number and type that SyncPlayerSettingsPacket uses for its own settingsString.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncPlayerSettingsRes")]
    public partial class SyncPlayerSettingsRes : global::ProtoBuf.IExtensible
    {
        public SyncPlayerSettingsRes() {}

        private int _result = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// An empty settingsString is not written, and it reads back as the empty string because
        /// the backing field starts as "".
        /// </summary>
        private string _settingsString = "";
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
