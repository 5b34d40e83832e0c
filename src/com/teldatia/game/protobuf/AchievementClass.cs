/*
 * Pairs two int values under tags 1 and 2 and serves as the element type of the list in
 * AchievementRes. Both values are omitted from the output while zero and read back as zero when
 * absent.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AchievementClass")]
    public partial class AchievementClass : global::ProtoBuf.IExtensible
    {
        public AchievementClass() {}

        private int _achiID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"achiID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int achiID
        {
            get { return _achiID; }
            set { _achiID = value; }
        }

        /// <summary>
        /// Zero is the default and is not written, so a receiver sees a zero status the same way
        /// whether or not it was sent.
        /// </summary>
        private int _achiStatus = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"achiStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int achiStatus
        {
            get { return _achiStatus; }
            set { _achiStatus = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
