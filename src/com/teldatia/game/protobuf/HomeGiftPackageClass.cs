/*
 * Describes one gift package in HomeGiftPackageRes.homeGiftPackageList, with six strings and three
 * ints at tags 1 to 9. All strings start as "" and all ints as 0, and these defaults are skipped
 * when writing. A new instance with nothing set therefore serializes to an empty message. Titles
 * and tip texts are stored as given, with no checks on length or content.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HomeGiftPackageClass")]
    public partial class HomeGiftPackageClass : global::ProtoBuf.IExtensible
    {
        public HomeGiftPackageClass() {}

        /// <summary>
        /// The setter accepts null. protobuf-net writes nothing for a null string, and reading that
        /// message leaves the field at "", so a null does not survive a round trip.
        /// </summary>
        private string _background = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"background", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string background
        {
            get { return _background; }
            set { _background = value; }
        }

        private string _discountTip = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"discountTip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string discountTip
        {
            get { return _discountTip; }
            set { _discountTip = value; }
        }

        /// <summary>
        /// giftPackageId, roleInfoId and sid are separate ints, and nothing here links them. Any of
        /// them can be 0, which is also what an unset field reads as.
        /// </summary>
        private int _giftPackageId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"giftPackageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int giftPackageId
        {
            get { return _giftPackageId; }
            set { _giftPackageId = value; }
        }

        private string _mainTitle = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mainTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mainTitle
        {
            get { return _mainTitle; }
            set { _mainTitle = value; }
        }

        private string _npcTip = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"npcTip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string npcTip
        {
            get { return _npcTip; }
            set { _npcTip = value; }
        }

        private int _roleInfoId = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"roleInfoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleInfoId
        {
            get { return _roleInfoId; }
            set { _roleInfoId = value; }
        }

        private string _secondTitle = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"secondTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string secondTitle
        {
            get { return _secondTitle; }
            set { _secondTitle = value; }
        }

        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        /// <summary>
        /// tipTitle at tag 9 is the highest tag in use here, so a field added later needs 10 or
        /// above.
        /// </summary>
        private string _tipTitle = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"tipTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string tipTitle
        {
            get { return _tipTitle; }
            set { _tipTitle = value; }
        }

        /// <summary>
        /// Keeps unknown tags so they survive a read followed by a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
