/*
 * A record of three integers, a costume ID, a costume sid and a role sid, under tags 1 to 3. All
 * three default to 0 and a 0 is not written, so only nonzero values travel, and a record with all
 * three at 0 is an empty message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CostumeClass")]
    public partial class CostumeClass : global::ProtoBuf.IExtensible
    {
        public CostumeClass() {}

        /// <summary>
        /// costumeID and costumeSid are distinct fields with distinct tags; swapping their tags
        /// would silently exchange the two values for any peer still using the current layout.
        /// </summary>
        private int _costumeID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"costumeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int costumeID
        {
            get { return _costumeID; }
            set { _costumeID = value; }
        }

        private int _costumeSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"costumeSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int costumeSid
        {
            get { return _costumeSid; }
            set { _costumeSid = value; }
        }

        /// <summary>
        /// Only the integer is kept; the record holds no link to any role object.
        /// </summary>
        private int _roleSid = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSid
        {
            get { return _roleSid; }
            set { _roleSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
