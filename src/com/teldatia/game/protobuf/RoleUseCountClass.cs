/*
 * Two varint int fields, count under tag 1 and roleID under tag 2, plus the protobuf-net extension
 * hook. A field equal to 0 is not written and reads back as 0 when it is absent.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleUseCountClass")]
    public partial class RoleUseCountClass : global::ProtoBuf.IExtensible
    {
        public RoleUseCountClass() {}

        private int _count = default(int);
        /// <summary>
        /// Example: with count = 2 and roleID = 0 the whole message is the two bytes 08 02, because
        /// the zero roleID is skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int _roleID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Follows the same lazy pattern as the other contracts: fields read in with tags this
        /// class does not declare are kept here and written back on the next serialization.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
