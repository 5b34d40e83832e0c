/*
 * Carries the ReceiveGiftPacket request, a single integer dcID as optional field 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveGiftPacket")]
    public partial class ReceiveGiftPacket : global::ProtoBuf.IExtensible
    {
        public ReceiveGiftPacket() {}

        private int _dcID = default(int);
        /// <summary>
        /// Left out on write while 0. Otherwise it is written as a varint, so a value of 5 becomes
        /// the tag byte followed by one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dcID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dcID
        {
            get { return _dcID; }
            set { _dcID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Returns null when nothing is stored and createIfMissing is false.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
