/*
 * Request message carrying one optional 32-bit integer at tag 1, serialized by protobuf-net. Any
 * unknown tags go to the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetActivityIntervalDataPacket")]
    public partial class GetActivityIntervalDataPacket : global::ProtoBuf.IExtensible
    {
        public GetActivityIntervalDataPacket() {}

        private int _settingsTypeID = default(int);
        /// <summary>
        /// Encoded as a plain varint and skipped on write when 0, so sending 0 looks to the
        /// receiver exactly like leaving the field unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"settingsTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int settingsTypeID
        {
            get { return _settingsTypeID; }
            set { _settingsTypeID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
