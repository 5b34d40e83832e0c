/*
 * A reply holding only a list of integers under tag 1, read into a list that is created with the
 * object and exposed without a setter.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckFunctionStateRes")]
    public partial class CheckFunctionStateRes : global::ProtoBuf.IExtensible
    {
        public CheckFunctionStateRes() {}

        /// <summary>
        /// No IsPacked is set, so each int is written with its own tag-1 key rather than as one
        /// packed block; three values take three keys, in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _functionStateList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"functionStateList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> functionStateList
        {
            get { return _functionStateList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
