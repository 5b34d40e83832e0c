/*
 * Carries the RankingListPacket request with two optional integers, actionType at field 1 and
 * ranking at field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankingListPacket")]
    public partial class RankingListPacket : global::ProtoBuf.IExtensible
    {
        public RankingListPacket() {}

        private int _actionType = default(int);
        /// <summary>
        /// Left off the wire when 0. A message with both fields at 0 encodes to nothing except any
        /// kept unknown fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private int _ranking = default(int);
        /// <summary>
        /// ranking is an int varint with no range check here. Values from 0 to 127 encode in one
        /// byte after the tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
