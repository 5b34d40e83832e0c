/*
 * A reply carrying a single integer version under tag 1; a version of 0 is not written, so an
 * empty payload decodes to version 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckVersionRes")]
    public partial class CheckVersionRes : global::ProtoBuf.IExtensible
    {
        public CheckVersionRes() {}

        /// <summary>
        /// Stored as received; the message itself makes no comparison or range check on the value.
        /// </summary>
        private int _version = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
