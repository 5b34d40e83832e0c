/*
 * Wraps one SystemActivitiesClass instance on protobuf-net field 1. The reference starts null and
 * is not written while null. Once set, the nested message is written length-prefixed after tag
 * 0x0A.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemActivitiesBC")]
    public partial class SystemActivitiesBC : global::ProtoBuf.IExtensible
    {
        public SystemActivitiesBC() {}

        private SystemActivitiesClass _sysActClass = null;
        /// <summary>
        /// A receiver gets null here when the sender left the field unset, so code reading it must
        /// check for null before use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sysActClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SystemActivitiesClass sysActClass
        {
            get { return _sysActClass; }
            set { _sysActClass = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
