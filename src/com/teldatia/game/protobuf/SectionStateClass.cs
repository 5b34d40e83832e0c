/*
 * Holds a protobuf-net message of seven optional integers, one nested ItemClass and a repeated
 * integer list, numbered 1 to 9 in the order the members appear. Every scalar defaults to zero and
 * is left off the wire at that value, so a reader cannot tell a zero from an absent field. Unknown
 * fields read from the stream are kept in the extension store and written back when the object is
 * serialised again.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SectionStateClass")]
    public partial class SectionStateClass : global::ProtoBuf.IExtensible
    {
        public SectionStateClass() {}

        private int _colorEgg = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"colorEgg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int colorEgg
        {
            get { return _colorEgg; }
            set { _colorEgg = value; }
        }

        /// <summary>
        /// Stays null until it is set or read; a null reference is not serialised, so after reading
        /// a message without field 2 this property is still null and callers must check it before
        /// use.
        /// </summary>
        private ItemClass _extraRefreshCoin = null;
        /// <summary>
        /// DataFormat.Default here means the ItemClass is written as a length-prefixed nested
        /// message under field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"extraRefreshCoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemClass extraRefreshCoin
        {
            get { return _extraRefreshCoin; }
            set { _extraRefreshCoin = value; }
        }

        private int _extraRefreshCount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"extraRefreshCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int extraRefreshCount
        {
            get { return _extraRefreshCount; }
            set { _extraRefreshCount = value; }
        }

        private int _limitItemCount = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"limitItemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int limitItemCount
        {
            get { return _limitItemCount; }
            set { _limitItemCount = value; }
        }

        private int _mapBonusState = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mapBonusState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mapBonusState
        {
            get { return _mapBonusState; }
            set { _mapBonusState = value; }
        }

        private int _sectionID = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"sectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        private int _sectionState = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sectionState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionState
        {
            get { return _sectionState; }
            set { _sectionState = value; }
        }

        /// <summary>
        /// The list is created once and has no setter; protobuf-net adds decoded elements to this
        /// same instance, so deserialising into an object that already holds values appends rather
        /// than replaces, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _starCount = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Without IsPacked each star count is written as its own field 8 entry, so three counts
        /// produce three tags.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name=@"starCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> starCount
        {
            get { return _starCount; }
        }

        private int _weekDay = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"weekDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int weekDay
        {
            get { return _weekDay; }
            set { _weekDay = value; }
        }

        /// <summary>
        /// Created lazily by the call below when createIfMissing is true; it stays null while no
        /// unknown fields have been seen.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
