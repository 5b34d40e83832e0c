/*
 * Request message with one optional 32-bit integer at tag 1, encoded as a plain varint; unknown
 * tags are kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCFRewardPacket")]
    public partial class GetCFRewardPacket : global::ProtoBuf.IExtensible
    {
        public GetCFRewardPacket() {}

        /// <summary>
        /// Not written when 0, so a request with productSID 0 reaches the receiver with no tag 1 at
        /// all.
        /// </summary>
        private int _productSID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"productSID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int productSID
        {
            get { return _productSID; }
            set { _productSID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
