/*
 * Protobuf response carrying a list of GetObjClass entries in addList (tag 1) and an errorCode
 * (tag 2), with named constants for errorCode values.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SnExchangeRes")]
    public partial class SnExchangeRes : global::ProtoBuf.IExtensible
    {
        public SnExchangeRes() {}

        /// <summary>
        /// Plain constants that are not serialized. NoError is 0, the same as errorCode's default,
        /// so a response whose errorCode is NoError writes no errorCode field and still decodes as
        /// NoError. The failure codes are negative, and each costs ten bytes as a varint.
        /// </summary>
        public const int NoError = 0;
        public const int AlreadyReceivedBonusStatus = -1;
        public const int NoGiftCodeInDB = -2;
        public const int YouAreMyPlayer = -3;
        public const int GiftCodeExpired = -4;
        public const int GiftCodeConsumeError = -7;

        /// <summary>
        /// Elements are appended to this fixed list during deserialization.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _addList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"addList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> addList
        {
            get { return _addList; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
