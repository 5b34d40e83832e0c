/*
 * Holds one repeated ServiceQuestionClass list at tag 1. Unknown fields go to extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetQuestionRes")]
    public partial class GetQuestionRes : global::ProtoBuf.IExtensible
    {
        public GetQuestionRes() {}

        /// <summary>
        /// Never null because it is initialized here. Each element is a nested message written
        /// after tag byte 0x0A, and decoding appends to whatever the list already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ServiceQuestionClass> _serviceQuestion = new global::System.Collections.Generic.List<ServiceQuestionClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"serviceQuestion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ServiceQuestionClass> serviceQuestion
        {
            get { return _serviceQuestion; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
