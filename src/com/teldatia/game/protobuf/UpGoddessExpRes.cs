/*
 * Carries a result as a protobuf-net message: a list of GetObjClass entries, an errorCode, two
 * ints goddessExp and goddessLV, and a list of ints named process. The lists have no setters, so
 * callers and the serializer add to the instances created with the object, and reading into an
 * existing object appends to them. Unknown fields are kept for re-serialization.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpGoddessExpRes")]
    public partial class UpGoddessExpRes : global::ProtoBuf.IExtensible
    {
        public UpGoddessExpRes() {}

        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
        /// <summary>
        /// Each GetObjClass is written as its own length-delimited field 1 entry, in list order; an
        /// empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> costList
        {
            get { return _costList; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _goddessExp = default(int);
        /// <summary>
        /// Like errorCode and goddessLV, skipped on write when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goddessExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessExp
        {
            get { return _goddessExp; }
            set { _goddessExp = value; }
        }

        private int _goddessLV = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goddessLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessLV
        {
            get { return _goddessLV; }
            set { _goddessLV = value; }
        }

        private readonly global::System.Collections.Generic.List<int> _process = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Not marked IsPacked, so each int goes out as its own field 5 entry: the list [1, 2]
        /// writes 0x28 0x01 0x28 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> process
        {
            get { return _process; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
