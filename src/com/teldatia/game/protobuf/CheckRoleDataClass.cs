/*
 * A flat record of seven optional integers under tags 1 to 7, the element type of the rolevalue
 * list in CheckRoleAttributePacket. Every field defaults to 0 and a 0 is not written, so a record
 * whose values are all 0 serializes to an empty body inside its list entry yet still counts as one
 * element.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckRoleDataClass")]
    public partial class CheckRoleDataClass : global::ProtoBuf.IExtensible
    {
        public CheckRoleDataClass() {}

        /// <summary>
        /// Tags follow the alphabetical order of the names; a new field must take a fresh tag of 8
        /// or above rather than shift these, or peers using the current layout would read every
        /// later field into the wrong property.
        /// </summary>
        private int _dmgvalue = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dmgvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dmgvalue
        {
            get { return _dmgvalue; }
            set { _dmgvalue = value; }
        }

        /// <summary>
        /// As a TwosComplement varint, values 0 to 127 take one byte after the key, 128 to 16383
        /// take two, and any negative value takes ten.
        /// </summary>
        private int _hpvalue = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hpvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hpvalue
        {
            get { return _hpvalue; }
            set { _hpvalue = value; }
        }

        private int _intvalue = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"intvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int intvalue
        {
            get { return _intvalue; }
            set { _intvalue = value; }
        }

        /// <summary>
        /// 0 is omitted on the wire like the other fields, so a record with sid 0 cannot be told
        /// from one where sid was never set.
        /// </summary>
        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private int _sprvalue = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sprvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sprvalue
        {
            get { return _sprvalue; }
            set { _sprvalue = value; }
        }

        private int _strvalue = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"strvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int strvalue
        {
            get { return _strvalue; }
            set { _strvalue = value; }
        }

        private int _vitvalue = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"vitvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vitvalue
        {
            get { return _vitvalue; }
            set { _vitvalue = value; }
        }

        /// <summary>
        /// An incoming field with a tag above 7 has no member here and is kept in this object
        /// instead of being dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
