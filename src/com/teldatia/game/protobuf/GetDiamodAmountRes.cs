/*
 * A protobuf-net message with three optional int fields, errorCode, freeDiamod and padDiamod, at
 * tags 1 to 3, each encoded as a two's-complement varint.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetDiamodAmountRes")]
    public partial class GetDiamodAmountRes : global::ProtoBuf.IExtensible
    {
        public GetDiamodAmountRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// Because the DefaultValue matches the field's initial 0, protobuf-net omits the field
        /// while it is 0, so a reader cannot tell an absent errorCode from an explicit 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _freeDiamod = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"freeDiamod", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int freeDiamod
        {
            get { return _freeDiamod; }
            set { _freeDiamod = value; }
        }

        /// <summary>
        /// TwosComplement means a negative value such as -1 is sign-extended and written as a
        /// ten-byte varint, while values 0 to 127 take one byte.
        /// </summary>
        private int _padDiamod = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"padDiamod", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int padDiamod
        {
            get { return _padDiamod; }
            set { _padDiamod = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
