/*
 * Carries two repeated integer fields, refillActiveID (field 1) and serialID (field 2). Each is
 * held in a readonly list that is never null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CashIAPActivityRewardBC")]
    public partial class CashIAPActivityRewardBC : global::ProtoBuf.IExtensible
    {
        public CashIAPActivityRewardBC() {}

        /// <summary>
        /// Not marked as packed, so each element is written with its own field tag. Entries decode
        /// in wire order and are appended to the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _refillActiveID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"refillActiveID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> refillActiveID
        {
            get { return _refillActiveID; }
        }

        /// <summary>
        /// The two lists are independent fields, and nothing in this class ties their lengths or
        /// positions to each other.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _serialID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"serialID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> serialID
        {
            get { return _serialID; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
