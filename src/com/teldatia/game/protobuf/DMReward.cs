/*
 * A record of two integers, misID under tag 1 and mistypeID under tag 2, both defaulting to 0 and
 * omitted from the wire when 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DMReward")]
    public partial class DMReward : global::ProtoBuf.IExtensible
    {
        public DMReward() {}

        /// <summary>
        /// A misID of 0 is not written, so a reader sees 0 both when the sender set 0 and when it
        /// left the field out.
        /// </summary>
        private int _misID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"misID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int misID
        {
            get { return _misID; }
            set { _misID = value; }
        }

        /// <summary>
        /// Independent of misID: the two are written separately and either can be sent alone.
        /// </summary>
        private int _mistypeID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mistypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mistypeID
        {
            get { return _mistypeID; }
            set { _mistypeID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
