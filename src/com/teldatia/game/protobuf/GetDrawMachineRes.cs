/*
 * A protobuf-net message with three optional int fields, drawEquipMachine, drawRoleMachine and
 * drawSoulMachine, at tags 1, 2 and 3; each starts at 0 and is left out of the output while it
 * stays 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetDrawMachineRes")]
    public partial class GetDrawMachineRes : global::ProtoBuf.IExtensible
    {
        public GetDrawMachineRes() {}

        private int _drawEquipMachine = default(int);
        /// <summary>
        /// IsRequired = false with DefaultValue 0 means a decoded message lacking tag 1 leaves this
        /// at 0 rather than failing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"drawEquipMachine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int drawEquipMachine
        {
            get { return _drawEquipMachine; }
            set { _drawEquipMachine = value; }
        }

        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire; renaming keeps the
        /// encoding unchanged, while changing 2 makes old and new peers read each other's fields
        /// wrongly.
        /// </summary>
        private int _drawRoleMachine = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"drawRoleMachine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int drawRoleMachine
        {
            get { return _drawRoleMachine; }
            set { _drawRoleMachine = value; }
        }

        private int _drawSoulMachine = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"drawSoulMachine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int drawSoulMachine
        {
            get { return _drawSoulMachine; }
            set { _drawSoulMachine = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
