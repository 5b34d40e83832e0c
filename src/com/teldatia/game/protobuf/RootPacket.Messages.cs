/*
 * Defines an envelope that protobuf-net reads and writes. It has four scalar header fields under
 * tags 1 to 4, then one sub-message property per message type, each under its own tag from 1001 up
 * to 99021, grouped roughly by thousands. Every message property starts null and declares null as
 * its DefaultValue, so only messages assigned before serialization reach the wire, each as a
 * length-prefixed block. Nothing here makes the properties exclusive: several can be set at once
 * and each one is written. On reading, fields whose tag the contract does not declare are kept in
 * the extension object instead of being dropped.
 */
namespace com.teldatia.game.protobuf
{
    // The other half of RootPacket: the envelope fields, the backing fields of the properties declared
    // in RootPacket.cs, and one property per message. A request's field number is its packet id and
    // its reply's is that id + 1 (see ePacketFormat_RPS).
    public partial class RootPacket
    {
        /// <summary>
        /// Leaves every field at its initializer: message properties null, packetID and the two
        /// teaching ids 0, and token at its string initializer.
        /// </summary>
        public RootPacket() {}

        /// <summary>
        /// Tag 1 has the one-byte key 08. Example: a value of 1003 writes 08 EB 07, since 1003 = 7
        /// × 128 + 107. A value of 0 equals the DefaultValue and is left out. A negative value
        /// takes ten bytes because TwosComplement does not zigzag-encode.
        /// </summary>
        private int _packetID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"packetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int packetID
        {
            get { return _packetID; }
            set { _packetID = value; }
        }

        /// <summary>
        /// Tag 2 has key 12 and is written as a length-prefixed UTF-8 string. The initializer
        /// matches the DefaultValue, so a token still at that value is skipped on write and is also
        /// what a reader keeps when field 2 is absent.
        /// </summary>
        private string _token = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// Tag 3 has key 18. As with packetID, a zero value is not written, and a missing field
        /// leaves the 0 from the initializer.
        /// </summary>
        private int _teachingActionID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teachingActionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teachingActionID
        {
            get { return _teachingActionID; }
            set { _teachingActionID = value; }
        }

        /// <summary>
        /// Tag 4 has key 20. Tags up to 15 get one-byte keys; every message tag in this file is far
        /// above that and needs two or three key bytes.
        /// </summary>
        private int _teachingCheckID = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"teachingCheckID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teachingCheckID
        {
            get { return _teachingCheckID; }
            set { _teachingCheckID = value; }
        }

        private TriggerTeachingCheckIDCompletePacket _TriggerTeachingCheckIDCompletePacket = null;
        private TriggerTeachingCheckIDCompleteRes _TriggerTeachingCheckIDCompleteRes = null;
        private TriggerTeachingCheckIDSkipPacket _TriggerTeachingCheckIDSkipPacket = null;
        private TriggerTeachingCheckIDSkipRes _TriggerTeachingCheckIDSkipRes = null;
        private GetOpenSystemIDPacket _GetOpenSystemIDPacket = null;
        private GetOpenSystemIDRes _GetOpenSystemIDRes = null;
        private GetActivityIntervalDataPacket _GetActivityIntervalDataPacket = null;
        private GetActivityIntervalDataRes _GetActivityIntervalDataRes = null;
        private GetHomeBannerPopUpSettingsPacket _GetHomeBannerPopUpSettingsPacket = null;
        private GetHomeBannerPopUpSettingsRes _GetHomeBannerPopUpSettingsRes = null;
        private GetLoginRewardPacket _GetLoginRewardPacket = null;
        private GetLoginRewardRes _GetLoginRewardRes = null;
        private SnExchangePacket _SnExchangePacket = null;
        private SnExchangeRes _SnExchangeRes = null;
        private HomepageBannerPacket _HomepageBannerPacket = null;
        private HomepageBannerRes _HomepageBannerRes = null;
        private GetActivityLoginRewards _GetActivityLoginRewards = null;
        private GetActivityLoginRewardsRes _GetActivityLoginRewardsRes = null;
        private ExperimentVersion _ExperimentVersion = null;
        private ExperimentVersionRes _ExperimentVersionRes = null;
        private ExperimentSectionList _ExperimentSectionList = null;
        private ExperimentSectionListRes _ExperimentSectionListRes = null;
        private AutoPassReward _AutoPassReward = null;
        private AutoPassRewardRes _AutoPassRewardRes = null;
        private ExperimentInfo _ExperimentInfo = null;
        private ExperimentInfoRes _ExperimentInfoRes = null;
        private ExperimentFightingRequest _ExperimentFightingRequest = null;
        private ExperimentFightingRequestRes _ExperimentFightingRequestRes = null;
        private ExperimentFightingResult _ExperimentFightingResult = null;
        private ExperimentFightingResultRes _ExperimentFightingResultRes = null;
        private UseRestore _UseRestore = null;
        private UseRestoreRes _UseRestoreRes = null;
        private CeremonyQuest _CeremonyQuest = null;
        private CeremonyQuestRes _CeremonyQuestRes = null;
        private CQReward _CQReward = null;
        private CQRewardRes _CQRewardRes = null;
        private NewbieCeremonyQuest _NewbieCeremonyQuest = null;
        private NewbieCeremonyQuestRes _NewbieCeremonyQuestRes = null;
        private GetMonthInfoListPacket _GetMonthInfoListPacket = null;
        private GetMonthInfoListRes _GetMonthInfoListRes = null;
        private GetMonthInfoReward _GetMonthInfoReward = null;
        private GetMonthInfoRewardRes _GetMonthInfoRewardRes = null;
        private GetMonthInfoBuy _GetMonthInfoBuy = null;
        private GetMonthInfoBuyRes _GetMonthInfoBuyRes = null;
        private GetMonthCard _GetMonthCard = null;
        private GetMonthCardRes _GetMonthCardRes = null;
        private GetGiftListPacket _GetGiftListPacket = null;
        private GetGiftListRes _GetGiftListRes = null;
        private PurchaseGiftPacket _PurchaseGiftPacket = null;
        private PurchaseGiftRes _PurchaseGiftRes = null;
        private GetGrownUpPacket _GetGrownUpPacket = null;
        private GetGrownUpRes _GetGrownUpRes = null;
        private ReceiveGrownUpRewardsPacket _ReceiveGrownUpRewardsPacket = null;
        private ReceiveGrownUpRewardsRes _ReceiveGrownUpRewardsRes = null;
        private BuyGrownUpProductPacket _BuyGrownUpProductPacket = null;
        private BuyGrownUpProductRes _BuyGrownUpProductRes = null;
        private HomeGiftPackage _HomeGiftPackage = null;
        private HomeGiftPackageRes _HomeGiftPackageRes = null;
        private CheckAllianceBattleState _CheckAllianceBattleState = null;
        private CheckAllianceBattleStateRes _CheckAllianceBattleStateRes = null;
        private SetAllianceBattleParameter _SetAllianceBattleParameter = null;
        private SetAllianceBattleParameterRes _SetAllianceBattleParameterRes = null;
        private OpenAllianceBattle _OpenAllianceBattle = null;
        private OpenAllianceBattleRes _OpenAllianceBattleRes = null;
        private BuyAtkAllianceBossTimes _BuyAtkAllianceBossTimes = null;
        private BuyAtkAllianceBossTimesRes _BuyAtkAllianceBossTimesRes = null;
        private JoinAllicanceRoom _JoinAllicanceRoom = null;
        private JoinAllicanceRoomRes _JoinAllicanceRoomRes = null;
        private ExitAllicanceRoom _ExitAllicanceRoom = null;
        private ExitAllicanceRoomRes _ExitAllicanceRoomRes = null;
        private ChangeAllianceUseHeros _ChangeAllianceUseHeros = null;
        private ChangeAllianceUseHerosRes _ChangeAllianceUseHerosRes = null;
        private GetAllianceBattleRank _GetAllianceBattleRank = null;
        private GetAllianceBattleRankRes _GetAllianceBattleRankRes = null;
        private ChangeAllicanceRoomState _ChangeAllicanceRoomState = null;

