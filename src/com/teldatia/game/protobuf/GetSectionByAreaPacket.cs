/*
 * Carries one int, areaID, at tag 1, and an extension store for fields it does not declare.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSectionByAreaPacket")]
    public partial class GetSectionByAreaPacket : global::ProtoBuf.IExtensible
    {
        public GetSectionByAreaPacket() {}

        private int _areaID = default(int);
        /// <summary>
        /// Zero is not written because it equals the DefaultValue. areaID 7 encodes as 0x08 0x07,
        /// and a negative id takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"areaID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int areaID
        {
            get { return _areaID; }
            set { _areaID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
