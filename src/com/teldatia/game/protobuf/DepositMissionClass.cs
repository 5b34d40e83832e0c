/*
 * Defines the protobuf-net message DepositMissionClass, a flat record of four int fields and one
 * string field numbered 1 to 5. Every member is optional, with a declared default of 0 or the
 * empty string. protobuf-net leaves a member out of the output while it equals that default.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DepositMissionClass")]
    public partial class DepositMissionClass : global::ProtoBuf.IExtensible
    {
        public DepositMissionClass() {}

        /// <summary>
        /// TwosComplement means plain varint encoding. Small non-negative values take one or two
        /// bytes, but a negative value is written as ten bytes.
        /// </summary>
        private int _action = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int action
        {
            get { return _action; }
            set { _action = value; }
        }

        private int _dc_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dc_id
        {
            get { return _dc_id; }
            set { _dc_id = value; }
        }

        private int _goalValue = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goalValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goalValue
        {
            get { return _goalValue; }
            set { _goalValue = value; }
        }

        /// <summary>
        /// Starts as the empty string, which matches its DefaultValue. A fresh instance therefore
        /// writes nothing for field 4, and a missing field 4 on read leaves it empty.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Because 0 is the default, a rewardID of 0 and an absent field 5 decode the same way, and
        /// a receiver cannot tell them apart.
        /// </summary>
        private int _rewardID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rewardID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardID
        {
            get { return _rewardID; }
            set { _rewardID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
