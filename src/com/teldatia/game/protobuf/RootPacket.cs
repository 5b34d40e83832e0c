/*
 * Defines the top-level protobuf-net message for this game protocol: one class whose members each
 * hold a different nested message, so a single envelope type serializes and parses every exchange
 * listed here. Each member is bound to a field number, and protobuf-net writes a member only when
 * it holds something other than its declared default, so an envelope carrying one message costs
 * only that field on the wire. After parsing, which message arrived is found by checking which
 * members were populated. Tags come in numeric blocks where each even tag holds the Res
 * counterpart of the odd tag before it. The Serializable mark makes the type eligible for .NET's
 * own formatters, separately from protobuf-net.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RootPacket")]
    public partial class RootPacket : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 31005 is what identifies this member on the wire. Name has no effect on the binary
        /// encoding, so renaming the property keeps earlier bytes readable, but changing the number
        /// does not. DefaultValue here is the short spelling of the DefaultValueAttribute used on
        /// every other member, and C# resolves both to the same attribute. IsRequired = false lets
        /// the field be absent from input without a parse error.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31005, IsRequired = false, Name=@"TriggerTeachingCheckIDCompletePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TriggerTeachingCheckIDCompletePacket))]
        public TriggerTeachingCheckIDCompletePacket TriggerTeachingCheckIDCompletePacket
        {
            // Returns the stored reference directly, with no copy and no lazy creation.
            // protobuf-net assigns it only when tag 31005 appears in the input, so readers of a
            // parsed envelope must test it against its default before dereferencing.
            get { return _TriggerTeachingCheckIDCompletePacket; }
            // Assigning the default value clears the member. Because it then equals the
            // DefaultValue, protobuf-net skips it on write, so reusing one instance for a
            // different message needs this member reset first or both will be sent.
            set { _TriggerTeachingCheckIDCompletePacket = value; }
        }

        /// <summary>
        /// With DataFormat.Default a nested message is written length-delimited, as wire type 2.
        /// The key for tag 31006 is 31006 × 8 + 2 = 248050, which needs a three-byte varint. A
        /// 10-byte reply body therefore costs 3 key bytes + 1 length byte + 10 = 14 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31006, IsRequired = false, Name=@"TriggerTeachingCheckIDCompleteRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(TriggerTeachingCheckIDCompleteRes))]
        public TriggerTeachingCheckIDCompleteRes TriggerTeachingCheckIDCompleteRes
        {
            // When parsed input repeats tag 31006, protobuf-net merges the later occurrence into
            // the object already stored here rather than discarding the first, so the getter
            // returns the combined result.
            get { return _TriggerTeachingCheckIDCompleteRes; }
            set { _TriggerTeachingCheckIDCompleteRes = value; }
        }

        /// <summary>
        /// The skip pair takes 31007/31008, directly after the complete pair in the same
        /// 31005–31008 block. The attributes themselves link the members of a block only by these
        /// numbers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31007, IsRequired = false, Name=@"TriggerTeachingCheckIDSkipPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(TriggerTeachingCheckIDSkipPacket))]
        public TriggerTeachingCheckIDSkipPacket TriggerTeachingCheckIDSkipPacket
        {
            get { return _TriggerTeachingCheckIDSkipPacket; }
            set { _TriggerTeachingCheckIDSkipPacket = value; }
        }

        /// <summary>
        /// Closes the 31005–31008 block. Any member added later needs a tag unused by every member
        /// in this class, because reusing a number would make bytes written under the old meaning
        /// parse into the wrong type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31008, IsRequired = false, Name=@"TriggerTeachingCheckIDSkipRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(TriggerTeachingCheckIDSkipRes))]
        public TriggerTeachingCheckIDSkipRes TriggerTeachingCheckIDSkipRes
        {
            get { return _TriggerTeachingCheckIDSkipRes; }
            set { _TriggerTeachingCheckIDSkipRes = value; }
        }

        /// <summary>
        /// A new block starts at 32001, leaving 31009–32000 unassigned. An incoming tag that
        /// matches no member is not bound to any property here, and implementing IExtensible lets
        /// protobuf-net hold such fields in the object's extension storage instead of dropping
        /// them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(32001, IsRequired = false, Name=@"GetOpenSystemIDPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetOpenSystemIDPacket))]
        public GetOpenSystemIDPacket GetOpenSystemIDPacket
        {
            get { return _GetOpenSystemIDPacket; }
            set { _GetOpenSystemIDPacket = value; }
        }

        /// <summary>
        /// Res counterpart of 32001. Every tag in this class is above 2047, so each member's key is
        /// at least three bytes. Only tags up to 2047 give a key value under 16384, which fits in
        /// two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(32002, IsRequired = false, Name=@"GetOpenSystemIDRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetOpenSystemIDRes))]
        public GetOpenSystemIDRes GetOpenSystemIDRes
        {
            get { return _GetOpenSystemIDRes; }
            set { _GetOpenSystemIDRes = value; }
        }

        /// <summary>
        /// 32003/32004 continue the 32001 block in request-then-Res order. Keeping the odd/even
        /// pairing means the reply to any tag n in this class is found at n + 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(32003, IsRequired = false, Name=@"GetActivityIntervalDataPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetActivityIntervalDataPacket))]
        public GetActivityIntervalDataPacket GetActivityIntervalDataPacket
        {
            get { return _GetActivityIntervalDataPacket; }
            set { _GetActivityIntervalDataPacket = value; }
        }

        /// <summary>
        /// Setting this together with another member is not prevented by anything in the class.
        /// protobuf-net writes every non-default member, so an envelope can carry several messages
        /// at once.
        /// </summary>
        [global::ProtoBuf.ProtoMember(32004, IsRequired = false, Name=@"GetActivityIntervalDataRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetActivityIntervalDataRes))]
        public GetActivityIntervalDataRes GetActivityIntervalDataRes
        {
            get { return _GetActivityIntervalDataRes; }
            set { _GetActivityIntervalDataRes = value; }
        }

        /// <summary>
        /// Last pair of the 32001–32006 block, three pairs in all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(32005, IsRequired = false, Name=@"GetHomeBannerPopUpSettingsPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetHomeBannerPopUpSettingsPacket))]
        public GetHomeBannerPopUpSettingsPacket GetHomeBannerPopUpSettingsPacket
        {
            get { return _GetHomeBannerPopUpSettingsPacket; }
            set { _GetHomeBannerPopUpSettingsPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(32006, IsRequired = false, Name=@"GetHomeBannerPopUpSettingsRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetHomeBannerPopUpSettingsRes))]
        public GetHomeBannerPopUpSettingsRes GetHomeBannerPopUpSettingsRes
        {
            get { return _GetHomeBannerPopUpSettingsRes; }
            set { _GetHomeBannerPopUpSettingsRes = value; }
        }

        /// <summary>
        /// The 33001 block has two sub-bands: 33001–33002 here, then 33051–33056. Tags 33003–33050
        /// between them are unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33001, IsRequired = false, Name=@"GetLoginRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetLoginRewardPacket))]
        public GetLoginRewardPacket GetLoginRewardPacket
        {
            get { return _GetLoginRewardPacket; }
            set { _GetLoginRewardPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(33002, IsRequired = false, Name=@"GetLoginRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetLoginRewardRes))]
        public GetLoginRewardRes GetLoginRewardRes
        {
            get { return _GetLoginRewardRes; }
            set { _GetLoginRewardRes = value; }
        }

        /// <summary>
        /// 33051/33052 open the second sub-band. The odd/even pairing restarts at an odd number, so
        /// the Res member again sits one tag above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33051, IsRequired = false, Name=@"SnExchangePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(SnExchangePacket))]
        public SnExchangePacket SnExchangePacket
        {
            get { return _SnExchangePacket; }
            set { _SnExchangePacket = value; }
        }

        [global::ProtoBuf.ProtoMember(33052, IsRequired = false, Name=@"SnExchangeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(SnExchangeRes))]
        public SnExchangeRes SnExchangeRes
        {
            get { return _SnExchangeRes; }
            set { _SnExchangeRes = value; }
        }

        /// <summary>
        /// 33053/33054 follow the same pairing as the rest of this sub-band.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33053, IsRequired = false, Name=@"HomepageBannerPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(HomepageBannerPacket))]
        public HomepageBannerPacket HomepageBannerPacket
        {
            get { return _HomepageBannerPacket; }
            set { _HomepageBannerPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(33054, IsRequired = false, Name=@"HomepageBannerRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(HomepageBannerRes))]
        public HomepageBannerRes HomepageBannerRes
        {
            get { return _HomepageBannerRes; }
            set { _HomepageBannerRes = value; }
        }

        /// <summary>
        /// This member has no Packet suffix, yet it still pairs with GetActivityLoginRewardsRes at
        /// 33056. Suffixes vary across the class, so pairing is read from the tag numbers, not the
        /// names.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33055, IsRequired = false, Name=@"GetActivityLoginRewards", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetActivityLoginRewards))]
        public GetActivityLoginRewards GetActivityLoginRewards
        {
            get { return _GetActivityLoginRewards; }
            set { _GetActivityLoginRewards = value; }
        }

        /// <summary>
        /// Ends the 33001 block. Its two sub-bands hold four pairs in total.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33056, IsRequired = false, Name=@"GetActivityLoginRewardsRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetActivityLoginRewardsRes))]
        public GetActivityLoginRewardsRes GetActivityLoginRewardsRes
        {
            get { return _GetActivityLoginRewardsRes; }
            set { _GetActivityLoginRewardsRes = value; }
        }

        /// <summary>
        /// 34001–34014 is the longest unbroken run here: fourteen members forming seven request/Res
        /// pairs, with each odd tag followed by its reply.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34001, IsRequired = false, Name=@"ExperimentVersion", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentVersion))]
        public ExperimentVersion ExperimentVersion
        {
            get { return _ExperimentVersion; }
            set { _ExperimentVersion = value; }
        }

        [global::ProtoBuf.ProtoMember(34002, IsRequired = false, Name=@"ExperimentVersionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentVersionRes))]
        public ExperimentVersionRes ExperimentVersionRes
        {
            get { return _ExperimentVersionRes; }
            set { _ExperimentVersionRes = value; }
        }

        /// <summary>
        /// 34003/34004 continue the 34001 block. Because each member is a separate field, a client
        /// that knows only part of this block can still parse envelopes using the rest.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34003, IsRequired = false, Name=@"ExperimentSectionList", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentSectionList))]
        public ExperimentSectionList ExperimentSectionList
        {
            get { return _ExperimentSectionList; }
            set { _ExperimentSectionList = value; }
        }

        [global::ProtoBuf.ProtoMember(34004, IsRequired = false, Name=@"ExperimentSectionListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentSectionListRes))]
        public ExperimentSectionListRes ExperimentSectionListRes
        {
            get { return _ExperimentSectionListRes; }
            set { _ExperimentSectionListRes = value; }
        }

        /// <summary>
        /// 34005/34006 sit between the experiment pairs in the same numeric block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34005, IsRequired = false, Name=@"AutoPassReward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(AutoPassReward))]
        public AutoPassReward AutoPassReward
        {
            get { return _AutoPassReward; }
            set { _AutoPassReward = value; }
        }

        [global::ProtoBuf.ProtoMember(34006, IsRequired = false, Name=@"AutoPassRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(AutoPassRewardRes))]
        public AutoPassRewardRes AutoPassRewardRes
        {
            get { return _AutoPassRewardRes; }
            set { _AutoPassRewardRes = value; }
        }

        /// <summary>
        /// 34007/34008 follow the same pattern: the member type matches the property name, and the
        /// Res type takes the next even tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34007, IsRequired = false, Name=@"ExperimentInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentInfo))]
        public ExperimentInfo ExperimentInfo
        {
            get { return _ExperimentInfo; }
            set { _ExperimentInfo = value; }
        }

        [global::ProtoBuf.ProtoMember(34008, IsRequired = false, Name=@"ExperimentInfoRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentInfoRes))]
        public ExperimentInfoRes ExperimentInfoRes
        {
            get { return _ExperimentInfoRes; }
            set { _ExperimentInfoRes = value; }
        }

        /// <summary>
        /// 34009 starts the fighting request/result sequence, which runs as two pairs over
        /// 34009–34012 in that order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34009, IsRequired = false, Name=@"ExperimentFightingRequest", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentFightingRequest))]
        public ExperimentFightingRequest ExperimentFightingRequest
        {
            get { return _ExperimentFightingRequest; }
            set { _ExperimentFightingRequest = value; }
        }

        [global::ProtoBuf.ProtoMember(34010, IsRequired = false, Name=@"ExperimentFightingRequestRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentFightingRequestRes))]
        public ExperimentFightingRequestRes ExperimentFightingRequestRes
        {
            get { return _ExperimentFightingRequestRes; }
            set { _ExperimentFightingRequestRes = value; }
        }

        /// <summary>
        /// 34011/34012 form the second fighting pair. Its tag order matches the order of the two
        /// pairs, not any order of sending, which the class does not enforce.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34011, IsRequired = false, Name=@"ExperimentFightingResult", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentFightingResult))]
        public ExperimentFightingResult ExperimentFightingResult
        {
            get { return _ExperimentFightingResult; }
            set { _ExperimentFightingResult = value; }
        }

        [global::ProtoBuf.ProtoMember(34012, IsRequired = false, Name=@"ExperimentFightingResultRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExperimentFightingResultRes))]
        public ExperimentFightingResultRes ExperimentFightingResultRes
        {
            get { return _ExperimentFightingResultRes; }
            set { _ExperimentFightingResultRes = value; }
        }

        /// <summary>
        /// 34013/34014 close the 34001 block. The next block starts at 35001.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34013, IsRequired = false, Name=@"UseRestore", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(UseRestore))]
        public UseRestore UseRestore
        {
            get { return _UseRestore; }
            set { _UseRestore = value; }
        }

        [global::ProtoBuf.ProtoMember(34014, IsRequired = false, Name=@"UseRestoreRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(UseRestoreRes))]
        public UseRestoreRes UseRestoreRes
        {
            get { return _UseRestoreRes; }
            set { _UseRestoreRes = value; }
        }

        /// <summary>
        /// 35001–35006 holds three pairs. Keys stay three bytes long: 35001 × 8 + 2 = 280010, which
        /// is below 2^21 = 2097152.
        /// </summary>
        [global::ProtoBuf.ProtoMember(35001, IsRequired = false, Name=@"CeremonyQuest", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(CeremonyQuest))]
        public CeremonyQuest CeremonyQuest
        {
            get { return _CeremonyQuest; }
            set { _CeremonyQuest = value; }
        }

        [global::ProtoBuf.ProtoMember(35002, IsRequired = false, Name=@"CeremonyQuestRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(CeremonyQuestRes))]
        public CeremonyQuestRes CeremonyQuestRes
        {
            get { return _CeremonyQuestRes; }
            set { _CeremonyQuestRes = value; }
        }

        /// <summary>
        /// 35003/35004 carry the CQReward messages. The name is kept as written in both the type
        /// and the Name string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(35003, IsRequired = false, Name=@"CQReward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(CQReward))]
        public CQReward CQReward
        {
            get { return _CQReward; }
            set { _CQReward = value; }
        }

        [global::ProtoBuf.ProtoMember(35004, IsRequired = false, Name=@"CQRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(CQRewardRes))]
        public CQRewardRes CQRewardRes
        {
            get { return _CQRewardRes; }
            set { _CQRewardRes = value; }
        }

        /// <summary>
        /// Closes the 35001 block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(35005, IsRequired = false, Name=@"NewbieCeremonyQuest", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(NewbieCeremonyQuest))]
        public NewbieCeremonyQuest NewbieCeremonyQuest
        {
            get { return _NewbieCeremonyQuest; }
            set { _NewbieCeremonyQuest = value; }
        }

        [global::ProtoBuf.ProtoMember(35006, IsRequired = false, Name=@"NewbieCeremonyQuestRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(NewbieCeremonyQuestRes))]
        public NewbieCeremonyQuestRes NewbieCeremonyQuestRes
        {
            get { return _NewbieCeremonyQuestRes; }
            set { _NewbieCeremonyQuestRes = value; }
        }

        /// <summary>
        /// 36001–36008 holds four pairs, each a request at an odd tag followed by its Res.
        /// </summary>
        [global::ProtoBuf.ProtoMember(36001, IsRequired = false, Name=@"GetMonthInfoListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthInfoListPacket))]
        public GetMonthInfoListPacket GetMonthInfoListPacket
        {
            get { return _GetMonthInfoListPacket; }
            set { _GetMonthInfoListPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(36002, IsRequired = false, Name=@"GetMonthInfoListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthInfoListRes))]
        public GetMonthInfoListRes GetMonthInfoListRes
        {
            get { return _GetMonthInfoListRes; }
            set { _GetMonthInfoListRes = value; }
        }

        /// <summary>
        /// 36003/36004 continue the 36001 block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(36003, IsRequired = false, Name=@"GetMonthInfoReward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthInfoReward))]
        public GetMonthInfoReward GetMonthInfoReward
        {
            get { return _GetMonthInfoReward; }
            set { _GetMonthInfoReward = value; }
        }

        [global::ProtoBuf.ProtoMember(36004, IsRequired = false, Name=@"GetMonthInfoRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthInfoRewardRes))]
        public GetMonthInfoRewardRes GetMonthInfoRewardRes
        {
            get { return _GetMonthInfoRewardRes; }
            set { _GetMonthInfoRewardRes = value; }
        }

        /// <summary>
        /// 36005/36006 continue the same pairing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(36005, IsRequired = false, Name=@"GetMonthInfoBuy", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthInfoBuy))]
        public GetMonthInfoBuy GetMonthInfoBuy
        {
            get { return _GetMonthInfoBuy; }
            set { _GetMonthInfoBuy = value; }
        }

        [global::ProtoBuf.ProtoMember(36006, IsRequired = false, Name=@"GetMonthInfoBuyRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthInfoBuyRes))]
        public GetMonthInfoBuyRes GetMonthInfoBuyRes
        {
            get { return _GetMonthInfoBuyRes; }
            set { _GetMonthInfoBuyRes = value; }
        }

        /// <summary>
        /// 36007/36008 end the 36001 block. The next block begins at 37001.
        /// </summary>
        [global::ProtoBuf.ProtoMember(36007, IsRequired = false, Name=@"GetMonthCard", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthCard))]
        public GetMonthCard GetMonthCard
        {
            get { return _GetMonthCard; }
            set { _GetMonthCard = value; }
        }

        [global::ProtoBuf.ProtoMember(36008, IsRequired = false, Name=@"GetMonthCardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetMonthCardRes))]
        public GetMonthCardRes GetMonthCardRes
        {
            get { return _GetMonthCardRes; }
            set { _GetMonthCardRes = value; }
        }

        /// <summary>
        /// 37001–37012 holds six pairs, the second-longest run after the 34001 block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37001, IsRequired = false, Name=@"GetGiftListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetGiftListPacket))]
        public GetGiftListPacket GetGiftListPacket
        {
            get { return _GetGiftListPacket; }
            set { _GetGiftListPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(37002, IsRequired = false, Name=@"GetGiftListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetGiftListRes))]
        public GetGiftListRes GetGiftListRes
        {
            get { return _GetGiftListRes; }
            set { _GetGiftListRes = value; }
        }

        /// <summary>
        /// 37003/37004 continue the 37001 block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37003, IsRequired = false, Name=@"PurchaseGiftPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(PurchaseGiftPacket))]
        public PurchaseGiftPacket PurchaseGiftPacket
        {
            get { return _PurchaseGiftPacket; }
            set { _PurchaseGiftPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(37004, IsRequired = false, Name=@"PurchaseGiftRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(PurchaseGiftRes))]
        public PurchaseGiftRes PurchaseGiftRes
        {
            get { return _PurchaseGiftRes; }
            set { _PurchaseGiftRes = value; }
        }

        /// <summary>
        /// 37005 opens the three grown-up pairs at 37005–37010. They are contiguous, so adding
        /// another pair there would have to go after 37012.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37005, IsRequired = false, Name=@"GetGrownUpPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetGrownUpPacket))]
        public GetGrownUpPacket GetGrownUpPacket
        {
            get { return _GetGrownUpPacket; }
            set { _GetGrownUpPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(37006, IsRequired = false, Name=@"GetGrownUpRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetGrownUpRes))]
        public GetGrownUpRes GetGrownUpRes
        {
            get { return _GetGrownUpRes; }
            set { _GetGrownUpRes = value; }
        }

        /// <summary>
        /// 37007/37008 sit in the middle of the grown-up pairs.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37007, IsRequired = false, Name=@"ReceiveGrownUpRewardsPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ReceiveGrownUpRewardsPacket))]
        public ReceiveGrownUpRewardsPacket ReceiveGrownUpRewardsPacket
        {
            get { return _ReceiveGrownUpRewardsPacket; }
            set { _ReceiveGrownUpRewardsPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(37008, IsRequired = false, Name=@"ReceiveGrownUpRewardsRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ReceiveGrownUpRewardsRes))]
        public ReceiveGrownUpRewardsRes ReceiveGrownUpRewardsRes
        {
            get { return _ReceiveGrownUpRewardsRes; }
            set { _ReceiveGrownUpRewardsRes = value; }
        }

        /// <summary>
        /// 37009/37010 are the last grown-up pair.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37009, IsRequired = false, Name=@"BuyGrownUpProductPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(BuyGrownUpProductPacket))]
        public BuyGrownUpProductPacket BuyGrownUpProductPacket
        {
            get { return _BuyGrownUpProductPacket; }
            set { _BuyGrownUpProductPacket = value; }
        }

        [global::ProtoBuf.ProtoMember(37010, IsRequired = false, Name=@"BuyGrownUpProductRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(BuyGrownUpProductRes))]
        public BuyGrownUpProductRes BuyGrownUpProductRes
        {
            get { return _BuyGrownUpProductRes; }
            set { _BuyGrownUpProductRes = value; }
        }

        /// <summary>
        /// 37011/37012 close the 37001 block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37011, IsRequired = false, Name=@"HomeGiftPackage", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(HomeGiftPackage))]
        public HomeGiftPackage HomeGiftPackage
        {
            get { return _HomeGiftPackage; }
            set { _HomeGiftPackage = value; }
        }

        [global::ProtoBuf.ProtoMember(37012, IsRequired = false, Name=@"HomeGiftPackageRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(HomeGiftPackageRes))]
        public HomeGiftPackageRes HomeGiftPackageRes
        {
            get { return _HomeGiftPackageRes; }
            set { _HomeGiftPackageRes = value; }
        }

        /// <summary>
        /// The alliance block starts at 38101 rather than 38001 and runs through 38116, eight
        /// pairs. Tags 38001–38100 are unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38101, IsRequired = false, Name=@"CheckAllianceBattleState", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(CheckAllianceBattleState))]
        public CheckAllianceBattleState CheckAllianceBattleState
        {
            get { return _CheckAllianceBattleState; }
            set { _CheckAllianceBattleState = value; }
        }

        [global::ProtoBuf.ProtoMember(38102, IsRequired = false, Name=@"CheckAllianceBattleStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(CheckAllianceBattleStateRes))]
        public CheckAllianceBattleStateRes CheckAllianceBattleStateRes
        {
            get { return _CheckAllianceBattleStateRes; }
            set { _CheckAllianceBattleStateRes = value; }
        }

        /// <summary>
        /// 38103/38104 continue the alliance block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38103, IsRequired = false, Name=@"SetAllianceBattleParameter", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(SetAllianceBattleParameter))]
        public SetAllianceBattleParameter SetAllianceBattleParameter
        {
            get { return _SetAllianceBattleParameter; }
            set { _SetAllianceBattleParameter = value; }
        }

        [global::ProtoBuf.ProtoMember(38104, IsRequired = false, Name=@"SetAllianceBattleParameterRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(SetAllianceBattleParameterRes))]
        public SetAllianceBattleParameterRes SetAllianceBattleParameterRes
        {
            get { return _SetAllianceBattleParameterRes; }
            set { _SetAllianceBattleParameterRes = value; }
        }

        /// <summary>
        /// 38105/38106 continue the alliance block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38105, IsRequired = false, Name=@"OpenAllianceBattle", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(OpenAllianceBattle))]
        public OpenAllianceBattle OpenAllianceBattle
        {
            get { return _OpenAllianceBattle; }
            set { _OpenAllianceBattle = value; }
        }

        [global::ProtoBuf.ProtoMember(38106, IsRequired = false, Name=@"OpenAllianceBattleRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(OpenAllianceBattleRes))]
        public OpenAllianceBattleRes OpenAllianceBattleRes
        {
            get { return _OpenAllianceBattleRes; }
            set { _OpenAllianceBattleRes = value; }
        }

        /// <summary>
        /// 38107/38108 continue the alliance block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38107, IsRequired = false, Name=@"BuyAtkAllianceBossTimes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(BuyAtkAllianceBossTimes))]
        public BuyAtkAllianceBossTimes BuyAtkAllianceBossTimes
        {
            get { return _BuyAtkAllianceBossTimes; }
            set { _BuyAtkAllianceBossTimes = value; }
        }

        [global::ProtoBuf.ProtoMember(38108, IsRequired = false, Name=@"BuyAtkAllianceBossTimesRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(BuyAtkAllianceBossTimesRes))]
        public BuyAtkAllianceBossTimesRes BuyAtkAllianceBossTimesRes
        {
            get { return _BuyAtkAllianceBossTimesRes; }
            set { _BuyAtkAllianceBossTimesRes = value; }
        }

        /// <summary>
        /// JoinAllicanceRoom uses the same spelling in the type, the property and the Name string.
        /// Since Name does not reach the binary encoding, only tag 38109 must stay fixed for
        /// existing data to keep parsing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38109, IsRequired = false, Name=@"JoinAllicanceRoom", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(JoinAllicanceRoom))]
        public JoinAllicanceRoom JoinAllicanceRoom
        {
            get { return _JoinAllicanceRoom; }
            set { _JoinAllicanceRoom = value; }
        }

        [global::ProtoBuf.ProtoMember(38110, IsRequired = false, Name=@"JoinAllicanceRoomRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(JoinAllicanceRoomRes))]
        public JoinAllicanceRoomRes JoinAllicanceRoomRes
        {
            get { return _JoinAllicanceRoomRes; }
            set { _JoinAllicanceRoomRes = value; }
        }

        /// <summary>
        /// 38111/38112 follow the join pair in the same block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38111, IsRequired = false, Name=@"ExitAllicanceRoom", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExitAllicanceRoom))]
        public ExitAllicanceRoom ExitAllicanceRoom
        {
            get { return _ExitAllicanceRoom; }
            set { _ExitAllicanceRoom = value; }
        }

        [global::ProtoBuf.ProtoMember(38112, IsRequired = false, Name=@"ExitAllicanceRoomRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ExitAllicanceRoomRes))]
        public ExitAllicanceRoomRes ExitAllicanceRoomRes
        {
            get { return _ExitAllicanceRoomRes; }
            set { _ExitAllicanceRoomRes = value; }
        }

        /// <summary>
        /// 38113/38114 continue the alliance block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38113, IsRequired = false, Name=@"ChangeAllianceUseHeros", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ChangeAllianceUseHeros))]
        public ChangeAllianceUseHeros ChangeAllianceUseHeros
        {
            get { return _ChangeAllianceUseHeros; }
            set { _ChangeAllianceUseHeros = value; }
        }

        [global::ProtoBuf.ProtoMember(38114, IsRequired = false, Name=@"ChangeAllianceUseHerosRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ChangeAllianceUseHerosRes))]
        public ChangeAllianceUseHerosRes ChangeAllianceUseHerosRes
        {
            get { return _ChangeAllianceUseHerosRes; }
            set { _ChangeAllianceUseHerosRes = value; }
        }

        /// <summary>
        /// 38115/38116 close the 38101 block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38115, IsRequired = false, Name=@"GetAllianceBattleRank", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetAllianceBattleRank))]
        public GetAllianceBattleRank GetAllianceBattleRank
        {
            get { return _GetAllianceBattleRank; }
            set { _GetAllianceBattleRank = value; }
        }

        [global::ProtoBuf.ProtoMember(38116, IsRequired = false, Name=@"GetAllianceBattleRankRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(GetAllianceBattleRankRes))]
        public GetAllianceBattleRankRes GetAllianceBattleRankRes
        {
            get { return _GetAllianceBattleRankRes; }
            set { _GetAllianceBattleRankRes = value; }
        }

        /// <summary>
        /// Tag 93301 lies far outside every other block, and no Res member follows it in this
        /// class. Its key is 93301 × 8 + 2 = 746410, still below 2^21, so it also encodes in three
        /// bytes, well under the protobuf tag ceiling of 2^29 − 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(93301, IsRequired = false, Name=@"ChangeAllicanceRoomState", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(ChangeAllicanceRoomState))]
        public ChangeAllicanceRoomState ChangeAllicanceRoomState
        {
            // Like every getter here, this returns the stored reference unchanged, so callers must
            // check whether tag 93301 was present before using it.
            get { return _ChangeAllicanceRoomState; }
            set { _ChangeAllicanceRoomState = value; }
        }
    }
}
