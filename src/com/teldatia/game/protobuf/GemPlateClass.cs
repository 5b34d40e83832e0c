/*
 * Defines a protobuf-net message made of a repeated GemOrderClass field, gemOrder under tag 1, and
 * three optional ints tagged 2 to 4. The gemOrder list is created with the object and appended to
 * during deserialization, and the ints are skipped on write when 0. Unknown fields are kept
 * through GetExtensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemPlateClass")]
    public partial class GemPlateClass : global::ProtoBuf.IExtensible
    {
        public GemPlateClass() {}

        /// <summary>
        /// Entries keep their list order on the wire and after reading. Nothing here sorts them or
        /// checks that position or serialID values are unique.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemOrderClass> _gemOrder = new global::System.Collections.Generic.List<GemOrderClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"gemOrder", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemOrderClass> gemOrder
        {
            get { return _gemOrder; }
        }

        private int _gemPlateID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gemPlateID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gemPlateID
        {
            get { return _gemPlateID; }
            set { _gemPlateID = value; }
        }

        /// <summary>
        /// 0 is both the starting value and the DefaultValue, so an unset level and a level of 0
        /// look the same to the receiver.
        /// </summary>
        private int _gemPlateLV = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gemPlateLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gemPlateLV
        {
            get { return _gemPlateLV; }
            set { _gemPlateLV = value; }
        }

        private int _partnerID = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"partnerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int partnerID
        {
            get { return _partnerID; }
            set { _partnerID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
