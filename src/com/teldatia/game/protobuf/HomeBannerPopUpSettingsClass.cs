/*
 * Holds pop-up settings as three repeated int lists (tags 1 to 3) and two optional ints (tags 4
 * and 5). The lists are read-only references that protobuf-net fills in place, so they are never
 * null. Nothing ties their lengths together, so code that pairs cycleDays, loginDays and
 * showMaxTimes by index has to compare the counts itself.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HomeBannerPopUpSettingsClass")]
    public partial class HomeBannerPopUpSettingsClass : global::ProtoBuf.IExtensible
    {
        public HomeBannerPopUpSettingsClass() {}

        /// <summary>
        /// IsPacked is not set, so each element is written with its own tag and varint. For
        /// example, a list of 3 values writes 3 separate field-1 entries, each a tag byte followed
        /// by the value.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _cycleDays = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"cycleDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> cycleDays
        {
            get { return _cycleDays; }
        }

        private readonly global::System.Collections.Generic.List<int> _loginDays = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"loginDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> loginDays
        {
            get { return _loginDays; }
        }

        private readonly global::System.Collections.Generic.List<int> _showMaxTimes = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"showMaxTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> showMaxTimes
        {
            get { return _showMaxTimes; }
        }

        /// <summary>
        /// state and type default to 0 and are not written when 0. A reader therefore cannot tell
        /// an explicit 0 from an absent field.
        /// </summary>
        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
