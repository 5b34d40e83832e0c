/*
 * A protobuf-net message pairing an optional int buyState at tag 1 with a repeated int list
 * rewardIds at tag 2; unknown fields go to extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetGrownUpRes")]
    public partial class GetGrownUpRes : global::ProtoBuf.IExtensible
    {
        public GetGrownUpRes() {}

        /// <summary>
        /// Absent on the wire when 0, so a reader sees 0 whether or not the sender set it.
        /// </summary>
        private int _buyState = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyState
        {
            get { return _buyState; }
            set { _buyState = value; }
        }

        /// <summary>
        /// Not packed: each id gets its own 0x10 key byte, so rewardIds {5, 7} encodes as 0x10 0x05
        /// 0x10 0x07.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _rewardIds = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"rewardIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> rewardIds
        {
            get { return _rewardIds; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
