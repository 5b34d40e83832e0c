/*
 * Groups the integers contributePoint and rank with a nested IconClass, as protobuf fields 1, 3
 * and 2 respectively. Field numbers identify values on the wire, so the order of the properties in
 * the class has no effect on compatibility.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPRankClass")]
    public partial class CPRankClass : global::ProtoBuf.IExtensible
    {
        public CPRankClass() {}

        /// <summary>
        /// Field 1. Zero is omitted when writing, so a zero value and a missing one read back
        /// identically.
        /// </summary>
        private int _contributePoint = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"contributePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int contributePoint
        {
            get { return _contributePoint; }
            set { _contributePoint = value; }
        }

        /// <summary>
        /// Field 2 is null by default and stays null if the sender omits it.
        /// </summary>
        private IconClass _iconData = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iconData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass iconData
        {
            get { return _iconData; }
            set { _iconData = value; }
        }

        /// <summary>
        /// Field 3. protobuf-net writes fields in ascending number order, so rank follows iconData
        /// in the byte stream.
        /// </summary>
        private int _rank = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
