/*
 * Defines a protobuf-net message of three optional ints, roleID, roleLV and starLV, under tags 1,
 * 2 and 3. FriendDetailRes carries a list of these in its teamData field. Any of the three left at
 * 0 is omitted on write and reads back as 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FriendTeamClass")]
    public partial class FriendTeamClass : global::ProtoBuf.IExtensible
    {
        public FriendTeamClass() {}

        /// <summary>
        /// The tag number, not the property name, identifies this field on the wire. Renaming the
        /// property keeps the bytes the same, but changing the tag 1 would stop the peer decoding
        /// it.
        /// </summary>
        private int _roleID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }

        private int _roleLV = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleLV
        {
            get { return _roleLV; }
            set { _roleLV = value; }
        }

        private int _starLV = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"starLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int starLV
        {
            get { return _starLV; }
            set { _starLV = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
