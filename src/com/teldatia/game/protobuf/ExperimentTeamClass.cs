/*
 * Declares a protobuf-net message used as one entry of monsterHpList in ExperimentFightingResult
 * and ExperimentInfoRes, holding optional ints hp at tag 1 and position at tag 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentTeamClass")]
    public partial class ExperimentTeamClass : global::ProtoBuf.IExtensible
    {
        public ExperimentTeamClass() {}

        private int _hp = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        /// <summary>
        /// Zero is the default and is omitted, so an entry at position 0 with hp 0 is written as a
        /// zero-length nested message and reads back with both fields 0.
        /// </summary>
        private int _position = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
