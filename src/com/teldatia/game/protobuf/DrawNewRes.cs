/*
 * Defines DrawNewRes, a protobuf-net message with two repeated GetObjClass lists, one optional
 * int, a nested DrawMachineNewDataClass message and a repeated int list. On read, protobuf-net
 * appends into the three get-only lists. It assigns drawMachineDataClass only when field 2 is
 * present, so callers must check that member for null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DrawNewRes")]
    public partial class DrawNewRes : global::ProtoBuf.IExtensible
    {
        public DrawNewRes() {}

        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> costList
        {
            get { return _costList; }
        }

        /// <summary>
        /// Starts as null, with a DefaultValue of null, and a null value is not written. When set,
        /// the nested message is encoded as a length-delimited field-2 record.
        /// </summary>
        private DrawMachineNewDataClass _drawMachineDataClass = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"drawMachineDataClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public DrawMachineNewDataClass drawMachineDataClass
        {
            get { return _drawMachineDataClass; }
            set { _drawMachineDataClass = value; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// getList and costList share the GetObjClass element type and differ only by their field
        /// numbers, 4 and 1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _getList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"getList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> getList
        {
            get { return _getList; }
        }

        /// <summary>
        /// This repeated int has no IsPacked, so each element is written with its own field-5 tag.
        /// For example, the list [3, 7] becomes 0x28 0x03 0x28 0x07, and duplicates are kept as
        /// they are.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _repeatRoleID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name=@"repeatRoleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> repeatRoleID
        {
            get { return _repeatRoleID; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
