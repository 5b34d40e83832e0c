/*
 * A protobuf-net message of ten fields numbered 1 to 10: scalar ints, two longs, two strings and
 * two repeated int lists. Scalars and strings are omitted on the wire while they equal 0 or empty,
 * and the lists write nothing when empty. Field numbers follow the declaration order, so a new
 * member must take an unused number for earlier data to still decode correctly.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossActivityClass")]
    public partial class WorldBossActivityClass : global::ProtoBuf.IExtensible
    {
        public WorldBossActivityClass() {}

        private int _attributeType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attributeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int attributeType
        {
            get { return _attributeType; }
            set { _attributeType = value; }
        }

        private string _bannerUrl = "";
        /// <summary>
        /// Carried as plain text that nothing here validates. An empty string is both the default
        /// and what a reader gets when the field is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bannerUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bannerUrl
        {
            get { return _bannerUrl; }
            set { _bannerUrl = value; }
        }

        private readonly global::System.Collections.Generic.List<int> _element = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Without IsPacked, each element is written with its own tag, so a list of 3 and 5 costs
        /// two tag bytes plus two value bytes. Each negative int takes ten bytes as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"element", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> element
        {
            get { return _element; }
        }

        private long _endDate = default(long);
        /// <summary>
        /// Sent as a 64-bit varint whose value is opaque here. Because 0 is both the default and
        /// the result of an absent field, a reader cannot tell a sent 0 from a missing one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        private int _groupID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"groupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int groupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        private string _restrainDesc = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"restrainDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string restrainDesc
        {
            get { return _restrainDesc; }
            set { _restrainDesc = value; }
        }

        private readonly global::System.Collections.Generic.List<int> _roleInfoIDs = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Filled in place like the list under field 3. Order is kept as sent and duplicates are
        /// not removed.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name=@"roleInfoIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> roleInfoIDs
        {
            get { return _roleInfoIDs; }
        }

        private int _sex = default(int);
        /// <summary>
        /// An int rather than an enum, so any value decodes without checking.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        private int _specialEnemyType = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"specialEnemyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int specialEnemyType
        {
            get { return _specialEnemyType; }
            set { _specialEnemyType = value; }
        }

        private long _startDate = default(long);
        /// <summary>
        /// Sent independently of endDate at field 4, with no ordering between the two enforced, so
        /// a start after the end decodes without error.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"startDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
