/*
 * Pairs a buff number with an optional IconClass in a protobuf-net message; both members are
 * optional on the wire, so a field left at its default is not written and reads back as that
 * default.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWorldBossBuffBC")]
    public partial class GetWorldBossBuffBC : global::ProtoBuf.IExtensible
    {
        public GetWorldBossBuffBC() {}

        /// <summary>
        /// A value of 0 matches the declared default and is not written; a value of 5 is sent as
        /// two bytes, the header 0x08 followed by 0x05.
        /// </summary>
        private int _buffID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buffID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buffID
        {
            get { return _buffID; }
            set { _buffID = value; }
        }

        /// <summary>
        /// This stays null unless it is assigned or field 2 is read, so callers must check it
        /// before dereferencing.
        /// </summary>
        private IconClass _iconClass = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iconClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass iconClass
        {
            get { return _iconClass; }
            set { _iconClass = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
