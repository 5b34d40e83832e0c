/*
 * Pairs an errorCode (field 1) with a repeated MonthInfoClass list (field 2). Unknown fields are
 * retained by extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMonthInfoListRes")]
    public partial class GetMonthInfoListRes : global::ProtoBuf.IExtensible
    {
        public GetMonthInfoListRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// The default zero is never written, and an absent field leaves 0. A code of 3 goes out as
        /// 0x08 0x03.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Each MonthInfoClass entry is written as its own length-delimited field with tag byte
        /// 0x12. An empty list writes nothing, and reading into an existing instance appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MonthInfoClass> _monthInfoList = new global::System.Collections.Generic.List<MonthInfoClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"monthInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MonthInfoClass> monthInfoList
        {
            get { return _monthInfoList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
