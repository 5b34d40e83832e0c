/*
 * Describes one box entry for IntegralBoxStatusRes: an optional GetObjClass sub-message at tag 1
 * plus three ints at tags 2 to 4. The ints default to 0 and are omitted when 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IntegralBoxStatusClass")]
    public partial class IntegralBoxStatusClass : global::ProtoBuf.IExtensible
    {
        public IntegralBoxStatusClass() {}

        /// <summary>
        /// getObjClass starts as null and stays null when tag 1 is absent, so callers must check it
        /// before reading its members. A non-null value is written as a nested message.
        /// </summary>
        private GetObjClass _getObjClass = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"getObjClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetObjClass getObjClass
        {
            get { return _getObjClass; }
            set { _getObjClass = value; }
        }

        private int _integralID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"integralID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int integralID
        {
            get { return _integralID; }
            set { _integralID = value; }
        }

        /// <summary>
        /// isGet and isOpen are ints, not bools. The class sets no range on them, so any int,
        /// including a negative one, round-trips unchanged.
        /// </summary>
        private int _isGet = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isGet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isGet
        {
            get { return _isGet; }
            set { _isGet = value; }
        }

        private int _isOpen = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
