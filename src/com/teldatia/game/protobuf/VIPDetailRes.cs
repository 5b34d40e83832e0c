/*
 * A protobuf-net message of three int counters under field numbers 1 to 3, each optional on the
 * wire. A counter left at 0 is not written, so a reader sees 0 whether the sender set it to 0 or
 * never set it.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VIPDetailRes")]
    public partial class VIPDetailRes : global::ProtoBuf.IExtensible
    {
        public VIPDetailRes() {}

        private int _buyEnergyCount = default(int);
        /// <summary>
        /// Field 1 is varint-encoded: small positive counts take one or two bytes, while a negative
        /// count would take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyEnergyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyEnergyCount
        {
            get { return _buyEnergyCount; }
            set { _buyEnergyCount = value; }
        }

        private int _buySkillCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buySkillCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buySkillCount
        {
            get { return _buySkillCount; }
            set { _buySkillCount = value; }
        }

        private int _pointGoldCount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pointGoldCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pointGoldCount
        {
            get { return _pointGoldCount; }
            set { _pointGoldCount = value; }
        }

        /// <summary>
        /// Holds fields read from the wire that match no member here, so they survive a
        /// decode-and-re-encode round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
