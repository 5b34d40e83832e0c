/*
 * Carries two repeated lists in a protobuf-net message: EquipClass entries under field 1 and
 * ItemClass entries under field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SellPacket")]
    public partial class SellPacket : global::ProtoBuf.IExtensible
    {
        public SellPacket() {}

        /// <summary>
        /// Neither list has a setter; both start empty and are filled through their getters, and
        /// empty lists write nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EquipClass> _equipClass = new global::System.Collections.Generic.List<EquipClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"equipClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EquipClass> equipClass
        {
            get { return _equipClass; }
        }

        /// <summary>
        /// Entries of the two lists may arrive interleaved on the wire; protobuf-net routes each
        /// one to the list that matches its field number.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ItemClass> _itemClass = new global::System.Collections.Generic.List<ItemClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"itemClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemClass> itemClass
        {
            get { return _itemClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
