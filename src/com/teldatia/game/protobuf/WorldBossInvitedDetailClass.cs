/*
 * A protobuf-net message holding a list of EquipClass entries and one nested IconClass, in fields
 * 1 and 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldBossInvitedDetailClass")]
    public partial class WorldBossInvitedDetailClass : global::ProtoBuf.IExtensible
    {
        public WorldBossInvitedDetailClass() {}

        /// <summary>
        /// Getter-only and readonly, so callers add to it in place. An empty list writes nothing
        /// and decodes back as empty, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EquipClass> _equipClassDataList = new global::System.Collections.Generic.List<EquipClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"equipClassDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EquipClass> equipClassDataList
        {
            get { return _equipClassDataList; }
        }

        /// <summary>
        /// Unlike the list, this nested object starts null and stays null when field 2 is absent;
        /// assigning null removes it from the encoding.
        /// </summary>
        private IconClass _iconClassData = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iconClassData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass iconClassData
        {
            get { return _iconClassData; }
            set { _iconClassData = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
