/*
 * Defines a message returning an int errorCode, a repeated GetObjClass list named costList and an
 * optional nested RoleClass. On a new instance the list starts empty and roleClass starts as null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OverfulfilRoleRes")]
    public partial class OverfulfilRoleRes : global::ProtoBuf.IExtensible
    {
        public OverfulfilRoleRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// The default 0 is not serialized, so 0 and a missing errorCode look the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// The list is readonly and never null. Deserialization appends to it, so merging a second
        /// payload into the same instance mixes both payloads' entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> costList
        {
            get { return _costList; }
        }

        private RoleClass _roleClass = null;
        /// <summary>
        /// Stays null when the sender omits field 3, so readers must null-check roleClass; a null
        /// value is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RoleClass roleClass
        {
            get { return _roleClass; }
            set { _roleClass = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
