/*
 * Carries a single int, errorCode, as a protobuf-net message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UseCostumeRes")]
    public partial class UseCostumeRes : global::ProtoBuf.IExtensible
    {
        public UseCostumeRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// Field 1; 0 is the default and is not written, so errorCode 0 produces an empty body and
        /// reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extension storage is allocated only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
