/*
 * Declares a protobuf-net response message with repeated RoleBattleOrDetailClass battleClass at
 * tag 1, optional ints errorCode at tag 2 and fightToken at tag 3, repeated CostumeClass
 * costumeClass at tag 4 and repeated GetObjClass rewardList at tag 5. The battleClass and
 * costumeClass lists match those in ExperimentFightingRequestRes in type, but there they sit at
 * tags 1 and 2, so the two layouts differ.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FightingResponseRes")]
    public partial class FightingResponseRes : global::ProtoBuf.IExtensible
    {
        public FightingResponseRes() {}

        private readonly global::System.Collections.Generic.List<RoleBattleOrDetailClass> _battleClass = new global::System.Collections.Generic.List<RoleBattleOrDetailClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"battleClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RoleBattleOrDetailClass> battleClass
        {
            get { return _battleClass; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Also tag 3 in FightingResultPacket; 0 is the default and is omitted on write.
        /// </summary>
        private int _fightToken = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fightToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightToken
        {
            get { return _fightToken; }
            set { _fightToken = value; }
        }

        /// <summary>
        /// Getter-only lists like this one are never null and are filled in place; each element is
        /// written as its own length-prefixed entry in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CostumeClass> _costumeClass = new global::System.Collections.Generic.List<CostumeClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"costumeClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CostumeClass> costumeClass
        {
            get { return _costumeClass; }
        }

        /// <summary>
        /// An empty rewardList sends no tag-5 entries and reads back as an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _rewardList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"rewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> rewardList
        {
            get { return _rewardList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
