/*
 * A reply holding a repeated list of AllianceBattleState entries under tag 1 and an integer error
 * code under tag 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckAllianceBattleStateRes")]
    public partial class CheckAllianceBattleStateRes : global::ProtoBuf.IExtensible
    {
        public CheckAllianceBattleStateRes() {}

        /// <summary>
        /// Readonly and created with the object, so the list is never null; protobuf-net fills it
        /// by adding to this instance, and each entry is written as its own tag-1 record in list
        /// order. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AllianceBattleState> _allianceBattleStates = new global::System.Collections.Generic.List<AllianceBattleState>();
        [global::ProtoBuf.ProtoMember(1, Name=@"allianceBattleStates", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AllianceBattleState> allianceBattleStates
        {
            get { return _allianceBattleStates; }
        }

        private int _errorCode = default(int);
        /// <summary>
        /// Left off the wire when 0, so a reply with no error and no states serializes to an empty
        /// message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
