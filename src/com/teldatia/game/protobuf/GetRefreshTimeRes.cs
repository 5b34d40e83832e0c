/*
 * Carries one 64-bit field, refreshTime, at tag 1, plus the extension store.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRefreshTimeRes")]
    public partial class GetRefreshTimeRes : global::ProtoBuf.IExtensible
    {
        public GetRefreshTimeRes() {}

        private long _refreshTime = default(long);
        /// <summary>
        /// Encoded as a long varint. 0 is omitted as the default, positive values take one to nine
        /// bytes after tag 0x08, and negative values take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"refreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long refreshTime
        {
            get { return _refreshTime; }
            set { _refreshTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
