/*
 * Protobuf-net message with an integer id (tag 1), an integer isOpen (tag 2) and a repeated order
 * list of GemOrderClass messages (tag 3). The scalars are skipped on the wire while zero, and the
 * list is filled in place during decoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AstrolabeClass")]
    public partial class AstrolabeClass : global::ProtoBuf.IExtensible
    {
        public AstrolabeClass() {}

        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// An int rather than a bool; 0 is the declared default and is not written, so an absent
        /// tag 2 decodes as 0.
        /// </summary>
        private int _isOpen = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }

        /// <summary>
        /// Each GemOrderClass element is encoded as a nested length-delimited message under tag 3,
        /// and decoding keeps their order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemOrderClass> _order = new global::System.Collections.Generic.List<GemOrderClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemOrderClass> order
        {
            get { return _order; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
