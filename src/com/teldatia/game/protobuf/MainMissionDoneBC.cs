/*
 * Carries one integer identifier on tag 1, plus extension storage for fields the contract does not
 * name.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainMissionDoneBC")]
    public partial class MainMissionDoneBC : global::ProtoBuf.IExtensible
    {
        public MainMissionDoneBC() {}

        /// <summary>
        /// Varint-encoded: an ID of 300 is written as 0x08 0xAC 0x02, while 0 is dropped as the
        /// default.
        /// </summary>
        private int _mmID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mmID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mmID
        {
            get { return _mmID; }
            set { _mmID = value; }
        }

        /// <summary>
        /// Allocated only when GetExtensionObject is called with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
