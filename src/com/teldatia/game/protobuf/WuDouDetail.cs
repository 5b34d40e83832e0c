/*
 * Holds a single optional integer, player_id, as protobuf-net field 1; when it is zero the message
 * encodes with no fields at all, apart from any retained extension data.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouDetail")]
    public partial class WuDouDetail : global::ProtoBuf.IExtensible
    {
        public WuDouDetail() {}

        /// <summary>
        /// Negative values are accepted here and take ten bytes under TwosComplement varint
        /// encoding.
        /// </summary>
        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
