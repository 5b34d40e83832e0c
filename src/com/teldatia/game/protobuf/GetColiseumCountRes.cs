/*
 * Response message of six optional fields: four 32-bit integers at tags 1 to 4 and two 64-bit
 * integers at tags 5 and 6. protobuf-net writes each field only when it differs from 0, so every
 * absent tag decodes to 0. Unknown tags are kept in the extension object for round trips.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetColiseumCountRes")]
    public partial class GetColiseumCountRes : global::ProtoBuf.IExtensible
    {
        public GetColiseumCountRes() {}

        /// <summary>
        /// Tag 1, a plain varint; a value of 0 is omitted from the output.
        /// </summary>
        private int _pvp_Count = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pvp_Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pvp_Count
        {
            get { return _pvp_Count; }
            set { _pvp_Count = value; }
        }

        private int _wb_Count = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wb_Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wb_Count
        {
            get { return _wb_Count; }
            set { _wb_Count = value; }
        }

        private int _wudou_Count = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wudou_Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wudou_Count
        {
            get { return _wudou_Count; }
            set { _wudou_Count = value; }
        }

        /// <summary>
        /// Tag 4 is the last of the 32-bit counters. Like the others, it decodes to 0 when absent.
        /// </summary>
        private int _yimo_Count = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"yimo_Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int yimo_Count
        {
            get { return _yimo_Count; }
            set { _yimo_Count = value; }
        }

        /// <summary>
        /// A 64-bit field encoded as a varint. Values that fit in fewer bits still take fewer
        /// bytes, and a negative value takes ten bytes.
        /// </summary>
        private long _yimo_EndDate = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"yimo_EndDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long yimo_EndDate
        {
            get { return _yimo_EndDate; }
            set { _yimo_EndDate = value; }
        }

        /// <summary>
        /// Declared after yimo_EndDate but carries tag 6, one higher than its tag 5. The wire order
        /// follows the tag numbers in the attributes, not the order of declaration.
        /// </summary>
        private long _yimo_StartDate = default(long);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"yimo_StartDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long yimo_StartDate
        {
            get { return _yimo_StartDate; }
            set { _yimo_StartDate = value; }
        }

        /// <summary>
        /// Unknown-field storage, created only when protobuf-net requests it with createIfMissing
        /// set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
