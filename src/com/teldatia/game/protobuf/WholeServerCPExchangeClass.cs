/*
 * A protobuf-net message with three ints and a nested list of GetObjClass entries, in fields 1 to
 * 4. The ints drop off the wire at 0, and the list is written as one length-delimited entry per
 * element. Decoding into a fresh instance starts from an empty list.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WholeServerCPExchangeClass")]
    public partial class WholeServerCPExchangeClass : global::ProtoBuf.IExtensible
    {
        public WholeServerCPExchangeClass() {}

        private int _exchangeID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"exchangeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exchangeID
        {
            get { return _exchangeID; }
            set { _exchangeID = value; }
        }

        /// <summary>
        /// The list is readonly with only a getter, so it is never replaced. Decoding into the same
        /// object twice appends the second payload's entries after the first's instead of replacing
        /// them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _exchangeList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"exchangeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> exchangeList
        {
            get { return _exchangeList; }
        }

        private int _isExchanged = default(int);
        /// <summary>
        /// Held as an int rather than a bool, so values other than 0 and 1 decode and round-trip as
        /// sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isExchanged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isExchanged
        {
            get { return _isExchanged; }
            set { _isExchanged = value; }
        }

        private int _targetContributePoint = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetContributePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int targetContributePoint
        {
            get { return _targetContributePoint; }
            set { _targetContributePoint = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
