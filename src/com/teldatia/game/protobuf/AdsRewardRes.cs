/*
 * Declares a protobuf-net message made of an errorCode integer (field 1), an optional
 * AdRewardCountClass sub-message named remain (field 2), and a repeated list of GetObjClass
 * entries named addList (field 3).
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdsRewardRes")]
    public partial class AdsRewardRes : global::ProtoBuf.IExtensible
    {
        public AdsRewardRes() {}

        /// <summary>
        /// errorCode 0 is omitted on the wire, and a reply with no field 1 decodes as 0.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Written only when not null. After decoding it is still null if field 2 was absent, so it
        /// must be null-checked.
        /// </summary>
        private AdRewardCountClass _remain = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"remain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AdRewardCountClass remain
        {
            get { return _remain; }
            set { _remain = value; }
        }

        /// <summary>
        /// Get-only and readonly, so decoded GetObjClass entries are appended to this list. Each
        /// entry is written as a separate length-delimited record with key 0x1A, and an empty list
        /// adds no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _addList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"addList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> addList
        {
            get { return _addList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
