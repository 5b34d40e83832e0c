/*
 * Declares a protobuf-net request message with an optional sectionID at tag 1, a repeated int
 * teamSid at tag 2 and an optional version at tag 3, all varint-encoded.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentFightingRequest")]
    public partial class ExperimentFightingRequest : global::ProtoBuf.IExtensible
    {
        public ExperimentFightingRequest() {}

        private int _sectionID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        /// <summary>
        /// Getter-only list that is never null; it is written without IsPacked, so each element
        /// goes out under its own tag-2 key in list order, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _teamSid = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"teamSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> teamSid
        {
            get { return _teamSid; }
        }

        /// <summary>
        /// A version of 0 is the default and is omitted on write; under TwosComplement a negative
        /// value costs ten bytes.
        /// </summary>
        private int _version = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
