/*
 * Defines a protobuf-net message that pairs two optional ints: position under tag 1 and serialID
 * under tag 2. GemPlateClass holds a list of these in gemOrder.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemOrderClass")]
    public partial class GemOrderClass : global::ProtoBuf.IExtensible
    {
        public GemOrderClass() {}

        private int _position = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// GemClass also has a field named serialID, but it sits at tag 3 there and at tag 2 here.
        /// Nothing in the code links the two values.
        /// </summary>
        private int _serialID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"serialID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serialID
        {
            get { return _serialID; }
            set { _serialID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
