/*
 * Reply message whose single field is a repeated GemPlateClass list, field 1; it has no error code
 * of its own.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpenGemPlateRes")]
    public partial class OpenGemPlateRes : global::ProtoBuf.IExtensible
    {
        public OpenGemPlateRes() {}

        /// <summary>
        /// The list is created once and never replaced; deserializing into an existing instance
        /// appends to whatever it already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemPlateClass> _gemPlateList = new global::System.Collections.Generic.List<GemPlateClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"gemPlateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemPlateClass> gemPlateList
        {
            get { return _gemPlateList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
