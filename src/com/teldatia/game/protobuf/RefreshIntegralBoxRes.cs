/*
 * Carries an ItemClass submessage in field 1 and an int error code in field 2, as a protobuf
 * message for protobuf-net.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshIntegralBoxRes")]
    public partial class RefreshIntegralBoxRes : global::ProtoBuf.IExtensible
    {
        public RefreshIntegralBoxRes() {}

        /// <summary>
        /// Starts null and stays null when field 1 is absent, so readers must check it before use;
        /// a null value is not written.
        /// </summary>
        private ItemClass _diamondCost = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"diamondCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemClass diamondCost
        {
            get { return _diamondCost; }
            set { _diamondCost = value; }
        }

        /// <summary>
        /// Field 2 here, tag 0x10; a code of 0 is omitted.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
