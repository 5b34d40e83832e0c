/*
 * Returns errorCode on field 1 and goddessSid on field 2, both optional protobuf-net integers that
 * start at 0 and are left off the wire at 0, so a receiver sees 0 for any field the sender did not
 * set.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SummonGoddessRes")]
    public partial class SummonGoddessRes : global::ProtoBuf.IExtensible
    {
        public SummonGoddessRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _goddessSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goddessSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessSid
        {
            get { return _goddessSid; }
            set { _goddessSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lets the serializer keep unknown fields in extensionObject, so they are written back out
        /// when this object is serialized again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
