namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeAllicanceRoomState")]
    public partial class ChangeAllicanceRoomState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Has no members. Its encoded form is empty except for fields kept in the extension
        /// object.
        /// </summary>
        public ChangeAllicanceRoomState() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
