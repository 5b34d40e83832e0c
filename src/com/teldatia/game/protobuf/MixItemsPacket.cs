/*
 * Request message with three optional int fields (an action code, mixID and times) and two
 * repeated lists, one of EquipClass and one of ItemClass sub-messages, as fields 1 to 5. The int
 * fields are omitted at 0. The lists are never null and are written one record per element.
 * Callers fill them with Add, since the getter-only properties can't be assigned a new list.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MixItemsPacket")]
    public partial class MixItemsPacket : global::ProtoBuf.IExtensible
    {
        public MixItemsPacket() {}

        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private int _mixID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mixID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mixID
        {
            get { return _mixID; }
            set { _mixID = value; }
        }

        /// <summary>
        /// times is sent as given with no range check here: 0 is indistinguishable from an absent
        /// field, and a negative value still serializes.
        /// </summary>
        private int _times = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }

        /// <summary>
        /// Each element becomes its own field-4 record in list order; reading appends records to
        /// the existing list in the same order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EquipClass> _useEquipList = new global::System.Collections.Generic.List<EquipClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"useEquipList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EquipClass> useEquipList
        {
            get { return _useEquipList; }
        }

        /// <summary>
        /// ItemClass entries go out as field-5 records, kept apart from the equipment list, so each
        /// list keeps its own order on the receiving side.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ItemClass> _useItemList = new global::System.Collections.Generic.List<ItemClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"useItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemClass> useItemList
        {
            get { return _useItemList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
