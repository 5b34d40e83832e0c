/*
 * Protobuf message carrying only a storeID under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StoreNewProductBC")]
    public partial class StoreNewProductBC : global::ProtoBuf.IExtensible
    {
        public StoreNewProductBC() {}

        /// <summary>
        /// A storeID of 0 equals the DefaultValue and is not written. A StoreNewProductBC with
        /// storeID 0 serializes to an empty message and decodes back with storeID 0.
        /// </summary>
        private int _storeID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"storeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int storeID
        {
            get { return _storeID; }
            set { _storeID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
