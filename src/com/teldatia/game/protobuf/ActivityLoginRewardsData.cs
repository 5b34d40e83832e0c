/*
 * Maps ten optional members onto protobuf field numbers 1 to 10 so protobuf-net can serialize and
 * deserialize them by number. Four members are strings, three are 32-bit integers, two are 64-bit
 * integers, and rewards is a repeated list of ItemClass sub-messages. A scalar member is written
 * only when it differs from its DefaultValue. On decoding, a missing field keeps its field
 * initializer, so each initializer has to match its DefaultValue for a value to survive a round
 * trip. Field numbers this class does not declare are kept in extensionObject and written out
 * again.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityLoginRewardsData")]
    public partial class ActivityLoginRewardsData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor before it fills in
        /// members, so the field initializers below supply the value of any field absent from the
        /// input.
        /// </summary>
        public ActivityLoginRewardsData() {}

        /// <summary>
        /// An empty string is never written, so a decoder gets "" back only because this
        /// initializer equals the DefaultValue. A null assigned through the setter is not written
        /// either, so the reader sees "" rather than null.
        /// </summary>
        private string _background = "";
        /// <summary>
        /// Only field number 1 identifies this value on the wire; Name labels it in a generated
        /// schema. Numbers 1 to 15 fit a one-byte key, e.g. a string in field 1 gets key (1
        /// &lt;&lt; 3) | 2 = 0x0A, followed by a varint byte length and the UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"background", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string background
        {
            get { return _background; }
            set { _background = value; }
        }

        private string _buttonTitle = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buttonTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string buttonTitle
        {
            get { return _buttonTitle; }
            set { _buttonTitle = value; }
        }

        private string _description = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// TwosComplement writes the long as a plain varint: 0 is skipped as the default, 300 takes
        /// two bytes (0xAC 0x02) after key (4 &lt;&lt; 3) | 0 = 0x20, and any negative value takes
        /// ten bytes.
        /// </summary>
        private long _endDate = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        private int _getStatus = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"getStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int getStatus
        {
            get { return _getStatus; }
            set { _getStatus = value; }
        }

        private int _rewardIndex = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"rewardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardIndex
        {
            get { return _rewardIndex; }
            set { _rewardIndex = value; }
        }

        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net adds decoded items to this
        /// existing instance; decoding into an object that already holds rewards appends to them.
        /// Each ItemClass is written as its own length-delimited entry with key (7 &lt;&lt; 3) | 2
        /// = 0x3A, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ItemClass> _rewards = new global::System.Collections.Generic.List<ItemClass>();
        [global::ProtoBuf.ProtoMember(7, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemClass> rewards
        {
            get { return _rewards; }
        }

        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private long _startDate = default(long);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"startDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private string _title = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Stays null until decoding meets a field number this class does not declare; those raw
        /// fields are stored here and serialized again, so data from a wider schema is not lost on
        /// a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extensible.GetExtensionObject creates the store through the ref field only when
        /// createIfMissing is true and none exists yet; otherwise it returns the current store,
        /// which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
