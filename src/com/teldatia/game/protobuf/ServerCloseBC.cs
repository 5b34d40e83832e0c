/*
 * Defines a protobuf-net message holding one optional string, serverMsg, as field 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerCloseBC")]
    public partial class ServerCloseBC : global::ProtoBuf.IExtensible
    {
        public ServerCloseBC() {}

        /// <summary>
        /// Strings are written as length-prefixed UTF-8, and a serverMsg equal to the DefaultValue
        /// is not written at all.
        /// </summary>
        private string _serverMsg = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serverMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string serverMsg
        {
            get { return _serverMsg; }
            set { _serverMsg = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
