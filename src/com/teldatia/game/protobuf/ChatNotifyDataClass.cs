/*
 * Carries no fields of its own and acts as a holder for the nested AllianceNotify enum;
 * protobuf-net writes each enum member on the wire as its explicit integer value, so those values
 * must stay fixed for both ends to agree.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatNotifyDataClass")]
    public partial class ChatNotifyDataClass : global::ProtoBuf.IExtensible
    {
        public ChatNotifyDataClass() {}

        [global::ProtoBuf.ProtoContract(Name=@"AllianceNotify")]
        public enum AllianceNotify
        {
            [global::ProtoBuf.ProtoEnum(Name=@"PitPointOut")]
            PitPointOut = 692000006,

            [global::ProtoBuf.ProtoEnum(Name=@"InviteAlliance")]
            InviteAlliance = 692000007
        }

        /// <summary>
        /// Stays null until an unknown field is read or an extension is requested with
        /// createIfMissing true, so an ordinary instance allocates nothing extra.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
