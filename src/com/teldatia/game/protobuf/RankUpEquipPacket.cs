/*
 * Carries the RankUpEquipPacket request: one integer, mainEquipSid, at field 1 and a repeated
 * integer list, useEquipSids, at field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankUpEquipPacket")]
    public partial class RankUpEquipPacket : global::ProtoBuf.IExtensible
    {
        public RankUpEquipPacket() {}

        private int _mainEquipSid = default(int);
        /// <summary>
        /// Left at 0, it is not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mainEquipSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mainEquipSid
        {
            get { return _mainEquipSid; }
            set { _mainEquipSid = value; }
        }

        /// <summary>
        /// Unpacked repeated field, so each entry gets its own tag. Nothing here checks the
        /// contents, so the list may be empty, hold duplicates or include mainEquipSid.
        /// Deserializing into a reused instance appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _useEquipSids = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"useEquipSids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> useEquipSids
        {
            get { return _useEquipSids; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
