/*
 * Contract with no declared members, so it serializes to an empty body. Unexpected fields received
 * with it are retained in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginRewardBC")]
    public partial class LoginRewardBC : global::ProtoBuf.IExtensible
    {
        public LoginRewardBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
