/*
 * Holds two optional GetObjClass submessages, costList on field 1 and gotList on field 3, around
 * an int errorCode on field 2; each of the two is a single message, not a collection.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyChallengeRes")]
    public partial class BuyChallengeRes : global::ProtoBuf.IExtensible
    {
        public BuyChallengeRes() {}

        /// <summary>
        /// Null by default and not written while null, so after decoding a payload without field 1
        /// this stays null and callers must check before use.
        /// </summary>
        private GetObjClass _costList = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetObjClass costList
        {
            get { return _costList; }
            set { _costList = value; }
        }

        private int _errorCode = default(int);
        /// <summary>
        /// Zero is left off the wire and reads back as zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private GetObjClass _gotList = null;
        /// <summary>
        /// Same null handling as costList; when set, it is written once as key 0x1A, a length and
        /// the nested message bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gotList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetObjClass gotList
        {
            get { return _gotList; }
            set { _gotList = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
