/*
 * Holds two scalar ints, errorCode (tag 1) and nowAmount (tag 2), and a repeated int list, dcID
 * (tag 3). Undeclared fields go to extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetReceiveStateRes")]
    public partial class GetReceiveStateRes : global::ProtoBuf.IExtensible
    {
        public GetReceiveStateRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// Zero is the DefaultValue and is not written, so a missing field and an explicit 0 read
        /// the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _nowAmount = default(int);
        /// <summary>
        /// Like errorCode, 0 is omitted. nowAmount 5 goes out as 0x10 0x05, because field 2 with
        /// the varint wire type gives tag byte 0x10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nowAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowAmount
        {
            get { return _nowAmount; }
            set { _nowAmount = value; }
        }

        /// <summary>
        /// Repeated ints are unpacked, so each element carries its own 0x18 tag and [1, 2] encodes
        /// as 0x18 0x01 0x18 0x02.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _dcID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"dcID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> dcID
        {
            get { return _dcID; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
