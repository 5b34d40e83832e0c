/*
 * Declares a protobuf-net response message with a repeated GetObjClass costList at tag 1, optional
 * ints errorCode at tag 2 and extraRefreshCount at tag 3, and an optional nested ItemClass
 * extraRefreshCoin at tag 4.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExtraRefreshLimitItemRes")]
    public partial class ExtraRefreshLimitItemRes : global::ProtoBuf.IExtensible
    {
        public ExtraRefreshLimitItemRes() {}

        /// <summary>
        /// Getter-only and never null; filled in place, and an empty list writes no tag-1 entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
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

        /// <summary>
        /// Zero is the default for both ints here and is omitted on write.
        /// </summary>
        private int _extraRefreshCount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"extraRefreshCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int extraRefreshCount
        {
            get { return _extraRefreshCount; }
            set { _extraRefreshCount = value; }
        }

        /// <summary>
        /// Starts as null, and DefaultValue(null) keeps a null reference off the wire, so a reply
        /// without tag 4 leaves it null and readers must check before use; when set it is written
        /// as a length-prefixed nested message.
        /// </summary>
        private ItemClass _extraRefreshCoin = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"extraRefreshCoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemClass extraRefreshCoin
        {
            get { return _extraRefreshCoin; }
            set { _extraRefreshCoin = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
