/*
 * Carries one int under tag 1 plus an extension store for unknown tags. A subID of 0 is not
 * written, so a default instance serializes to zero bytes, and a receiver cannot tell 0 from
 * absent.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AchievementSysDoneBC")]
    public partial class AchievementSysDoneBC : global::ProtoBuf.IExtensible
    {
        public AchievementSysDoneBC() {}

        private int _subID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int subID
        {
            get { return _subID; }
            set { _subID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
