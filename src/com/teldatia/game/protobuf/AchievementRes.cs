/*
 * Wraps one repeated field of AchievementClass entries under tag 1, each written as its own
 * length-delimited item, with unknown tags going to the extension store.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AchievementRes")]
    public partial class AchievementRes : global::ProtoBuf.IExtensible
    {
        public AchievementRes() {}

        /// <summary>
        /// The list is created with the object and is never null; deserializing appends to it, and
        /// an empty stream leaves it empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AchievementClass> _AchievementList = new global::System.Collections.Generic.List<AchievementClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"AchievementList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AchievementClass> AchievementList
        {
            get { return _AchievementList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
