/*
 * Declares a protobuf-net message with a repeated list of AllianceBoxClass sub-messages as field 1
 * and a 32-bit boxTimes count as field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceBoxRes")]
    public partial class AllianceBoxRes : global::ProtoBuf.IExtensible
    {
        public AllianceBoxRes() {}

        /// <summary>
        /// Decoded boxes are appended to this readonly list. Each one is a separate
        /// length-delimited record with key 0x0A, and an empty list produces no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AllianceBoxClass> _boxList = new global::System.Collections.Generic.List<AllianceBoxClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"boxList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AllianceBoxClass> boxList
        {
            get { return _boxList; }
        }

        /// <summary>
        /// boxTimes is independent of boxList.Count; nothing in this class ties the two together.
        /// </summary>
        private int _boxTimes = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"boxTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int boxTimes
        {
            get { return _boxTimes; }
            set { _boxTimes = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
