/*
 * Carries an int error code and a list of GetObjClass entries as a protobuf message that
 * protobuf-net reads and writes through the attributes on each property. Field 1 holds the code
 * and field 2 holds the list. Fields on the wire that this type does not declare are kept in the
 * extension slot, so they survive when the message is written again.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveGrownUpRewardsRes")]
    public partial class ReceiveGrownUpRewardsRes : global::ProtoBuf.IExtensible
    {
        public ReceiveGrownUpRewardsRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// A code of 0 equals the DefaultValue, so it is not written; a code of 5 is written as 08
        /// 05.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// The list is get-only and created up front, so it is never null. protobuf-net adds
        /// decoded entries to this same instance, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _gotList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"gotList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> gotList
        {
            get { return _gotList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
