/*
 * Holds a repeated integer list and one optional integer for protobuf-net; stateList is filled in
 * place during deserialization, and topRanking is written only when it differs from zero.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossRewardStateRes")]
    public partial class WorldBossRewardStateRes : global::ProtoBuf.IExtensible
    {
        public WorldBossRewardStateRes() {}

        /// <summary>
        /// The list is readonly and created eagerly, so stateList is never null; protobuf-net
        /// appends decoded items into it, so merging into a reused instance adds to the old entries
        /// rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _stateList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"stateList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> stateList
        {
            get { return _stateList; }
        }

        private int _topRanking = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"topRanking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int topRanking
        {
            get { return _topRanking; }
            set { _topRanking = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
