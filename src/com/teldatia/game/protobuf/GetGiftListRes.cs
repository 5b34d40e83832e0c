/*
 * A protobuf-net message carrying a repeated list of GiftInfoClass nested messages at tag 1, with
 * unknown fields retained in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetGiftListRes")]
    public partial class GetGiftListRes : global::ProtoBuf.IExtensible
    {
        public GetGiftListRes() {}

        /// <summary>
        /// The getter returns the same list instance every time, so edits through it change what
        /// gets serialized.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GiftInfoClass> _giftList = new global::System.Collections.Generic.List<GiftInfoClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"giftList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GiftInfoClass> giftList
        {
            get { return _giftList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
