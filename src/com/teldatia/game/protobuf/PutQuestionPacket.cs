/*
 * Carries one string, question, as optional field 1 of the PutQuestionPacket message, along with
 * any unrecognised fields kept for re-encoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PutQuestionPacket")]
    public partial class PutQuestionPacket : global::ProtoBuf.IExtensible
    {
        public PutQuestionPacket() {}

        private string _question = "";
        /// <summary>
        /// An empty question is not written, so the encoding for "" is zero bytes long unless
        /// unknown fields were kept.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"question", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string question
        {
            get { return _question; }
            set { _question = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
