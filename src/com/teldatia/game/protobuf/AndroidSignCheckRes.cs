/*
 * Protobuf-net response message with one optional integer, keyStr, under tag 1, encoded as a
 * two's-complement varint.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AndroidSignCheckRes")]
    public partial class AndroidSignCheckRes : global::ProtoBuf.IExtensible
    {
        public AndroidSignCheckRes() {}

        /// <summary>
        /// Defaults to 0 and is left out of the encoding at that value, so a receiver gets 0 both
        /// when it was 0 and when it was never set.
        /// </summary>
        private int _keyStr = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"keyStr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int keyStr
        {
            get { return _keyStr; }
            set { _keyStr = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
