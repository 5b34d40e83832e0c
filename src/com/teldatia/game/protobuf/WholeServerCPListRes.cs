/*
 * A protobuf-net message holding a list of WholeServerCPExchangeClass entries and one int total.
 * Each list entry is encoded as a nested length-delimited message under field 1, so the list's
 * order is the order on the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WholeServerCPListRes")]
    public partial class WholeServerCPListRes : global::ProtoBuf.IExtensible
    {
        public WholeServerCPListRes() {}

        private readonly global::System.Collections.Generic.List<WholeServerCPExchangeClass> _exchangeList = new global::System.Collections.Generic.List<WholeServerCPExchangeClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"exchangeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WholeServerCPExchangeClass> exchangeList
        {
            get { return _exchangeList; }
        }

        private int _wholeServerTotalCP = default(int);
        /// <summary>
        /// This total is not linked to the list: it is sent as given, not computed from or checked
        /// against the entries above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wholeServerTotalCP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wholeServerTotalCP
        {
            get { return _wholeServerTotalCP; }
            set { _wholeServerTotalCP = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
