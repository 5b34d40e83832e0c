/*
 * A protobuf-net message carrying a repeated field of DrawMachineNewDataClass items at tag 1, each
 * written as a length-delimited nested message in list order; unknown fields go to
 * extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetDrawMachineDataNewRes")]
    public partial class GetDrawMachineDataNewRes : global::ProtoBuf.IExtensible
    {
        public GetDrawMachineDataNewRes() {}

        /// <summary>
        /// The list is created once and never replaced, so merging encoded data into an existing
        /// instance appends to what it already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DrawMachineNewDataClass> _drawMachineDataClass = new global::System.Collections.Generic.List<DrawMachineNewDataClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"drawMachineDataClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DrawMachineNewDataClass> drawMachineDataClass
        {
            get { return _drawMachineDataClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
