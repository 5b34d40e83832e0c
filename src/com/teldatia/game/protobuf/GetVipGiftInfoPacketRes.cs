/*
 * Carries a list of VipGiftClass entries as field 1 of a protobuf-net message. The list is created
 * with the object and filled in place when a message is read, and unknown fields are kept in the
 * extension object so they survive a round trip.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetVipGiftInfoPacketRes")]
    public partial class GetVipGiftInfoPacketRes : global::ProtoBuf.IExtensible
    {
        public GetVipGiftInfoPacketRes() {}

        /// <summary>
        /// This field is readonly and has no setter, so callers add to or clear this one list
        /// rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<VipGiftClass> _VipGiftList = new global::System.Collections.Generic.List<VipGiftClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"VipGiftList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<VipGiftClass> VipGiftList
        {
            get { return _VipGiftList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
