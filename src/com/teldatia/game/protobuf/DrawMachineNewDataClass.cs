/*
 * Defines the protobuf-net message DrawMachineNewDataClass, a flat record of fifteen optional
 * fields numbered 1 to 15: seven strings, six ints and two longs. It is embedded as field 2 of
 * DrawNewRes in the same namespace. Each member starts at its declared default of 0, 0L or the
 * empty string, and protobuf-net leaves it out of the output while it holds that default, so a new
 * instance serializes to nothing.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DrawMachineNewDataClass")]
    public partial class DrawMachineNewDataClass : global::ProtoBuf.IExtensible
    {
        public DrawMachineNewDataClass() {}

        /// <summary>
        /// Strings are written as length-prefixed UTF-8. The member name is only the contract
        /// label, and the wire carries the number 1.
        /// </summary>
        private string _activityTip = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activityTip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string activityTip
        {
            get { return _activityTip; }
            set { _activityTip = value; }
        }

        private string _bigBanner = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bigBanner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bigBanner
        {
            get { return _bigBanner; }
            set { _bigBanner = value; }
        }

        /// <summary>
        /// closeTime is a 64-bit long encoded as a varint, so values above int range, such as 2^32
        /// = 4294967296, still round-trip. Setting it back to 0 drops it from the output.
        /// </summary>
        private long _closeTime = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"closeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long closeTime
        {
            get { return _closeTime; }
            set { _closeTime = value; }
        }

        private int _drawCount = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"drawCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int drawCount
        {
            get { return _drawCount; }
            set { _drawCount = value; }
        }

        /// <summary>
        /// This drawMachineID is a separate field from DrawNewPacket.drawMachineID, and this class
        /// does not link or check the two.
        /// </summary>
        private int _drawMachineID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"drawMachineID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int drawMachineID
        {
            get { return _drawMachineID; }
            set { _drawMachineID = value; }
        }

        /// <summary>
        /// isForver is an int rather than a bool, so any int value round-trips, and only 0 is left
        /// out when writing.
        /// </summary>
        private int _isForver = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isForver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isForver
        {
            get { return _isForver; }
            set { _isForver = value; }
        }

        /// <summary>
        /// Uses the same encoding as closeTime: a long at field 7 that is left out on write while
        /// it is 0.
        /// </summary>
        private long _lastDrawTime = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"lastDrawTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long lastDrawTime
        {
            get { return _lastDrawTime; }
            set { _lastDrawTime = value; }
        }

        private string _oneDrawDesc = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"oneDrawDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string oneDrawDesc
        {
            get { return _oneDrawDesc; }
            set { _oneDrawDesc = value; }
        }

        /// <summary>
        /// oneDrawOtherGift (string, field 9) and oneDrawOtherGiftID (int, field 10) are stored
        /// independently. The class does not require one to be set along with the other.
        /// </summary>
        private string _oneDrawOtherGift = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"oneDrawOtherGift", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string oneDrawOtherGift
        {
            get { return _oneDrawOtherGift; }
            set { _oneDrawOtherGift = value; }
        }

        private int _oneDrawOtherGiftID = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"oneDrawOtherGiftID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int oneDrawOtherGiftID
        {
            get { return _oneDrawOtherGiftID; }
            set { _oneDrawOtherGiftID = value; }
        }

        /// <summary>
        /// The name samllBanner is also the contract Name. Renaming the C# property alone keeps the
        /// wire format, which depends only on field number 11, while changing Name alters the name
        /// in any schema protobuf-net generates for this type.
        /// </summary>
        private string _samllBanner = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"samllBanner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string samllBanner
        {
            get { return _samllBanner; }
            set { _samllBanner = value; }
        }

        /// <summary>
        /// targetCount and drawCount are separate ints at fields 12 and 4. Nothing here compares
        /// them or bounds either one.
        /// </summary>
        private int _targetCount = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"targetCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int targetCount
        {
            get { return _targetCount; }
            set { _targetCount = value; }
        }

        private string _tenDrawDesc = "";
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"tenDrawDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string tenDrawDesc
        {
            get { return _tenDrawDesc; }
            set { _tenDrawDesc = value; }
        }

        /// <summary>
        /// tenDrawOtherGift and tenDrawOtherGiftID at fields 14 and 15 mirror the oneDraw pair at 9
        /// and 10, and they are likewise independent of each other.
        /// </summary>
        private string _tenDrawOtherGift = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"tenDrawOtherGift", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string tenDrawOtherGift
        {
            get { return _tenDrawOtherGift; }
            set { _tenDrawOtherGift = value; }
        }

        private int _tenDrawOtherGiftID = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"tenDrawOtherGiftID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tenDrawOtherGiftID
        {
            get { return _tenDrawOtherGiftID; }
            set { _tenDrawOtherGiftID = value; }
        }

        /// <summary>
        /// Holds fields with numbers this contract does not declare, such as a field 16 sent by a
        /// peer, so they survive a deserialize-then-serialize cycle. The store is created lazily,
        /// only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
