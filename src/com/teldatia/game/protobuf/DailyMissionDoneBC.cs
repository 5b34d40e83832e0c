/*
 * A message carrying a single integer dmID under tag 1, written as a plain varint and left off the
 * wire when 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyMissionDoneBC")]
    public partial class DailyMissionDoneBC : global::ProtoBuf.IExtensible
    {
        public DailyMissionDoneBC() {}

        /// <summary>
        /// A negative ID costs ten bytes on the wire because of TwosComplement; small positive IDs
        /// take one or two.
        /// </summary>
        private int _dmID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dmID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dmID
        {
            get { return _dmID; }
            set { _dmID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
