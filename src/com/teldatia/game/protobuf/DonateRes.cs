/*
 * Defines the protobuf-net message DonateRes, which mixes two repeated GetObjClass fields with
 * four optional int fields at numbers 2, 3, 5 and 6. The lists are costList at field 1 and gotList
 * at field 4. They share an element type, so only the field number tells them apart on the wire,
 * and swapping the numbers would silently exchange their contents for any peer using the current
 * numbering.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DonateRes")]
    public partial class DonateRes : global::ProtoBuf.IExtensible
    {
        public DonateRes() {}

        /// <summary>
        /// The reference is read-only and protobuf-net fills the list in place. Each costList
        /// element is written as its own length-delimited field-1 record, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> costList
        {
            get { return _costList; }
        }

        private int _donateCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"donateCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int donateCount
        {
            get { return _donateCount; }
            set { _donateCount = value; }
        }

        /// <summary>
        /// Like the other int members, errorCode is skipped on write when it is 0. A reader
        /// therefore sees 0 both when the sender set 0 and when the field was absent.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private readonly global::System.Collections.Generic.List<GetObjClass> _gotList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"gotList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> gotList
        {
            get { return _gotList; }
        }

        /// <summary>
        /// nowExp and nowLv are independent fields, and nothing in this class keeps them consistent
        /// with each other.
        /// </summary>
        private int _nowExp = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nowExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowExp
        {
            get { return _nowExp; }
            set { _nowExp = value; }
        }

        private int _nowLv = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"nowLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowLv
        {
            get { return _nowLv; }
            set { _nowLv = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
