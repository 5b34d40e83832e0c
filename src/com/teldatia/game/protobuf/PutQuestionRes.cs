/*
 * Carries the PutQuestionRes reply, a single errorCode at field 1, and names three of its values
 * as constants.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PutQuestionRes")]
    public partial class PutQuestionRes : global::ProtoBuf.IExtensible
    {
        public PutQuestionRes() {}

        /// <summary>
        /// A reply set to NoError encodes with no errorCode field, because 0 is also the field's
        /// default.
        /// </summary>
        public const int NoError = 0;
        /// <summary>
        /// The negative codes are written as ten-byte varints. For example, OutOfRange (-1) costs
        /// eleven bytes once its tag is counted.
        /// </summary>
        public const int OutOfRange = -1;
        public const int IsWaitAnswer = -2;

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
