/*
 * Response message combining a repeated field of GetObjClass entries at tag 1 with an optional
 * 32-bit errorCode at tag 2. Both are filled by protobuf-net, and unknown tags stay in the
 * extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllWholeServerRewardRes")]
    public partial class GetAllWholeServerRewardRes : global::ProtoBuf.IExtensible
    {
        public GetAllWholeServerRewardRes() {}

        /// <summary>
        /// Getter-only and never null. Decoded entries are appended here, so a response without tag
        /// 1 leaves an empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _addList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"addList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> addList
        {
            get { return _addList; }
        }

        /// <summary>
        /// Skipped on write when 0, so a response with no errorCode tag decodes to 0. Negative
        /// codes cost ten bytes under TwosComplement.
        /// </summary>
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
