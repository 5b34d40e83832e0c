/*
 * Reply message with two optional GetObjClass sub-messages, addList and costList, and an int error
 * code, as fields 1 to 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MixItemsRes")]
    public partial class MixItemsRes : global::ProtoBuf.IExtensible
    {
        public MixItemsRes() {}

        /// <summary>
        /// addList and costList each hold one GetObjClass object, not a collection. Both start
        /// null, are skipped while null, and stay null when the reply omits them, so a reply
        /// carrying only an error code leaves both null.
        /// </summary>
        private GetObjClass _addList = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"addList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetObjClass addList
        {
            get { return _addList; }
            set { _addList = value; }
        }

        private GetObjClass _costList = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetObjClass costList
        {
            get { return _costList; }
            set { _costList = value; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
