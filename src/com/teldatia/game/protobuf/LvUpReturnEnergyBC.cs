/*
 * Carries a level change and an attached item: afterLevel as an integer on tag 1, beforeLevel as a
 * string on tag 2, and an ItemClass on tag 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LvUpReturnEnergyBC")]
    public partial class LvUpReturnEnergyBC : global::ProtoBuf.IExtensible
    {
        public LvUpReturnEnergyBC() {}

        private int _afterLevel = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"afterLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int afterLevel
        {
            get { return _afterLevel; }
            set { _afterLevel = value; }
        }

        /// <summary>
        /// Unlike afterLevel this is a string, so comparing the two levels needs a parse step. An
        /// empty string is the default and is not written.
        /// </summary>
        private string _beforeLevel = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"beforeLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string beforeLevel
        {
            get { return _beforeLevel; }
            set { _beforeLevel = value; }
        }

        /// <summary>
        /// Nested message defaulting to null. When tag 3 is missing the reader gets null, not an
        /// ItemClass with zero fields.
        /// </summary>
        private ItemClass _energy = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemClass energy
        {
            get { return _energy; }
            set { _energy = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
