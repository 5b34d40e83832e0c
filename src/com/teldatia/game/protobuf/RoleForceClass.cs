/*
 * Pairs two ints, force in field 1 and roleSid in field 2, as a small protobuf message for
 * protobuf-net, with an extension slot for undeclared fields.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleForceClass")]
    public partial class RoleForceClass : global::ProtoBuf.IExtensible
    {
        public RoleForceClass() {}

        /// <summary>
        /// With force 0 and roleSid 0 the message is empty, since both equal their defaults and are
        /// skipped.
        /// </summary>
        private int _force = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"force", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int force
        {
            get { return _force; }
            set { _force = value; }
        }

        /// <summary>
        /// Field 2, tag 0x10; shares the name roleSid with field 4 of RoleClass, but nothing here
        /// ties the two together.
        /// </summary>
        private int _roleSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
