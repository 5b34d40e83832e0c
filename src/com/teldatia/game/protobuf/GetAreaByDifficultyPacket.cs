/*
 * Request message with two optional 32-bit integers at tags 1 and 2, plain varint encoded, with
 * unknown tags retained in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAreaByDifficultyPacket")]
    public partial class GetAreaByDifficultyPacket : global::ProtoBuf.IExtensible
    {
        public GetAreaByDifficultyPacket() {}

        /// <summary>
        /// Skipped on write when 0, so the receiver cannot tell an explicit 0 from an unset field.
        /// </summary>
        private int _difficultyType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"difficultyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int difficultyType
        {
            get { return _difficultyType; }
            set { _difficultyType = value; }
        }

        /// <summary>
        /// Emitted only when non-zero. Example: with difficultyType 2 and regionID 0, only tag 1
        /// goes on the wire, and regionID decodes back as 0.
        /// </summary>
        private int _regionID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"regionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int regionID
        {
            get { return _regionID; }
            set { _regionID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
