/*
 * Defines a protobuf-net message with two optional ints, gemID and serialID, and a repeated
 * GemaPropertyClass field named property. GemBagRes lists these, and GemEvolutionPacket and
 * GemLevelUpPacket embed them as nested messages.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemClass")]
    public partial class GemClass : global::ProtoBuf.IExtensible
    {
        public GemClass() {}

        private int _gemID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gemID
        {
            get { return _gemID; }
            set { _gemID = value; }
        }

        /// <summary>
        /// Readonly, so callers can change only its contents. Deserializing into an existing
        /// GemClass adds the incoming entries after any already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemaPropertyClass> _property = new global::System.Collections.Generic.List<GemaPropertyClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"property", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemaPropertyClass> property
        {
            get { return _property; }
        }

        /// <summary>
        /// Tag 3 follows property in declaration order. When serialID is 0, nothing is written for
        /// it.
        /// </summary>
        private int _serialID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"serialID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serialID
        {
            get { return _serialID; }
            set { _serialID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
