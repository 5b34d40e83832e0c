/*
 * Sends two optional protobuf-net integers, actionType on field 1 and goddessSid on field 2. Each
 * is stored in a private field that starts at 0 and is omitted from the output while it stays 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SummonGoddessPacket")]
    public partial class SummonGoddessPacket : global::ProtoBuf.IExtensible
    {
        public SummonGoddessPacket() {}

        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private int _goddessSid = default(int);
        /// <summary>
        /// Field 2 as a varint takes tag byte 0x10, so goddessSid 300 encodes as 10 AC 02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goddessSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessSid
        {
            get { return _goddessSid; }
            set { _goddessSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
