/*
 * Protobuf-net message for one area's state, made of four optional integer fields and one repeated
 * integer list under tags 1 to 5. The integers start at zero and are omitted from the encoding
 * while they stay zero. The list is created with the instance and exposed without a setter.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AreaStateClass")]
    public partial class AreaStateClass : global::ProtoBuf.IExtensible
    {
        public AreaStateClass() {}

        private int _areaID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"areaID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int areaID
        {
            get { return _areaID; }
            set { _areaID = value; }
        }

        private int _areaStars = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"areaStars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int areaStars
        {
            get { return _areaStars; }
            set { _areaStars = value; }
        }

        private int _areaState = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"areaState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int areaState
        {
            get { return _areaState; }
            set { _areaState = value; }
        }

        /// <summary>
        /// Tag 4, not marked IsPacked, so each integer goes out with its own key and a
        /// two's-complement varint; decoding appends values here in wire order, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _receiveStarReward = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name=@"receiveStarReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> receiveStarReward
        {
            get { return _receiveStarReward; }
        }

        /// <summary>
        /// Declared after the list but carries tag 5; protobuf-net identifies fields by tag number,
        /// not by their place in the class.
        /// </summary>
        private int _clearCount = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"clearCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int clearCount
        {
            get { return _clearCount; }
            set { _clearCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
