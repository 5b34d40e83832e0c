/*
 * Defines EnterAllianceRes, a protobuf-net message with an optional string, bulletin, at field 1
 * and an optional int, isChange, at field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EnterAllianceRes")]
    public partial class EnterAllianceRes : global::ProtoBuf.IExtensible
    {
        public EnterAllianceRes() {}

        /// <summary>
        /// Starts as the empty string, the declared default, so it is left out on write until it is
        /// set to a non-empty value. On read, a missing field 1 leaves it empty.
        /// </summary>
        private string _bulletin = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bulletin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bulletin
        {
            get { return _bulletin; }
            set { _bulletin = value; }
        }

        /// <summary>
        /// isChange is an int, so values other than 0 and 1 round-trip unchanged.
        /// </summary>
        private int _isChange = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isChange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isChange
        {
            get { return _isChange; }
            set { _isChange = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
