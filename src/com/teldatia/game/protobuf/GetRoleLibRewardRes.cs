/*
 * Combines an errorCode (tag 1), a repeated GetObjClass list (tag 2) and two ints, total_fighting
 * (tag 3) and total_star (tag 4). The scalars are skipped on write when zero, so a reader treats
 * absent and zero alike. Unknown fields are held in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRoleLibRewardRes")]
    public partial class GetRoleLibRewardRes : global::ProtoBuf.IExtensible
    {
        public GetRoleLibRewardRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Readonly list created with the message. Each GetObjClass is written under tag byte 0x12,
        /// and decoding appends to the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _getList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"getList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> getList
        {
            get { return _getList; }
        }

        private int _total_fighting = default(int);
        /// <summary>
        /// Tag 3 with the varint wire type gives prefix 0x18, so a value of 150 is sent as 0x18
        /// 0x96 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"total_fighting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_fighting
        {
            get { return _total_fighting; }
            set { _total_fighting = value; }
        }

        private int _total_star = default(int);
        /// <summary>
        /// Tag 4, prefix 0x20. Field numbers, not member order, decide where each value goes on the
        /// wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"total_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_star
        {
            get { return _total_star; }
            set { _total_star = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
