/*
 * Defines a message bundling two alliance strings, three ints (buyedCount, challengeCount,
 * myFighting), an optional PVPResultsClass, a repeated PVPListClass list and an optional
 * TeamClass. Scalars default to "" or 0 and nested messages to null, which is also what a reader
 * sees when the sender omits them. Only pvpList is guaranteed non-null, so code reading myResults
 * or team must check for null first.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPHomeRes")]
    public partial class PVPHomeRes : global::ProtoBuf.IExtensible
    {
        public PVPHomeRes() {}

        private string _allianceIcon = "";
        /// <summary>
        /// The empty string is not written; an absent allianceIcon reads back as "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceIcon
        {
            get { return _allianceIcon; }
            set { _allianceIcon = value; }
        }

        private string _allianceName = "";
        /// <summary>
        /// Same rule as allianceIcon: "" is the default and is omitted, so an unnamed alliance
        /// costs no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        private int _buyedCount = default(int);
        /// <summary>
        /// buyedCount and challengeCount are independent ints; nothing here checks one against the
        /// other or keeps them in any range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"buyedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyedCount
        {
            get { return _buyedCount; }
            set { _buyedCount = value; }
        }

        private int _challengeCount = default(int);
        /// <summary>
        /// Omitted when 0, so a reader cannot tell a zero challengeCount from a missing one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"challengeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int challengeCount
        {
            get { return _challengeCount; }
            set { _challengeCount = value; }
        }

        private int _myFighting = default(int);
        /// <summary>
        /// myFighting is a plain varint; a negative value would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"myFighting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int myFighting
        {
            get { return _myFighting; }
            set { _myFighting = value; }
        }

        private PVPResultsClass _myResults = null;
        /// <summary>
        /// When non-null, the PVPResultsClass is written as a length-delimited field-6 record
        /// holding its own four int fields. When null, nothing is written and the reader keeps
        /// null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"myResults", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PVPResultsClass myResults
        {
            get { return _myResults; }
            set { _myResults = value; }
        }

        private readonly global::System.Collections.Generic.List<PVPListClass> _pvpList = new global::System.Collections.Generic.List<PVPListClass>();
        /// <summary>
        /// Each PVPListClass entry becomes one field-7 record in list order. The readonly list is
        /// filled in place on deserialization.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name=@"pvpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> pvpList
        {
            get { return _pvpList; }
        }

        private TeamClass _team = null;
        /// <summary>
        /// Handled like myResults: written only when non-null and left null when field 8 is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TeamClass team
        {
            get { return _team; }
            set { _team = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
