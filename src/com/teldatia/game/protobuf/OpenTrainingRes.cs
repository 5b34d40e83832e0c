/*
 * Defines a protobuf-net message with two fields: a repeated list of StakeClass entries as field 1
 * and an int speedUpCount as field 2. On deserialization the reader fills the list in place and
 * overwrites the counter only when the field is present.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpenTrainingRes")]
    public partial class OpenTrainingRes : global::ProtoBuf.IExtensible
    {
        public OpenTrainingRes() {}

        /// <summary>
        /// The list is readonly and created here, so it is never null. protobuf-net deserializes by
        /// adding each element to this existing instance, and an empty list writes no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<StakeClass> _stakeData = new global::System.Collections.Generic.List<StakeClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"stakeData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<StakeClass> stakeData
        {
            get { return _stakeData; }
        }

        private int _speedUpCount = default(int);
        /// <summary>
        /// Written as a plain varint only when nonzero, so the receiver cannot tell 0 from an
        /// absent value; a negative count would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"speedUpCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int speedUpCount
        {
            get { return _speedUpCount; }
            set { _speedUpCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
