/*
 * Declares a protobuf-net contract with two optional varint integers, amount as field 1 and
 * sectionID as field 2, plus a store for fields it does not recognise.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SectionLimitItemAmountClass")]
    public partial class SectionLimitItemAmountClass : global::ProtoBuf.IExtensible
    {
        public SectionLimitItemAmountClass() {}

        private int _amount = default(int);
        /// <summary>
        /// Because DefaultValue matches the field's initial zero, protobuf-net writes nothing for
        /// amount when it is 0, so a missing field and an explicit zero read back the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        private int _sectionID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
