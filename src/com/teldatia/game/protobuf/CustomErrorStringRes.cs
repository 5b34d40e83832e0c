/*
 * A reply carrying one error message string under tag 1, starting as "" and left off the wire when
 * it is "" or null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CustomErrorStringRes")]
    public partial class CustomErrorStringRes : global::ProtoBuf.IExtensible
    {
        public CustomErrorStringRes() {}

        /// <summary>
        /// Tag 1 alone decides the binary encoding; renaming the property or its Name text does not
        /// change the bytes.
        /// </summary>
        private string _CustomErrorMsg = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CustomErrorMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CustomErrorMsg
        {
            get { return _CustomErrorMsg; }
            set { _CustomErrorMsg = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
