/*
 * Serializes a list of RoleForceClass entries as a protobuf message with one repeated field under
 * tag 1. The property has no setter, so protobuf-net fills and reads the list through the getter.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetRoleForcePacket")]
    public partial class SetRoleForcePacket : global::ProtoBuf.IExtensible
    {
        public SetRoleForcePacket() {}

        /// <summary>
        /// Readonly, so this list instance is never replaced. Deserializing into an object that
        /// already holds entries appends to them instead of clearing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RoleForceClass> _roleForceClass = new global::System.Collections.Generic.List<RoleForceClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"roleForceClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RoleForceClass> roleForceClass
        {
            get { return _roleForceClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
