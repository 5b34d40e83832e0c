/*
 * A report of a client-side error: eight string fields and one integer event ID, under tags 1 to 9
 * in alphabetical order of name. Strings start as "" rather than null, so reading any of them on a
 * freshly built packet gives a usable string, and protobuf-net leaves "" off the wire, so unset
 * and empty text look the same on receipt. Only the fields a sender fills in cost bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientErrorLogPacket")]
    public partial class ClientErrorLogPacket : global::ProtoBuf.IExtensible
    {
        public ClientErrorLogPacket() {}

        /// <summary>
        /// The setter accepts null; protobuf-net then skips the field, and the receiver sees ""
        /// because that is the field's starting value.
        /// </summary>
        private string _accountID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accountID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string accountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        private string _assetVersion = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"assetVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string assetVersion
        {
            get { return _assetVersion; }
            set { _assetVersion = value; }
        }

        private string _clientVersion = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"clientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string clientVersion
        {
            get { return _clientVersion; }
            set { _clientVersion = value; }
        }

        /// <summary>
        /// customStr and customStr_2 are independent slots with their own tags 4 and 5; filling
        /// only the second writes only tag 5.
        /// </summary>
        private string _customStr = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"customStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string customStr
        {
            get { return _customStr; }
            set { _customStr = value; }
        }

        private string _customStr_2 = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"customStr_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string customStr_2
        {
            get { return _customStr_2; }
            set { _customStr_2 = value; }
        }

        /// <summary>
        /// Strings go out as UTF-8 with a varint length prefix, so a long log or stack trace grows
        /// the packet by its byte count plus a few bytes; nothing here caps the length.
        /// </summary>
        private string _errorLog = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"errorLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string errorLog
        {
            get { return _errorLog; }
            set { _errorLog = value; }
        }

        /// <summary>
        /// The only integer in the packet; an event ID of 0 is omitted just like the empty strings.
        /// </summary>
        private int _eventID = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"eventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        private string _stackTrace = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"stackTrace", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string stackTrace
        {
            get { return _stackTrace; }
            set { _stackTrace = value; }
        }

        /// <summary>
        /// Highest tag in use; a new field should take 10 or above so the existing tags keep their
        /// meaning for peers that already read this layout.
        /// </summary>
        private string _uiStack = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"uiStack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string uiStack
        {
            get { return _uiStack; }
            set { _uiStack = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
