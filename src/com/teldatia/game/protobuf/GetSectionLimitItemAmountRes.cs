/*
 * Holds an errorCode at tag 1 and a repeated SectionLimitItemAmountClass list at tag 2. Undeclared
 * fields go to extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSectionLimitItemAmountRes")]
    public partial class GetSectionLimitItemAmountRes : global::ProtoBuf.IExtensible
    {
        public GetSectionLimitItemAmountRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// Skipped on write when 0, and a missing field reads back as 0. A nonzero code such as 2
        /// is sent as 0x08 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Readonly and initialized, so callers add entries rather than assign a list. Each element
        /// is a nested message under tag 0x12, and decoding appends.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SectionLimitItemAmountClass> _sectionLimitItemAmountClass = new global::System.Collections.Generic.List<SectionLimitItemAmountClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"sectionLimitItemAmountClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SectionLimitItemAmountClass> sectionLimitItemAmountClass
        {
            get { return _sectionLimitItemAmountClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
