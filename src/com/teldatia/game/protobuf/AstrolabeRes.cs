/*
 * Wraps a repeated list of AstrolabeClass messages under field 1 for protobuf-net, keeping
 * unrecognized fields so they survive a decode and re-encode.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AstrolabeRes")]
    public partial class AstrolabeRes : global::ProtoBuf.IExtensible
    {
        public AstrolabeRes() {}

        /// <summary>
        /// The list is readonly and never replaced; decoding appends each incoming element, so
        /// decoding into a used instance adds to the old entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AstrolabeClass> _astrolabeList = new global::System.Collections.Generic.List<AstrolabeClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"astrolabeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AstrolabeClass> astrolabeList
        {
            get { return _astrolabeList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
