/*
 * A protobuf-net message holding one repeated int field, costumeID, at tag 1; unknown fields read
 * from the wire are kept in extensionObject so they survive a round trip.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCostumeShowRes")]
    public partial class GetCostumeShowRes : global::ProtoBuf.IExtensible
    {
        public GetCostumeShowRes() {}

        /// <summary>
        /// Readonly and getter-only: protobuf-net adds decoded elements into this existing list,
        /// and an empty list writes nothing for tag 1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _costumeID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"costumeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> costumeID
        {
            get { return _costumeID; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
