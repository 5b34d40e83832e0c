/*
 * Protobuf-net message wrapping a single nested IconClass message under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlliancePitClass")]
    public partial class AlliancePitClass : global::ProtoBuf.IExtensible
    {
        public AlliancePitClass() {}

        /// <summary>
        /// Null by default, and tag 1 is written only when an IconClass is assigned, so an entry
        /// decoded without it keeps icon null and readers must check for that.
        /// </summary>
        private IconClass _icon = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
