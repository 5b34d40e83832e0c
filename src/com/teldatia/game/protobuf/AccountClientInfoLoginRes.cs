/*
 * Carries a response made of an int id, two repeated lists and one optional nested ServerListClass
 * entry, two more ints and a string, under tags 1 to 7. The scalars and the string are skipped
 * while at their zero or "" default. The lists are read-only fields created with the object, so
 * they are never null, and protobuf-net fills them by adding items rather than replacing them.
 * Unknown tags go to the extension store.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountClientInfoLoginRes")]
    public partial class AccountClientInfoLoginRes : global::ProtoBuf.IExtensible
    {
        public AccountClientInfoLoginRes() {}

        private int _accountID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accountID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int accountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        /// <summary>
        /// The list has no setter. Each ServerListClass item is written as its own length-delimited
        /// tag 2 entry, and an empty list writes nothing. Deserializing into an instance that
        /// already holds items appends to them, so clear the list first if duplicates would matter.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ServerListClass> _allServerList = new global::System.Collections.Generic.List<ServerListClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"allServerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ServerListClass> allServerList
        {
            get { return _allServerList; }
        }

        private int _backendDevelopMode = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"backendDevelopMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int backendDevelopMode
        {
            get { return _backendDevelopMode; }
            set { _backendDevelopMode = value; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private readonly global::System.Collections.Generic.List<ServerListClass> _lastLoginedServerList = new global::System.Collections.Generic.List<ServerListClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"lastLoginedServerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ServerListClass> lastLoginedServerList
        {
            get { return _lastLoginedServerList; }
        }

        /// <summary>
        /// Starts null and carries a null DefaultValue, so no tag 6 is written while it is unset. A
        /// reader that never sees tag 6 leaves it null, so check for null before use.
        /// </summary>
        private ServerListClass _suggestedServer = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"suggestedServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ServerListClass suggestedServer
        {
            get { return _suggestedServer; }
            set { _suggestedServer = value; }
        }

        private string _bbsid = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"bbsid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bbsid
        {
            get { return _bbsid; }
            set { _bbsid = value; }
        }

        /// <summary>
        /// Holds tags this class does not declare and is created only when protobuf-net requests
        /// it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