        /// <summary>
        /// Opens the 1000 block and pairs with VersionControlServerRes at 1002. Tag 1001 encodes as
        /// the two-byte key CA 3E, because 1001 × 8 + 2 = 8010, where 2 is the length-delimited
        /// wire type.
        /// </summary>
        private VersionControlServerPacket _VersionControlServerPacket = null;
        [global::ProtoBuf.ProtoMember(1001, IsRequired = false, Name=@"VersionControlServerPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(VersionControlServerPacket))]
        public VersionControlServerPacket VersionControlServerPacket
        {
            get { return _VersionControlServerPacket; }
            set { _VersionControlServerPacket = value; }
        }

        /// <summary>
        /// Reply slot of that pair, key D2 3E. While null it adds no bytes, because null is both
        /// its initial value and its declared DefaultValue.
        /// </summary>
        private VersionControlServerRes _VersionControlServerRes = null;
        [global::ProtoBuf.ProtoMember(1002, IsRequired = false, Name=@"VersionControlServerRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(VersionControlServerRes))]
        public VersionControlServerRes VersionControlServerRes
        {
            get { return _VersionControlServerRes; }
            set { _VersionControlServerRes = value; }
        }

        /// <summary>
        /// Pairs with LoginRes at 1004 and has key DA 3E. The setter keeps the caller's reference,
        /// so any edits made to that object before serialization are what get written.
        /// </summary>
        private LoginPacket _LoginPacket = null;
        [global::ProtoBuf.ProtoMember(1003, IsRequired = false, Name=@"LoginPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(LoginPacket))]
        public LoginPacket LoginPacket
        {
            get { return _LoginPacket; }
            set { _LoginPacket = value; }
        }

        /// <summary>
        /// Key E2 3E. On reading, protobuf-net stores a new instance here only when field 1004 is
        /// in the input; otherwise the property stays null.
        /// </summary>
        private LoginRes _LoginRes = null;
        [global::ProtoBuf.ProtoMember(1004, IsRequired = false, Name=@"LoginRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(LoginRes))]
        public LoginRes LoginRes
        {
            get { return _LoginRes; }
            set { _LoginRes = value; }
        }

        /// <summary>
        /// Pairs with AccountClientInfoLoginRes at 1006. An assigned but empty instance is still
        /// written: two key bytes plus a zero length byte, three bytes in all.
        /// </summary>
        private AccountClientInfoLoginPacket _AccountClientInfoLoginPacket = null;
        [global::ProtoBuf.ProtoMember(1005, IsRequired = false, Name=@"AccountClientInfoLoginPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AccountClientInfoLoginPacket))]
        public AccountClientInfoLoginPacket AccountClientInfoLoginPacket
        {
            get { return _AccountClientInfoLoginPacket; }
            set { _AccountClientInfoLoginPacket = value; }
        }

        /// <summary>
        /// If the input holds field 1006 twice, protobuf-net merges the second block into the
        /// instance decoded from the first instead of replacing it.
        /// </summary>
        private AccountClientInfoLoginRes _AccountClientInfoLoginRes = null;
        [global::ProtoBuf.ProtoMember(1006, IsRequired = false, Name=@"AccountClientInfoLoginRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AccountClientInfoLoginRes))]
        public AccountClientInfoLoginRes AccountClientInfoLoginRes
        {
            get { return _AccountClientInfoLoginRes; }
            set { _AccountClientInfoLoginRes = value; }
        }

        /// <summary>
        /// Answered at 1008 by AndroidSignCheckRes. Only the tag number identifies it on the wire;
        /// the Name string serves schema output and does not change the bytes.
        /// </summary>
        private AndroidSignCheckPacket _AndroidSignCheckPacket = null;
        [global::ProtoBuf.ProtoMember(1007, IsRequired = false, Name=@"AndroidSignCheckPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AndroidSignCheckPacket))]
        public AndroidSignCheckPacket AndroidSignCheckPacket
        {
            get { return _AndroidSignCheckPacket; }
            set { _AndroidSignCheckPacket = value; }
        }

        /// <summary>
        /// The getter returns whatever is stored and never creates an instance, so code that reads
        /// an unset reply gets null and must check for it.
        /// </summary>
        private AndroidSignCheckRes _AndroidSignCheckRes = null;
        [global::ProtoBuf.ProtoMember(1008, IsRequired = false, Name=@"AndroidSignCheckRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AndroidSignCheckRes))]
        public AndroidSignCheckRes AndroidSignCheckRes
        {
            get { return _AndroidSignCheckRes; }
            set { _AndroidSignCheckRes = value; }
        }

        /// <summary>
        /// Pairs with BindingAccountRes at 1010. Setting it back to null drops it from the next
        /// serialization, since null equals its DefaultValue.
        /// </summary>
        private BindingAccountPacket _BindingAccountPacket = null;
        [global::ProtoBuf.ProtoMember(1009, IsRequired = false, Name=@"BindingAccountPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BindingAccountPacket))]
        public BindingAccountPacket BindingAccountPacket
        {
            get { return _BindingAccountPacket; }
            set { _BindingAccountPacket = value; }
        }

        /// <summary>
        /// Written as key, varint length, then body. A body under 128 bytes needs one length byte;
        /// a 200-byte body needs C8 01, since 200 = 128 + 72.
        /// </summary>
        private BindingAccountRes _BindingAccountRes = null;
        [global::ProtoBuf.ProtoMember(1010, IsRequired = false, Name=@"BindingAccountRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BindingAccountRes))]
        public BindingAccountRes BindingAccountRes
        {
            get { return _BindingAccountRes; }
            set { _BindingAccountRes = value; }
        }

        /// <summary>
        /// An even, reply-side tag. Because IsRequired is false, a packet without field 1012 reads
        /// without error and leaves this property null.
        /// </summary>
        private CheckVersionRes _CheckVersionRes = null;
        [global::ProtoBuf.ProtoMember(1012, IsRequired = false, Name=@"CheckVersionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CheckVersionRes))]
        public CheckVersionRes CheckVersionRes
        {
            get { return _CheckVersionRes; }
            set { _CheckVersionRes = value; }
        }

        /// <summary>
        /// DataFormat.Default makes protobuf-net write this sub-message length-prefixed rather than
        /// as a start/end group, the same as every message slot here.
        /// </summary>
        private CheckFunctionStateRes _CheckFunctionStateRes = null;
        [global::ProtoBuf.ProtoMember(1014, IsRequired = false, Name=@"CheckFunctionStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CheckFunctionStateRes))]
        public CheckFunctionStateRes CheckFunctionStateRes
        {
            get { return _CheckFunctionStateRes; }
            set { _CheckFunctionStateRes = value; }
        }

        /// <summary>
        /// Opens the 2000 block and pairs with GetAccountDataRes at 2002. Tag 2001 still gets a
        /// two-byte key, 8A 7D, because 2001 × 8 + 2 = 16010 is below 16384.
        /// </summary>
        private GetAccountDataPacket _GetAccountDataPacket = null;
        [global::ProtoBuf.ProtoMember(2001, IsRequired = false, Name=@"GetAccountDataPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAccountDataPacket))]
        public GetAccountDataPacket GetAccountDataPacket
        {
            get { return _GetAccountDataPacket; }
            set { _GetAccountDataPacket = value; }
        }

        /// <summary>
        /// Key 92 7D. This stays null unless assigned, so a packet that carries only the request at
        /// 2001 does not carry this field.
        /// </summary>
        private GetAccountDataRes _GetAccountDataRes = null;
        [global::ProtoBuf.ProtoMember(2002, IsRequired = false, Name=@"GetAccountDataRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAccountDataRes))]
        public GetAccountDataRes GetAccountDataRes
        {
            get { return _GetAccountDataRes; }
            set { _GetAccountDataRes = value; }
        }

        /// <summary>
        /// Pairs with SetRepresentativeRes at 2004. The property only stores and returns the
        /// reference; nothing in this class checks the message's contents.
        /// </summary>
        private SetRepresentativePacket _SetRepresentativePacket = null;
        [global::ProtoBuf.ProtoMember(2003, IsRequired = false, Name=@"SetRepresentativePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetRepresentativePacket))]
        public SetRepresentativePacket SetRepresentativePacket
        {
            get { return _SetRepresentativePacket; }
            set { _SetRepresentativePacket = value; }
        }

        /// <summary>
        /// Assigning in code replaces the previous instance outright. Merging into an existing
        /// instance happens only when protobuf-net reads a repeated field 2004.
        /// </summary>
        private SetRepresentativeRes _SetRepresentativeRes = null;
        [global::ProtoBuf.ProtoMember(2004, IsRequired = false, Name=@"SetRepresentativeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetRepresentativeRes))]
        public SetRepresentativeRes SetRepresentativeRes
        {
            get { return _SetRepresentativeRes; }
            set { _SetRepresentativeRes = value; }
        }

        /// <summary>
        /// Request half of the pair that ends at 2006. Both keys are two bytes long, like every tag
        /// from 1001 to 2016 in this file.
        /// </summary>
        private SetNicknamePacket _SetNicknamePacket = null;
        [global::ProtoBuf.ProtoMember(2005, IsRequired = false, Name=@"SetNicknamePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetNicknamePacket))]
        public SetNicknamePacket SetNicknamePacket
        {
            get { return _SetNicknamePacket; }
            set { _SetNicknamePacket = value; }
        }

        /// <summary>
        /// When field 2006 is present, protobuf-net reads its length prefix and decodes exactly
        /// that many following bytes as a SetNicknameRes before storing it here.
        /// </summary>
        private SetNicknameRes _SetNicknameRes = null;
        [global::ProtoBuf.ProtoMember(2006, IsRequired = false, Name=@"SetNicknameRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetNicknameRes))]
        public SetNicknameRes SetNicknameRes
        {
            get { return _SetNicknameRes; }
            set { _SetNicknameRes = value; }
        }

        /// <summary>
        /// Pairs with GetQuestionRes at 2008. Assigning this does not clear any other message
        /// property; the caller decides what else the packet carries.
        /// </summary>
        private GetQuestionPacket _GetQuestionPacket = null;
        [global::ProtoBuf.ProtoMember(2007, IsRequired = false, Name=@"GetQuestionPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetQuestionPacket))]
        public GetQuestionPacket GetQuestionPacket
        {
            get { return _GetQuestionPacket; }
            set { _GetQuestionPacket = value; }
        }

        /// <summary>
        /// default(GetQuestionRes) is null, so the DefaultValue attribute tells protobuf-net to
        /// skip this property whenever it has not been set.
        /// </summary>
        private GetQuestionRes _GetQuestionRes = null;
        [global::ProtoBuf.ProtoMember(2008, IsRequired = false, Name=@"GetQuestionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetQuestionRes))]
        public GetQuestionRes GetQuestionRes
        {
            get { return _GetQuestionRes; }
            set { _GetQuestionRes = value; }
        }

        /// <summary>
        /// Answered by PutQuestionRes at 2010. Declaration order in this file has no effect on the
        /// bytes, because protobuf-net orders fields by tag when writing.
        /// </summary>
        private PutQuestionPacket _PutQuestionPacket = null;
        [global::ProtoBuf.ProtoMember(2009, IsRequired = false, Name=@"PutQuestionPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PutQuestionPacket))]
        public PutQuestionPacket PutQuestionPacket
        {
            get { return _PutQuestionPacket; }
            set { _PutQuestionPacket = value; }
        }

        /// <summary>
        /// A second field 2010 on input is merged into the existing instance: scalar fields inside
        /// take the later value, and repeated fields append.
        /// </summary>
        private PutQuestionRes _PutQuestionRes = null;
        [global::ProtoBuf.ProtoMember(2010, IsRequired = false, Name=@"PutQuestionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PutQuestionRes))]
        public PutQuestionRes PutQuestionRes
        {
            get { return _PutQuestionRes; }
            set { _PutQuestionRes = value; }
        }

        /// <summary>
        /// Pairs with GiftCodeRes at 2012. Renaming the property or its Name string leaves the wire
        /// format unchanged; changing 2011 would stop it matching a peer that uses that number.
        /// </summary>
        private GiftCodePacket _GiftCodePacket = null;
        [global::ProtoBuf.ProtoMember(2011, IsRequired = false, Name=@"GiftCodePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GiftCodePacket))]
        public GiftCodePacket GiftCodePacket
        {
            get { return _GiftCodePacket; }
            set { _GiftCodePacket = value; }
        }

        /// <summary>
        /// Costs nothing while null. An empty GiftCodeRes costs three bytes: two for the key and
        /// one zero length byte.
        /// </summary>
        private GiftCodeRes _GiftCodeRes = null;
        [global::ProtoBuf.ProtoMember(2012, IsRequired = false, Name=@"GiftCodeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GiftCodeRes))]
        public GiftCodeRes GiftCodeRes
        {
            get { return _GiftCodeRes; }
            set { _GiftCodeRes = value; }
        }

        /// <summary>
        /// Request side; SyncPlayerSettingsRes answers at 2014. The object is held by reference, so
        /// sharing it between packets also shares any later edits.
        /// </summary>
        private SyncPlayerSettingsPacket _SyncPlayerSettingsPacket = null;
        [global::ProtoBuf.ProtoMember(2013, IsRequired = false, Name=@"SyncPlayerSettingsPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SyncPlayerSettingsPacket))]
        public SyncPlayerSettingsPacket SyncPlayerSettingsPacket
        {
            get { return _SyncPlayerSettingsPacket; }
            set { _SyncPlayerSettingsPacket = value; }
        }

        /// <summary>
        /// Key F2 7D, from 2014 × 8 + 2 = 16114. It is decoded only when field 2014 arrives and
        /// otherwise left null.
        /// </summary>
        private SyncPlayerSettingsRes _SyncPlayerSettingsRes = null;
        [global::ProtoBuf.ProtoMember(2014, IsRequired = false, Name=@"SyncPlayerSettingsRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SyncPlayerSettingsRes))]
        public SyncPlayerSettingsRes SyncPlayerSettingsRes
        {
            get { return _SyncPlayerSettingsRes; }
            set { _SyncPlayerSettingsRes = value; }
        }

        /// <summary>
        /// Pairs with SwitchShowMySocialIconRes at 2016. Like its partner, it is written only when
        /// non-null.
        /// </summary>
        private SwitchShowMySocialIconPacket _SwitchShowMySocialIconPacket = null;
        [global::ProtoBuf.ProtoMember(2015, IsRequired = false, Name=@"SwitchShowMySocialIconPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SwitchShowMySocialIconPacket))]
        public SwitchShowMySocialIconPacket SwitchShowMySocialIconPacket
        {
            get { return _SwitchShowMySocialIconPacket; }
            set { _SwitchShowMySocialIconPacket = value; }
        }

        /// <summary>
        /// Highest tag in this file with a two-byte key, 82 7E. Every tag from 3001 on needs three
        /// key bytes.
        /// </summary>
        private SwitchShowMySocialIconRes _SwitchShowMySocialIconRes = null;
        [global::ProtoBuf.ProtoMember(2016, IsRequired = false, Name=@"SwitchShowMySocialIconRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SwitchShowMySocialIconRes))]
        public SwitchShowMySocialIconRes SwitchShowMySocialIconRes
        {
            get { return _SwitchShowMySocialIconRes; }
            set { _SwitchShowMySocialIconRes = value; }
        }

        /// <summary>
        /// Opens the 3000 block and pairs with GetAllItemRes at 3002. Its key CA BB 01 takes three
        /// bytes, since 3001 × 8 + 2 = 24010 exceeds 16383.
        /// </summary>
        private GetAllItemPacket _GetAllItemPacket = null;
        [global::ProtoBuf.ProtoMember(3001, IsRequired = false, Name=@"GetAllItemPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllItemPacket))]
        public GetAllItemPacket GetAllItemPacket
        {
            get { return _GetAllItemPacket; }
            set { _GetAllItemPacket = value; }
        }

        /// <summary>
        /// Key D2 BB 01. An empty GetAllItemRes here costs four bytes: three for the key and one
        /// zero length byte.
        /// </summary>
        private GetAllItemRes _GetAllItemRes = null;
        [global::ProtoBuf.ProtoMember(3002, IsRequired = false, Name=@"GetAllItemRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllItemRes))]
        public GetAllItemRes GetAllItemRes
        {
            get { return _GetAllItemRes; }
            set { _GetAllItemRes = value; }
        }

        /// <summary>
        /// Pairs with UseItemRes at 3004. Leaving it null is how a packet omits it; the class keeps
        /// no separate presence flag.
        /// </summary>
        private UseItemPacket _UseItemPacket = null;
        [global::ProtoBuf.ProtoMember(3003, IsRequired = false, Name=@"UseItemPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseItemPacket))]
        public UseItemPacket UseItemPacket
        {
            get { return _UseItemPacket; }
            set { _UseItemPacket = value; }
        }

        /// <summary>
        /// This is non-null only if field 3004 was read from input or the property was assigned in
        /// code.
        /// </summary>
        private UseItemRes _UseItemRes = null;
        [global::ProtoBuf.ProtoMember(3004, IsRequired = false, Name=@"UseItemRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseItemRes))]
        public UseItemRes UseItemRes
        {
            get { return _UseItemRes; }
            set { _UseItemRes = value; }
        }

        /// <summary>
        /// Request half; SelectBoxRes answers at 3006. Because IsRequired is false, its absence
        /// raises no error when the packet is read.
        /// </summary>
        private SelectBoxPacket _SelectBoxPacket = null;
        [global::ProtoBuf.ProtoMember(3005, IsRequired = false, Name=@"SelectBoxPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SelectBoxPacket))]
        public SelectBoxPacket SelectBoxPacket
        {
            get { return _SelectBoxPacket; }
            set { _SelectBoxPacket = value; }
        }

        /// <summary>
        /// On input, protobuf-net builds the SelectBoxRes from its length-prefixed block and
        /// assigns it through this setter.
        /// </summary>
        private SelectBoxRes _SelectBoxRes = null;
        [global::ProtoBuf.ProtoMember(3006, IsRequired = false, Name=@"SelectBoxRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SelectBoxRes))]
        public SelectBoxRes SelectBoxRes
        {
            get { return _SelectBoxRes; }
            set { _SelectBoxRes = value; }
        }

        /// <summary>
        /// Pairs with SellRes at 3008. A 300-byte body would follow its three-byte key with the
        /// two-byte length AC 02.
        /// </summary>
        private SellPacket _SellPacket = null;
        [global::ProtoBuf.ProtoMember(3007, IsRequired = false, Name=@"SellPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SellPacket))]
        public SellPacket SellPacket
        {
            get { return _SellPacket; }
            set { _SellPacket = value; }
        }

        /// <summary>
        /// The getter hands back the stored reference unchanged, so callers must test for null
        /// before reading the reply.
        /// </summary>
        private SellRes _SellRes = null;
        [global::ProtoBuf.ProtoMember(3008, IsRequired = false, Name=@"SellRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SellRes))]
        public SellRes SellRes
        {
            get { return _SellRes; }
            set { _SellRes = value; }
        }

        /// <summary>
        /// Answered by MixItemsRes at 3010. Both stay null in a freshly constructed RootPacket.
        /// </summary>
        private MixItemsPacket _MixItemsPacket = null;
        [global::ProtoBuf.ProtoMember(3009, IsRequired = false, Name=@"MixItemsPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MixItemsPacket))]
        public MixItemsPacket MixItemsPacket
        {
            get { return _MixItemsPacket; }
            set { _MixItemsPacket = value; }
        }

        /// <summary>
        /// Repeated occurrences of field 3010 on input merge into one instance rather than keeping
        /// only the last block.
        /// </summary>
        private MixItemsRes _MixItemsRes = null;
        [global::ProtoBuf.ProtoMember(3010, IsRequired = false, Name=@"MixItemsRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MixItemsRes))]
        public MixItemsRes MixItemsRes
        {
            get { return _MixItemsRes; }
            set { _MixItemsRes = value; }
        }

        /// <summary>
        /// Pairs with ChangeEquipRes at 3012. The setter does not copy, so later changes to the
        /// assigned object appear in the serialized output.
        /// </summary>
        private ChangeEquipPacket _ChangeEquipPacket = null;
        [global::ProtoBuf.ProtoMember(3011, IsRequired = false, Name=@"ChangeEquipPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChangeEquipPacket))]
        public ChangeEquipPacket ChangeEquipPacket
        {
            get { return _ChangeEquipPacket; }
            set { _ChangeEquipPacket = value; }
        }

        /// <summary>
        /// Setting this leaves every other slot untouched, so several messages can travel in one
        /// RootPacket.
        /// </summary>
        private ChangeEquipRes _ChangeEquipRes = null;
        [global::ProtoBuf.ProtoMember(3012, IsRequired = false, Name=@"ChangeEquipRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChangeEquipRes))]
        public ChangeEquipRes ChangeEquipRes
        {
            get { return _ChangeEquipRes; }
            set { _ChangeEquipRes = value; }
        }

        /// <summary>
        /// Pairs with WearAllEquipRes at 3014. It is written as key, length and body only when
        /// assigned.
        /// </summary>
        private WearAllEquipPacket _WearAllEquipPacket = null;
        [global::ProtoBuf.ProtoMember(3013, IsRequired = false, Name=@"WearAllEquipPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WearAllEquipPacket))]
        public WearAllEquipPacket WearAllEquipPacket
        {
            get { return _WearAllEquipPacket; }
            set { _WearAllEquipPacket = value; }
        }

        /// <summary>
        /// Because IsRequired is false, a packet without field 3014 still reads cleanly and leaves
        /// this property null.
        /// </summary>
        private WearAllEquipRes _WearAllEquipRes = null;
        [global::ProtoBuf.ProtoMember(3014, IsRequired = false, Name=@"WearAllEquipRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WearAllEquipRes))]
        public WearAllEquipRes WearAllEquipRes
        {
            get { return _WearAllEquipRes; }
            set { _WearAllEquipRes = value; }
        }

        /// <summary>
        /// Request side of the pair that ends at 3016 with StrengthenEquipRes. It stays out of the
        /// output while null.
        /// </summary>
        private StrengthenEquipPacket _StrengthenEquipPacket = null;
        [global::ProtoBuf.ProtoMember(3015, IsRequired = false, Name=@"StrengthenEquipPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(StrengthenEquipPacket))]
        public StrengthenEquipPacket StrengthenEquipPacket
        {
            get { return _StrengthenEquipPacket; }
            set { _StrengthenEquipPacket = value; }
        }

        /// <summary>
        /// Written as a three-byte key, a varint length and the encoded StrengthenEquipRes body, in
        /// that order.
        /// </summary>
        private StrengthenEquipRes _StrengthenEquipRes = null;
        [global::ProtoBuf.ProtoMember(3016, IsRequired = false, Name=@"StrengthenEquipRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(StrengthenEquipRes))]
        public StrengthenEquipRes StrengthenEquipRes
        {
            get { return _StrengthenEquipRes; }
            set { _StrengthenEquipRes = value; }
        }

        /// <summary>
        /// Pairs with RankUpEquipRes at 3018. Only the tag links it to the wire, so moving this
        /// declaration within the class changes nothing in the output.
        /// </summary>
        private RankUpEquipPacket _RankUpEquipPacket = null;
        [global::ProtoBuf.ProtoMember(3017, IsRequired = false, Name=@"RankUpEquipPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RankUpEquipPacket))]
        public RankUpEquipPacket RankUpEquipPacket
        {
            get { return _RankUpEquipPacket; }
            set { _RankUpEquipPacket = value; }
        }

        /// <summary>
        /// Decoded from field 3018 when present; otherwise it keeps its null initializer.
        /// </summary>
        private RankUpEquipRes _RankUpEquipRes = null;
        [global::ProtoBuf.ProtoMember(3018, IsRequired = false, Name=@"RankUpEquipRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RankUpEquipRes))]
        public RankUpEquipRes RankUpEquipRes
        {
            get { return _RankUpEquipRes; }
            set { _RankUpEquipRes = value; }
        }

        /// <summary>
        /// Answered by UpgradeSkillRes at 3020. A null value means it is not sent and, after a
        /// read, that it was not received.
        /// </summary>
        private UpgradeSkillPacket _UpgradeSkillPacket = null;
        [global::ProtoBuf.ProtoMember(3019, IsRequired = false, Name=@"UpgradeSkillPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpgradeSkillPacket))]
        public UpgradeSkillPacket UpgradeSkillPacket
        {
            get { return _UpgradeSkillPacket; }
            set { _UpgradeSkillPacket = value; }
        }

        /// <summary>
        /// Like every message slot, this stays null until it is assigned in code or decoded from
        /// input.
        /// </summary>
        private UpgradeSkillRes _UpgradeSkillRes = null;
        [global::ProtoBuf.ProtoMember(3020, IsRequired = false, Name=@"UpgradeSkillRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpgradeSkillRes))]
        public UpgradeSkillRes UpgradeSkillRes
        {
            get { return _UpgradeSkillRes; }
            set { _UpgradeSkillRes = value; }
        }

        /// <summary>
        /// Pairs with UpRoleExpRes at 3022. The property keeps no history; each assignment simply
        /// overwrites the stored reference.
        /// </summary>
        private UpRoleExpPacket _UpRoleExpPacket = null;
        [global::ProtoBuf.ProtoMember(3021, IsRequired = false, Name=@"UpRoleExpPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpRoleExpPacket))]
        public UpRoleExpPacket UpRoleExpPacket
        {
            get { return _UpRoleExpPacket; }
            set { _UpRoleExpPacket = value; }
        }

        /// <summary>
        /// A null here means either that field 3022 was absent on input or that the property was
        /// never set.
        /// </summary>
        private UpRoleExpRes _UpRoleExpRes = null;
        [global::ProtoBuf.ProtoMember(3022, IsRequired = false, Name=@"UpRoleExpRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpRoleExpRes))]
        public UpRoleExpRes UpRoleExpRes
        {
            get { return _UpRoleExpRes; }
            set { _UpRoleExpRes = value; }
        }

        /// <summary>
        /// Pairs with OverfulfilRoleRes at 3024. Setting either one does not touch the other.
        /// </summary>
        private OverfulfilRolePacket _OverfulfilRolePacket = null;
        [global::ProtoBuf.ProtoMember(3023, IsRequired = false, Name=@"OverfulfilRolePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OverfulfilRolePacket))]
        public OverfulfilRolePacket OverfulfilRolePacket
        {
            get { return _OverfulfilRolePacket; }
            set { _OverfulfilRolePacket = value; }
        }

        /// <summary>
        /// Three-byte key, like every tag from 3001 upward, so an empty instance costs four bytes
        /// on the wire.
        /// </summary>
        private OverfulfilRoleRes _OverfulfilRoleRes = null;
        [global::ProtoBuf.ProtoMember(3024, IsRequired = false, Name=@"OverfulfilRoleRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OverfulfilRoleRes))]
        public OverfulfilRoleRes OverfulfilRoleRes
        {
            get { return _OverfulfilRoleRes; }
            set { _OverfulfilRoleRes = value; }
        }

        /// <summary>
        /// Pairs with TransferRoleRes at 3026 and is written only when non-null.
        /// </summary>
        private TransferRolePacket _TransferRolePacket = null;
        [global::ProtoBuf.ProtoMember(3025, IsRequired = false, Name=@"TransferRolePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TransferRolePacket))]
        public TransferRolePacket TransferRolePacket
        {
            get { return _TransferRolePacket; }
            set { _TransferRolePacket = value; }
        }

        /// <summary>
        /// The same TransferRoleRes instance may be assigned to two RootPackets; each then
        /// serializes that shared object.
        /// </summary>
        private TransferRoleRes _TransferRoleRes = null;
        [global::ProtoBuf.ProtoMember(3026, IsRequired = false, Name=@"TransferRoleRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TransferRoleRes))]
        public TransferRoleRes TransferRoleRes
        {
            get { return _TransferRoleRes; }
            set { _TransferRoleRes = value; }
        }

        /// <summary>
        /// Answered by SetUseTeamIDRes at 3028. Nothing in this class ties the two together beyond
        /// their adjacent tags.
        /// </summary>
        private SetUseTeamIDPacket _SetUseTeamIDPacket = null;
        [global::ProtoBuf.ProtoMember(3027, IsRequired = false, Name=@"SetUseTeamIDPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetUseTeamIDPacket))]
        public SetUseTeamIDPacket SetUseTeamIDPacket
        {
            get { return _SetUseTeamIDPacket; }
            set { _SetUseTeamIDPacket = value; }
        }

        /// <summary>
        /// Null by default. Nothing here requires it to appear together with its request, or
        /// forbids that.
        /// </summary>
        private SetUseTeamIDRes _SetUseTeamIDRes = null;
        [global::ProtoBuf.ProtoMember(3028, IsRequired = false, Name=@"SetUseTeamIDRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetUseTeamIDRes))]
        public SetUseTeamIDRes SetUseTeamIDRes
        {
            get { return _SetUseTeamIDRes; }
            set { _SetUseTeamIDRes = value; }
        }

        /// <summary>
        /// Pairs with InheritEquipRes at 3030 and is written length-prefixed whenever it is set.
        /// </summary>
        private InheritEquipPacket _InheritEquipPacket = null;
        [global::ProtoBuf.ProtoMember(3029, IsRequired = false, Name=@"InheritEquipPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(InheritEquipPacket))]
        public InheritEquipPacket InheritEquipPacket
        {
            get { return _InheritEquipPacket; }
            set { _InheritEquipPacket = value; }
        }

        /// <summary>
        /// An empty body still marks field 3030 as present, so a reader gets a non-null
        /// InheritEquipRes with default contents.
        /// </summary>
        private InheritEquipRes _InheritEquipRes = null;
        [global::ProtoBuf.ProtoMember(3030, IsRequired = false, Name=@"InheritEquipRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(InheritEquipRes))]
        public InheritEquipRes InheritEquipRes
        {
            get { return _InheritEquipRes; }
            set { _InheritEquipRes = value; }
        }

        /// <summary>
        /// Request side; SetTeamRes answers at 3032. It is assigned by reference and never cloned.
        /// </summary>
        private SetTeamPacket _SetTeamPacket = null;
        [global::ProtoBuf.ProtoMember(3031, IsRequired = false, Name=@"SetTeamPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetTeamPacket))]
        public SetTeamPacket SetTeamPacket
        {
            get { return _SetTeamPacket; }
            set { _SetTeamPacket = value; }
        }

        /// <summary>
        /// Length-prefixed like every sub-message in this class. The prefix counts only the body
        /// bytes that follow it.
        /// </summary>
        private SetTeamRes _SetTeamRes = null;
        [global::ProtoBuf.ProtoMember(3032, IsRequired = false, Name=@"SetTeamRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetTeamRes))]
        public SetTeamRes SetTeamRes
        {
            get { return _SetTeamRes; }
            set { _SetTeamRes = value; }
        }

        /// <summary>
        /// The tag alone decides which property a message lands in when read; where field 3034 sits
        /// among other fields in the input does not matter.
        /// </summary>
        private GetAllRoleRes _GetAllRoleRes = null;
        [global::ProtoBuf.ProtoMember(3034, IsRequired = false, Name=@"GetAllRoleRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllRoleRes))]
        public GetAllRoleRes GetAllRoleRes
        {
            get { return _GetAllRoleRes; }
            set { _GetAllRoleRes = value; }
        }

        /// <summary>
        /// Non-null means field 3036 was read or the property was assigned; this class keeps no
        /// other record of presence.
        /// </summary>
        private GetAllEquipRes _GetAllEquipRes = null;
        [global::ProtoBuf.ProtoMember(3036, IsRequired = false, Name=@"GetAllEquipRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllEquipRes))]
        public GetAllEquipRes GetAllEquipRes
        {
            get { return _GetAllEquipRes; }
            set { _GetAllEquipRes = value; }
        }

        /// <summary>
        /// Opens the 4000 block and pairs with FightingResultRes at 4002. Tag 4001 encodes as the
        /// key 8A FA 01.
        /// </summary>
        private FightingResultPacket _FightingResultPacket = null;
        [global::ProtoBuf.ProtoMember(4001, IsRequired = false, Name=@"FightingResultPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FightingResultPacket))]
        public FightingResultPacket FightingResultPacket
        {
            get { return _FightingResultPacket; }
            set { _FightingResultPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. It stays null in a packet that carries only the request.
        /// </summary>
        private FightingResultRes _FightingResultRes = null;
        [global::ProtoBuf.ProtoMember(4002, IsRequired = false, Name=@"FightingResultRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FightingResultRes))]
        public FightingResultRes FightingResultRes
        {
            get { return _FightingResultRes; }
            set { _FightingResultRes = value; }
        }

        /// <summary>
        /// Answered at 4004 by GetAreaByDifficultyRes. Both are written only when assigned.
        /// </summary>
        private GetAreaByDifficultyPacket _GetAreaByDifficultyPacket = null;
        [global::ProtoBuf.ProtoMember(4003, IsRequired = false, Name=@"GetAreaByDifficultyPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAreaByDifficultyPacket))]
        public GetAreaByDifficultyPacket GetAreaByDifficultyPacket
        {
            get { return _GetAreaByDifficultyPacket; }
            set { _GetAreaByDifficultyPacket = value; }
        }

        /// <summary>
        /// Decoded only when field 4004 is present in the input; otherwise left null.
        /// </summary>
        private GetAreaByDifficultyRes _GetAreaByDifficultyRes = null;
        [global::ProtoBuf.ProtoMember(4004, IsRequired = false, Name=@"GetAreaByDifficultyRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAreaByDifficultyRes))]
        public GetAreaByDifficultyRes GetAreaByDifficultyRes
        {
            get { return _GetAreaByDifficultyRes; }
            set { _GetAreaByDifficultyRes = value; }
        }

        /// <summary>
        /// Pairs with GetSectionByAreaRes at 4006. The setter stores the given reference without
        /// copying it.
        /// </summary>
        private GetSectionByAreaPacket _GetSectionByAreaPacket = null;
        [global::ProtoBuf.ProtoMember(4005, IsRequired = false, Name=@"GetSectionByAreaPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetSectionByAreaPacket))]
        public GetSectionByAreaPacket GetSectionByAreaPacket
        {
            get { return _GetSectionByAreaPacket; }
            set { _GetSectionByAreaPacket = value; }
        }

        /// <summary>
        /// A 1000-byte body here would carry the two-byte length prefix E8 07 after its three-byte
        /// key.
        /// </summary>
        private GetSectionByAreaRes _GetSectionByAreaRes = null;
        [global::ProtoBuf.ProtoMember(4006, IsRequired = false, Name=@"GetSectionByAreaRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetSectionByAreaRes))]
        public GetSectionByAreaRes GetSectionByAreaRes
        {
            get { return _GetSectionByAreaRes; }
            set { _GetSectionByAreaRes = value; }
        }

        /// <summary>
        /// Request half; ReceiveMapBonusRes sits at 4008. A null value keeps it out of the output.
        /// </summary>
        private ReceiveMapBonusPacket _ReceiveMapBonusPacket = null;
        [global::ProtoBuf.ProtoMember(4007, IsRequired = false, Name=@"ReceiveMapBonusPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveMapBonusPacket))]
        public ReceiveMapBonusPacket ReceiveMapBonusPacket
        {
            get { return _ReceiveMapBonusPacket; }
            set { _ReceiveMapBonusPacket = value; }
        }

        /// <summary>
        /// If field 4008 arrives twice, the second block is merged into the instance built from the
        /// first.
        /// </summary>
        private ReceiveMapBonusRes _ReceiveMapBonusRes = null;
        [global::ProtoBuf.ProtoMember(4008, IsRequired = false, Name=@"ReceiveMapBonusRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveMapBonusRes))]
        public ReceiveMapBonusRes ReceiveMapBonusRes
        {
            get { return _ReceiveMapBonusRes; }
            set { _ReceiveMapBonusRes = value; }
        }

        /// <summary>
        /// Pairs with ReceiveStarRewardRes at 4010. Even an empty instance costs four bytes once
        /// assigned.
        /// </summary>
        private ReceiveStarRewardPacket _ReceiveStarRewardPacket = null;
        [global::ProtoBuf.ProtoMember(4009, IsRequired = false, Name=@"ReceiveStarRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveStarRewardPacket))]
        public ReceiveStarRewardPacket ReceiveStarRewardPacket
        {
            get { return _ReceiveStarRewardPacket; }
            set { _ReceiveStarRewardPacket = value; }
        }

        /// <summary>
        /// The getter never creates a ReceiveStarRewardRes, so an unset reply reads as null.
        /// </summary>
        private ReceiveStarRewardRes _ReceiveStarRewardRes = null;
        [global::ProtoBuf.ProtoMember(4010, IsRequired = false, Name=@"ReceiveStarRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveStarRewardRes))]
        public ReceiveStarRewardRes ReceiveStarRewardRes
        {
            get { return _ReceiveStarRewardRes; }
            set { _ReceiveStarRewardRes = value; }
        }

        /// <summary>
        /// Answered by SweepSectionRes at 4012. Assigning it does not clear any other message slot.
        /// </summary>
        private SweepSectionPacket _SweepSectionPacket = null;
        [global::ProtoBuf.ProtoMember(4011, IsRequired = false, Name=@"SweepSectionPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SweepSectionPacket))]
        public SweepSectionPacket SweepSectionPacket
        {
            get { return _SweepSectionPacket; }
            set { _SweepSectionPacket = value; }
        }

        /// <summary>
        /// Because IsRequired is false, an input without field 4012 decodes without error.
        /// </summary>
        private SweepSectionRes _SweepSectionRes = null;
        [global::ProtoBuf.ProtoMember(4012, IsRequired = false, Name=@"SweepSectionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SweepSectionRes))]
        public SweepSectionRes SweepSectionRes
        {
            get { return _SweepSectionRes; }
            set { _SweepSectionRes = value; }
        }

        /// <summary>
        /// Pairs with GetLastSectionRes at 4014 and is written length-prefixed when set.
        /// </summary>
        private GetLastSectionPacket _GetLastSectionPacket = null;
        [global::ProtoBuf.ProtoMember(4013, IsRequired = false, Name=@"GetLastSectionPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetLastSectionPacket))]
        public GetLastSectionPacket GetLastSectionPacket
        {
            get { return _GetLastSectionPacket; }
            set { _GetLastSectionPacket = value; }
        }

        /// <summary>
        /// Reply slot of that pair. It is null unless decoded or assigned.
        /// </summary>
        private GetLastSectionRes _GetLastSectionRes = null;
        [global::ProtoBuf.ProtoMember(4014, IsRequired = false, Name=@"GetLastSectionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetLastSectionRes))]
        public GetLastSectionRes GetLastSectionRes
        {
            get { return _GetLastSectionRes; }
            set { _GetLastSectionRes = value; }
        }

        /// <summary>
        /// Request side; GetAllSpecialStageRes answers at 4016. Only the tag, not the Name string,
        /// reaches the wire.
        /// </summary>
        private GetAllSpecialStage _GetAllSpecialStage = null;
        [global::ProtoBuf.ProtoMember(4015, IsRequired = false, Name=@"GetAllSpecialStage", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllSpecialStage))]
        public GetAllSpecialStage GetAllSpecialStage
        {
            get { return _GetAllSpecialStage; }
            set { _GetAllSpecialStage = value; }
        }

        /// <summary>
        /// Reply slot at 4016. Setting it back to null drops it from the output.
        /// </summary>
        private GetAllSpecialStageRes _GetAllSpecialStageRes = null;
        [global::ProtoBuf.ProtoMember(4016, IsRequired = false, Name=@"GetAllSpecialStageRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllSpecialStageRes))]
        public GetAllSpecialStageRes GetAllSpecialStageRes
        {
            get { return _GetAllSpecialStageRes; }
            set { _GetAllSpecialStageRes = value; }
        }

        /// <summary>
        /// Pairs with ExtraRefreshLimitItemRes at 4018 and is held by reference.
        /// </summary>
        private ExtraRefreshLimitItemPacket _ExtraRefreshLimitItemPacket = null;
        [global::ProtoBuf.ProtoMember(4017, IsRequired = false, Name=@"ExtraRefreshLimitItemPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ExtraRefreshLimitItemPacket))]
        public ExtraRefreshLimitItemPacket ExtraRefreshLimitItemPacket
        {
            get { return _ExtraRefreshLimitItemPacket; }
            set { _ExtraRefreshLimitItemPacket = value; }
        }

        /// <summary>
        /// Decoded from field 4018 when present, and merged if that field repeats.
        /// </summary>
        private ExtraRefreshLimitItemRes _ExtraRefreshLimitItemRes = null;
        [global::ProtoBuf.ProtoMember(4018, IsRequired = false, Name=@"ExtraRefreshLimitItemRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ExtraRefreshLimitItemRes))]
        public ExtraRefreshLimitItemRes ExtraRefreshLimitItemRes
        {
            get { return _ExtraRefreshLimitItemRes; }
            set { _ExtraRefreshLimitItemRes = value; }
        }

        /// <summary>
        /// Its even partner at 4020 is FightingResponseRes, whose name does not follow the
        /// Packet/Res pattern; the pairing rests on the tag numbers alone.
        /// </summary>
        private FightingRequestPacket _FightingRequestPacket = null;
        [global::ProtoBuf.ProtoMember(4019, IsRequired = false, Name=@"FightingRequestPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FightingRequestPacket))]
        public FightingRequestPacket FightingRequestPacket
        {
            get { return _FightingRequestPacket; }
            set { _FightingRequestPacket = value; }
        }

        /// <summary>
        /// Reply slot at 4020. Its null default keeps it absent unless assigned.
        /// </summary>
        private FightingResponseRes _FightingResponseRes = null;
        [global::ProtoBuf.ProtoMember(4020, IsRequired = false, Name=@"FightingResponseRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FightingResponseRes))]
        public FightingResponseRes FightingResponseRes
        {
            get { return _FightingResponseRes; }
            set { _FightingResponseRes = value; }
        }

        /// <summary>
        /// Pairs with GetAllStageByDifficultyRes at 4022. The two are independent properties;
        /// nothing checks that they match.
        /// </summary>
        private GetAllStageByDifficultyPacket _GetAllStageByDifficultyPacket = null;
        [global::ProtoBuf.ProtoMember(4021, IsRequired = false, Name=@"GetAllStageByDifficultyPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllStageByDifficultyPacket))]
        public GetAllStageByDifficultyPacket GetAllStageByDifficultyPacket
        {
            get { return _GetAllStageByDifficultyPacket; }
            set { _GetAllStageByDifficultyPacket = value; }
        }

        /// <summary>
        /// Decoded only when field 4022 appears. A repeated field merges into the same instance.
        /// </summary>
        private GetAllStageByDifficultyRes _GetAllStageByDifficultyRes = null;
        [global::ProtoBuf.ProtoMember(4022, IsRequired = false, Name=@"GetAllStageByDifficultyRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllStageByDifficultyRes))]
        public GetAllStageByDifficultyRes GetAllStageByDifficultyRes
        {
            get { return _GetAllStageByDifficultyRes; }
            set { _GetAllStageByDifficultyRes = value; }
        }

        /// <summary>
        /// Request half at 4023 although its type name has no Packet suffix;
        /// GetSectionLimitItemAmountRes answers at 4024.
        /// </summary>
        private GetSectionLimitItemAmount _GetSectionLimitItemAmount = null;
        [global::ProtoBuf.ProtoMember(4023, IsRequired = false, Name=@"GetSectionLimitItemAmount", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetSectionLimitItemAmount))]
        public GetSectionLimitItemAmount GetSectionLimitItemAmount
        {
            get { return _GetSectionLimitItemAmount; }
            set { _GetSectionLimitItemAmount = value; }
        }

        /// <summary>
        /// Reply slot at 4024, written only when non-null.
        /// </summary>
        private GetSectionLimitItemAmountRes _GetSectionLimitItemAmountRes = null;
        [global::ProtoBuf.ProtoMember(4024, IsRequired = false, Name=@"GetSectionLimitItemAmountRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetSectionLimitItemAmountRes))]
        public GetSectionLimitItemAmountRes GetSectionLimitItemAmountRes
        {
            get { return _GetSectionLimitItemAmountRes; }
            set { _GetSectionLimitItemAmountRes = value; }
        }

        /// <summary>
        /// Another request type without a Packet suffix; its reply, GetAllActivityStageRes, sits at
        /// 4025 + 1.
        /// </summary>
        private GetAllActivityStage _GetAllActivityStage = null;
        [global::ProtoBuf.ProtoMember(4025, IsRequired = false, Name=@"GetAllActivityStage", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllActivityStage))]
        public GetAllActivityStage GetAllActivityStage
        {
            get { return _GetAllActivityStage; }
            set { _GetAllActivityStage = value; }
        }

        /// <summary>
        /// Reply slot at 4026. The getter returns null until it is decoded or assigned.
        /// </summary>
        private GetAllActivityStageRes _GetAllActivityStageRes = null;
        [global::ProtoBuf.ProtoMember(4026, IsRequired = false, Name=@"GetAllActivityStageRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllActivityStageRes))]
        public GetAllActivityStageRes GetAllActivityStageRes
        {
            get { return _GetAllActivityStageRes; }
            set { _GetAllActivityStageRes = value; }
        }

        /// <summary>
        /// Even tag 4028, reply side. Setting it leaves the other 4000-block slots untouched.
        /// </summary>
        private BattleDataResultRes _BattleDataResultRes = null;
        [global::ProtoBuf.ProtoMember(4028, IsRequired = false, Name=@"BattleDataResultRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BattleDataResultRes))]
        public BattleDataResultRes BattleDataResultRes
        {
            get { return _BattleDataResultRes; }
            set { _BattleDataResultRes = value; }
        }

        /// <summary>
        /// Opens the 5000 block and pairs with GetStoreListRes at 5002. Its key is CA B8 02, from
        /// 5001 × 8 + 2 = 40010.
        /// </summary>
        private GetStoreListPacket _GetStoreListPacket = null;
        [global::ProtoBuf.ProtoMember(5001, IsRequired = false, Name=@"GetStoreListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetStoreListPacket))]
        public GetStoreListPacket GetStoreListPacket
        {
            get { return _GetStoreListPacket; }
            set { _GetStoreListPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. A null value keeps it off the wire entirely.
        /// </summary>
        private GetStoreListRes _GetStoreListRes = null;
        [global::ProtoBuf.ProtoMember(5002, IsRequired = false, Name=@"GetStoreListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetStoreListRes))]
        public GetStoreListRes GetStoreListRes
        {
            get { return _GetStoreListRes; }
            set { _GetStoreListRes = value; }
        }

        /// <summary>
        /// Pairs with BuyProductRes at 5004. The setter keeps the caller's object rather than a
        /// copy.
        /// </summary>
        private BuyProductPacket _BuyProductPacket = null;
        [global::ProtoBuf.ProtoMember(5003, IsRequired = false, Name=@"BuyProductPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyProductPacket))]
        public BuyProductPacket BuyProductPacket
        {
            get { return _BuyProductPacket; }
            set { _BuyProductPacket = value; }
        }

        /// <summary>
        /// Decoded from field 5004 when present; a second occurrence merges into the first.
        /// </summary>
        private BuyProductRes _BuyProductRes = null;
        [global::ProtoBuf.ProtoMember(5004, IsRequired = false, Name=@"BuyProductRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyProductRes))]
        public BuyProductRes BuyProductRes
        {
            get { return _BuyProductRes; }
            set { _BuyProductRes = value; }
        }

        /// <summary>
        /// Request side; StoreResetRes answers at 5006. It is written only when assigned.
        /// </summary>
        private StoreResetPacket _StoreResetPacket = null;
        [global::ProtoBuf.ProtoMember(5005, IsRequired = false, Name=@"StoreResetPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(StoreResetPacket))]
        public StoreResetPacket StoreResetPacket
        {
            get { return _StoreResetPacket; }
            set { _StoreResetPacket = value; }
        }

        /// <summary>
        /// Because IsRequired is false, its absence on input is not an error and leaves null here.
        /// </summary>
        private StoreResetRes _StoreResetRes = null;
        [global::ProtoBuf.ProtoMember(5006, IsRequired = false, Name=@"StoreResetRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(StoreResetRes))]
        public StoreResetRes StoreResetRes
        {
            get { return _StoreResetRes; }
            set { _StoreResetRes = value; }
        }

        /// <summary>
        /// Pairs with GetCFRewardRes at 5008. Only the tag number identifies it in the encoded
        /// bytes.
        /// </summary>
        private GetCFRewardPacket _GetCFRewardPacket = null;
        [global::ProtoBuf.ProtoMember(5007, IsRequired = false, Name=@"GetCFRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetCFRewardPacket))]
        public GetCFRewardPacket GetCFRewardPacket
        {
            get { return _GetCFRewardPacket; }
            set { _GetCFRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 5008. An empty instance still shows up as present after a round trip.
        /// </summary>
        private GetCFRewardRes _GetCFRewardRes = null;
        [global::ProtoBuf.ProtoMember(5008, IsRequired = false, Name=@"GetCFRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetCFRewardRes))]
        public GetCFRewardRes GetCFRewardRes
        {
            get { return _GetCFRewardRes; }
            set { _GetCFRewardRes = value; }
        }

        /// <summary>
        /// Pairs with GetStoreTypeListRes at 5010. Assigning it replaces any earlier instance
        /// outright.
        /// </summary>
        private GetStoreTypeListPacket _GetStoreTypeListPacket = null;
        [global::ProtoBuf.ProtoMember(5009, IsRequired = false, Name=@"GetStoreTypeListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetStoreTypeListPacket))]
        public GetStoreTypeListPacket GetStoreTypeListPacket
        {
            get { return _GetStoreTypeListPacket; }
            set { _GetStoreTypeListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 5010. Callers must check for null, since the getter does no lazy creation.
        /// </summary>
        private GetStoreTypeListRes _GetStoreTypeListRes = null;
        [global::ProtoBuf.ProtoMember(5010, IsRequired = false, Name=@"GetStoreTypeListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetStoreTypeListRes))]
        public GetStoreTypeListRes GetStoreTypeListRes
        {
            get { return _GetStoreTypeListRes; }
            set { _GetStoreTypeListRes = value; }
        }

        /// <summary>
        /// Opens the 6000 block and pairs with GetAllCostumeRes at 6002. Its key is 8A F7 02, from
        /// 6001 × 8 + 2 = 48010.
        /// </summary>
        private GetAllCostumePacket _GetAllCostumePacket = null;
        [global::ProtoBuf.ProtoMember(6001, IsRequired = false, Name=@"GetAllCostumePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllCostumePacket))]
        public GetAllCostumePacket GetAllCostumePacket
        {
            get { return _GetAllCostumePacket; }
            set { _GetAllCostumePacket = value; }
        }

        /// <summary>
        /// Reply half of that pair, decoded only when field 6002 is present.
        /// </summary>
        private GetAllCostumeRes _GetAllCostumeRes = null;
        [global::ProtoBuf.ProtoMember(6002, IsRequired = false, Name=@"GetAllCostumeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllCostumeRes))]
        public GetAllCostumeRes GetAllCostumeRes
        {
            get { return _GetAllCostumeRes; }
            set { _GetAllCostumeRes = value; }
        }

        /// <summary>
        /// Pairs with BuyCostumeRes at 6004. It is written as key, varint length and body.
        /// </summary>
        private BuyCostumePacket _BuyCostumePacket = null;
        [global::ProtoBuf.ProtoMember(6003, IsRequired = false, Name=@"BuyCostumePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyCostumePacket))]
        public BuyCostumePacket BuyCostumePacket
        {
            get { return _BuyCostumePacket; }
            set { _BuyCostumePacket = value; }
        }

        /// <summary>
        /// Reply slot at 6004. Setting it to null removes it from the next serialization.
        /// </summary>
        private BuyCostumeRes _BuyCostumeRes = null;
        [global::ProtoBuf.ProtoMember(6004, IsRequired = false, Name=@"BuyCostumeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyCostumeRes))]
        public BuyCostumeRes BuyCostumeRes
        {
            get { return _BuyCostumeRes; }
            set { _BuyCostumeRes = value; }
        }

        /// <summary>
        /// Request side; UseCostumeRes answers at 6006. Stored by reference, so it is shared with
        /// the caller.
        /// </summary>
        private UseCostumePacket _UseCostumePacket = null;
        [global::ProtoBuf.ProtoMember(6005, IsRequired = false, Name=@"UseCostumePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseCostumePacket))]
        public UseCostumePacket UseCostumePacket
        {
            get { return _UseCostumePacket; }
            set { _UseCostumePacket = value; }
        }

        /// <summary>
        /// Reply slot at 6006. A repeated field 6006 merges into one instance on read.
        /// </summary>
        private UseCostumeRes _UseCostumeRes = null;
        [global::ProtoBuf.ProtoMember(6006, IsRequired = false, Name=@"UseCostumeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseCostumeRes))]
        public UseCostumeRes UseCostumeRes
        {
            get { return _UseCostumeRes; }
            set { _UseCostumeRes = value; }
        }

        /// <summary>
        /// Pairs with GetWearCostumeRes at 6008. It stays null unless assigned.
        /// </summary>
        private GetWearCostumePacket _GetWearCostumePacket = null;
        [global::ProtoBuf.ProtoMember(6007, IsRequired = false, Name=@"GetWearCostumePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWearCostumePacket))]
        public GetWearCostumePacket GetWearCostumePacket
        {
            get { return _GetWearCostumePacket; }
            set { _GetWearCostumePacket = value; }
        }

        /// <summary>
        /// Reply slot at 6008. Because IsRequired is false, it is never demanded on input.
        /// </summary>
        private GetWearCostumeRes _GetWearCostumeRes = null;
        [global::ProtoBuf.ProtoMember(6008, IsRequired = false, Name=@"GetWearCostumeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWearCostumeRes))]
        public GetWearCostumeRes GetWearCostumeRes
        {
            get { return _GetWearCostumeRes; }
            set { _GetWearCostumeRes = value; }
        }

        /// <summary>
        /// Pairs with GetCostumeShowRes at 6010 and is written only when non-null.
        /// </summary>
        private GetCostumeShowPacket _GetCostumeShowPacket = null;
        [global::ProtoBuf.ProtoMember(6009, IsRequired = false, Name=@"GetCostumeShowPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetCostumeShowPacket))]
        public GetCostumeShowPacket GetCostumeShowPacket
        {
            get { return _GetCostumeShowPacket; }
            set { _GetCostumeShowPacket = value; }
        }

        /// <summary>
        /// Reply slot at 6010, closing the 6000 block. An empty instance costs four bytes.
        /// </summary>
        private GetCostumeShowRes _GetCostumeShowRes = null;
        [global::ProtoBuf.ProtoMember(6010, IsRequired = false, Name=@"GetCostumeShowRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetCostumeShowRes))]
        public GetCostumeShowRes GetCostumeShowRes
        {
            get { return _GetCostumeShowRes; }
            set { _GetCostumeShowRes = value; }
        }

        /// <summary>
        /// Opens the 7000 block and pairs with DrawNewRes at 7002. Its key is CA B5 03, from 7001 ×
        /// 8 + 2 = 56010.
        /// </summary>
        private DrawNewPacket _DrawNewPacket = null;
        [global::ProtoBuf.ProtoMember(7001, IsRequired = false, Name=@"DrawNewPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DrawNewPacket))]
        public DrawNewPacket DrawNewPacket
        {
            get { return _DrawNewPacket; }
            set { _DrawNewPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. Assigning it does not affect the request slot.
        /// </summary>
        private DrawNewRes _DrawNewRes = null;
        [global::ProtoBuf.ProtoMember(7002, IsRequired = false, Name=@"DrawNewRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DrawNewRes))]
        public DrawNewRes DrawNewRes
        {
            get { return _DrawNewRes; }
            set { _DrawNewRes = value; }
        }

        /// <summary>
        /// Pairs with GetDrawMachineDataNewRes at 7004. Only its tag, not its declaration position,
        /// matters to the encoding.
        /// </summary>
        private GetDrawMachineDataNewPacket _GetDrawMachineDataNewPacket = null;
        [global::ProtoBuf.ProtoMember(7003, IsRequired = false, Name=@"GetDrawMachineDataNewPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetDrawMachineDataNewPacket))]
        public GetDrawMachineDataNewPacket GetDrawMachineDataNewPacket
        {
            get { return _GetDrawMachineDataNewPacket; }
            set { _GetDrawMachineDataNewPacket = value; }
        }

        /// <summary>
        /// Reply slot at 7004, decoded only when that field appears in the input.
        /// </summary>
        private GetDrawMachineDataNewRes _GetDrawMachineDataNewRes = null;
        [global::ProtoBuf.ProtoMember(7004, IsRequired = false, Name=@"GetDrawMachineDataNewRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetDrawMachineDataNewRes))]
        public GetDrawMachineDataNewRes GetDrawMachineDataNewRes
        {
            get { return _GetDrawMachineDataNewRes; }
            set { _GetDrawMachineDataNewRes = value; }
        }

        /// <summary>
        /// Even tag 7006, reply side. It is written length-prefixed when set and skipped when null.
        /// </summary>
        private DrawRes _DrawRes = null;
        [global::ProtoBuf.ProtoMember(7006, IsRequired = false, Name=@"DrawRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DrawRes))]
        public DrawRes DrawRes
        {
            get { return _DrawRes; }
            set { _DrawRes = value; }
        }

        /// <summary>
        /// Even tag 7008, reply side. The getter returns the stored reference or null.
        /// </summary>
        private GetDrawMachineRes _GetDrawMachineRes = null;
        [global::ProtoBuf.ProtoMember(7008, IsRequired = false, Name=@"GetDrawMachineRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetDrawMachineRes))]
        public GetDrawMachineRes GetDrawMachineRes
        {
            get { return _GetDrawMachineRes; }
            set { _GetDrawMachineRes = value; }
        }

        /// <summary>
        /// Opens the 8000 block and pairs with GetFriendListRes at 8002. Its key is 8A F4 03, from
        /// 8001 × 8 + 2 = 64010.
        /// </summary>
        private GetFriendListPacket _GetFriendListPacket = null;
        [global::ProtoBuf.ProtoMember(8001, IsRequired = false, Name=@"GetFriendListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetFriendListPacket))]
        public GetFriendListPacket GetFriendListPacket
        {
            get { return _GetFriendListPacket; }
            set { _GetFriendListPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. Bodies longer than 127 bytes need a two-byte length prefix.
        /// </summary>
        private GetFriendListRes _GetFriendListRes = null;
        [global::ProtoBuf.ProtoMember(8002, IsRequired = false, Name=@"GetFriendListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetFriendListRes))]
        public GetFriendListRes GetFriendListRes
        {
            get { return _GetFriendListRes; }
            set { _GetFriendListRes = value; }
        }

        /// <summary>
        /// Pairs with FriendDetailRes at 8004. The setter neither copies nor validates.
        /// </summary>
        private FriendDetailPacket _FriendDetailPacket = null;
        [global::ProtoBuf.ProtoMember(8003, IsRequired = false, Name=@"FriendDetailPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FriendDetailPacket))]
        public FriendDetailPacket FriendDetailPacket
        {
            get { return _FriendDetailPacket; }
            set { _FriendDetailPacket = value; }
        }

        /// <summary>
        /// Reply slot at 8004. A second field 8004 on input is merged into this instance.
        /// </summary>
        private FriendDetailRes _FriendDetailRes = null;
        [global::ProtoBuf.ProtoMember(8004, IsRequired = false, Name=@"FriendDetailRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FriendDetailRes))]
        public FriendDetailRes FriendDetailRes
        {
            get { return _FriendDetailRes; }
            set { _FriendDetailRes = value; }
        }

        /// <summary>
        /// Request side; SearchFriendRes answers at 8006. It is written only when non-null.
        /// </summary>
        private SearchFriendPacket _SearchFriendPacket = null;
        [global::ProtoBuf.ProtoMember(8005, IsRequired = false, Name=@"SearchFriendPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SearchFriendPacket))]
        public SearchFriendPacket SearchFriendPacket
        {
            get { return _SearchFriendPacket; }
            set { _SearchFriendPacket = value; }
        }

        /// <summary>
        /// Reply slot at 8006. Its absence on input leaves it null without error.
        /// </summary>
        private SearchFriendRes _SearchFriendRes = null;
        [global::ProtoBuf.ProtoMember(8006, IsRequired = false, Name=@"SearchFriendRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SearchFriendRes))]
        public SearchFriendRes SearchFriendRes
        {
            get { return _SearchFriendRes; }
            set { _SearchFriendRes = value; }
        }

        /// <summary>
        /// Pairs with InviteCodeRes at 8008. Setting it leaves every other message slot as it was.
        /// </summary>
        private InviteCodePacket _InviteCodePacket = null;
        [global::ProtoBuf.ProtoMember(8007, IsRequired = false, Name=@"InviteCodePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(InviteCodePacket))]
        public InviteCodePacket InviteCodePacket
        {
            get { return _InviteCodePacket; }
            set { _InviteCodePacket = value; }
        }

        /// <summary>
        /// Reply slot at 8008, held by reference once decoded or assigned.
        /// </summary>
        private InviteCodeRes _InviteCodeRes = null;
        [global::ProtoBuf.ProtoMember(8008, IsRequired = false, Name=@"InviteCodeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(InviteCodeRes))]
        public InviteCodeRes InviteCodeRes
        {
            get { return _InviteCodeRes; }
            set { _InviteCodeRes = value; }
        }

        /// <summary>
        /// Pairs with FriendOperationRes at 8010. An assigned empty instance still costs four
        /// bytes.
        /// </summary>
        private FriendOperationPacket _FriendOperationPacket = null;
        [global::ProtoBuf.ProtoMember(8009, IsRequired = false, Name=@"FriendOperationPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FriendOperationPacket))]
        public FriendOperationPacket FriendOperationPacket
        {
            get { return _FriendOperationPacket; }
            set { _FriendOperationPacket = value; }
        }

        /// <summary>
        /// Reply slot at 8010, closing the 8000 block. Null means absent.
        /// </summary>
        private FriendOperationRes _FriendOperationRes = null;
        [global::ProtoBuf.ProtoMember(8010, IsRequired = false, Name=@"FriendOperationRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(FriendOperationRes))]
        public FriendOperationRes FriendOperationRes
        {
            get { return _FriendOperationRes; }
            set { _FriendOperationRes = value; }
        }

        /// <summary>
        /// Opens the 9000 block and pairs with MailGetListRes at 9002. Its key is CA B2 04, from
        /// 9001 × 8 + 2 = 72010.
        /// </summary>
        private MailGetListPacket _MailGetListPacket = null;
        [global::ProtoBuf.ProtoMember(9001, IsRequired = false, Name=@"MailGetListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MailGetListPacket))]
        public MailGetListPacket MailGetListPacket
        {
            get { return _MailGetListPacket; }
            set { _MailGetListPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair, decoded from field 9002 when present.
        /// </summary>
        private MailGetListRes _MailGetListRes = null;
        [global::ProtoBuf.ProtoMember(9002, IsRequired = false, Name=@"MailGetListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MailGetListRes))]
        public MailGetListRes MailGetListRes
        {
            get { return _MailGetListRes; }
            set { _MailGetListRes = value; }
        }

        /// <summary>
        /// Pairs with MailOpenParcelRes at 9004. It is written length-prefixed when set.
        /// </summary>
        private MailOpenParcelPacket _MailOpenParcelPacket = null;
        [global::ProtoBuf.ProtoMember(9003, IsRequired = false, Name=@"MailOpenParcelPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MailOpenParcelPacket))]
        public MailOpenParcelPacket MailOpenParcelPacket
        {
            get { return _MailOpenParcelPacket; }
            set { _MailOpenParcelPacket = value; }
        }

        /// <summary>
        /// Reply slot at 9004. The getter does no lazy creation, so check for null.
        /// </summary>
        private MailOpenParcelRes _MailOpenParcelRes = null;
        [global::ProtoBuf.ProtoMember(9004, IsRequired = false, Name=@"MailOpenParcelRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MailOpenParcelRes))]
        public MailOpenParcelRes MailOpenParcelRes
        {
            get { return _MailOpenParcelRes; }
            set { _MailOpenParcelRes = value; }
        }

        /// <summary>
        /// Opens the 10000 block and pairs with CreateAllianceRes at 10002. Its key is 8A F1 04,
        /// from 10001 × 8 + 2 = 80010.
        /// </summary>
        private CreateAlliancePacket _CreateAlliancePacket = null;
        [global::ProtoBuf.ProtoMember(10001, IsRequired = false, Name=@"CreateAlliancePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CreateAlliancePacket))]
        public CreateAlliancePacket CreateAlliancePacket
        {
            get { return _CreateAlliancePacket; }
            set { _CreateAlliancePacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. It stays null unless decoded or assigned.
        /// </summary>
        private CreateAllianceRes _CreateAllianceRes = null;
        [global::ProtoBuf.ProtoMember(10002, IsRequired = false, Name=@"CreateAllianceRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CreateAllianceRes))]
        public CreateAllianceRes CreateAllianceRes
        {
            get { return _CreateAllianceRes; }
            set { _CreateAllianceRes = value; }
        }

        /// <summary>
        /// Pairs with AllianceListRes at 10004. The setter stores the given reference as is.
        /// </summary>
        private AllianceListPacket _AllianceListPacket = null;
        [global::ProtoBuf.ProtoMember(10003, IsRequired = false, Name=@"AllianceListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceListPacket))]
        public AllianceListPacket AllianceListPacket
        {
            get { return _AllianceListPacket; }
            set { _AllianceListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10004. A repeat of that field merges into the same instance.
        /// </summary>
        private AllianceListRes _AllianceListRes = null;
        [global::ProtoBuf.ProtoMember(10004, IsRequired = false, Name=@"AllianceListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceListRes))]
        public AllianceListRes AllianceListRes
        {
            get { return _AllianceListRes; }
            set { _AllianceListRes = value; }
        }

        /// <summary>
        /// Request side; AllianceOperationRes answers at 10006. It is written only when non-null.
        /// </summary>
        private AllianceOperationPacket _AllianceOperationPacket = null;
        [global::ProtoBuf.ProtoMember(10005, IsRequired = false, Name=@"AllianceOperationPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceOperationPacket))]
        public AllianceOperationPacket AllianceOperationPacket
        {
            get { return _AllianceOperationPacket; }
            set { _AllianceOperationPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10006. Because IsRequired is false, its absence is not an error.
        /// </summary>
        private AllianceOperationRes _AllianceOperationRes = null;
        [global::ProtoBuf.ProtoMember(10006, IsRequired = false, Name=@"AllianceOperationRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceOperationRes))]
        public AllianceOperationRes AllianceOperationRes
        {
            get { return _AllianceOperationRes; }
            set { _AllianceOperationRes = value; }
        }

        /// <summary>
        /// Pairs with EnterAllianceRes at 10008. Assigning it does not clear other slots.
        /// </summary>
        private EnterAlliancePacket _EnterAlliancePacket = null;
        [global::ProtoBuf.ProtoMember(10007, IsRequired = false, Name=@"EnterAlliancePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(EnterAlliancePacket))]
        public EnterAlliancePacket EnterAlliancePacket
        {
            get { return _EnterAlliancePacket; }
            set { _EnterAlliancePacket = value; }
        }

        /// <summary>
        /// Reply slot at 10008, decoded only when present in the input.
        /// </summary>
        private EnterAllianceRes _EnterAllianceRes = null;
        [global::ProtoBuf.ProtoMember(10008, IsRequired = false, Name=@"EnterAllianceRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(EnterAllianceRes))]
        public EnterAllianceRes EnterAllianceRes
        {
            get { return _EnterAllianceRes; }
            set { _EnterAllianceRes = value; }
        }

        /// <summary>
        /// Pairs with AllianceHomeRes at 10010. Only the tag number identifies it on the wire.
        /// </summary>
        private AllianceHomePacket _AllianceHomePacket = null;
        [global::ProtoBuf.ProtoMember(10009, IsRequired = false, Name=@"AllianceHomePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceHomePacket))]
        public AllianceHomePacket AllianceHomePacket
        {
            get { return _AllianceHomePacket; }
            set { _AllianceHomePacket = value; }
        }

        /// <summary>
        /// Reply slot at 10010. Setting it back to null removes it from the output.
        /// </summary>
        private AllianceHomeRes _AllianceHomeRes = null;
        [global::ProtoBuf.ProtoMember(10010, IsRequired = false, Name=@"AllianceHomeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceHomeRes))]
        public AllianceHomeRes AllianceHomeRes
        {
            get { return _AllianceHomeRes; }
            set { _AllianceHomeRes = value; }
        }

        /// <summary>
        /// Pairs with AllianceEditRes at 10012 and is held by reference, not copied.
        /// </summary>
        private AllianceEditPacket _AllianceEditPacket = null;
        [global::ProtoBuf.ProtoMember(10011, IsRequired = false, Name=@"AllianceEditPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceEditPacket))]
        public AllianceEditPacket AllianceEditPacket
        {
            get { return _AllianceEditPacket; }
            set { _AllianceEditPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10012. An empty instance reads back as present but with default contents.
        /// </summary>
        private AllianceEditRes _AllianceEditRes = null;
        [global::ProtoBuf.ProtoMember(10012, IsRequired = false, Name=@"AllianceEditRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceEditRes))]
        public AllianceEditRes AllianceEditRes
        {
            get { return _AllianceEditRes; }
            set { _AllianceEditRes = value; }
        }

        /// <summary>
        /// Request side; MemberListRes answers at 10014. It is written as key, length and body.
        /// </summary>
        private MemberListPacket _MemberListPacket = null;
        [global::ProtoBuf.ProtoMember(10013, IsRequired = false, Name=@"MemberListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MemberListPacket))]
        public MemberListPacket MemberListPacket
        {
            get { return _MemberListPacket; }
            set { _MemberListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10014. The getter returns null until the field arrives or is set.
        /// </summary>
        private MemberListRes _MemberListRes = null;
        [global::ProtoBuf.ProtoMember(10014, IsRequired = false, Name=@"MemberListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MemberListRes))]
        public MemberListRes MemberListRes
        {
            get { return _MemberListRes; }
            set { _MemberListRes = value; }
        }

        /// <summary>
        /// Pairs with AllianceLogRes at 10016. It stays null in a new RootPacket.
        /// </summary>
        private AllianceLogPacket _AllianceLogPacket = null;
        [global::ProtoBuf.ProtoMember(10015, IsRequired = false, Name=@"AllianceLogPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceLogPacket))]
        public AllianceLogPacket AllianceLogPacket
        {
            get { return _AllianceLogPacket; }
            set { _AllianceLogPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10016. Repeated input fields merge rather than replace.
        /// </summary>
        private AllianceLogRes _AllianceLogRes = null;
        [global::ProtoBuf.ProtoMember(10016, IsRequired = false, Name=@"AllianceLogRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceLogRes))]
        public AllianceLogRes AllianceLogRes
        {
            get { return _AllianceLogRes; }
            set { _AllianceLogRes = value; }
        }

        /// <summary>
        /// Pairs with DonateRes at 10018 and is skipped on write while null.
        /// </summary>
        private DonatePacket _DonatePacket = null;
        [global::ProtoBuf.ProtoMember(10017, IsRequired = false, Name=@"DonatePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DonatePacket))]
        public DonatePacket DonatePacket
        {
            get { return _DonatePacket; }
            set { _DonatePacket = value; }
        }

        /// <summary>
        /// Reply slot at 10018, decoded only from field 10018.
        /// </summary>
        private DonateRes _DonateRes = null;
        [global::ProtoBuf.ProtoMember(10018, IsRequired = false, Name=@"DonateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DonateRes))]
        public DonateRes DonateRes
        {
            get { return _DonateRes; }
            set { _DonateRes = value; }
        }

        /// <summary>
        /// Pairs with ApplySettingRes at 10020. Nothing in this class checks the two against each
        /// other.
        /// </summary>
        private ApplySettingPacket _ApplySettingPacket = null;
        [global::ProtoBuf.ProtoMember(10019, IsRequired = false, Name=@"ApplySettingPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ApplySettingPacket))]
        public ApplySettingPacket ApplySettingPacket
        {
            get { return _ApplySettingPacket; }
            set { _ApplySettingPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10020. An assigned empty instance costs four bytes.
        /// </summary>
        private ApplySettingRes _ApplySettingRes = null;
        [global::ProtoBuf.ProtoMember(10020, IsRequired = false, Name=@"ApplySettingRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ApplySettingRes))]
        public ApplySettingRes ApplySettingRes
        {
            get { return _ApplySettingRes; }
            set { _ApplySettingRes = value; }
        }

        /// <summary>
        /// Request side; AllRejectRes answers at 10022. It is stored by reference.
        /// </summary>
        private AllRejectPacket _AllRejectPacket = null;
        [global::ProtoBuf.ProtoMember(10021, IsRequired = false, Name=@"AllRejectPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllRejectPacket))]
        public AllRejectPacket AllRejectPacket
        {
            get { return _AllRejectPacket; }
            set { _AllRejectPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10022. Null means it was neither set nor received.
        /// </summary>
        private AllRejectRes _AllRejectRes = null;
        [global::ProtoBuf.ProtoMember(10022, IsRequired = false, Name=@"AllRejectRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllRejectRes))]
        public AllRejectRes AllRejectRes
        {
            get { return _AllRejectRes; }
            set { _AllRejectRes = value; }
        }

        /// <summary>
        /// Pairs with MemberEditRes at 10024 and is written only when assigned.
        /// </summary>
        private MemberEditPacket _MemberEditPacket = null;
        [global::ProtoBuf.ProtoMember(10023, IsRequired = false, Name=@"MemberEditPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MemberEditPacket))]
        public MemberEditPacket MemberEditPacket
        {
            get { return _MemberEditPacket; }
            set { _MemberEditPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10024. Its absence on input raises no error.
        /// </summary>
        private MemberEditRes _MemberEditRes = null;
        [global::ProtoBuf.ProtoMember(10024, IsRequired = false, Name=@"MemberEditRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MemberEditRes))]
        public MemberEditRes MemberEditRes
        {
            get { return _MemberEditRes; }
            set { _MemberEditRes = value; }
        }

        /// <summary>
        /// Pairs by tag with AllianceBoxRes at 10026, even though the two type names differ in
        /// spelling; only the numbers link them.
        /// </summary>
        private AlliacneBoxPacket _AlliacneBoxPacket = null;
        [global::ProtoBuf.ProtoMember(10025, IsRequired = false, Name=@"AlliacneBoxPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AlliacneBoxPacket))]
        public AlliacneBoxPacket AlliacneBoxPacket
        {
            get { return _AlliacneBoxPacket; }
            set { _AlliacneBoxPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10026, decoded from that field when present.
        /// </summary>
        private AllianceBoxRes _AllianceBoxRes = null;
        [global::ProtoBuf.ProtoMember(10026, IsRequired = false, Name=@"AllianceBoxRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceBoxRes))]
        public AllianceBoxRes AllianceBoxRes
        {
            get { return _AllianceBoxRes; }
            set { _AllianceBoxRes = value; }
        }

        /// <summary>
        /// Pairs with SendBoxRes at 10028. Assigning it leaves the other slots unchanged.
        /// </summary>
        private SendBoxPacket _SendBoxPacket = null;
        [global::ProtoBuf.ProtoMember(10027, IsRequired = false, Name=@"SendBoxPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SendBoxPacket))]
        public SendBoxPacket SendBoxPacket
        {
            get { return _SendBoxPacket; }
            set { _SendBoxPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10028. A second occurrence on input merges into this instance.
        /// </summary>
        private SendBoxRes _SendBoxRes = null;
        [global::ProtoBuf.ProtoMember(10028, IsRequired = false, Name=@"SendBoxRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SendBoxRes))]
        public SendBoxRes SendBoxRes
        {
            get { return _SendBoxRes; }
            set { _SendBoxRes = value; }
        }

        /// <summary>
        /// Request side; ReceiveBoxRes answers at 10030. It is written length-prefixed when set.
        /// </summary>
        private ReceiveBoxPacket _ReceiveBoxPacket = null;
        [global::ProtoBuf.ProtoMember(10029, IsRequired = false, Name=@"ReceiveBoxPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveBoxPacket))]
        public ReceiveBoxPacket ReceiveBoxPacket
        {
            get { return _ReceiveBoxPacket; }
            set { _ReceiveBoxPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10030. Callers must check it for null.
        /// </summary>
        private ReceiveBoxRes _ReceiveBoxRes = null;
        [global::ProtoBuf.ProtoMember(10030, IsRequired = false, Name=@"ReceiveBoxRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveBoxRes))]
        public ReceiveBoxRes ReceiveBoxRes
        {
            get { return _ReceiveBoxRes; }
            set { _ReceiveBoxRes = value; }
        }

        /// <summary>
        /// Pairs with AlliancePitRes at 10032 and stays off the wire while null.
        /// </summary>
        private AlliancePitPacket _AlliancePitPacket = null;
        [global::ProtoBuf.ProtoMember(10031, IsRequired = false, Name=@"AlliancePitPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AlliancePitPacket))]
        public AlliancePitPacket AlliancePitPacket
        {
            get { return _AlliancePitPacket; }
            set { _AlliancePitPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10032, held by reference once decoded.
        /// </summary>
        private AlliancePitRes _AlliancePitRes = null;
        [global::ProtoBuf.ProtoMember(10032, IsRequired = false, Name=@"AlliancePitRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AlliancePitRes))]
        public AlliancePitRes AlliancePitRes
        {
            get { return _AlliancePitRes; }
            set { _AlliancePitRes = value; }
        }

        /// <summary>
        /// Pairs with PitEditRes at 10034. Only its tag matters to the encoding.
        /// </summary>
        private PitEditPacket _PitEditPacket = null;
        [global::ProtoBuf.ProtoMember(10033, IsRequired = false, Name=@"PitEditPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PitEditPacket))]
        public PitEditPacket PitEditPacket
        {
            get { return _PitEditPacket; }
            set { _PitEditPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10034. Setting it to null removes it from the output.
        /// </summary>
        private PitEditRes _PitEditRes = null;
        [global::ProtoBuf.ProtoMember(10034, IsRequired = false, Name=@"PitEditRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PitEditRes))]
        public PitEditRes PitEditRes
        {
            get { return _PitEditRes; }
            set { _PitEditRes = value; }
        }

        /// <summary>
        /// Pairs with PitInviteRes at 10036. The setter neither copies nor validates.
        /// </summary>
        private PitInvitePacket _PitInvitePacket = null;
        [global::ProtoBuf.ProtoMember(10035, IsRequired = false, Name=@"PitInvitePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PitInvitePacket))]
        public PitInvitePacket PitInvitePacket
        {
            get { return _PitInvitePacket; }
            set { _PitInvitePacket = value; }
        }

        /// <summary>
        /// Reply slot at 10036, decoded only when present.
        /// </summary>
        private PitInviteRes _PitInviteRes = null;
        [global::ProtoBuf.ProtoMember(10036, IsRequired = false, Name=@"PitInviteRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PitInviteRes))]
        public PitInviteRes PitInviteRes
        {
            get { return _PitInviteRes; }
            set { _PitInviteRes = value; }
        }

        /// <summary>
        /// Pairs with AllianceDataToOtherSysRes at 10038, the last pair in the 10000 block.
        /// </summary>
        private AllianceDataToOtherSysPacket _AllianceDataToOtherSysPacket = null;
        [global::ProtoBuf.ProtoMember(10037, IsRequired = false, Name=@"AllianceDataToOtherSysPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceDataToOtherSysPacket))]
        public AllianceDataToOtherSysPacket AllianceDataToOtherSysPacket
        {
            get { return _AllianceDataToOtherSysPacket; }
            set { _AllianceDataToOtherSysPacket = value; }
        }

        /// <summary>
        /// Reply slot at 10038. Because IsRequired is false, its absence leaves null.
        /// </summary>
        private AllianceDataToOtherSysRes _AllianceDataToOtherSysRes = null;
        [global::ProtoBuf.ProtoMember(10038, IsRequired = false, Name=@"AllianceDataToOtherSysRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceDataToOtherSysRes))]
        public AllianceDataToOtherSysRes AllianceDataToOtherSysRes
        {
            get { return _AllianceDataToOtherSysRes; }
            set { _AllianceDataToOtherSysRes = value; }
        }

        /// <summary>
        /// Opens the 11000 block and pairs with PVPHomeRes at 11002. Its key is CA AF 05, from
        /// 11001 × 8 + 2 = 88010.
        /// </summary>
        private PVPHomePacket _PVPHomePacket = null;
        [global::ProtoBuf.ProtoMember(11001, IsRequired = false, Name=@"PVPHomePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PVPHomePacket))]
        public PVPHomePacket PVPHomePacket
        {
            get { return _PVPHomePacket; }
            set { _PVPHomePacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. It is written only when non-null.
        /// </summary>
        private PVPHomeRes _PVPHomeRes = null;
        [global::ProtoBuf.ProtoMember(11002, IsRequired = false, Name=@"PVPHomeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PVPHomeRes))]
        public PVPHomeRes PVPHomeRes
        {
            get { return _PVPHomeRes; }
            set { _PVPHomeRes = value; }
        }

        /// <summary>
        /// Pairs with ChallengeRes at 11004. The setter stores the reference as given.
        /// </summary>
        private ChallengePacket _ChallengePacket = null;
        [global::ProtoBuf.ProtoMember(11003, IsRequired = false, Name=@"ChallengePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallengePacket))]
        public ChallengePacket ChallengePacket
        {
            get { return _ChallengePacket; }
            set { _ChallengePacket = value; }
        }

        /// <summary>
        /// Reply slot at 11004. A repeated field merges into one instance on read.
        /// </summary>
        private ChallengeRes _ChallengeRes = null;
        [global::ProtoBuf.ProtoMember(11004, IsRequired = false, Name=@"ChallengeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallengeRes))]
        public ChallengeRes ChallengeRes
        {
            get { return _ChallengeRes; }
            set { _ChallengeRes = value; }
        }

        /// <summary>
        /// Request side; ChallengeResultRes answers at 11006. It stays null unless assigned.
        /// </summary>
        private ChallengeResultPacket _ChallengeResultPacket = null;
        [global::ProtoBuf.ProtoMember(11005, IsRequired = false, Name=@"ChallengeResultPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallengeResultPacket))]
        public ChallengeResultPacket ChallengeResultPacket
        {
            get { return _ChallengeResultPacket; }
            set { _ChallengeResultPacket = value; }
        }

        /// <summary>
        /// Reply slot at 11006, decoded only from that field.
        /// </summary>
        private ChallengeResultRes _ChallengeResultRes = null;
        [global::ProtoBuf.ProtoMember(11006, IsRequired = false, Name=@"ChallengeResultRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallengeResultRes))]
        public ChallengeResultRes ChallengeResultRes
        {
            get { return _ChallengeResultRes; }
            set { _ChallengeResultRes = value; }
        }

        /// <summary>
        /// Pairs with RankingListRes at 11008. Assigning it does not clear other slots.
        /// </summary>
        private RankingListPacket _RankingListPacket = null;
        [global::ProtoBuf.ProtoMember(11007, IsRequired = false, Name=@"RankingListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RankingListPacket))]
        public RankingListPacket RankingListPacket
        {
            get { return _RankingListPacket; }
            set { _RankingListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 11008. Bodies of 128 bytes or more take a two-byte length prefix.
        /// </summary>
        private RankingListRes _RankingListRes = null;
        [global::ProtoBuf.ProtoMember(11008, IsRequired = false, Name=@"RankingListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RankingListRes))]
        public RankingListRes RankingListRes
        {
            get { return _RankingListRes; }
            set { _RankingListRes = value; }
        }

        /// <summary>
        /// Pairs with PVPDetalRes at 11010. Its name is used as declared; only the tag reaches the
        /// wire.
        /// </summary>
        private PVPDetalPacket _PVPDetalPacket = null;
        [global::ProtoBuf.ProtoMember(11009, IsRequired = false, Name=@"PVPDetalPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PVPDetalPacket))]
        public PVPDetalPacket PVPDetalPacket
        {
            get { return _PVPDetalPacket; }
            set { _PVPDetalPacket = value; }
        }

        /// <summary>
        /// Reply slot at 11010. The getter returns null when it is unset.
        /// </summary>
        private PVPDetalRes _PVPDetalRes = null;
        [global::ProtoBuf.ProtoMember(11010, IsRequired = false, Name=@"PVPDetalRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PVPDetalRes))]
        public PVPDetalRes PVPDetalRes
        {
            get { return _PVPDetalRes; }
            set { _PVPDetalRes = value; }
        }

        /// <summary>
        /// Pairs with PVPReportRes at 11012 and is written length-prefixed when set.
        /// </summary>
        private PVPReportPacket _PVPReportPacket = null;
        [global::ProtoBuf.ProtoMember(11011, IsRequired = false, Name=@"PVPReportPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PVPReportPacket))]
        public PVPReportPacket PVPReportPacket
        {
            get { return _PVPReportPacket; }
            set { _PVPReportPacket = value; }
        }

        /// <summary>
        /// Reply slot at 11012. Its absence on input is not an error.
        /// </summary>
        private PVPReportRes _PVPReportRes = null;
        [global::ProtoBuf.ProtoMember(11012, IsRequired = false, Name=@"PVPReportRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PVPReportRes))]
        public PVPReportRes PVPReportRes
        {
            get { return _PVPReportRes; }
            set { _PVPReportRes = value; }
        }

        /// <summary>
        /// Request side; ReflashRes answers at 11014. It is held by reference.
        /// </summary>
        private ReflashPacket _ReflashPacket = null;
        [global::ProtoBuf.ProtoMember(11013, IsRequired = false, Name=@"ReflashPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReflashPacket))]
        public ReflashPacket ReflashPacket
        {
            get { return _ReflashPacket; }
            set { _ReflashPacket = value; }
        }

        /// <summary>
        /// Reply slot at 11014. Setting it back to null drops it from the output.
        /// </summary>
        private ReflashRes _ReflashRes = null;
        [global::ProtoBuf.ProtoMember(11014, IsRequired = false, Name=@"ReflashRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReflashRes))]
        public ReflashRes ReflashRes
        {
            get { return _ReflashRes; }
            set { _ReflashRes = value; }
        }

        /// <summary>
        /// Pairs with DailyRewardRes at 11016. An assigned empty instance costs four bytes.
        /// </summary>
        private DailyRewardPacket _DailyRewardPacket = null;
        [global::ProtoBuf.ProtoMember(11015, IsRequired = false, Name=@"DailyRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DailyRewardPacket))]
        public DailyRewardPacket DailyRewardPacket
        {
            get { return _DailyRewardPacket; }
            set { _DailyRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 11016, decoded only when that field is present.
        /// </summary>
        private DailyRewardRes _DailyRewardRes = null;
        [global::ProtoBuf.ProtoMember(11016, IsRequired = false, Name=@"DailyRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DailyRewardRes))]
        public DailyRewardRes DailyRewardRes
        {
            get { return _DailyRewardRes; }
            set { _DailyRewardRes = value; }
        }

        /// <summary>
        /// Pairs with BuyChallengeRes at 11018. Nothing here links the two beyond their tags.
        /// </summary>
        private BuyChallengePacket _BuyChallengePacket = null;
        [global::ProtoBuf.ProtoMember(11017, IsRequired = false, Name=@"BuyChallengePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyChallengePacket))]
        public BuyChallengePacket BuyChallengePacket
        {
            get { return _BuyChallengePacket; }
            set { _BuyChallengePacket = value; }
        }

        /// <summary>
        /// Reply slot at 11018. Repeated input fields merge.
        /// </summary>
        private BuyChallengeRes _BuyChallengeRes = null;
        [global::ProtoBuf.ProtoMember(11018, IsRequired = false, Name=@"BuyChallengeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyChallengeRes))]
        public BuyChallengeRes BuyChallengeRes
        {
            get { return _BuyChallengeRes; }
            set { _BuyChallengeRes = value; }
        }

        /// <summary>
        /// Pairs with ReceiveRewardRes at 11020, the last pair of the 11000 block.
        /// </summary>
        private ReceiveRewardPacket _ReceiveRewardPacket = null;
        [global::ProtoBuf.ProtoMember(11019, IsRequired = false, Name=@"ReceiveRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveRewardPacket))]
        public ReceiveRewardPacket ReceiveRewardPacket
        {
            get { return _ReceiveRewardPacket; }
            set { _ReceiveRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 11020. It stays null in a freshly built RootPacket.
        /// </summary>
        private ReceiveRewardRes _ReceiveRewardRes = null;
        [global::ProtoBuf.ProtoMember(11020, IsRequired = false, Name=@"ReceiveRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveRewardRes))]
        public ReceiveRewardRes ReceiveRewardRes
        {
            get { return _ReceiveRewardRes; }
            set { _ReceiveRewardRes = value; }
        }

        /// <summary>
        /// Opens the 12000 block and pairs with WuDouHomeRes at 12002. Its key is 8A EE 05, from
        /// 12001 × 8 + 2 = 96010.
        /// </summary>
        private WuDouHome _WuDouHome = null;
        [global::ProtoBuf.ProtoMember(12001, IsRequired = false, Name=@"WuDouHome", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouHome))]
        public WuDouHome WuDouHome
        {
            get { return _WuDouHome; }
            set { _WuDouHome = value; }
        }

        /// <summary>
        /// Reply half of that pair, written only when assigned.
        /// </summary>
        private WuDouHomeRes _WuDouHomeRes = null;
        [global::ProtoBuf.ProtoMember(12002, IsRequired = false, Name=@"WuDouHomeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouHomeRes))]
        public WuDouHomeRes WuDouHomeRes
        {
            get { return _WuDouHomeRes; }
            set { _WuDouHomeRes = value; }
        }

        /// <summary>
        /// Pairs with WuDouChallengeHomeRes at 12004. The setter keeps the caller's object.
        /// </summary>
        private WuDouChallengeHome _WuDouChallengeHome = null;
        [global::ProtoBuf.ProtoMember(12003, IsRequired = false, Name=@"WuDouChallengeHome", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouChallengeHome))]
        public WuDouChallengeHome WuDouChallengeHome
        {
            get { return _WuDouChallengeHome; }
            set { _WuDouChallengeHome = value; }
        }

        /// <summary>
        /// Reply slot at 12004. A null value means it was absent or never set.
        /// </summary>
        private WuDouChallengeHomeRes _WuDouChallengeHomeRes = null;
        [global::ProtoBuf.ProtoMember(12004, IsRequired = false, Name=@"WuDouChallengeHomeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouChallengeHomeRes))]
        public WuDouChallengeHomeRes WuDouChallengeHomeRes
        {
            get { return _WuDouChallengeHomeRes; }
            set { _WuDouChallengeHomeRes = value; }
        }

        /// <summary>
        /// Request side; WuDouChallengeReadyRes answers at 12006. It is skipped on write while
        /// null.
        /// </summary>
        private WuDouChallengeReady _WuDouChallengeReady = null;
        [global::ProtoBuf.ProtoMember(12005, IsRequired = false, Name=@"WuDouChallengeReady", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouChallengeReady))]
        public WuDouChallengeReady WuDouChallengeReady
        {
            get { return _WuDouChallengeReady; }
            set { _WuDouChallengeReady = value; }
        }

        /// <summary>
        /// Reply slot at 12006, decoded only from that field.
        /// </summary>
        private WuDouChallengeReadyRes _WuDouChallengeReadyRes = null;
        [global::ProtoBuf.ProtoMember(12006, IsRequired = false, Name=@"WuDouChallengeReadyRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouChallengeReadyRes))]
        public WuDouChallengeReadyRes WuDouChallengeReadyRes
        {
            get { return _WuDouChallengeReadyRes; }
            set { _WuDouChallengeReadyRes = value; }
        }

        /// <summary>
        /// Pairs with WuDouChallengeRes at 12008. Assigning it leaves other slots untouched.
        /// </summary>
        private WuDouChallenge _WuDouChallenge = null;
        [global::ProtoBuf.ProtoMember(12007, IsRequired = false, Name=@"WuDouChallenge", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouChallenge))]
        public WuDouChallenge WuDouChallenge
        {
            get { return _WuDouChallenge; }
            set { _WuDouChallenge = value; }
        }

        /// <summary>
        /// Reply slot at 12008. A second occurrence merges into this instance.
        /// </summary>
        private WuDouChallengeRes _WuDouChallengeRes = null;
        [global::ProtoBuf.ProtoMember(12008, IsRequired = false, Name=@"WuDouChallengeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouChallengeRes))]
        public WuDouChallengeRes WuDouChallengeRes
        {
            get { return _WuDouChallengeRes; }
            set { _WuDouChallengeRes = value; }
        }

        /// <summary>
        /// Pairs with WuDouReflashRes at 12010 and is written length-prefixed when set.
        /// </summary>
        private WuDouReflash _WuDouReflash = null;
        [global::ProtoBuf.ProtoMember(12009, IsRequired = false, Name=@"WuDouReflash", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouReflash))]
        public WuDouReflash WuDouReflash
        {
            get { return _WuDouReflash; }
            set { _WuDouReflash = value; }
        }

        /// <summary>
        /// Reply slot at 12010. Because IsRequired is false, its absence is no error.
        /// </summary>
        private WuDouReflashRes _WuDouReflashRes = null;
        [global::ProtoBuf.ProtoMember(12010, IsRequired = false, Name=@"WuDouReflashRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouReflashRes))]
        public WuDouReflashRes WuDouReflashRes
        {
            get { return _WuDouReflashRes; }
            set { _WuDouReflashRes = value; }
        }

        /// <summary>
        /// Pairs with WuDouReportRes at 12012 and is held by reference.
        /// </summary>
        private WuDouReport _WuDouReport = null;
        [global::ProtoBuf.ProtoMember(12011, IsRequired = false, Name=@"WuDouReport", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouReport))]
        public WuDouReport WuDouReport
        {
            get { return _WuDouReport; }
            set { _WuDouReport = value; }
        }

        /// <summary>
        /// Reply slot at 12012. The getter does no lazy creation.
        /// </summary>
        private WuDouReportRes _WuDouReportRes = null;
        [global::ProtoBuf.ProtoMember(12012, IsRequired = false, Name=@"WuDouReportRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouReportRes))]
        public WuDouReportRes WuDouReportRes
        {
            get { return _WuDouReportRes; }
            set { _WuDouReportRes = value; }
        }

        /// <summary>
        /// Pairs with WuDouReportDetailRes at 12014. Only the tag identifies it on the wire.
        /// </summary>
        private WuDouReportDetail _WuDouReportDetail = null;
        [global::ProtoBuf.ProtoMember(12013, IsRequired = false, Name=@"WuDouReportDetail", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouReportDetail))]
        public WuDouReportDetail WuDouReportDetail
        {
            get { return _WuDouReportDetail; }
            set { _WuDouReportDetail = value; }
        }

        /// <summary>
        /// Reply slot at 12014. Setting it to null removes it from the output.
        /// </summary>
        private WuDouReportDetailRes _WuDouReportDetailRes = null;
        [global::ProtoBuf.ProtoMember(12014, IsRequired = false, Name=@"WuDouReportDetailRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouReportDetailRes))]
        public WuDouReportDetailRes WuDouReportDetailRes
        {
            get { return _WuDouReportDetailRes; }
            set { _WuDouReportDetailRes = value; }
        }

        /// <summary>
        /// Request side; WuDouDetailRes answers at 12016. It stays null unless assigned.
        /// </summary>
        private WuDouDetail _WuDouDetail = null;
        [global::ProtoBuf.ProtoMember(12015, IsRequired = false, Name=@"WuDouDetail", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouDetail))]
        public WuDouDetail WuDouDetail
        {
            get { return _WuDouDetail; }
            set { _WuDouDetail = value; }
        }

        /// <summary>
        /// Reply slot at 12016. An empty instance still reads back as present.
        /// </summary>
        private WuDouDetailRes _WuDouDetailRes = null;
        [global::ProtoBuf.ProtoMember(12016, IsRequired = false, Name=@"WuDouDetailRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouDetailRes))]
        public WuDouDetailRes WuDouDetailRes
        {
            get { return _WuDouDetailRes; }
            set { _WuDouDetailRes = value; }
        }

        /// <summary>
        /// Pairs with WuDouBuyChallengeRes at 12018, the last pair of the 12000 block.
        /// </summary>
        private WuDouBuyChallenge _WuDouBuyChallenge = null;
        [global::ProtoBuf.ProtoMember(12017, IsRequired = false, Name=@"WuDouBuyChallenge", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouBuyChallenge))]
        public WuDouBuyChallenge WuDouBuyChallenge
        {
            get { return _WuDouBuyChallenge; }
            set { _WuDouBuyChallenge = value; }
        }

        /// <summary>
        /// Reply slot at 12018, decoded only when present.
        /// </summary>
        private WuDouBuyChallengeRes _WuDouBuyChallengeRes = null;
        [global::ProtoBuf.ProtoMember(12018, IsRequired = false, Name=@"WuDouBuyChallengeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WuDouBuyChallengeRes))]
        public WuDouBuyChallengeRes WuDouBuyChallengeRes
        {
            get { return _WuDouBuyChallengeRes; }
            set { _WuDouBuyChallengeRes = value; }
        }

        /// <summary>
        /// Opens the 13000 block and pairs with GetWorldBossStateRes at 13002. Its key is CA AC 06,
        /// from 13001 × 8 + 2 = 104010.
        /// </summary>
        private GetWorldBossState _GetWorldBossState = null;
        [global::ProtoBuf.ProtoMember(13001, IsRequired = false, Name=@"GetWorldBossState", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWorldBossState))]
        public GetWorldBossState GetWorldBossState
        {
            get { return _GetWorldBossState; }
            set { _GetWorldBossState = value; }
        }

        /// <summary>
        /// Reply half of that pair. It is written only when non-null.
        /// </summary>
        private GetWorldBossStateRes _GetWorldBossStateRes = null;
        [global::ProtoBuf.ProtoMember(13002, IsRequired = false, Name=@"GetWorldBossStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWorldBossStateRes))]
        public GetWorldBossStateRes GetWorldBossStateRes
        {
            get { return _GetWorldBossStateRes; }
            set { _GetWorldBossStateRes = value; }
        }

        /// <summary>
        /// Request type without a Packet suffix; InvitedListRes answers at 13004.
        /// </summary>
        private InvitedList _InvitedList = null;
        [global::ProtoBuf.ProtoMember(13003, IsRequired = false, Name=@"InvitedList", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(InvitedList))]
        public InvitedList InvitedList
        {
            get { return _InvitedList; }
            set { _InvitedList = value; }
        }

        /// <summary>
        /// Reply slot at 13004. Repeated input fields merge into one instance.
        /// </summary>
        private InvitedListRes _InvitedListRes = null;
        [global::ProtoBuf.ProtoMember(13004, IsRequired = false, Name=@"InvitedListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(InvitedListRes))]
        public InvitedListRes InvitedListRes
        {
            get { return _InvitedListRes; }
            set { _InvitedListRes = value; }
        }

        /// <summary>
        /// Pairs with WorldBossRewardStateRes at 13006. The setter stores the reference unchanged.
        /// </summary>
        private WorldBossRewardState _WorldBossRewardState = null;
        [global::ProtoBuf.ProtoMember(13005, IsRequired = false, Name=@"WorldBossRewardState", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WorldBossRewardState))]
        public WorldBossRewardState WorldBossRewardState
        {
            get { return _WorldBossRewardState; }
            set { _WorldBossRewardState = value; }
        }

        /// <summary>
        /// Reply slot at 13006, decoded only from that field.
        /// </summary>
        private WorldBossRewardStateRes _WorldBossRewardStateRes = null;
        [global::ProtoBuf.ProtoMember(13006, IsRequired = false, Name=@"WorldBossRewardStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WorldBossRewardStateRes))]
        public WorldBossRewardStateRes WorldBossRewardStateRes
        {
            get { return _WorldBossRewardStateRes; }
            set { _WorldBossRewardStateRes = value; }
        }

        /// <summary>
        /// Pairs with ReceiveWorldBossRewardRes at 13008. Assigning it does not clear other slots.
        /// </summary>
        private ReceiveWorldBossReward _ReceiveWorldBossReward = null;
        [global::ProtoBuf.ProtoMember(13007, IsRequired = false, Name=@"ReceiveWorldBossReward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveWorldBossReward))]
        public ReceiveWorldBossReward ReceiveWorldBossReward
        {
            get { return _ReceiveWorldBossReward; }
            set { _ReceiveWorldBossReward = value; }
        }

        /// <summary>
        /// Reply slot at 13008. Callers must check it for null.
        /// </summary>
        private ReceiveWorldBossRewardRes _ReceiveWorldBossRewardRes = null;
        [global::ProtoBuf.ProtoMember(13008, IsRequired = false, Name=@"ReceiveWorldBossRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveWorldBossRewardRes))]
        public ReceiveWorldBossRewardRes ReceiveWorldBossRewardRes
        {
            get { return _ReceiveWorldBossRewardRes; }
            set { _ReceiveWorldBossRewardRes = value; }
        }

        /// <summary>
        /// Pairs with ChallegneRequestRes at 13010. The name is used as declared; the wire carries
        /// only the tag.
        /// </summary>
        private ChallegneRequest _ChallegneRequest = null;
        [global::ProtoBuf.ProtoMember(13009, IsRequired = false, Name=@"ChallegneRequest", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallegneRequest))]
        public ChallegneRequest ChallegneRequest
        {
            get { return _ChallegneRequest; }
            set { _ChallegneRequest = value; }
        }

        /// <summary>
        /// Reply slot at 13010. Its absence on input leaves null without error.
        /// </summary>
        private ChallegneRequestRes _ChallegneRequestRes = null;
        [global::ProtoBuf.ProtoMember(13010, IsRequired = false, Name=@"ChallegneRequestRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallegneRequestRes))]
        public ChallegneRequestRes ChallegneRequestRes
        {
            get { return _ChallegneRequestRes; }
            set { _ChallegneRequestRes = value; }
        }

        /// <summary>
        /// Pairs with ChallegneResultRes at 13012 and is written length-prefixed when set.
        /// </summary>
        private ChallegneResult _ChallegneResult = null;
        [global::ProtoBuf.ProtoMember(13011, IsRequired = false, Name=@"ChallegneResult", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallegneResult))]
        public ChallegneResult ChallegneResult
        {
            get { return _ChallegneResult; }
            set { _ChallegneResult = value; }
        }

        /// <summary>
        /// Reply slot at 13012. Setting it back to null drops it from output.
        /// </summary>
        private ChallegneResultRes _ChallegneResultRes = null;
        [global::ProtoBuf.ProtoMember(13012, IsRequired = false, Name=@"ChallegneResultRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChallegneResultRes))]
        public ChallegneResultRes ChallegneResultRes
        {
            get { return _ChallegneResultRes; }
            set { _ChallegneResultRes = value; }
        }

        /// <summary>
        /// Request side; SendWorldBossBuffRes answers at 13014. It is held by reference.
        /// </summary>
        private SendWorldBossBuffPacket _SendWorldBossBuffPacket = null;
        [global::ProtoBuf.ProtoMember(13013, IsRequired = false, Name=@"SendWorldBossBuffPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SendWorldBossBuffPacket))]
        public SendWorldBossBuffPacket SendWorldBossBuffPacket
        {
            get { return _SendWorldBossBuffPacket; }
            set { _SendWorldBossBuffPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13014. An assigned empty instance costs four bytes.
        /// </summary>
        private SendWorldBossBuffRes _SendWorldBossBuffRes = null;
        [global::ProtoBuf.ProtoMember(13014, IsRequired = false, Name=@"SendWorldBossBuffRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SendWorldBossBuffRes))]
        public SendWorldBossBuffRes SendWorldBossBuffRes
        {
            get { return _SendWorldBossBuffRes; }
            set { _SendWorldBossBuffRes = value; }
        }

        /// <summary>
        /// Pairs with GetBattleReportRes at 13016. It stays null in a new RootPacket.
        /// </summary>
        private GetBattleReportPacket _GetBattleReportPacket = null;
        [global::ProtoBuf.ProtoMember(13015, IsRequired = false, Name=@"GetBattleReportPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetBattleReportPacket))]
        public GetBattleReportPacket GetBattleReportPacket
        {
            get { return _GetBattleReportPacket; }
            set { _GetBattleReportPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13016, decoded only when present.
        /// </summary>
        private GetBattleReportRes _GetBattleReportRes = null;
        [global::ProtoBuf.ProtoMember(13016, IsRequired = false, Name=@"GetBattleReportRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetBattleReportRes))]
        public GetBattleReportRes GetBattleReportRes
        {
            get { return _GetBattleReportRes; }
            set { _GetBattleReportRes = value; }
        }

        /// <summary>
        /// Pairs with GetWorldBossRankListRes at 13018. Only the tag number matters on the wire.
        /// </summary>
        private GetWorldBossRankListPacket _GetWorldBossRankListPacket = null;
        [global::ProtoBuf.ProtoMember(13017, IsRequired = false, Name=@"GetWorldBossRankListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWorldBossRankListPacket))]
        public GetWorldBossRankListPacket GetWorldBossRankListPacket
        {
            get { return _GetWorldBossRankListPacket; }
            set { _GetWorldBossRankListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13018. A second occurrence merges on read.
        /// </summary>
        private GetWorldBossRankListRes _GetWorldBossRankListRes = null;
        [global::ProtoBuf.ProtoMember(13018, IsRequired = false, Name=@"GetWorldBossRankListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWorldBossRankListRes))]
        public GetWorldBossRankListRes GetWorldBossRankListRes
        {
            get { return _GetWorldBossRankListRes; }
            set { _GetWorldBossRankListRes = value; }
        }

        /// <summary>
        /// Pairs with GetWorldBossActivityRes at 13020 and is written only when assigned.
        /// </summary>
        private GetWorldBossActivityPacket _GetWorldBossActivityPacket = null;
        [global::ProtoBuf.ProtoMember(13019, IsRequired = false, Name=@"GetWorldBossActivityPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWorldBossActivityPacket))]
        public GetWorldBossActivityPacket GetWorldBossActivityPacket
        {
            get { return _GetWorldBossActivityPacket; }
            set { _GetWorldBossActivityPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13020. The getter returns null until it is set or decoded.
        /// </summary>
        private GetWorldBossActivityRes _GetWorldBossActivityRes = null;
        [global::ProtoBuf.ProtoMember(13020, IsRequired = false, Name=@"GetWorldBossActivityRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWorldBossActivityRes))]
        public GetWorldBossActivityRes GetWorldBossActivityRes
        {
            get { return _GetWorldBossActivityRes; }
            set { _GetWorldBossActivityRes = value; }
        }

        /// <summary>
        /// Pairs with BuyExtraCountRes at 13022. The setter neither copies nor validates.
        /// </summary>
        private BuyExtraCountPacket _BuyExtraCountPacket = null;
        [global::ProtoBuf.ProtoMember(13021, IsRequired = false, Name=@"BuyExtraCountPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyExtraCountPacket))]
        public BuyExtraCountPacket BuyExtraCountPacket
        {
            get { return _BuyExtraCountPacket; }
            set { _BuyExtraCountPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13022. Because IsRequired is false, it is not demanded on input.
        /// </summary>
        private BuyExtraCountRes _BuyExtraCountRes = null;
        [global::ProtoBuf.ProtoMember(13022, IsRequired = false, Name=@"BuyExtraCountRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyExtraCountRes))]
        public BuyExtraCountRes BuyExtraCountRes
        {
            get { return _BuyExtraCountRes; }
            set { _BuyExtraCountRes = value; }
        }

        /// <summary>
        /// Request type without a Packet suffix; GetColiseumCountRes answers at 13024.
        /// </summary>
        private GetColiseumCount _GetColiseumCount = null;
        [global::ProtoBuf.ProtoMember(13023, IsRequired = false, Name=@"GetColiseumCount", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetColiseumCount))]
        public GetColiseumCount GetColiseumCount
        {
            get { return _GetColiseumCount; }
            set { _GetColiseumCount = value; }
        }

        /// <summary>
        /// Reply slot at 13024, held by reference once decoded.
        /// </summary>
        private GetColiseumCountRes _GetColiseumCountRes = null;
        [global::ProtoBuf.ProtoMember(13024, IsRequired = false, Name=@"GetColiseumCountRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetColiseumCountRes))]
        public GetColiseumCountRes GetColiseumCountRes
        {
            get { return _GetColiseumCountRes; }
            set { _GetColiseumCountRes = value; }
        }

        /// <summary>
        /// Pairs with OpenIntegralBoxRes at 13026. Assigning it leaves other slots unchanged.
        /// </summary>
        private OpenIntegralBoxPacket _OpenIntegralBoxPacket = null;
        [global::ProtoBuf.ProtoMember(13025, IsRequired = false, Name=@"OpenIntegralBoxPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OpenIntegralBoxPacket))]
        public OpenIntegralBoxPacket OpenIntegralBoxPacket
        {
            get { return _OpenIntegralBoxPacket; }
            set { _OpenIntegralBoxPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13026. Setting it to null removes it from the output.
        /// </summary>
        private OpenIntegralBoxRes _OpenIntegralBoxRes = null;
        [global::ProtoBuf.ProtoMember(13026, IsRequired = false, Name=@"OpenIntegralBoxRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OpenIntegralBoxRes))]
        public OpenIntegralBoxRes OpenIntegralBoxRes
        {
            get { return _OpenIntegralBoxRes; }
            set { _OpenIntegralBoxRes = value; }
        }

        /// <summary>
        /// Pairs with IntegralBoxStatusRes at 13028 and is written length-prefixed when set.
        /// </summary>
        private IntegralBoxStatusPacket _IntegralBoxStatusPacket = null;
        [global::ProtoBuf.ProtoMember(13027, IsRequired = false, Name=@"IntegralBoxStatusPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(IntegralBoxStatusPacket))]
        public IntegralBoxStatusPacket IntegralBoxStatusPacket
        {
            get { return _IntegralBoxStatusPacket; }
            set { _IntegralBoxStatusPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13028, decoded only from that field.
        /// </summary>
        private IntegralBoxStatusRes _IntegralBoxStatusRes = null;
        [global::ProtoBuf.ProtoMember(13028, IsRequired = false, Name=@"IntegralBoxStatusRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(IntegralBoxStatusRes))]
        public IntegralBoxStatusRes IntegralBoxStatusRes
        {
            get { return _IntegralBoxStatusRes; }
            set { _IntegralBoxStatusRes = value; }
        }

        /// <summary>
        /// Pairs with RefreshIntegralBoxRes at 13030 and stays null unless assigned.
        /// </summary>
        private RefreshIntegralBoxPacket _RefreshIntegralBoxPacket = null;
        [global::ProtoBuf.ProtoMember(13029, IsRequired = false, Name=@"RefreshIntegralBoxPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RefreshIntegralBoxPacket))]
        public RefreshIntegralBoxPacket RefreshIntegralBoxPacket
        {
            get { return _RefreshIntegralBoxPacket; }
            set { _RefreshIntegralBoxPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13030. Repeated input fields merge.
        /// </summary>
        private RefreshIntegralBoxRes _RefreshIntegralBoxRes = null;
        [global::ProtoBuf.ProtoMember(13030, IsRequired = false, Name=@"RefreshIntegralBoxRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RefreshIntegralBoxRes))]
        public RefreshIntegralBoxRes RefreshIntegralBoxRes
        {
            get { return _RefreshIntegralBoxRes; }
            set { _RefreshIntegralBoxRes = value; }
        }

        /// <summary>
        /// Pairs with GetIntegralBoxItemRes at 13032, the last pair of the 13000 block.
        /// </summary>
        private GetIntegralBoxItemPacket _GetIntegralBoxItemPacket = null;
        [global::ProtoBuf.ProtoMember(13031, IsRequired = false, Name=@"GetIntegralBoxItemPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetIntegralBoxItemPacket))]
        public GetIntegralBoxItemPacket GetIntegralBoxItemPacket
        {
            get { return _GetIntegralBoxItemPacket; }
            set { _GetIntegralBoxItemPacket = value; }
        }

        /// <summary>
        /// Reply slot at 13032. Callers must check it for null.
        /// </summary>
        private GetIntegralBoxItemRes _GetIntegralBoxItemRes = null;
        [global::ProtoBuf.ProtoMember(13032, IsRequired = false, Name=@"GetIntegralBoxItemRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetIntegralBoxItemRes))]
        public GetIntegralBoxItemRes GetIntegralBoxItemRes
        {
            get { return _GetIntegralBoxItemRes; }
            set { _GetIntegralBoxItemRes = value; }
        }

        /// <summary>
        /// Opens the 14000 block and pairs with SyncGoddessWishRes at 14002. Its key is 8A EB 06,
        /// from 14001 × 8 + 2 = 112010.
        /// </summary>
        private SyncGoddessWishPacket _SyncGoddessWishPacket = null;
        [global::ProtoBuf.ProtoMember(14001, IsRequired = false, Name=@"SyncGoddessWishPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SyncGoddessWishPacket))]
        public SyncGoddessWishPacket SyncGoddessWishPacket
        {
            get { return _SyncGoddessWishPacket; }
            set { _SyncGoddessWishPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair, written only when non-null.
        /// </summary>
        private SyncGoddessWishRes _SyncGoddessWishRes = null;
        [global::ProtoBuf.ProtoMember(14002, IsRequired = false, Name=@"SyncGoddessWishRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SyncGoddessWishRes))]
        public SyncGoddessWishRes SyncGoddessWishRes
        {
            get { return _SyncGoddessWishRes; }
            set { _SyncGoddessWishRes = value; }
        }

        /// <summary>
        /// Pairs with BuyGoddessWishRewardRes at 14004. The setter stores the given reference.
        /// </summary>
        private BuyGoddessWishRewardPacket _BuyGoddessWishRewardPacket = null;
        [global::ProtoBuf.ProtoMember(14003, IsRequired = false, Name=@"BuyGoddessWishRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyGoddessWishRewardPacket))]
        public BuyGoddessWishRewardPacket BuyGoddessWishRewardPacket
        {
            get { return _BuyGoddessWishRewardPacket; }
            set { _BuyGoddessWishRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 14004. A null value means it was absent or never set.
        /// </summary>
        private BuyGoddessWishRewardRes _BuyGoddessWishRewardRes = null;
        [global::ProtoBuf.ProtoMember(14004, IsRequired = false, Name=@"BuyGoddessWishRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyGoddessWishRewardRes))]
        public BuyGoddessWishRewardRes BuyGoddessWishRewardRes
        {
            get { return _BuyGoddessWishRewardRes; }
            set { _BuyGoddessWishRewardRes = value; }
        }

        /// <summary>
        /// Request side; SummonGoddessRes answers at 14006. It is skipped on write while null.
        /// </summary>
        private SummonGoddessPacket _SummonGoddessPacket = null;
        [global::ProtoBuf.ProtoMember(14005, IsRequired = false, Name=@"SummonGoddessPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SummonGoddessPacket))]
        public SummonGoddessPacket SummonGoddessPacket
        {
            get { return _SummonGoddessPacket; }
            set { _SummonGoddessPacket = value; }
        }

        /// <summary>
        /// Reply slot at 14006. A second occurrence on input merges into it.
        /// </summary>
        private SummonGoddessRes _SummonGoddessRes = null;
        [global::ProtoBuf.ProtoMember(14006, IsRequired = false, Name=@"SummonGoddessRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SummonGoddessRes))]
        public SummonGoddessRes SummonGoddessRes
        {
            get { return _SummonGoddessRes; }
            set { _SummonGoddessRes = value; }
        }

        /// <summary>
        /// Pairs with UpGoddessExpRes at 14008. Assigning it does not clear other slots.
        /// </summary>
        private UpGoddessExpPacket _UpGoddessExpPacket = null;
        [global::ProtoBuf.ProtoMember(14007, IsRequired = false, Name=@"UpGoddessExpPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpGoddessExpPacket))]
        public UpGoddessExpPacket UpGoddessExpPacket
        {
            get { return _UpGoddessExpPacket; }
            set { _UpGoddessExpPacket = value; }
        }

        /// <summary>
        /// Reply slot at 14008, decoded only when present.
        /// </summary>
        private UpGoddessExpRes _UpGoddessExpRes = null;
        [global::ProtoBuf.ProtoMember(14008, IsRequired = false, Name=@"UpGoddessExpRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpGoddessExpRes))]
        public UpGoddessExpRes UpGoddessExpRes
        {
            get { return _UpGoddessExpRes; }
            set { _UpGoddessExpRes = value; }
        }

        /// <summary>
        /// Pairs with UpGoddessMoodRes at 14010 and is written length-prefixed when set.
        /// </summary>
        private UpGoddessMoodPacket _UpGoddessMoodPacket = null;
        [global::ProtoBuf.ProtoMember(14009, IsRequired = false, Name=@"UpGoddessMoodPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpGoddessMoodPacket))]
        public UpGoddessMoodPacket UpGoddessMoodPacket
        {
            get { return _UpGoddessMoodPacket; }
            set { _UpGoddessMoodPacket = value; }
        }

        /// <summary>
        /// Reply slot at 14010. Its absence raises no error on read.
        /// </summary>
        private UpGoddessMoodRes _UpGoddessMoodRes = null;
        [global::ProtoBuf.ProtoMember(14010, IsRequired = false, Name=@"UpGoddessMoodRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UpGoddessMoodRes))]
        public UpGoddessMoodRes UpGoddessMoodRes
        {
            get { return _UpGoddessMoodRes; }
            set { _UpGoddessMoodRes = value; }
        }

        /// <summary>
        /// Pairs with GetGoddessExpRes at 14012, the last pair of the 14000 block.
        /// </summary>
        private GetGoddessExpPacket _GetGoddessExpPacket = null;
        [global::ProtoBuf.ProtoMember(14011, IsRequired = false, Name=@"GetGoddessExpPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetGoddessExpPacket))]
        public GetGoddessExpPacket GetGoddessExpPacket
        {
            get { return _GetGoddessExpPacket; }
            set { _GetGoddessExpPacket = value; }
        }

        /// <summary>
        /// Reply slot at 14012. The getter does no lazy creation.
        /// </summary>
        private GetGoddessExpRes _GetGoddessExpRes = null;
        [global::ProtoBuf.ProtoMember(14012, IsRequired = false, Name=@"GetGoddessExpRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetGoddessExpRes))]
        public GetGoddessExpRes GetGoddessExpRes
        {
            get { return _GetGoddessExpRes; }
            set { _GetGoddessExpRes = value; }
        }

        /// <summary>
        /// Opens the 15000 block and pairs with GemBagRes at 15002. Its key is CA A9 07, from 15001
        /// × 8 + 2 = 120010.
        /// </summary>
        private GemBagPacket _GemBagPacket = null;
        [global::ProtoBuf.ProtoMember(15001, IsRequired = false, Name=@"GemBagPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GemBagPacket))]
        public GemBagPacket GemBagPacket
        {
            get { return _GemBagPacket; }
            set { _GemBagPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. It stays null unless decoded or assigned.
        /// </summary>
        private GemBagRes _GemBagRes = null;
        [global::ProtoBuf.ProtoMember(15002, IsRequired = false, Name=@"GemBagRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GemBagRes))]
        public GemBagRes GemBagRes
        {
            get { return _GemBagRes; }
            set { _GemBagRes = value; }
        }

        /// <summary>
        /// Pairs with UseGemRes at 15004. It is held by reference, not copied.
        /// </summary>
        private UseGemPacket _UseGemPacket = null;
        [global::ProtoBuf.ProtoMember(15003, IsRequired = false, Name=@"UseGemPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseGemPacket))]
        public UseGemPacket UseGemPacket
        {
            get { return _UseGemPacket; }
            set { _UseGemPacket = value; }
        }

        /// <summary>
        /// Reply slot at 15004. Repeated input fields merge.
        /// </summary>
        private UseGemRes _UseGemRes = null;
        [global::ProtoBuf.ProtoMember(15004, IsRequired = false, Name=@"UseGemRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseGemRes))]
        public UseGemRes UseGemRes
        {
            get { return _UseGemRes; }
            set { _UseGemRes = value; }
        }

        /// <summary>
        /// Request side; SellGemRes answers at 15006. It is written only when non-null.
        /// </summary>
        private SellGemPacket _SellGemPacket = null;
        [global::ProtoBuf.ProtoMember(15005, IsRequired = false, Name=@"SellGemPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SellGemPacket))]
        public SellGemPacket SellGemPacket
        {
            get { return _SellGemPacket; }
            set { _SellGemPacket = value; }
        }

        /// <summary>
        /// Reply slot at 15006, decoded only from that field.
        /// </summary>
        private SellGemRes _SellGemRes = null;
        [global::ProtoBuf.ProtoMember(15006, IsRequired = false, Name=@"SellGemRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SellGemRes))]
        public SellGemRes SellGemRes
        {
            get { return _SellGemRes; }
            set { _SellGemRes = value; }
        }

        /// <summary>
        /// Pairs with GemEvolutionRes at 15008. Only the tag identifies it on the wire.
        /// </summary>
        private GemEvolutionPacket _GemEvolutionPacket = null;
        [global::ProtoBuf.ProtoMember(15007, IsRequired = false, Name=@"GemEvolutionPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GemEvolutionPacket))]
        public GemEvolutionPacket GemEvolutionPacket
        {
            get { return _GemEvolutionPacket; }
            set { _GemEvolutionPacket = value; }
        }

        /// <summary>
        /// Reply slot at 15008. Setting it back to null removes it from output.
        /// </summary>
        private GemEvolutionRes _GemEvolutionRes = null;
        [global::ProtoBuf.ProtoMember(15008, IsRequired = false, Name=@"GemEvolutionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GemEvolutionRes))]
        public GemEvolutionRes GemEvolutionRes
        {
            get { return _GemEvolutionRes; }
            set { _GemEvolutionRes = value; }
        }

        /// <summary>
        /// Pairs with GemLevelUpRes at 15010. Assigning it leaves other slots unchanged.
        /// </summary>
        private GemLevelUpPacket _GemLevelUpPacket = null;
        [global::ProtoBuf.ProtoMember(15009, IsRequired = false, Name=@"GemLevelUpPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GemLevelUpPacket))]
        public GemLevelUpPacket GemLevelUpPacket
        {
            get { return _GemLevelUpPacket; }
            set { _GemLevelUpPacket = value; }
        }

        /// <summary>
        /// Reply slot at 15010. An assigned empty instance costs four bytes.
        /// </summary>
        private GemLevelUpRes _GemLevelUpRes = null;
        [global::ProtoBuf.ProtoMember(15010, IsRequired = false, Name=@"GemLevelUpRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GemLevelUpRes))]
        public GemLevelUpRes GemLevelUpRes
        {
            get { return _GemLevelUpRes; }
            set { _GemLevelUpRes = value; }
        }

        /// <summary>
        /// Even tag 15012, reply side. It is written length-prefixed when set and skipped when
        /// null.
        /// </summary>
        private GemPlateLevelUpRes _GemPlateLevelUpRes = null;
        [global::ProtoBuf.ProtoMember(15012, IsRequired = false, Name=@"GemPlateLevelUpRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GemPlateLevelUpRes))]
        public GemPlateLevelUpRes GemPlateLevelUpRes
        {
            get { return _GemPlateLevelUpRes; }
            set { _GemPlateLevelUpRes = value; }
        }

        /// <summary>
        /// Even tag 15014, reply side. Because IsRequired is false, its absence leaves null.
        /// </summary>
        private OpenGemPlateRes _OpenGemPlateRes = null;
        [global::ProtoBuf.ProtoMember(15014, IsRequired = false, Name=@"OpenGemPlateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OpenGemPlateRes))]
        public OpenGemPlateRes OpenGemPlateRes
        {
            get { return _OpenGemPlateRes; }
            set { _OpenGemPlateRes = value; }
        }

        /// <summary>
        /// Opens the 16000 block and pairs with OpenTrainingRes at 16002. Both use three-byte keys.
        /// </summary>
        private OpenTrainingPacket _OpenTrainingPacket = null;
        [global::ProtoBuf.ProtoMember(16001, IsRequired = false, Name=@"OpenTrainingPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OpenTrainingPacket))]
        public OpenTrainingPacket OpenTrainingPacket
        {
            get { return _OpenTrainingPacket; }
            set { _OpenTrainingPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. It is decoded only when field 16002 appears.
        /// </summary>
        private OpenTrainingRes _OpenTrainingRes = null;
        [global::ProtoBuf.ProtoMember(16002, IsRequired = false, Name=@"OpenTrainingRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OpenTrainingRes))]
        public OpenTrainingRes OpenTrainingRes
        {
            get { return _OpenTrainingRes; }
            set { _OpenTrainingRes = value; }
        }

        /// <summary>
        /// Example: a RoleTrainingPacket with roleSID 300, trainingSetDataID 5 and trainingType 0
        /// has the body 08 AC 02 10 05. Here it becomes key 9A E8 07, length 05, then those five
        /// bytes, nine bytes in all.
        /// </summary>
        private RoleTrainingPacket _RoleTrainingPacket = null;
        [global::ProtoBuf.ProtoMember(16003, IsRequired = false, Name=@"RoleTrainingPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RoleTrainingPacket))]
        public RoleTrainingPacket RoleTrainingPacket
        {
            get { return _RoleTrainingPacket; }
            set { _RoleTrainingPacket = value; }
        }

        /// <summary>
        /// Key A2 E8 07. A RoleTrainingRes with an empty costList and errorCode 0 has an empty
        /// body, so it still costs four bytes: the key and a zero length byte.
        /// </summary>
        private RoleTrainingRes _RoleTrainingRes = null;
        [global::ProtoBuf.ProtoMember(16004, IsRequired = false, Name=@"RoleTrainingRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RoleTrainingRes))]
        public RoleTrainingRes RoleTrainingRes
        {
            get { return _RoleTrainingRes; }
            set { _RoleTrainingRes = value; }
        }

        /// <summary>
        /// Pairs with UseStakeRes at 16006. The setter keeps the caller's object.
        /// </summary>
        private UseStakePacket _UseStakePacket = null;
        [global::ProtoBuf.ProtoMember(16005, IsRequired = false, Name=@"UseStakePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseStakePacket))]
        public UseStakePacket UseStakePacket
        {
            get { return _UseStakePacket; }
            set { _UseStakePacket = value; }
        }

        /// <summary>
        /// Reply slot at 16006, the last of the 16000 block. Callers must check it for null.
        /// </summary>
        private UseStakeRes _UseStakeRes = null;
        [global::ProtoBuf.ProtoMember(16006, IsRequired = false, Name=@"UseStakeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(UseStakeRes))]
        public UseStakeRes UseStakeRes
        {
            get { return _UseStakeRes; }
            set { _UseStakeRes = value; }
        }

        /// <summary>
        /// Opens the 17000 block and pairs with NewIAPGetReceiveStateRes at 17002. Its key is CA A6
        /// 08, from 17001 × 8 + 2 = 136010.
        /// </summary>
        private NewIAPGetReceiveStatePacket _NewIAPGetReceiveStatePacket = null;
        [global::ProtoBuf.ProtoMember(17001, IsRequired = false, Name=@"NewIAPGetReceiveStatePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(NewIAPGetReceiveStatePacket))]
        public NewIAPGetReceiveStatePacket NewIAPGetReceiveStatePacket
        {
            get { return _NewIAPGetReceiveStatePacket; }
            set { _NewIAPGetReceiveStatePacket = value; }
        }

        /// <summary>
        /// Reply half of that pair, written only when non-null.
        /// </summary>
        private NewIAPGetReceiveStateRes _NewIAPGetReceiveStateRes = null;
        [global::ProtoBuf.ProtoMember(17002, IsRequired = false, Name=@"NewIAPGetReceiveStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(NewIAPGetReceiveStateRes))]
        public NewIAPGetReceiveStateRes NewIAPGetReceiveStateRes
        {
            get { return _NewIAPGetReceiveStateRes; }
            set { _NewIAPGetReceiveStateRes = value; }
        }

        /// <summary>
        /// Pairs with ReceiveGiftRes at 17004. Assigning it does not clear other slots.
        /// </summary>
        private ReceiveGiftPacket _ReceiveGiftPacket = null;
        [global::ProtoBuf.ProtoMember(17003, IsRequired = false, Name=@"ReceiveGiftPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveGiftPacket))]
        public ReceiveGiftPacket ReceiveGiftPacket
        {
            get { return _ReceiveGiftPacket; }
            set { _ReceiveGiftPacket = value; }
        }

        /// <summary>
        /// Reply slot at 17004. A second occurrence on input merges into it.
        /// </summary>
        private ReceiveGiftRes _ReceiveGiftRes = null;
        [global::ProtoBuf.ProtoMember(17004, IsRequired = false, Name=@"ReceiveGiftRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveGiftRes))]
        public ReceiveGiftRes ReceiveGiftRes
        {
            get { return _ReceiveGiftRes; }
            set { _ReceiveGiftRes = value; }
        }

        /// <summary>
        /// Request side; GetListRes answers at 17006. It stays null unless assigned.
        /// </summary>
        private GetListPacket _GetListPacket = null;
        [global::ProtoBuf.ProtoMember(17005, IsRequired = false, Name=@"GetListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetListPacket))]
        public GetListPacket GetListPacket
        {
            get { return _GetListPacket; }
            set { _GetListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 17006, decoded only from that field.
        /// </summary>
        private GetListRes _GetListRes = null;
        [global::ProtoBuf.ProtoMember(17006, IsRequired = false, Name=@"GetListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetListRes))]
        public GetListRes GetListRes
        {
            get { return _GetListRes; }
            set { _GetListRes = value; }
        }

        /// <summary>
        /// Pairs with AllProductRes at 17008. It is held by reference.
        /// </summary>
        private AllProductPacket _AllProductPacket = null;
        [global::ProtoBuf.ProtoMember(17007, IsRequired = false, Name=@"AllProductPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllProductPacket))]
        public AllProductPacket AllProductPacket
        {
            get { return _AllProductPacket; }
            set { _AllProductPacket = value; }
        }

        /// <summary>
        /// Reply slot at 17008. Its absence on input raises no error.
        /// </summary>
        private AllProductRes _AllProductRes = null;
        [global::ProtoBuf.ProtoMember(17008, IsRequired = false, Name=@"AllProductRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllProductRes))]
        public AllProductRes AllProductRes
        {
            get { return _AllProductRes; }
            set { _AllProductRes = value; }
        }

        /// <summary>
        /// Pairs with CashItemListRes at 17010 and is written length-prefixed when set.
        /// </summary>
        private CashItemListPacket _CashItemListPacket = null;
        [global::ProtoBuf.ProtoMember(17009, IsRequired = false, Name=@"CashItemListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CashItemListPacket))]
        public CashItemListPacket CashItemListPacket
        {
            get { return _CashItemListPacket; }
            set { _CashItemListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 17010. Setting it to null drops it from output.
        /// </summary>
        private CashItemListRes _CashItemListRes = null;
        [global::ProtoBuf.ProtoMember(17010, IsRequired = false, Name=@"CashItemListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CashItemListRes))]
        public CashItemListRes CashItemListRes
        {
            get { return _CashItemListRes; }
            set { _CashItemListRes = value; }
        }

        /// <summary>
        /// Pairs with PurchaseRes at 17012. The setter neither copies nor validates.
        /// </summary>
        private PurchasePacket _PurchasePacket = null;
        [global::ProtoBuf.ProtoMember(17011, IsRequired = false, Name=@"PurchasePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PurchasePacket))]
        public PurchasePacket PurchasePacket
        {
            get { return _PurchasePacket; }
            set { _PurchasePacket = value; }
        }

        /// <summary>
        /// Reply slot at 17012. The getter returns null until it is decoded or set.
        /// </summary>
        private PurchaseRes _PurchaseRes = null;
        [global::ProtoBuf.ProtoMember(17012, IsRequired = false, Name=@"PurchaseRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PurchaseRes))]
        public PurchaseRes PurchaseRes
        {
            get { return _PurchaseRes; }
            set { _PurchaseRes = value; }
        }

        /// <summary>
        /// Pairs with SubscriptionListRes at 17014. Only the tag number reaches the wire.
        /// </summary>
        private SubscriptionListPacket _SubscriptionListPacket = null;
        [global::ProtoBuf.ProtoMember(17013, IsRequired = false, Name=@"SubscriptionListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SubscriptionListPacket))]
        public SubscriptionListPacket SubscriptionListPacket
        {
            get { return _SubscriptionListPacket; }
            set { _SubscriptionListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 17014. Repeated input fields merge.
        /// </summary>
        private SubscriptionListRes _SubscriptionListRes = null;
        [global::ProtoBuf.ProtoMember(17014, IsRequired = false, Name=@"SubscriptionListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SubscriptionListRes))]
        public SubscriptionListRes SubscriptionListRes
        {
            get { return _SubscriptionListRes; }
            set { _SubscriptionListRes = value; }
        }

        /// <summary>
        /// Request side; SubscriptionRes answers at 17016. It is skipped while null.
        /// </summary>
        private SubscriptionPacket _SubscriptionPacket = null;
        [global::ProtoBuf.ProtoMember(17015, IsRequired = false, Name=@"SubscriptionPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SubscriptionPacket))]
        public SubscriptionPacket SubscriptionPacket
        {
            get { return _SubscriptionPacket; }
            set { _SubscriptionPacket = value; }
        }

        /// <summary>
        /// Reply slot at 17016. An assigned empty instance costs four bytes.
        /// </summary>
        private SubscriptionRes _SubscriptionRes = null;
        [global::ProtoBuf.ProtoMember(17016, IsRequired = false, Name=@"SubscriptionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SubscriptionRes))]
        public SubscriptionRes SubscriptionRes
        {
            get { return _SubscriptionRes; }
            set { _SubscriptionRes = value; }
        }

        /// <summary>
        /// Request type without a Packet suffix, used as declared; GetDiamodAmountRes answers at
        /// 17018.
        /// </summary>
        private GetDiamodAmount _GetDiamodAmount = null;
        [global::ProtoBuf.ProtoMember(17017, IsRequired = false, Name=@"GetDiamodAmount", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetDiamodAmount))]
        public GetDiamodAmount GetDiamodAmount
        {
            get { return _GetDiamodAmount; }
            set { _GetDiamodAmount = value; }
        }

        /// <summary>
        /// Reply slot at 17018, decoded only when present.
        /// </summary>
        private GetDiamodAmountRes _GetDiamodAmountRes = null;
        [global::ProtoBuf.ProtoMember(17018, IsRequired = false, Name=@"GetDiamodAmountRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetDiamodAmountRes))]
        public GetDiamodAmountRes GetDiamodAmountRes
        {
            get { return _GetDiamodAmountRes; }
            set { _GetDiamodAmountRes = value; }
        }

        /// <summary>
        /// Pairs with GetReceiveStateRes at 17020, the last pair of the 17000 block.
        /// </summary>
        private GetReceiveStatePacket _GetReceiveStatePacket = null;
        [global::ProtoBuf.ProtoMember(17019, IsRequired = false, Name=@"GetReceiveStatePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetReceiveStatePacket))]
        public GetReceiveStatePacket GetReceiveStatePacket
        {
            get { return _GetReceiveStatePacket; }
            set { _GetReceiveStatePacket = value; }
        }

        /// <summary>
        /// Reply slot at 17020. Callers must check it for null.
        /// </summary>
        private GetReceiveStateRes _GetReceiveStateRes = null;
        [global::ProtoBuf.ProtoMember(17020, IsRequired = false, Name=@"GetReceiveStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetReceiveStateRes))]
        public GetReceiveStateRes GetReceiveStateRes
        {
            get { return _GetReceiveStateRes; }
            set { _GetReceiveStateRes = value; }
        }

        /// <summary>
        /// Opens the 18000 block and pairs with BuyVipGiftPacketRes at 18002. Its key is 8A E5 08,
        /// from 18001 × 8 + 2 = 144010.
        /// </summary>
        private BuyVipGiftPacket _BuyVipGiftPacket = null;
        [global::ProtoBuf.ProtoMember(18001, IsRequired = false, Name=@"BuyVipGiftPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyVipGiftPacket))]
        public BuyVipGiftPacket BuyVipGiftPacket
        {
            get { return _BuyVipGiftPacket; }
            set { _BuyVipGiftPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. Its type name keeps the Packet part before Res; only the tag
        /// matters on the wire.
        /// </summary>
        private BuyVipGiftPacketRes _BuyVipGiftPacketRes = null;
        [global::ProtoBuf.ProtoMember(18002, IsRequired = false, Name=@"BuyVipGiftPacketRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyVipGiftPacketRes))]
        public BuyVipGiftPacketRes BuyVipGiftPacketRes
        {
            get { return _BuyVipGiftPacketRes; }
            set { _BuyVipGiftPacketRes = value; }
        }

        /// <summary>
        /// Pairs with GetVipGiftInfoPacketRes at 18004. The setter stores the reference as given.
        /// </summary>
        private GetVipGiftInfoPacket _GetVipGiftInfoPacket = null;
        [global::ProtoBuf.ProtoMember(18003, IsRequired = false, Name=@"GetVipGiftInfoPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetVipGiftInfoPacket))]
        public GetVipGiftInfoPacket GetVipGiftInfoPacket
        {
            get { return _GetVipGiftInfoPacket; }
            set { _GetVipGiftInfoPacket = value; }
        }

        /// <summary>
        /// Reply slot at 18004. It stays null unless decoded or assigned.
        /// </summary>
        private GetVipGiftInfoPacketRes _GetVipGiftInfoPacketRes = null;
        [global::ProtoBuf.ProtoMember(18004, IsRequired = false, Name=@"GetVipGiftInfoPacketRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetVipGiftInfoPacketRes))]
        public GetVipGiftInfoPacketRes GetVipGiftInfoPacketRes
        {
            get { return _GetVipGiftInfoPacketRes; }
            set { _GetVipGiftInfoPacketRes = value; }
        }

        /// <summary>
        /// Pairs with VIPDetailRes at 18006 and is written only when non-null.
        /// </summary>
        private VIPDetailPacket _VIPDetailPacket = null;
        [global::ProtoBuf.ProtoMember(18005, IsRequired = false, Name=@"VIPDetailPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(VIPDetailPacket))]
        public VIPDetailPacket VIPDetailPacket
        {
            get { return _VIPDetailPacket; }
            set { _VIPDetailPacket = value; }
        }

        /// <summary>
        /// Reply slot at 18006. A repeated field merges into this instance.
        /// </summary>
        private VIPDetailRes _VIPDetailRes = null;
        [global::ProtoBuf.ProtoMember(18006, IsRequired = false, Name=@"VIPDetailRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(VIPDetailRes))]
        public VIPDetailRes VIPDetailRes
        {
            get { return _VIPDetailRes; }
            set { _VIPDetailRes = value; }
        }

        /// <summary>
        /// Request side; BuyEnergyRes answers at 18008. Assigning it leaves other slots unchanged.
        /// </summary>
        private BuyEnergyPacket _BuyEnergyPacket = null;
        [global::ProtoBuf.ProtoMember(18007, IsRequired = false, Name=@"BuyEnergyPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyEnergyPacket))]
        public BuyEnergyPacket BuyEnergyPacket
        {
            get { return _BuyEnergyPacket; }
            set { _BuyEnergyPacket = value; }
        }

        /// <summary>
        /// Reply slot at 18008, decoded only from that field.
        /// </summary>
        private BuyEnergyRes _BuyEnergyRes = null;
        [global::ProtoBuf.ProtoMember(18008, IsRequired = false, Name=@"BuyEnergyRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyEnergyRes))]
        public BuyEnergyRes BuyEnergyRes
        {
            get { return _BuyEnergyRes; }
            set { _BuyEnergyRes = value; }
        }

        /// <summary>
        /// Pairs with PointGoldRes at 18010 and is held by reference.
        /// </summary>
        private PointGoldPacket _PointGoldPacket = null;
        [global::ProtoBuf.ProtoMember(18009, IsRequired = false, Name=@"PointGoldPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PointGoldPacket))]
        public PointGoldPacket PointGoldPacket
        {
            get { return _PointGoldPacket; }
            set { _PointGoldPacket = value; }
        }

        /// <summary>
        /// Reply slot at 18010. Because IsRequired is false, its absence is no error.
        /// </summary>
        private PointGoldRes _PointGoldRes = null;
        [global::ProtoBuf.ProtoMember(18010, IsRequired = false, Name=@"PointGoldRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PointGoldRes))]
        public PointGoldRes PointGoldRes
        {
            get { return _PointGoldRes; }
            set { _PointGoldRes = value; }
        }

        /// <summary>
        /// Pairs with BuySkillRes at 18012, the last pair of the 18000 block.
        /// </summary>
        private BuySkillPacket _BuySkillPacket = null;
        [global::ProtoBuf.ProtoMember(18011, IsRequired = false, Name=@"BuySkillPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuySkillPacket))]
        public BuySkillPacket BuySkillPacket
        {
            get { return _BuySkillPacket; }
            set { _BuySkillPacket = value; }
        }

        /// <summary>
        /// Reply slot at 18012. Setting it to null removes it from output.
        /// </summary>
        private BuySkillRes _BuySkillRes = null;
        [global::ProtoBuf.ProtoMember(18012, IsRequired = false, Name=@"BuySkillRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuySkillRes))]
        public BuySkillRes BuySkillRes
        {
            get { return _BuySkillRes; }
            set { _BuySkillRes = value; }
        }

        /// <summary>
        /// Opens the 20000 block and pairs with AchievementRes at 20002. Its key is 8A E2 09, from
        /// 20001 × 8 + 2 = 160010.
        /// </summary>
        private Achievement _Achievement = null;
        [global::ProtoBuf.ProtoMember(20001, IsRequired = false, Name=@"Achievement", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(Achievement))]
        public Achievement Achievement
        {
            get { return _Achievement; }
            set { _Achievement = value; }
        }

        /// <summary>
        /// Reply half of that pair, written length-prefixed when set.
        /// </summary>
        private AchievementRes _AchievementRes = null;
        [global::ProtoBuf.ProtoMember(20002, IsRequired = false, Name=@"AchievementRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AchievementRes))]
        public AchievementRes AchievementRes
        {
            get { return _AchievementRes; }
            set { _AchievementRes = value; }
        }

        /// <summary>
        /// Request type without a Packet suffix; DailyMissionRes answers at 20004.
        /// </summary>
        private DailyMission _DailyMission = null;
        [global::ProtoBuf.ProtoMember(20003, IsRequired = false, Name=@"DailyMission", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DailyMission))]
        public DailyMission DailyMission
        {
            get { return _DailyMission; }
            set { _DailyMission = value; }
        }

        /// <summary>
        /// Reply slot at 20004. The getter does no lazy creation.
        /// </summary>
        private DailyMissionRes _DailyMissionRes = null;
        [global::ProtoBuf.ProtoMember(20004, IsRequired = false, Name=@"DailyMissionRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DailyMissionRes))]
        public DailyMissionRes DailyMissionRes
        {
            get { return _DailyMissionRes; }
            set { _DailyMissionRes = value; }
        }

        /// <summary>
        /// Pairs with DMRewardRes at 20006 and stays null unless assigned.
        /// </summary>
        private DMReward _DMReward = null;
        [global::ProtoBuf.ProtoMember(20005, IsRequired = false, Name=@"DMReward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DMReward))]
        public DMReward DMReward
        {
            get { return _DMReward; }
            set { _DMReward = value; }
        }

        /// <summary>
        /// Reply slot at 20006. A second occurrence merges on read.
        /// </summary>
        private DMRewardRes _DMRewardRes = null;
        [global::ProtoBuf.ProtoMember(20006, IsRequired = false, Name=@"DMRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DMRewardRes))]
        public DMRewardRes DMRewardRes
        {
            get { return _DMRewardRes; }
            set { _DMRewardRes = value; }
        }

        /// <summary>
        /// Even tag 20008, reply side. It is skipped on write while null.
        /// </summary>
        private DMActRewardRes _DMActRewardRes = null;
        [global::ProtoBuf.ProtoMember(20008, IsRequired = false, Name=@"DMActRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DMActRewardRes))]
        public DMActRewardRes DMActRewardRes
        {
            get { return _DMActRewardRes; }
            set { _DMActRewardRes = value; }
        }

        /// <summary>
        /// Even tag 20010, reply side. It is decoded only when that field appears.
        /// </summary>
        private DMActRewardRecordRes _DMActRewardRecordRes = null;
        [global::ProtoBuf.ProtoMember(20010, IsRequired = false, Name=@"DMActRewardRecordRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DMActRewardRecordRes))]
        public DMActRewardRecordRes DMActRewardRecordRes
        {
            get { return _DMActRewardRecordRes; }
            set { _DMActRewardRecordRes = value; }
        }

        /// <summary>
        /// Opens the 21000 block and pairs with SocialQuestStateRes at 21002. Its key is CA A0 0A,
        /// from 21001 × 8 + 2 = 168010.
        /// </summary>
        private SocialQuestStatePacket _SocialQuestStatePacket = null;
        [global::ProtoBuf.ProtoMember(21001, IsRequired = false, Name=@"SocialQuestStatePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SocialQuestStatePacket))]
        public SocialQuestStatePacket SocialQuestStatePacket
        {
            get { return _SocialQuestStatePacket; }
            set { _SocialQuestStatePacket = value; }
        }

        /// <summary>
        /// Reply half of that pair. Callers must check it for null.
        /// </summary>
        private SocialQuestStateRes _SocialQuestStateRes = null;
        [global::ProtoBuf.ProtoMember(21002, IsRequired = false, Name=@"SocialQuestStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SocialQuestStateRes))]
        public SocialQuestStateRes SocialQuestStateRes
        {
            get { return _SocialQuestStateRes; }
            set { _SocialQuestStateRes = value; }
        }

        /// <summary>
        /// Pairs with SocialShareRes at 21004. The setter keeps the caller's object.
        /// </summary>
        private SocialSharePacket _SocialSharePacket = null;
        [global::ProtoBuf.ProtoMember(21003, IsRequired = false, Name=@"SocialSharePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SocialSharePacket))]
        public SocialSharePacket SocialSharePacket
        {
            get { return _SocialSharePacket; }
            set { _SocialSharePacket = value; }
        }

        /// <summary>
        /// Reply slot at 21004, decoded only from that field.
        /// </summary>
        private SocialShareRes _SocialShareRes = null;
        [global::ProtoBuf.ProtoMember(21004, IsRequired = false, Name=@"SocialShareRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SocialShareRes))]
        public SocialShareRes SocialShareRes
        {
            get { return _SocialShareRes; }
            set { _SocialShareRes = value; }
        }

        /// <summary>
        /// Request side; SocialRewardRes answers at 21006. It is written only when non-null.
        /// </summary>
        private SocialRewardPacket _SocialRewardPacket = null;
        [global::ProtoBuf.ProtoMember(21005, IsRequired = false, Name=@"SocialRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SocialRewardPacket))]
        public SocialRewardPacket SocialRewardPacket
        {
            get { return _SocialRewardPacket; }
            set { _SocialRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 21006. An assigned empty instance costs four bytes.
        /// </summary>
        private SocialRewardRes _SocialRewardRes = null;
        [global::ProtoBuf.ProtoMember(21006, IsRequired = false, Name=@"SocialRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SocialRewardRes))]
        public SocialRewardRes SocialRewardRes
        {
            get { return _SocialRewardRes; }
            set { _SocialRewardRes = value; }
        }

        /// <summary>
        /// Pairs with AdsRewardCountRes at 21008. Assigning it does not clear other slots.
        /// </summary>
        private AdsRewardCountPacket _AdsRewardCountPacket = null;
        [global::ProtoBuf.ProtoMember(21007, IsRequired = false, Name=@"AdsRewardCountPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AdsRewardCountPacket))]
        public AdsRewardCountPacket AdsRewardCountPacket
        {
            get { return _AdsRewardCountPacket; }
            set { _AdsRewardCountPacket = value; }
        }

        /// <summary>
        /// Reply slot at 21008. Repeated input fields merge.
        /// </summary>
        private AdsRewardCountRes _AdsRewardCountRes = null;
        [global::ProtoBuf.ProtoMember(21008, IsRequired = false, Name=@"AdsRewardCountRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AdsRewardCountRes))]
        public AdsRewardCountRes AdsRewardCountRes
        {
            get { return _AdsRewardCountRes; }
            set { _AdsRewardCountRes = value; }
        }

        /// <summary>
        /// Pairs with AdsRewardRes at 21010, the last pair of the 21000 block.
        /// </summary>
        private AdsRewardPacket _AdsRewardPacket = null;
        [global::ProtoBuf.ProtoMember(21009, IsRequired = false, Name=@"AdsRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AdsRewardPacket))]
        public AdsRewardPacket AdsRewardPacket
        {
            get { return _AdsRewardPacket; }
            set { _AdsRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 21010. Its absence on input leaves null.
        /// </summary>
        private AdsRewardRes _AdsRewardRes = null;
        [global::ProtoBuf.ProtoMember(21010, IsRequired = false, Name=@"AdsRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AdsRewardRes))]
        public AdsRewardRes AdsRewardRes
        {
            get { return _AdsRewardRes; }
            set { _AdsRewardRes = value; }
        }

        /// <summary>
        /// Starts at 22101 rather than 22001; its key is AA E5 0A, from 22101 × 8 + 2 = 176810. It
        /// pairs with GetYimoStateRes at 22102.
        /// </summary>
        private GetYimoState _GetYimoState = null;
        [global::ProtoBuf.ProtoMember(22101, IsRequired = false, Name=@"GetYimoState", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetYimoState))]
        public GetYimoState GetYimoState
        {
            get { return _GetYimoState; }
            set { _GetYimoState = value; }
        }

        /// <summary>
        /// Reply half of that pair, written length-prefixed when set.
        /// </summary>
        private GetYimoStateRes _GetYimoStateRes = null;
        [global::ProtoBuf.ProtoMember(22102, IsRequired = false, Name=@"GetYimoStateRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetYimoStateRes))]
        public GetYimoStateRes GetYimoStateRes
        {
            get { return _GetYimoStateRes; }
            set { _GetYimoStateRes = value; }
        }

        /// <summary>
        /// Pairs with BuyYimoCountRes at 22104 and is held by reference.
        /// </summary>
        private BuyYimoCountPacket _BuyYimoCountPacket = null;
        [global::ProtoBuf.ProtoMember(22103, IsRequired = false, Name=@"BuyYimoCountPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyYimoCountPacket))]
        public BuyYimoCountPacket BuyYimoCountPacket
        {
            get { return _BuyYimoCountPacket; }
            set { _BuyYimoCountPacket = value; }
        }

        /// <summary>
        /// Reply slot at 22104. It stays null unless decoded or assigned.
        /// </summary>
        private BuyYimoCountRes _BuyYimoCountRes = null;
        [global::ProtoBuf.ProtoMember(22104, IsRequired = false, Name=@"BuyYimoCountRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BuyYimoCountRes))]
        public BuyYimoCountRes BuyYimoCountRes
        {
            get { return _BuyYimoCountRes; }
            set { _BuyYimoCountRes = value; }
        }

        /// <summary>
        /// Request side; OpenYimoRewardRes answers at 22106. Only the tag identifies it.
        /// </summary>
        private OpenYimoRewardPacket _OpenYimoRewardPacket = null;
        [global::ProtoBuf.ProtoMember(22105, IsRequired = false, Name=@"OpenYimoRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OpenYimoRewardPacket))]
        public OpenYimoRewardPacket OpenYimoRewardPacket
        {
            get { return _OpenYimoRewardPacket; }
            set { _OpenYimoRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 22106. A second occurrence merges into it.
        /// </summary>
        private OpenYimoRewardRes _OpenYimoRewardRes = null;
        [global::ProtoBuf.ProtoMember(22106, IsRequired = false, Name=@"OpenYimoRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(OpenYimoRewardRes))]
        public OpenYimoRewardRes OpenYimoRewardRes
        {
            get { return _OpenYimoRewardRes; }
            set { _OpenYimoRewardRes = value; }
        }

        /// <summary>
        /// Pairs with YimoBattleRequestRes at 22108. Assigning it leaves other slots unchanged.
        /// </summary>
        private YimoBattleRequest _YimoBattleRequest = null;
        [global::ProtoBuf.ProtoMember(22107, IsRequired = false, Name=@"YimoBattleRequest", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(YimoBattleRequest))]
        public YimoBattleRequest YimoBattleRequest
        {
            get { return _YimoBattleRequest; }
            set { _YimoBattleRequest = value; }
        }

        /// <summary>
        /// Reply slot at 22108, decoded only when present.
        /// </summary>
        private YimoBattleRequestRes _YimoBattleRequestRes = null;
        [global::ProtoBuf.ProtoMember(22108, IsRequired = false, Name=@"YimoBattleRequestRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(YimoBattleRequestRes))]
        public YimoBattleRequestRes YimoBattleRequestRes
        {
            get { return _YimoBattleRequestRes; }
            set { _YimoBattleRequestRes = value; }
        }

        /// <summary>
        /// Pairs with YimoBattleResultRes at 22110 and is skipped while null.
        /// </summary>
        private YimoBattleResult _YimoBattleResult = null;
        [global::ProtoBuf.ProtoMember(22109, IsRequired = false, Name=@"YimoBattleResult", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(YimoBattleResult))]
        public YimoBattleResult YimoBattleResult
        {
            get { return _YimoBattleResult; }
            set { _YimoBattleResult = value; }
        }

        /// <summary>
        /// Reply slot at 22110. Setting it to null drops it from output.
        /// </summary>
        private YimoBattleResultRes _YimoBattleResultRes = null;
        [global::ProtoBuf.ProtoMember(22110, IsRequired = false, Name=@"YimoBattleResultRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(YimoBattleResultRes))]
        public YimoBattleResultRes YimoBattleResultRes
        {
            get { return _YimoBattleResultRes; }
            set { _YimoBattleResultRes = value; }
        }

        /// <summary>
        /// Pairs with GetYimoActivityRes at 22112. The setter neither copies nor validates.
        /// </summary>
        private GetYimoActivityPacket _GetYimoActivityPacket = null;
        [global::ProtoBuf.ProtoMember(22111, IsRequired = false, Name=@"GetYimoActivityPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetYimoActivityPacket))]
        public GetYimoActivityPacket GetYimoActivityPacket
        {
            get { return _GetYimoActivityPacket; }
            set { _GetYimoActivityPacket = value; }
        }

        /// <summary>
        /// Reply slot at 22112. Callers must check it for null.
        /// </summary>
        private GetYimoActivityRes _GetYimoActivityRes = null;
        [global::ProtoBuf.ProtoMember(22112, IsRequired = false, Name=@"GetYimoActivityRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetYimoActivityRes))]
        public GetYimoActivityRes GetYimoActivityRes
        {
            get { return _GetYimoActivityRes; }
            set { _GetYimoActivityRes = value; }
        }

        /// <summary>
        /// Pairs with GetYimoRankListRes at 22114, the last pair of this block.
        /// </summary>
        private GetYimoRankListPacket _GetYimoRankListPacket = null;
        [global::ProtoBuf.ProtoMember(22113, IsRequired = false, Name=@"GetYimoRankListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetYimoRankListPacket))]
        public GetYimoRankListPacket GetYimoRankListPacket
        {
            get { return _GetYimoRankListPacket; }
            set { _GetYimoRankListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 22114. Because IsRequired is false, its absence is no error.
        /// </summary>
        private GetYimoRankListRes _GetYimoRankListRes = null;
        [global::ProtoBuf.ProtoMember(22114, IsRequired = false, Name=@"GetYimoRankListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetYimoRankListRes))]
        public GetYimoRankListRes GetYimoRankListRes
        {
            get { return _GetYimoRankListRes; }
            set { _GetYimoRankListRes = value; }
        }

        /// <summary>
        /// Opens the 23000 block and pairs with ChatHistoryRes at 23002. Its key is CA 9D 0B, from
        /// 23001 × 8 + 2 = 184010.
        /// </summary>
        private ChatHistoryPacket _ChatHistoryPacket = null;
        [global::ProtoBuf.ProtoMember(23001, IsRequired = false, Name=@"ChatHistoryPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChatHistoryPacket))]
        public ChatHistoryPacket ChatHistoryPacket
        {
            get { return _ChatHistoryPacket; }
            set { _ChatHistoryPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair, written only when assigned.
        /// </summary>
        private ChatHistoryRes _ChatHistoryRes = null;
        [global::ProtoBuf.ProtoMember(23002, IsRequired = false, Name=@"ChatHistoryRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChatHistoryRes))]
        public ChatHistoryRes ChatHistoryRes
        {
            get { return _ChatHistoryRes; }
            set { _ChatHistoryRes = value; }
        }

        /// <summary>
        /// Pairs with ChatRes at 23004. A body of 128 bytes or more needs a two-byte length prefix.
        /// </summary>
        private ChatPacket _ChatPacket = null;
        [global::ProtoBuf.ProtoMember(23003, IsRequired = false, Name=@"ChatPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChatPacket))]
        public ChatPacket ChatPacket
        {
            get { return _ChatPacket; }
            set { _ChatPacket = value; }
        }

        /// <summary>
        /// Reply slot at 23004, decoded only from that field.
        /// </summary>
        private ChatRes _ChatRes = null;
        [global::ProtoBuf.ProtoMember(23004, IsRequired = false, Name=@"ChatRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChatRes))]
        public ChatRes ChatRes
        {
            get { return _ChatRes; }
            set { _ChatRes = value; }
        }

        /// <summary>
        /// Sole request of the 24000 block; AstrolabeRes answers at 24002.
        /// </summary>
        private AstrolabePacket _AstrolabePacket = null;
        [global::ProtoBuf.ProtoMember(24001, IsRequired = false, Name=@"AstrolabePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AstrolabePacket))]
        public AstrolabePacket AstrolabePacket
        {
            get { return _AstrolabePacket; }
            set { _AstrolabePacket = value; }
        }

        /// <summary>
        /// Reply slot at 24002. It stays null unless set.
        /// </summary>
        private AstrolabeRes _AstrolabeRes = null;
        [global::ProtoBuf.ProtoMember(24002, IsRequired = false, Name=@"AstrolabeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AstrolabeRes))]
        public AstrolabeRes AstrolabeRes
        {
            get { return _AstrolabeRes; }
            set { _AstrolabeRes = value; }
        }

        /// <summary>
        /// Sole request of the 25000 block; GetRoleLibRewardRes answers at 25002.
        /// </summary>
        private GetRoleLibRewardPacket _GetRoleLibRewardPacket = null;
        [global::ProtoBuf.ProtoMember(25001, IsRequired = false, Name=@"GetRoleLibRewardPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetRoleLibRewardPacket))]
        public GetRoleLibRewardPacket GetRoleLibRewardPacket
        {
            get { return _GetRoleLibRewardPacket; }
            set { _GetRoleLibRewardPacket = value; }
        }

        /// <summary>
        /// Reply slot at 25002. Repeated input fields merge.
        /// </summary>
        private GetRoleLibRewardRes _GetRoleLibRewardRes = null;
        [global::ProtoBuf.ProtoMember(25002, IsRequired = false, Name=@"GetRoleLibRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetRoleLibRewardRes))]
        public GetRoleLibRewardRes GetRoleLibRewardRes
        {
            get { return _GetRoleLibRewardRes; }
            set { _GetRoleLibRewardRes = value; }
        }

        /// <summary>
        /// Opens the 26000 block and pairs with BBQGetFriendListPacketRes at 26002. It is held by
        /// reference.
        /// </summary>
        private BBQGetFriendListPacket _BBQGetFriendListPacket = null;
        [global::ProtoBuf.ProtoMember(26001, IsRequired = false, Name=@"BBQGetFriendListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BBQGetFriendListPacket))]
        public BBQGetFriendListPacket BBQGetFriendListPacket
        {
            get { return _BBQGetFriendListPacket; }
            set { _BBQGetFriendListPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair; its type name keeps Packet before Res.
        /// </summary>
        private BBQGetFriendListPacketRes _BBQGetFriendListPacketRes = null;
        [global::ProtoBuf.ProtoMember(26002, IsRequired = false, Name=@"BBQGetFriendListPacketRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BBQGetFriendListPacketRes))]
        public BBQGetFriendListPacketRes BBQGetFriendListPacketRes
        {
            get { return _BBQGetFriendListPacketRes; }
            set { _BBQGetFriendListPacketRes = value; }
        }

        /// <summary>
        /// Pairs with BBQFriendsRes at 26004 and is written length-prefixed when set.
        /// </summary>
        private BBQFriendsPacket _BBQFriendsPacket = null;
        [global::ProtoBuf.ProtoMember(26003, IsRequired = false, Name=@"BBQFriendsPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BBQFriendsPacket))]
        public BBQFriendsPacket BBQFriendsPacket
        {
            get { return _BBQFriendsPacket; }
            set { _BBQFriendsPacket = value; }
        }

        /// <summary>
        /// Reply slot at 26004. The getter returns null when it is unset.
        /// </summary>
        private BBQFriendsRes _BBQFriendsRes = null;
        [global::ProtoBuf.ProtoMember(26004, IsRequired = false, Name=@"BBQFriendsRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BBQFriendsRes))]
        public BBQFriendsRes BBQFriendsRes
        {
            get { return _BBQFriendsRes; }
            set { _BBQFriendsRes = value; }
        }

        /// <summary>
        /// Sole request of the 27000 block; GetRankListRes answers at 27002.
        /// </summary>
        private GetRankListPacket _GetRankListPacket = null;
        [global::ProtoBuf.ProtoMember(27001, IsRequired = false, Name=@"GetRankListPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetRankListPacket))]
        public GetRankListPacket GetRankListPacket
        {
            get { return _GetRankListPacket; }
            set { _GetRankListPacket = value; }
        }

        /// <summary>
        /// Reply slot at 27002, decoded only when present.
        /// </summary>
        private GetRankListRes _GetRankListRes = null;
        [global::ProtoBuf.ProtoMember(27002, IsRequired = false, Name=@"GetRankListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetRankListRes))]
        public GetRankListRes GetRankListRes
        {
            get { return _GetRankListRes; }
            set { _GetRankListRes = value; }
        }

        /// <summary>
        /// Opens the 28000 block and pairs with GetRefreshTimeRes at 28002. Its key is 8A D6 0D,
        /// from 28001 × 8 + 2 = 224010.
        /// </summary>
        private GetRefreshTime _GetRefreshTime = null;
        [global::ProtoBuf.ProtoMember(28001, IsRequired = false, Name=@"GetRefreshTime", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetRefreshTime))]
        public GetRefreshTime GetRefreshTime
        {
            get { return _GetRefreshTime; }
            set { _GetRefreshTime = value; }
        }

        /// <summary>
        /// Reply half of that pair. Setting it to null removes it from output.
        /// </summary>
        private GetRefreshTimeRes _GetRefreshTimeRes = null;
        [global::ProtoBuf.ProtoMember(28002, IsRequired = false, Name=@"GetRefreshTimeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetRefreshTimeRes))]
        public GetRefreshTimeRes GetRefreshTimeRes
        {
            get { return _GetRefreshTimeRes; }
            set { _GetRefreshTimeRes = value; }
        }

        /// <summary>
        /// Request type without a Packet suffix; GetExchangeListRes answers at 28004.
        /// </summary>
        private GetExchangeList _GetExchangeList = null;
        [global::ProtoBuf.ProtoMember(28003, IsRequired = false, Name=@"GetExchangeList", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetExchangeList))]
        public GetExchangeList GetExchangeList
        {
            get { return _GetExchangeList; }
            set { _GetExchangeList = value; }
        }

        /// <summary>
        /// Reply slot at 28004. It stays null unless assigned or decoded.
        /// </summary>
        private GetExchangeListRes _GetExchangeListRes = null;
        [global::ProtoBuf.ProtoMember(28004, IsRequired = false, Name=@"GetExchangeListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetExchangeListRes))]
        public GetExchangeListRes GetExchangeListRes
        {
            get { return _GetExchangeListRes; }
            set { _GetExchangeListRes = value; }
        }

        /// <summary>
        /// Pairs with WholeServerCPListRes at 28006. Only the tag reaches the wire.
        /// </summary>
        private WholeServerCPList _WholeServerCPList = null;
        [global::ProtoBuf.ProtoMember(28005, IsRequired = false, Name=@"WholeServerCPList", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WholeServerCPList))]
        public WholeServerCPList WholeServerCPList
        {
            get { return _WholeServerCPList; }
            set { _WholeServerCPList = value; }
        }

        /// <summary>
        /// Reply slot at 28006. A second occurrence merges into it.
        /// </summary>
        private WholeServerCPListRes _WholeServerCPListRes = null;
        [global::ProtoBuf.ProtoMember(28006, IsRequired = false, Name=@"WholeServerCPListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WholeServerCPListRes))]
        public WholeServerCPListRes WholeServerCPListRes
        {
            get { return _WholeServerCPListRes; }
            set { _WholeServerCPListRes = value; }
        }

        /// <summary>
        /// Pairs with GetCPRankListRes at 28008 and is skipped while null.
        /// </summary>
        private GetCPRankList _GetCPRankList = null;
        [global::ProtoBuf.ProtoMember(28007, IsRequired = false, Name=@"GetCPRankList", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetCPRankList))]
        public GetCPRankList GetCPRankList
        {
            get { return _GetCPRankList; }
            set { _GetCPRankList = value; }
        }

        /// <summary>
        /// Reply slot at 28008, decoded only from that field.
        /// </summary>
        private GetCPRankListRes _GetCPRankListRes = null;
        [global::ProtoBuf.ProtoMember(28008, IsRequired = false, Name=@"GetCPRankListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetCPRankListRes))]
        public GetCPRankListRes GetCPRankListRes
        {
            get { return _GetCPRankListRes; }
            set { _GetCPRankListRes = value; }
        }

        /// <summary>
        /// Pairs with RefreshExchangeListRes at 28010. Assigning it does not clear other slots.
        /// </summary>
        private RefreshExchangeList _RefreshExchangeList = null;
        [global::ProtoBuf.ProtoMember(28009, IsRequired = false, Name=@"RefreshExchangeList", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RefreshExchangeList))]
        public RefreshExchangeList RefreshExchangeList
        {
            get { return _RefreshExchangeList; }
            set { _RefreshExchangeList = value; }
        }

        /// <summary>
        /// Reply slot at 28010. An assigned empty instance costs four bytes.
        /// </summary>
        private RefreshExchangeListRes _RefreshExchangeListRes = null;
        [global::ProtoBuf.ProtoMember(28010, IsRequired = false, Name=@"RefreshExchangeListRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(RefreshExchangeListRes))]
        public RefreshExchangeListRes RefreshExchangeListRes
        {
            get { return _RefreshExchangeListRes; }
            set { _RefreshExchangeListRes = value; }
        }

        /// <summary>
        /// Pairs with ExchangeItemRes at 28012 and is held by reference.
        /// </summary>
        private ExchangeItem _ExchangeItem = null;
        [global::ProtoBuf.ProtoMember(28011, IsRequired = false, Name=@"ExchangeItem", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ExchangeItem))]
        public ExchangeItem ExchangeItem
        {
            get { return _ExchangeItem; }
            set { _ExchangeItem = value; }
        }

        /// <summary>
        /// Reply slot at 28012. Callers must check it for null.
        /// </summary>
        private ExchangeItemRes _ExchangeItemRes = null;
        [global::ProtoBuf.ProtoMember(28012, IsRequired = false, Name=@"ExchangeItemRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ExchangeItemRes))]
        public ExchangeItemRes ExchangeItemRes
        {
            get { return _ExchangeItemRes; }
            set { _ExchangeItemRes = value; }
        }

        /// <summary>
        /// Pairs with GetAllWholeServerRewardRes at 28014, the last pair of the 28000 block.
        /// </summary>
        private GetAllWholeServerReward _GetAllWholeServerReward = null;
        [global::ProtoBuf.ProtoMember(28013, IsRequired = false, Name=@"GetAllWholeServerReward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllWholeServerReward))]
        public GetAllWholeServerReward GetAllWholeServerReward
        {
            get { return _GetAllWholeServerReward; }
            set { _GetAllWholeServerReward = value; }
        }

        /// <summary>
        /// Reply slot at 28014. Its absence on input leaves null.
        /// </summary>
        private GetAllWholeServerRewardRes _GetAllWholeServerRewardRes = null;
        [global::ProtoBuf.ProtoMember(28014, IsRequired = false, Name=@"GetAllWholeServerRewardRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetAllWholeServerRewardRes))]
        public GetAllWholeServerRewardRes GetAllWholeServerRewardRes
        {
            get { return _GetAllWholeServerRewardRes; }
            set { _GetAllWholeServerRewardRes = value; }
        }

        /// <summary>
        /// Opens the 31000 block and pairs with TeachingRecordRes at 31002. It is written only when
        /// non-null.
        /// </summary>
        private TeachingRecordPacket _TeachingRecordPacket = null;
        [global::ProtoBuf.ProtoMember(31001, IsRequired = false, Name=@"TeachingRecordPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TeachingRecordPacket))]
        public TeachingRecordPacket TeachingRecordPacket
        {
            get { return _TeachingRecordPacket; }
            set { _TeachingRecordPacket = value; }
        }

        /// <summary>
        /// Reply half of that pair, decoded only when present.
        /// </summary>
        private TeachingRecordRes _TeachingRecordRes = null;
        [global::ProtoBuf.ProtoMember(31002, IsRequired = false, Name=@"TeachingRecordRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TeachingRecordRes))]
        public TeachingRecordRes TeachingRecordRes
        {
            get { return _TeachingRecordRes; }
            set { _TeachingRecordRes = value; }
        }

        /// <summary>
        /// Pairs with TeachingPreGetObjPacketRes at 31004. The setter stores the given reference.
        /// </summary>
        private TeachingPreGetObjPacket _TeachingPreGetObjPacket = null;
        [global::ProtoBuf.ProtoMember(31003, IsRequired = false, Name=@"TeachingPreGetObjPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TeachingPreGetObjPacket))]
        public TeachingPreGetObjPacket TeachingPreGetObjPacket
        {
            get { return _TeachingPreGetObjPacket; }
            set { _TeachingPreGetObjPacket = value; }
        }

        /// <summary>
        /// Reply slot at 31004. Repeated input fields merge.
        /// </summary>
        private TeachingPreGetObjPacketRes _TeachingPreGetObjPacketRes = null;
        [global::ProtoBuf.ProtoMember(31004, IsRequired = false, Name=@"TeachingPreGetObjPacketRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TeachingPreGetObjPacketRes))]
        public TeachingPreGetObjPacketRes TeachingPreGetObjPacketRes
        {
            get { return _TeachingPreGetObjPacketRes; }
            set { _TeachingPreGetObjPacketRes = value; }
        }

        /// <summary>
        /// Starts at 32007 and pairs with GetHomePageRedDotRes at 32008. It is written
        /// length-prefixed when set.
        /// </summary>
        private GetHomePageRedDotPacket _GetHomePageRedDotPacket = null;
        [global::ProtoBuf.ProtoMember(32007, IsRequired = false, Name=@"GetHomePageRedDotPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetHomePageRedDotPacket))]
        public GetHomePageRedDotPacket GetHomePageRedDotPacket
        {
            get { return _GetHomePageRedDotPacket; }
            set { _GetHomePageRedDotPacket = value; }
        }

        /// <summary>
        /// Reply slot at 32008. The getter does no lazy creation.
        /// </summary>
        private GetHomePageRedDotRes _GetHomePageRedDotRes = null;
        [global::ProtoBuf.ProtoMember(32008, IsRequired = false, Name=@"GetHomePageRedDotRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetHomePageRedDotRes))]
        public GetHomePageRedDotRes GetHomePageRedDotRes
        {
            get { return _GetHomePageRedDotRes; }
            set { _GetHomePageRedDotRes = value; }
        }

        /// <summary>
        /// Opens the 97000 block, whose message tags here are all odd. Its key is CA AE 2F, from
        /// 97001 × 8 + 2 = 776010.
        /// </summary>
        private ClientErrorLogPacket _ClientErrorLogPacket = null;
        [global::ProtoBuf.ProtoMember(97001, IsRequired = false, Name=@"ClientErrorLogPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ClientErrorLogPacket))]
        public ClientErrorLogPacket ClientErrorLogPacket
        {
            get { return _ClientErrorLogPacket; }
            set { _ClientErrorLogPacket = value; }
        }

        /// <summary>
        /// Odd tag 97003. It is written only when assigned and otherwise left out.
        /// </summary>
        private KeepAlivePacket _KeepAlivePacket = null;
        [global::ProtoBuf.ProtoMember(97003, IsRequired = false, Name=@"KeepAlivePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(KeepAlivePacket))]
        public KeepAlivePacket KeepAlivePacket
        {
            get { return _KeepAlivePacket; }
            set { _KeepAlivePacket = value; }
        }

        /// <summary>
        /// Odd tag 97005, held by reference. Changes made before serialization are what get
        /// written.
        /// </summary>
        private ClientTeachingLogPacket _ClientTeachingLogPacket = null;
        [global::ProtoBuf.ProtoMember(97005, IsRequired = false, Name=@"ClientTeachingLogPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ClientTeachingLogPacket))]
        public ClientTeachingLogPacket ClientTeachingLogPacket
        {
            get { return _ClientTeachingLogPacket; }
            set { _ClientTeachingLogPacket = value; }
        }

        /// <summary>
        /// Odd tag 97007. Assigning it does not clear any other message slot.
        /// </summary>
        private CheckRoleAttributePacket _CheckRoleAttributePacket = null;
        [global::ProtoBuf.ProtoMember(97007, IsRequired = false, Name=@"CheckRoleAttributePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CheckRoleAttributePacket))]
        public CheckRoleAttributePacket CheckRoleAttributePacket
        {
            get { return _CheckRoleAttributePacket; }
            set { _CheckRoleAttributePacket = value; }
        }

        /// <summary>
        /// Odd tag 97009. An assigned empty instance still costs four bytes.
        /// </summary>
        private ClientFirstIAPGiftPacket _ClientFirstIAPGiftPacket = null;
        [global::ProtoBuf.ProtoMember(97009, IsRequired = false, Name=@"ClientFirstIAPGiftPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ClientFirstIAPGiftPacket))]
        public ClientFirstIAPGiftPacket ClientFirstIAPGiftPacket
        {
            get { return _ClientFirstIAPGiftPacket; }
            set { _ClientFirstIAPGiftPacket = value; }
        }

        /// <summary>
        /// Odd tag 97011. Because IsRequired is false, its absence on input is no error.
        /// </summary>
        private SetRoleForcePacket _SetRoleForcePacket = null;
        [global::ProtoBuf.ProtoMember(97011, IsRequired = false, Name=@"SetRoleForcePacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SetRoleForcePacket))]
        public SetRoleForcePacket SetRoleForcePacket
        {
            get { return _SetRoleForcePacket; }
            set { _SetRoleForcePacket = value; }
        }

        /// <summary>
        /// Odd tag 97013. It stays null in a freshly constructed RootPacket.
        /// </summary>
        private GiftPackagePopRecordPacket _GiftPackagePopRecordPacket = null;
        [global::ProtoBuf.ProtoMember(97013, IsRequired = false, Name=@"GiftPackagePopRecordPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GiftPackagePopRecordPacket))]
        public GiftPackagePopRecordPacket GiftPackagePopRecordPacket
        {
            get { return _GiftPackagePopRecordPacket; }
            set { _GiftPackagePopRecordPacket = value; }
        }

        /// <summary>
        /// Odd tag 97015, the highest in the 97000 block. A repeated field merges on read.
        /// </summary>
        private GiftPackageClickRecordPacket _GiftPackageClickRecordPacket = null;
        [global::ProtoBuf.ProtoMember(97015, IsRequired = false, Name=@"GiftPackageClickRecordPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GiftPackageClickRecordPacket))]
        public GiftPackageClickRecordPacket GiftPackageClickRecordPacket
        {
            get { return _GiftPackageClickRecordPacket; }
            set { _GiftPackageClickRecordPacket = value; }
        }

        /// <summary>
        /// Opens the 98000 block, whose tags here are all even. Its key is 92 ED 2F, from 98002 × 8
        /// + 2 = 784018.
        /// </summary>
        private MarqueesBC _MarqueesBC = null;
        [global::ProtoBuf.ProtoMember(98002, IsRequired = false, Name=@"MarqueesBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MarqueesBC))]
        public MarqueesBC MarqueesBC
        {
            get { return _MarqueesBC; }
            set { _MarqueesBC = value; }
        }

        /// <summary>
        /// Even tag 98004. It is decoded only when that field appears in the input.
        /// </summary>
        private StoreNewProductBC _StoreNewProductBC = null;
        [global::ProtoBuf.ProtoMember(98004, IsRequired = false, Name=@"StoreNewProductBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(StoreNewProductBC))]
        public StoreNewProductBC StoreNewProductBC
        {
            get { return _StoreNewProductBC; }
            set { _StoreNewProductBC = value; }
        }

        /// <summary>
        /// Even tag 98006, written length-prefixed when set.
        /// </summary>
        private ChatBC _ChatBC = null;
        [global::ProtoBuf.ProtoMember(98006, IsRequired = false, Name=@"ChatBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ChatBC))]
        public ChatBC ChatBC
        {
            get { return _ChatBC; }
            set { _ChatBC = value; }
        }

        /// <summary>
        /// Even tag 98008. The getter returns null until it is decoded or assigned.
        /// </summary>
        private BBQGetEventListBC _BBQGetEventListBC = null;
        [global::ProtoBuf.ProtoMember(98008, IsRequired = false, Name=@"BBQGetEventListBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(BBQGetEventListBC))]
        public BBQGetEventListBC BBQGetEventListBC
        {
            get { return _BBQGetEventListBC; }
            set { _BBQGetEventListBC = value; }
        }

        /// <summary>
        /// Even tag 98012, type name used as declared. Only the tag reaches the wire.
        /// </summary>
        private TreasuerRefreshList _TreasuerRefreshList = null;
        [global::ProtoBuf.ProtoMember(98012, IsRequired = false, Name=@"TreasuerRefreshList", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(TreasuerRefreshList))]
        public TreasuerRefreshList TreasuerRefreshList
        {
            get { return _TreasuerRefreshList; }
            set { _TreasuerRefreshList = value; }
        }

        /// <summary>
        /// Even tag 98014. Setting it back to null drops it from output.
        /// </summary>
        private SystemActivitiesBC _SystemActivitiesBC = null;
        [global::ProtoBuf.ProtoMember(98014, IsRequired = false, Name=@"SystemActivitiesBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SystemActivitiesBC))]
        public SystemActivitiesBC SystemActivitiesBC
        {
            get { return _SystemActivitiesBC; }
            set { _SystemActivitiesBC = value; }
        }

        /// <summary>
        /// Even tag 98016, held by reference once decoded.
        /// </summary>
        private AllianceBC _AllianceBC = null;
        [global::ProtoBuf.ProtoMember(98016, IsRequired = false, Name=@"AllianceBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AllianceBC))]
        public AllianceBC AllianceBC
        {
            get { return _AllianceBC; }
            set { _AllianceBC = value; }
        }

        /// <summary>
        /// Even tag 98020. A second occurrence on input merges into this instance.
        /// </summary>
        private AchievementSysDoneBC _AchievementSysDoneBC = null;
        [global::ProtoBuf.ProtoMember(98020, IsRequired = false, Name=@"AchievementSysDoneBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(AchievementSysDoneBC))]
        public AchievementSysDoneBC AchievementSysDoneBC
        {
            get { return _AchievementSysDoneBC; }
            set { _AchievementSysDoneBC = value; }
        }

        /// <summary>
        /// Even tag 98022. Its absence leaves null without error.
        /// </summary>
        private DailyMissionDoneBC _DailyMissionDoneBC = null;
        [global::ProtoBuf.ProtoMember(98022, IsRequired = false, Name=@"DailyMissionDoneBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DailyMissionDoneBC))]
        public DailyMissionDoneBC DailyMissionDoneBC
        {
            get { return _DailyMissionDoneBC; }
            set { _DailyMissionDoneBC = value; }
        }

        /// <summary>
        /// Even tag 98024. Assigning it leaves the other slots unchanged.
        /// </summary>
        private LvUpReturnEnergyBC _LvUpReturnEnergyBC = null;
        [global::ProtoBuf.ProtoMember(98024, IsRequired = false, Name=@"LvUpReturnEnergyBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(LvUpReturnEnergyBC))]
        public LvUpReturnEnergyBC LvUpReturnEnergyBC
        {
            get { return _LvUpReturnEnergyBC; }
            set { _LvUpReturnEnergyBC = value; }
        }

        /// <summary>
        /// Even tag 98026. An empty instance reads back as present with default contents.
        /// </summary>
        private SystemOpenBC _SystemOpenBC = null;
        [global::ProtoBuf.ProtoMember(98026, IsRequired = false, Name=@"SystemOpenBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(SystemOpenBC))]
        public SystemOpenBC SystemOpenBC
        {
            get { return _SystemOpenBC; }
            set { _SystemOpenBC = value; }
        }

        /// <summary>
        /// Even tag 98032. It is skipped on write while null.
        /// </summary>
        private WorldBossBuffNoticeBC _WorldBossBuffNoticeBC = null;
        [global::ProtoBuf.ProtoMember(98032, IsRequired = false, Name=@"WorldBossBuffNoticeBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(WorldBossBuffNoticeBC))]
        public WorldBossBuffNoticeBC WorldBossBuffNoticeBC
        {
            get { return _WorldBossBuffNoticeBC; }
            set { _WorldBossBuffNoticeBC = value; }
        }

        /// <summary>
        /// Even tag 98034. Callers must check it for null.
        /// </summary>
        private GetWorldBossBuffBC _GetWorldBossBuffBC = null;
        [global::ProtoBuf.ProtoMember(98034, IsRequired = false, Name=@"GetWorldBossBuffBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(GetWorldBossBuffBC))]
        public GetWorldBossBuffBC GetWorldBossBuffBC
        {
            get { return _GetWorldBossBuffBC; }
            set { _GetWorldBossBuffBC = value; }
        }

        /// <summary>
        /// Even tag 98040, decoded only from that field.
        /// </summary>
        private ServerCloseBC _ServerCloseBC = null;
        [global::ProtoBuf.ProtoMember(98040, IsRequired = false, Name=@"ServerCloseBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ServerCloseBC))]
        public ServerCloseBC ServerCloseBC
        {
            get { return _ServerCloseBC; }
            set { _ServerCloseBC = value; }
        }

        /// <summary>
        /// Even tag 98042. The setter neither copies nor validates.
        /// </summary>
        private CeremonyDoneBC _CeremonyDoneBC = null;
        [global::ProtoBuf.ProtoMember(98042, IsRequired = false, Name=@"CeremonyDoneBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CeremonyDoneBC))]
        public CeremonyDoneBC CeremonyDoneBC
        {
            get { return _CeremonyDoneBC; }
            set { _CeremonyDoneBC = value; }
        }

        /// <summary>
        /// Even tag 98044. It is written only when non-null.
        /// </summary>
        private MainMissionDoneBC _MainMissionDoneBC = null;
        [global::ProtoBuf.ProtoMember(98044, IsRequired = false, Name=@"MainMissionDoneBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MainMissionDoneBC))]
        public MainMissionDoneBC MainMissionDoneBC
        {
            get { return _MainMissionDoneBC; }
            set { _MainMissionDoneBC = value; }
        }

        /// <summary>
        /// Even tag 98070. The numbering jumps from 98044 to here, and tag numbers need not be
        /// contiguous.
        /// </summary>
        private CashIAPActivityRewardBC _CashIAPActivityRewardBC = null;
        [global::ProtoBuf.ProtoMember(98070, IsRequired = false, Name=@"CashIAPActivityRewardBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CashIAPActivityRewardBC))]
        public CashIAPActivityRewardBC CashIAPActivityRewardBC
        {
            get { return _CashIAPActivityRewardBC; }
            set { _CashIAPActivityRewardBC = value; }
        }

        /// <summary>
        /// Even tag 98072. It stays null unless set or received.
        /// </summary>
        private DepositDoneBC _DepositDoneBC = null;
        [global::ProtoBuf.ProtoMember(98072, IsRequired = false, Name=@"DepositDoneBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(DepositDoneBC))]
        public DepositDoneBC DepositDoneBC
        {
            get { return _DepositDoneBC; }
            set { _DepositDoneBC = value; }
        }

        /// <summary>
        /// Even tag 98074. Repeated input fields merge.
        /// </summary>
        private LoginRewardBC _LoginRewardBC = null;
        [global::ProtoBuf.ProtoMember(98074, IsRequired = false, Name=@"LoginRewardBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(LoginRewardBC))]
        public LoginRewardBC LoginRewardBC
        {
            get { return _LoginRewardBC; }
            set { _LoginRewardBC = value; }
        }

        /// <summary>
        /// Even tag 98076, held by reference.
        /// </summary>
        private MonthCardBC _MonthCardBC = null;
        [global::ProtoBuf.ProtoMember(98076, IsRequired = false, Name=@"MonthCardBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(MonthCardBC))]
        public MonthCardBC MonthCardBC
        {
            get { return _MonthCardBC; }
            set { _MonthCardBC = value; }
        }

        /// <summary>
        /// Even tag 98078. An assigned empty instance costs four bytes.
        /// </summary>
        private NewPlayerDepositDoneBC _NewPlayerDepositDoneBC = null;
        [global::ProtoBuf.ProtoMember(98078, IsRequired = false, Name=@"NewPlayerDepositDoneBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(NewPlayerDepositDoneBC))]
        public NewPlayerDepositDoneBC NewPlayerDepositDoneBC
        {
            get { return _NewPlayerDepositDoneBC; }
            set { _NewPlayerDepositDoneBC = value; }
        }

        /// <summary>
        /// Even tag 98080. Only the tag identifies it in the bytes.
        /// </summary>
        private NotifyNewMailBC _NotifyNewMailBC = null;
        [global::ProtoBuf.ProtoMember(98080, IsRequired = false, Name=@"NotifyNewMailBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(NotifyNewMailBC))]
        public NotifyNewMailBC NotifyNewMailBC
        {
            get { return _NotifyNewMailBC; }
            set { _NotifyNewMailBC = value; }
        }

        /// <summary>
        /// Even tag 98082. Setting it to null removes it from output.
        /// </summary>
        private PVPAchieveSuccessBC _PVPAchieveSuccessBC = null;
        [global::ProtoBuf.ProtoMember(98082, IsRequired = false, Name=@"PVPAchieveSuccessBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(PVPAchieveSuccessBC))]
        public PVPAchieveSuccessBC PVPAchieveSuccessBC
        {
            get { return _PVPAchieveSuccessBC; }
            set { _PVPAchieveSuccessBC = value; }
        }

        /// <summary>
        /// Even tag 98084. It is decoded only when present.
        /// </summary>
        private ReceiveFirstIAPGiftBC _ReceiveFirstIAPGiftBC = null;
        [global::ProtoBuf.ProtoMember(98084, IsRequired = false, Name=@"ReceiveFirstIAPGiftBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ReceiveFirstIAPGiftBC))]
        public ReceiveFirstIAPGiftBC ReceiveFirstIAPGiftBC
        {
            get { return _ReceiveFirstIAPGiftBC; }
            set { _ReceiveFirstIAPGiftBC = value; }
        }

        /// <summary>
        /// Even tag 98086, the highest in the 98000 block. The getter does no lazy creation.
        /// </summary>
        private VIPResetBC _VIPResetBC = null;
        [global::ProtoBuf.ProtoMember(98086, IsRequired = false, Name=@"VIPResetBC", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(VIPResetBC))]
        public VIPResetBC VIPResetBC
        {
            get { return _VIPResetBC; }
            set { _VIPResetBC = value; }
        }

        /// <summary>
        /// Even tag 99002 with key D2 AB 30, from 99002 × 8 + 2 = 792018. It is written only when
        /// assigned.
        /// </summary>
        private ServerTimeRes _ServerTimeRes = null;
        [global::ProtoBuf.ProtoMember(99002, IsRequired = false, Name=@"ServerTimeRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(ServerTimeRes))]
        public ServerTimeRes ServerTimeRes
        {
            get { return _ServerTimeRes; }
            set { _ServerTimeRes = value; }
        }

        /// <summary>
        /// Even tag 99006 with key F2 AB 30. Because IsRequired is false, its absence leaves null.
        /// </summary>
        private CustomErrorStringRes _CustomErrorStringRes = null;
        [global::ProtoBuf.ProtoMember(99006, IsRequired = false, Name=@"CustomErrorStringRes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(CustomErrorStringRes))]
        public CustomErrorStringRes CustomErrorStringRes
        {
            get { return _CustomErrorStringRes; }
            set { _CustomErrorStringRes = value; }
        }

        /// <summary>
        /// Odd tag 99021, the highest in this file. Its key is EA AC 30, from 99021 × 8 + 2 =
        /// 792170, still within three bytes because that is below 2097152.
        /// </summary>
        private KeepAliveRequestPacket _KeepAliveRequestPacket = null;
        [global::ProtoBuf.ProtoMember(99021, IsRequired = false, Name=@"KeepAliveRequestPacket", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(KeepAliveRequestPacket))]
        public KeepAliveRequestPacket KeepAliveRequestPacket
        {
            get { return _KeepAliveRequestPacket; }
            set { _KeepAliveRequestPacket = value; }
        }

        /// <summary>
        /// Holds fields read with tags the contract does not declare. protobuf-net creates it only
        /// when it passes createIfMissing as true, and writes its contents back on serialization,
        /// so such fields survive a read followed by a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
