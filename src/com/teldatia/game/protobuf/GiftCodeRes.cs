/*
 * Returns a single errorCode as field 1 of a protobuf-net message, with named int constants
 * declared beside it; the field itself accepts any int.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftCodeRes")]
    public partial class GiftCodeRes : global::ProtoBuf.IExtensible
    {
        public GiftCodeRes() {}

        /// <summary>
        /// Only NoError equals the field default, so a reply holding it has an empty body; each of
        /// the other constants is negative.
        /// </summary>
        public const int NoError = 0;
        /// <summary>
        /// Negative values are sign-extended to ten varint bytes, so WrongGiftCode is sent as the
        /// 0x08 header plus ten bytes.
        /// </summary>
        public const int WrongGiftCode = -1;
        public const int GiftHasExchanged = -2;
        public const int GiftCodeHasBadWord = -3;
        public const int ErrorGiftCode = -4;
        public const int GiftEmpty = -5;

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
