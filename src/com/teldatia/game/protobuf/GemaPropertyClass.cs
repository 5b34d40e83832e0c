/*
 * Holds one protobuf message of three optional 32-bit integers at tags 1 to 3, which protobuf-net
 * reads and writes through the attributed properties. Incoming tags that the class does not know
 * are kept in a lazily created extension object, so they are written back out on re-serialization.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemaPropertyClass")]
    public partial class GemaPropertyClass : global::ProtoBuf.IExtensible
    {
        public GemaPropertyClass() {}

        private int _property_id = default(int);
        /// <summary>
        /// Tag 1 is a plain varint. Because the field is optional with a declared default of 0,
        /// protobuf-net does not write it when the value is 0, so a reader cannot tell 0 from
        /// absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"property_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int property_id
        {
            get { return _property_id; }
            set { _property_id = value; }
        }

        private int _skill_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }

        private int _value = default(int);
        /// <summary>
        /// Under TwosComplement a negative value is sign-extended to 64 bits and takes ten bytes on
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
