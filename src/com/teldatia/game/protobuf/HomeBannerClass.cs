/*
 * Carries one banner entry for HomepageBannerRes.bannerList: four strings and four ints at tags 1
 * to 8. The strings start as "" rather than null. Because of DefaultValue(""), an empty string is
 * not written, and a reader of an absent string field gets "" back. Start and end dates are kept
 * as raw strings that nothing here parses or checks, so any format rules belong to the code that
 * reads them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HomeBannerClass")]
    public partial class HomeBannerClass : global::ProtoBuf.IExtensible
    {
        public HomeBannerClass() {}

        /// <summary>
        /// The tag numbers follow the alphabetical order of the field names, and tags 1 to 8 are
        /// all taken. A new field needs an unused tag of 9 or above; renumbering an existing field
        /// breaks data written under the old number.
        /// </summary>
        private string _bannerEndDate = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bannerEndDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bannerEndDate
        {
            get { return _bannerEndDate; }
            set { _bannerEndDate = value; }
        }

        private int _bannerOrder = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bannerOrder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bannerOrder
        {
            get { return _bannerOrder; }
            set { _bannerOrder = value; }
        }

        private string _bannerStartDate = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bannerStartDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bannerStartDate
        {
            get { return _bannerStartDate; }
            set { _bannerStartDate = value; }
        }

        private int _bannerType = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bannerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bannerType
        {
            get { return _bannerType; }
            set { _bannerType = value; }
        }

        /// <summary>
        /// homeBannerId is a string and id at tag 6 is an int. They are independent optional
        /// fields, and neither is checked for uniqueness or for a match with the other.
        /// </summary>
        private string _homeBannerId = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"homeBannerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string homeBannerId
        {
            get { return _homeBannerId; }
            set { _homeBannerId = value; }
        }

        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _stringValue = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stringValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string stringValue
        {
            get { return _stringValue; }
            set { _stringValue = value; }
        }

        /// <summary>
        /// Inside this setter the name value means the implicit setter parameter, not this
        /// property. So _value = value stores the incoming int rather than reading the property
        /// back.
        /// </summary>
        private int _value = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Unknown fields from a peer are kept here, so passing a banner back through serialization
        /// keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
