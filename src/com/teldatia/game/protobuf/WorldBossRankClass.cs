/*
 * A protobuf-net message for one entry, in fields 1 to 5: a list of IconClass, an int, a string,
 * another int and a list of RoleClass. The lists are filled in place and write nothing when empty,
 * and the scalars and the string are omitted at 0 or empty.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossRankClass")]
    public partial class WorldBossRankClass : global::ProtoBuf.IExtensible
    {
        public WorldBossRankClass() {}

        /// <summary>
        /// Readonly with no setter, so the instance is never swapped. Decoding into an object that
        /// already holds icons appends the new ones after them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<IconClass> _icon = new global::System.Collections.Generic.List<IconClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<IconClass> icon
        {
            get { return _icon; }
        }

        private int _integral = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"integral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int integral
        {
            get { return _integral; }
            set { _integral = value; }
        }

        private string _name = "";
        /// <summary>
        /// An empty string is the default and is not sent. A null assigned here is also skipped on
        /// write, so it reads back as empty on the receiving side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _ranking = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }

        /// <summary>
        /// Each RoleClass is a nested length-delimited message under field 5, kept in wire order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RoleClass> _roleClass = new global::System.Collections.Generic.List<RoleClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"roleClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RoleClass> roleClass
        {
            get { return _roleClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
