/*
 * Declares a protobuf-net response message with optional ints isClose at tag 1 and version at tag
 * 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentVersionRes")]
    public partial class ExperimentVersionRes : global::ProtoBuf.IExtensible
    {
        public ExperimentVersionRes() {}

        /// <summary>
        /// An int, not a bool, so any value round-trips; 0 is the default and is left off the wire.
        /// </summary>
        private int _isClose = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isClose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isClose
        {
            get { return _isClose; }
            set { _isClose = value; }
        }

        /// <summary>
        /// Holds version at tag 2, while ExperimentFightingRequest holds its version at tag 3, so
        /// neither can be read from the other's bytes; 0 is not written.
        /// </summary>
        private int _version = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
