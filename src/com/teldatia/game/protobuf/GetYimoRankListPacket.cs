/*
 * Requests a rank list by a single integer, dataType, as field 1 of a protobuf-net message;
 * leaving it at 0 yields an empty body.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetYimoRankListPacket")]
    public partial class GetYimoRankListPacket : global::ProtoBuf.IExtensible
    {
        public GetYimoRankListPacket() {}

        /// <summary>
        /// This is encoded as a plain varint, so negative values cost ten bytes; 0 is never written
        /// because it equals the declared default.
        /// </summary>
        private int _dataType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dataType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
