/*
 * Declares a protobuf-net message of three optional AdRewardCountClass sub-messages, iapStore,
 * skillRecover and stageDrops, under field numbers 1 to 3. Each is written length-delimited, and
 * only when it is not null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdsRewardCountRes")]
    public partial class AdsRewardCountRes : global::ProtoBuf.IExtensible
    {
        public AdsRewardCountRes() {}

        /// <summary>
        /// A sub-message absent from the input stays null after decoding, so readers must
        /// null-check before reading limitCount or remainCount. A non-null instance whose members
        /// are all zero is still written, e.g. 0x0A 0x00 for field 1, and decodes as an empty
        /// object rather than null.
        /// </summary>
        private AdRewardCountClass _iapStore = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iapStore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AdRewardCountClass iapStore
        {
            get { return _iapStore; }
            set { _iapStore = value; }
        }

        /// <summary>
        /// Same null rules as iapStore, under field number 2 with key 0x12.
        /// </summary>
        private AdRewardCountClass _skillRecover = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skillRecover", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AdRewardCountClass skillRecover
        {
            get { return _skillRecover; }
            set { _skillRecover = value; }
        }

        /// <summary>
        /// Same null rules, under field number 3 with key (3 &lt;&lt; 3) | 2 = 0x1A.
        /// </summary>
        private AdRewardCountClass _stageDrops = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stageDrops", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AdRewardCountClass stageDrops
        {
            get { return _stageDrops; }
            set { _stageDrops = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
