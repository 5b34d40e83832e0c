/*
 * Defines a protobuf-net message that pairs two strings, question and answer, with two integers,
 * questionTime and answerTime. The fields are numbered alphabetically by name rather than in
 * question-then-answer order: answer is 1, answerTime 2, question 3 and questionTime 4. Each
 * member is optional and omitted at its DefaultValue.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServiceQuestionClass")]
    public partial class ServiceQuestionClass : global::ProtoBuf.IExtensible
    {
        public ServiceQuestionClass() {}

        /// <summary>
        /// Field numbers decide identity on the wire, so reordering these members in source is
        /// harmless, while renumbering a ProtoMember breaks compatibility with existing peers.
        /// </summary>
        private string _answer = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"answer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string answer
        {
            get { return _answer; }
            set { _answer = value; }
        }

        private int _answerTime = default(int);
        /// <summary>
        /// answerTime and questionTime are 32-bit ints encoded as varints and omitted when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"answerTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int answerTime
        {
            get { return _answerTime; }
            set { _answerTime = value; }
        }

        /// <summary>
        /// Like answer, question is omitted when it equals its DefaultValue.
        /// </summary>
        private string _question = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"question", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string question
        {
            get { return _question; }
            set { _question = value; }
        }

        private int _questionTime = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"questionTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int questionTime
        {
            get { return _questionTime; }
            set { _questionTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
