/*
 * Wraps a repeated WorldBossActivityClass field 1 in a protobuf-net message. Each element is
 * written with its own field header, and reading appends the elements to the existing list in the
 * order received.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWorldBossActivityRes")]
    public partial class GetWorldBossActivityRes : global::ProtoBuf.IExtensible
    {
        public GetWorldBossActivityRes() {}

        /// <summary>
        /// GetYimoActivityRes carries the same element type under the same field number, so the two
        /// message bodies are encoded identically for the same contents.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WorldBossActivityClass> _worldBossActivityClass = new global::System.Collections.Generic.List<WorldBossActivityClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"worldBossActivityClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldBossActivityClass> worldBossActivityClass
        {
            get { return _worldBossActivityClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
