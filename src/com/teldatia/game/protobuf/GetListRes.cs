/*
 * A protobuf-net message whose single field, missionList, is a repeated list of
 * DepositMissionClass nested messages at tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetListRes")]
    public partial class GetListRes : global::ProtoBuf.IExtensible
    {
        public GetListRes() {}

        /// <summary>
        /// The list always exists; an empty one writes nothing, so a decoded message with no tag-1
        /// entries yields an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DepositMissionClass> _missionList = new global::System.Collections.Generic.List<DepositMissionClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"missionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DepositMissionClass> missionList
        {
            get { return _missionList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
