/*
 * Defines a protobuf-net message carrying two optional integers, amount and boxID, and an optional
 * nested GetObjClass under field 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SelectBoxPacket")]
    public partial class SelectBoxPacket : global::ProtoBuf.IExtensible
    {
        public SelectBoxPacket() {}

        private int _amount = default(int);
        /// <summary>
        /// Signed varint encoding: a positive amount such as 5 fits in one byte, while any negative
        /// value takes ten bytes because int32 negatives are sign-extended to 64 bits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        private int _boxID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"boxID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int boxID
        {
            get { return _boxID; }
            set { _boxID = value; }
        }

        /// <summary>
        /// A null reference is skipped when writing, and reading a message without field 3 leaves
        /// it null.
        /// </summary>
        private GetObjClass _getObjClass = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"getObjClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetObjClass getObjClass
        {
            get { return _getObjClass; }
            set { _getObjClass = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Implements IExtensible by handing off to protobuf-net, which keeps unrecognised fields
        /// here so they survive a read and write round trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
