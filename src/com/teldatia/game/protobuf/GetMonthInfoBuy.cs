/*
 * Carries one integer, monthInfoID, as protobuf field 1. Unknown fields read from the wire are
 * held in extensionObject and written out again.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMonthInfoBuy")]
    public partial class GetMonthInfoBuy : global::ProtoBuf.IExtensible
    {
        public GetMonthInfoBuy() {}

        private int _monthInfoID = default(int);
        /// <summary>
        /// Zero matches the DefaultValue, so it is omitted when writing, and a reader cannot tell
        /// zero from absent. A value of 7 is sent as bytes 0x08 0x07.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"monthInfoID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int monthInfoID
        {
            get { return _monthInfoID; }
            set { _monthInfoID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
