/*
 * Sends sectionID on field 1 and times on field 2 as plain protobuf-net integer properties over
 * private fields that start at 0. Neither setter checks its value, so any int is stored as given.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SweepSectionPacket")]
    public partial class SweepSectionPacket : global::ProtoBuf.IExtensible
    {
        public SweepSectionPacket() {}

        private int _sectionID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        private int _times = default(int);
        /// <summary>
        /// A negative times sign-extends to a ten-byte varint after tag 0x10, while 0 is not
        /// written at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
