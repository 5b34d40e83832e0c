/*
 * Describes one element of GoddessClass.goddessStateClass as a protobuf message of three optional
 * ints at tags 1 to 3. Each defaults to 0 and a 0 is not written, so a reader sees 0 both for an
 * explicit zero and for an absent field.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoddessStateClass")]
    public partial class GoddessStateClass : global::ProtoBuf.IExtensible
    {
        public GoddessStateClass() {}

        private int _goddessID = default(int);
        /// <summary>
        /// Tags 1 to 3 fix each field's identity on the wire. Renaming these properties keeps old
        /// data readable, but changing a tag number does not.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goddessID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessID
        {
            get { return _goddessID; }
            set { _goddessID = value; }
        }

        private int _goddessSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goddessSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goddessSid
        {
            get { return _goddessSid; }
            set { _goddessSid = value; }
        }

        private int _useState = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"useState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int useState
        {
            get { return _useState; }
            set { _useState = value; }
        }

        /// <summary>
        /// Holds any fields whose tags this class does not declare, so re-serializing the object
        /// writes them back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
