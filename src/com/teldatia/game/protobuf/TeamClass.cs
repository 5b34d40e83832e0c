/*
 * Carries a repeated integer list, rolesSid, on field 1, followed by the optional integers teamID
 * and teamUse on fields 2 and 3. The list is created with the object and has no setter, so it is
 * never null. The integers start at 0 and are omitted while they are 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamClass")]
    public partial class TeamClass : global::ProtoBuf.IExtensible
    {
        public TeamClass() {}

        private readonly global::System.Collections.Generic.List<int> _rolesSid = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// With rolesSid [3, 7] and teamID 2, the message encodes as 08 03 08 07 10 02, each list
        /// value under its own tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"rolesSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> rolesSid
        {
            get { return _rolesSid; }
        }

        private int _teamID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }

        private int _teamUse = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamUse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamUse
        {
            get { return _teamUse; }
            set { _teamUse = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
