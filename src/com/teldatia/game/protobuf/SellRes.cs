/*
 * Defines a protobuf-net message with an errorCode integer (field 1) and a repeated ItemClass list
 * (field 2).
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SellRes")]
    public partial class SellRes : global::ProtoBuf.IExtensible
    {
        public SellRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// A zero errorCode is the DefaultValue and is therefore not serialised; a missing field 1
        /// reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Filled through the getter and never replaced; each ItemClass is a length-prefixed nested
        /// message, and deserialising into a reused instance appends to what is already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ItemClass> _itemClass = new global::System.Collections.Generic.List<ItemClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"itemClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemClass> itemClass
        {
            get { return _itemClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
