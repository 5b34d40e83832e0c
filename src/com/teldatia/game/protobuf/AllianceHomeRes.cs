/*
 * Protobuf-net message with a donateCount, a nested myAlliance AllianceClass message and a
 * position, under tags 1 to 3. The two integers are omitted on the wire when zero.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceHomeRes")]
    public partial class AllianceHomeRes : global::ProtoBuf.IExtensible
    {
        public AllianceHomeRes() {}

        private int _donateCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"donateCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int donateCount
        {
            get { return _donateCount; }
            set { _donateCount = value; }
        }

        /// <summary>
        /// Null until set or decoded; with DefaultValue(null), protobuf-net writes tag 2 only when
        /// an AllianceClass instance is present, so consumers must check for null when the field
        /// was absent.
        /// </summary>
        private AllianceClass _myAlliance = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myAlliance", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AllianceClass myAlliance
        {
            get { return _myAlliance; }
            set { _myAlliance = value; }
        }

        /// <summary>
        /// Tag 3; as with donateCount, a value of 0 cannot be told apart from an absent field after
        /// decoding.
        /// </summary>
        private int _position = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
