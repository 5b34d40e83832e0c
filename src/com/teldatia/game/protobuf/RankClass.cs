/*
 * Carries one RankClass entry: a nested IconClass message at field 1 and two integers, ranking and
 * value, at fields 2 and 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankClass")]
    public partial class RankClass : global::ProtoBuf.IExtensible
    {
        public RankClass() {}

        /// <summary>
        /// Null by default and skipped on write while null. When set, the IconClass is written as a
        /// length-prefixed sub-message. A reader of a message without field 1 gets null and must
        /// check before use.
        /// </summary>
        private IconClass _icon = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private int _ranking = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }

        private int _value = default(int);
        /// <summary>
        /// Inside this property's setter, value means the incoming argument, not the property
        /// itself, so the assignment stores the new number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
