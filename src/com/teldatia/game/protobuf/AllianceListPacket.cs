/*
 * Protobuf-net request message combining an actionType (tag 1), a keyword string (tag 2) and a
 * status (tag 3). All three are optional with declared defaults, so a message with actionType 0,
 * an empty keyword and status 0 encodes to no field bytes at all.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceListPacket")]
    public partial class AllianceListPacket : global::ProtoBuf.IExtensible
    {
        public AllianceListPacket() {}

        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// Defaults to an empty string rather than null; an empty keyword is not written, so the
        /// receiver cannot tell it from a keyword that was never set.
        /// </summary>
        private string _keyword = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"keyword", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        /// <summary>
        /// Tag 3, a two's-complement varint that is left out while it stays 0.
        /// </summary>
        private int _status = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
