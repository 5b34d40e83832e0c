/*
 * Holds one goddess record as a protobuf message. It has three ints and a count at tags 1, 2, 3
 * and 5, plus a list of GoddessStateClass entries at tag 4, and protobuf-net matches fields by
 * these tag numbers, not by property name. Every scalar is optional with a default of 0. A 0 is
 * left off the wire and a missing field reads back as 0, so the two cannot be told apart. Fields
 * with unknown tags go into the extension object, so they survive a read followed by a write.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoddessClass")]
    public partial class GoddessClass : global::ProtoBuf.IExtensible
    {
        public GoddessClass() {}

        private int _goddessExp = default(int);
        /// <summary>
        /// TwosComplement writes the int as a plain varint. Small positive values take one byte,
        /// but any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goddessExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessExp
        {
            get { return _goddessExp; }
            set { _goddessExp = value; }
        }

        private int _goddessLV = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goddessLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessLV
        {
            get { return _goddessLV; }
            set { _goddessLV = value; }
        }

        private int _goddessMoodID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goddessMoodID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessMoodID
        {
            get { return _goddessMoodID; }
            set { _goddessMoodID = value; }
        }

        /// <summary>
        /// The list is created once and has no setter. Deserializing appends decoded
        /// GoddessStateClass items to this same instance, so it is never null, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GoddessStateClass> _goddessStateClass = new global::System.Collections.Generic.List<GoddessStateClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"goddessStateClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GoddessStateClass> goddessStateClass
        {
            get { return _goddessStateClass; }
        }

        private int _moodBuffCount = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"moodBuffCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int moodBuffCount
        {
            get { return _moodBuffCount; }
            set { _moodBuffCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net stores and fetches unknown fields through this method. With createIfMissing
        /// false it returns the stored object as it is, which is null until something has been
        /// stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
