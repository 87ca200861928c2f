#pragma warning disable 1591

namespace MelreNex.Droid.NZ {
	public partial class Resource {
		
		public partial class Id {
			
			// aapt resource value: 0x7f0d003e
			public const int ALT = 2131558462;
			
			// aapt resource value: 0x7f0d00e2
			public const int ASsociationTextView = 2131558626;
			
			// aapt resource value: 0x7f0d0383
			public const int ActionModeAddEntry = 2131559299;
			
			// aapt resource value: 0x7f0d0382
			public const int ActionModeShowChangeLog = 2131559298;
			
			// aapt resource value: 0x7f0d00e6
			public const int ActionsCountLabel = 2131558630;
			
			// aapt resource value: 0x7f0d00e5
			public const int ActionsCountText = 2131558629;
			
			// aapt resource value: 0x7f0d030a
			public const int AddressButton = 2131559178;
			
			// aapt resource value: 0x7f0d01bf
			public const int AgreeButton = 2131558847;
			
			// aapt resource value: 0x7f0d00a3
			public const int AgreeCheckBox = 2131558563;
			
			// aapt resource value: 0x7f0d018a
			public const int AlertMessageText = 2131558794;
			
			// aapt resource value: 0x7f0d0168
			public const int AppLogo = 2131558760;
			
			// aapt resource value: 0x7f0d038c
			public const int AppSettings = 2131559308;
			
			// aapt resource value: 0x7f0d0098
			public const int AppSettingsContainer = 2131558552;
			
			// aapt resource value: 0x7f0d016a
			public const int AppSubTitle = 2131558762;
			
			// aapt resource value: 0x7f0d0169
			public const int AppTitle = 2131558761;
			
			// aapt resource value: 0x7f0d016b
			public const int AppVersionText = 2131558763;
			
			// aapt resource value: 0x7f0d01c8
			public const int ApprovalNoText = 2131558856;
			
			// aapt resource value: 0x7f0d00a0
			public const int AuthCodeLabel = 2131558560;
			
			// aapt resource value: 0x7f0d009f
			public const int AuthDetailsLabel = 2131558559;
			
			// aapt resource value: 0x7f0d00a1
			public const int AuthTokenEditText = 2131558561;
			
			// aapt resource value: 0x7f0d0388
			public const int BolAction = 2131559304;
			
			// aapt resource value: 0x7f0d00e4
			public const int BuildNumber = 2131558628;
			
			// aapt resource value: 0x7f0d0367
			public const int ButtonContainer = 2131559271;
			
			// aapt resource value: 0x7f0d003f
			public const int CTRL = 2131558463;
			
			// aapt resource value: 0x7f0d00cc
			public const int CancelButton = 2131558604;
			
			// aapt resource value: 0x7f0d00a6
			public const int CasualUserLoginSubmitButton = 2131558566;
			
			// aapt resource value: 0x7f0d0141
			public const int CategorySpinner = 2131558721;
			
			// aapt resource value: 0x7f0d0142
			public const int CategoryText = 2131558722;
			
			// aapt resource value: 0x7f0d01ad
			public const int CertifyButton = 2131558829;
			
			// aapt resource value: 0x7f0d00b0
			public const int CertifyEntriesDateText = 2131558576;
			
			// aapt resource value: 0x7f0d01ac
			public const int CertifyImage = 2131558828;
			
			// aapt resource value: 0x7f0d00b2
			public const int CertifyLogbookEntriesButton = 2131558578;
			
			// aapt resource value: 0x7f0d00b1
			public const int CertifyLogbookEntriesCancelButton = 2131558577;
			
			// aapt resource value: 0x7f0d02f4
			public const int ChangeManageLogbookRulesCancelButton = 2131559156;
			
			// aapt resource value: 0x7f0d01d8
			public const int ChangeVehicleButton = 2131558872;
			
			// aapt resource value: 0x7f0d00c5
			public const int ChangeVehicleCancelButton = 2131558597;
			
			// aapt resource value: 0x7f0d037e
			public const int ClearMessage = 2131559294;
			
			// aapt resource value: 0x7f0d0389
			public const int CoDriverAction = 2131559305;
			
			// aapt resource value: 0x7f0d0185
			public const int CoDriverNameInputLayout = 2131558789;
			
			// aapt resource value: 0x7f0d0152
			public const int CompletedStatusButton = 2131558738;
			
			// aapt resource value: 0x7f0d009c
			public const int ConfigureDeviceButton = 2131558556;
			
			// aapt resource value: 0x7f0d00eb
			public const int ContentFrameLayout = 2131558635;
			
			// aapt resource value: 0x7f0d0103
			public const int CurrentEntryDurationLabel = 2131558659;
			
			// aapt resource value: 0x7f0d0102
			public const int CurrentEntryDurationText = 2131558658;
			
			// aapt resource value: 0x7f0d0352
			public const int CurrentRegion = 2131559250;
			
			// aapt resource value: 0x7f0d0353
			public const int CurrentRegionIcon = 2131559251;
			
			// aapt resource value: 0x7f0d02a7
			public const int DateLabel = 2131559079;
			
			// aapt resource value: 0x7f0d02a9
			public const int DateSpinner = 2131559081;
			
			// aapt resource value: 0x7f0d02d9
			public const int DateText = 2131559129;
			
			// aapt resource value: 0x7f0d00c9
			public const int DateTextView = 2131558601;
			
			// aapt resource value: 0x7f0d0193
			public const int DebugView = 2131558803;
			
			// aapt resource value: 0x7f0d00ea
			public const int DescriptionText = 2131558634;
			
			// aapt resource value: 0x7f0d00df
			public const int DeviceFriendlyNameTextview = 2131558623;
			
			// aapt resource value: 0x7f0d00e0
			public const int DeviceIDTextView = 2131558624;
			
			// aapt resource value: 0x7f0d01f2
			public const int DriveButton = 2131558898;
			
			// aapt resource value: 0x7f0d010c
			public const int DriveEntryEndOdoContainer = 2131558668;
			
			// aapt resource value: 0x7f0d0109
			public const int DriveEntryStartOdoContainer = 2131558665;
			
			// aapt resource value: 0x7f0d0138
			public const int DriverActionCentreStatusIconLayout = 2131558712;
			
			// aapt resource value: 0x7f0d00e9
			public const int DriverActionItemIcon = 2131558633;
			
			// aapt resource value: 0x7f0d0139
			public const int DriverActionsCountButton = 2131558713;
			
			// aapt resource value: 0x7f0d013a
			public const int DriverActionsCountText = 2131558714;
			
			// aapt resource value: 0x7f0d00e8
			public const int DriverActionsListView = 2131558632;
			
			// aapt resource value: 0x7f0d0137
			public const int DriverActionsStatusContainer = 2131558711;
			
			// aapt resource value: 0x7f0d02e1
			public const int DriverImage = 2131559137;
			
			// aapt resource value: 0x7f0d01f8
			public const int DriverNameLabel = 2131558904;
			
			// aapt resource value: 0x7f0d01eb
			public const int DriverNameText = 2131558891;
			
			// aapt resource value: 0x7f0d00ee
			public const int DrivingTimeLabel = 2131558638;
			
			// aapt resource value: 0x7f0d00f2
			public const int DrivingTimeProgressBar = 2131558642;
			
			// aapt resource value: 0x7f0d00f1
			public const int DrivingTimeText = 2131558641;
			
			// aapt resource value: 0x7f0d00fd
			public const int DutyPeriodLabel = 2131558653;
			
			// aapt resource value: 0x7f0d00f7
			public const int DutyPeriodTitleLabel = 2131558647;
			
			// aapt resource value: 0x7f0d0265
			public const int DutyPeriodToggleLayoutWrapper = 2131559013;
			
			// aapt resource value: 0x7f0d00f3
			public const int DutyTimeLabel = 2131558643;
			
			// aapt resource value: 0x7f0d00f5
			public const int DutyTimeProgressBar = 2131558645;
			
			// aapt resource value: 0x7f0d00f4
			public const int DutyTimeText = 2131558644;
			
			// aapt resource value: 0x7f0d0104
			public const int EditEntryContainer = 2131558660;
			
			// aapt resource value: 0x7f0d010d
			public const int EditEntryEndOdometerLabel = 2131558669;
			
			// aapt resource value: 0x7f0d0107
			public const int EditEntryLocationTitleLabel = 2131558663;
			
			// aapt resource value: 0x7f0d0108
			public const int EditEntryLocationTitleText = 2131558664;
			
			// aapt resource value: 0x7f0d010a
			public const int EditEntryOdometerLabel = 2131558666;
			
			// aapt resource value: 0x7f0d0105
			public const int EditEntryTimePicker = 2131558661;
			
			// aapt resource value: 0x7f0d0115
			public const int EditLogbookEntryCloseButton = 2131558677;
			
			// aapt resource value: 0x7f0d0116
			public const int EditLogbookEntrySubmitButton = 2131558678;
			
			// aapt resource value: 0x7f0d0114
			public const int EditNotesListView = 2131558676;
			
			// aapt resource value: 0x7f0d013b
			public const int EditNotesText = 2131558715;
			
			// aapt resource value: 0x7f0d01e6
			public const int ElogAddNoteButton = 2131558886;
			
			// aapt resource value: 0x7f0d01a5
			public const int ElogBackToPeriodSummaryButton = 2131558821;
			
			// aapt resource value: 0x7f0d01d1
			public const int ElogBreakTypeText = 2131558865;
			
			// aapt resource value: 0x7f0d01c7
			public const int ElogContainer = 2131558855;
			
			// aapt resource value: 0x7f0d01c4
			public const int ElogDashboardLayout = 2131558852;
			
			// aapt resource value: 0x7f0d019e
			public const int ElogDayViewContainer = 2131558814;
			
			// aapt resource value: 0x7f0d01a7
			public const int ElogDayViewFragmentContainer = 2131558823;
			
			// aapt resource value: 0x7f0d01c9
			public const int ElogDayViewLayout = 2131558857;
			
			// aapt resource value: 0x7f0d01a6
			public const int ElogDayViewSummarySeparator = 2131558822;
			
			// aapt resource value: 0x7f0d01b5
			public const int ElogDetailLayout = 2131558837;
			
			// aapt resource value: 0x7f0d0194
			public const int ElogDetailStatusImage = 2131558804;
			
			// aapt resource value: 0x7f0d021f
			public const int ElogDetailsDeleteElog = 2131558943;
			
			// aapt resource value: 0x7f0d0197
			public const int ElogDetailsEditNotes = 2131558807;
			
			// aapt resource value: 0x7f0d02e2
			public const int ElogDriverAutoComplete = 2131559138;
			
			// aapt resource value: 0x7f0d01c5
			public const int ElogDriverNameText = 2131558853;
			
			// aapt resource value: 0x7f0d01d7
			public const int ElogDrivingToggleButton = 2131558871;
			
			// aapt resource value: 0x7f0d00fe
			public const int ElogEditEntryHeaderText = 2131558654;
			
			// aapt resource value: 0x7f0d01b4
			public const int ElogEditNotesCloseButton = 2131558836;
			
			// aapt resource value: 0x7f0d0111
			public const int ElogEditNotesSaveButton = 2131558673;
			
			// aapt resource value: 0x7f0d010f
			public const int ElogEditNotesText = 2131558671;
			
			// aapt resource value: 0x7f0d02e6
			public const int ElogEnterPINMessageText = 2131559142;
			
			// aapt resource value: 0x7f0d0192
			public const int ElogEventList = 2131558802;
			
			// aapt resource value: 0x7f0d01b0
			public const int ElogEventListUs = 2131558832;
			
			// aapt resource value: 0x7f0d02d7
			public const int ElogFinishWorkCloseButton = 2131559127;
			
			// aapt resource value: 0x7f0d01c6
			public const int ElogLicenseNoText = 2131558854;
			
			// aapt resource value: 0x7f0d02e5
			public const int ElogLoginErrorMessageText = 2131559141;
			
			// aapt resource value: 0x7f0d01c2
			public const int ElogMainScreenContainer = 2131558850;
			
			// aapt resource value: 0x7f0d01d9
			public const int ElogMainTimelineContainer = 2131558873;
			
			// aapt resource value: 0x7f0d0180
			public const int ElogNoteAddButton = 2131558784;
			
			// aapt resource value: 0x7f0d017f
			public const int ElogNoteCancelButton = 2131558783;
			
			// aapt resource value: 0x7f0d021d
			public const int ElogNoteDetailLayout = 2131558941;
			
			// aapt resource value: 0x7f0d017d
			public const int ElogNoteText = 2131558781;
			
			// aapt resource value: 0x7f0d0198
			public const int ElogNoteTextView = 2131558808;
			
			// aapt resource value: 0x7f0d021e
			public const int ElogNoteTimeTextView = 2131558942;
			
			// aapt resource value: 0x7f0d02e7
			public const int ElogPINContainer = 2131559143;
			
			// aapt resource value: 0x7f0d01d3
			public const int ElogPanelStatusButton = 2131558867;
			
			// aapt resource value: 0x7f0d0228
			public const int ElogPeriodDateText = 2131558952;
			
			// aapt resource value: 0x7f0d022b
			public const int ElogPeriodHoursText = 2131558955;
			
			// aapt resource value: 0x7f0d01dd
			public const int ElogPeriodSummaryFragment = 2131558877;
			
			// aapt resource value: 0x7f0d0223
			public const int ElogPeriodSummaryFragmentContainer = 2131558947;
			
			// aapt resource value: 0x7f0d0229
			public const int ElogPeriodTimeText = 2131558953;
			
			// aapt resource value: 0x7f0d022f
			public const int ElogPeriodTimelineContainer = 2131558959;
			
			// aapt resource value: 0x7f0d022d
			public const int ElogPeriodViolationsText = 2131558957;
			
			// aapt resource value: 0x7f0d01cb
			public const int ElogRestLayout = 2131558859;
			
			// aapt resource value: 0x7f0d01e5
			public const int ElogRestWorkButton = 2131558885;
			
			// aapt resource value: 0x7f0d0282
			public const int ElogRuleBeforeNormalRestText = 2131559042;
			
			// aapt resource value: 0x7f0d027f
			public const int ElogRuleCountryText = 2131559039;
			
			// aapt resource value: 0x7f0d0284
			public const int ElogRuleMinRestAfterDayText = 2131559044;
			
			// aapt resource value: 0x7f0d0285
			public const int ElogRuleMinRestAfterPeriodText = 2131559045;
			
			// aapt resource value: 0x7f0d0283
			public const int ElogRuleMinRestText = 2131559043;
			
			// aapt resource value: 0x7f0d0286
			public const int ElogRuleSplitSleeperText = 2131559046;
			
			// aapt resource value: 0x7f0d0280
			public const int ElogRuleWorkDayText = 2131559040;
			
			// aapt resource value: 0x7f0d0281
			public const int ElogRuleWorkPeriodText = 2131559041;
			
			// aapt resource value: 0x7f0d0288
			public const int ElogRulesCancelButton = 2131559048;
			
			// aapt resource value: 0x7f0d0289
			public const int ElogRulesSaveButton = 2131559049;
			
			// aapt resource value: 0x7f0d02a1
			public const int ElogStartDriveMessageText = 2131559073;
			
			// aapt resource value: 0x7f0d01e4
			public const int ElogStartStopWorkButton = 2131558884;
			
			// aapt resource value: 0x7f0d02b2
			public const int ElogStartWorkMessageText = 2131559090;
			
			// aapt resource value: 0x7f0d01d2
			public const int ElogStatusLayout = 2131558866;
			
			// aapt resource value: 0x7f0d01d5
			public const int ElogStatusText = 2131558869;
			
			// aapt resource value: 0x7f0d019f
			public const int ElogSummaryDateText = 2131558815;
			
			// aapt resource value: 0x7f0d01a9
			public const int ElogSummaryHoursDrivingLabel = 2131558825;
			
			// aapt resource value: 0x7f0d01a8
			public const int ElogSummaryHoursDrivingText = 2131558824;
			
			// aapt resource value: 0x7f0d01a2
			public const int ElogSummaryHoursLabel = 2131558818;
			
			// aapt resource value: 0x7f0d01a1
			public const int ElogSummaryHoursText = 2131558817;
			
			// aapt resource value: 0x7f0d01a0
			public const int ElogSummaryLabelText = 2131558816;
			
			// aapt resource value: 0x7f0d01ab
			public const int ElogSummaryTotalMilesLabel = 2131558827;
			
			// aapt resource value: 0x7f0d01aa
			public const int ElogSummaryTotalMilesText = 2131558826;
			
			// aapt resource value: 0x7f0d01a4
			public const int ElogSummaryViolationsLabel = 2131558820;
			
			// aapt resource value: 0x7f0d01a3
			public const int ElogSummaryViolationsText = 2131558819;
			
			// aapt resource value: 0x7f0d01db
			public const int ElogTimelineContainer = 2131558875;
			
			// aapt resource value: 0x7f0d01da
			public const int ElogTimelineDateText = 2131558874;
			
			// aapt resource value: 0x7f0d01d4
			public const int ElogVehicleButton = 2131558868;
			
			// aapt resource value: 0x7f0d01d6
			public const int ElogVehicleText = 2131558870;
			
			// aapt resource value: 0x7f0d01e3
			public const int ElogViewFlipper = 2131558883;
			
			// aapt resource value: 0x7f0d0379
			public const int ElogViolationAddNoteButton = 2131559289;
			
			// aapt resource value: 0x7f0d0378
			public const int ElogViolationDetails = 2131559288;
			
			// aapt resource value: 0x7f0d0377
			public const int ElogViolationTime = 2131559287;
			
			// aapt resource value: 0x7f0d022c
			public const int ElogViolationsLabel = 2131558956;
			
			// aapt resource value: 0x7f0d01d0
			public const int ElogWorkDateStartText = 2131558864;
			
			// aapt resource value: 0x7f0d022a
			public const int ElogWorkHoursLabel = 2131558954;
			
			// aapt resource value: 0x7f0d01ca
			public const int ElogWorkLayout = 2131558858;
			
			// aapt resource value: 0x7f0d01dc
			public const int ElogWorkPeriodButton = 2131558876;
			
			// aapt resource value: 0x7f0d0227
			public const int ElogWorkPeriodLabel = 2131558951;
			
			// aapt resource value: 0x7f0d0226
			public const int ElogWorkPeriodPanelLayout = 2131558950;
			
			// aapt resource value: 0x7f0d00a8
			public const int EmailLabel = 2131558568;
			
			// aapt resource value: 0x7f0d00a9
			public const int EmailText = 2131558569;
			
			// aapt resource value: 0x7f0d02c5
			public const int EndDateLabel = 2131559109;
			
			// aapt resource value: 0x7f0d02c7
			public const int EndTimeLabel = 2131559111;
			
			// aapt resource value: 0x7f0d00ff
			public const int EntryDurationContainer = 2131558655;
			
			// aapt resource value: 0x7f0d0106
			public const int EntryTypeSpinner = 2131558662;
			
			// aapt resource value: 0x7f0d0244
			public const int ErrorCheckbox = 2131558980;
			
			// aapt resource value: 0x7f0d038d
			public const int ExportDB = 2131559309;
			
			// aapt resource value: 0x7f0d0040
			public const int FUNCTION = 2131558464;
			
			// aapt resource value: 0x7f0d0246
			public const int FeedbackCancelButton = 2131558982;
			
			// aapt resource value: 0x7f0d0247
			public const int FeedbackConfirmButton = 2131558983;
			
			// aapt resource value: 0x7f0d0243
			public const int FeedbackTextView = 2131558979;
			
			// aapt resource value: 0x7f0d00e7
			public const int FilterDriverActions = 2131558631;
			
			// aapt resource value: 0x7f0d0187
			public const int FirstNameCountText = 2131558791;
			
			// aapt resource value: 0x7f0d0186
			public const int FirstNameText = 2131558790;
			
			// aapt resource value: 0x7f0d0261
			public const int FormLineSeparator = 2131559009;
			
			// aapt resource value: 0x7f0d00e1
			public const int FriendlyNameTextView = 2131558625;
			
			// aapt resource value: 0x7f0d016f
			public const int GpsSearchImage = 2131558767;
			
			// aapt resource value: 0x7f0d0170
			public const int GpsSearchImageAnimPreload = 2131558768;
			
			// aapt resource value: 0x7f0d016e
			public const int GpsSearchImageContainer = 2131558766;
			
			// aapt resource value: 0x7f0d0386
			public const int GroupMenu = 2131559302;
			
			// aapt resource value: 0x7f0d017c
			public const int HeaderText = 2131558780;
			
			// aapt resource value: 0x7f0d0255
			public const int InfographicRestRecommendedValue = 2131558997;
			
			// aapt resource value: 0x7f0d009e
			public const int InputAnchorView = 2131558558;
			
			// aapt resource value: 0x7f0d00b5
			public const int InputAnchorView1 = 2131558581;
			
			// aapt resource value: 0x7f0d00bc
			public const int InputAnchorView2 = 2131558588;
			
			// aapt resource value: 0x7f0d0184
			public const int InputCountText = 2131558788;
			
			// aapt resource value: 0x7f0d0182
			public const int InputLayout = 2131558786;
			
			// aapt resource value: 0x7f0d0183
			public const int InputText = 2131558787;
			
			// aapt resource value: 0x7f0d0148
			public const int InspectionCancelButton = 2131558728;
			
			// aapt resource value: 0x7f0d015d
			public const int InspectionCategoryText = 2131558749;
			
			// aapt resource value: 0x7f0d015b
			public const int InspectionDateLabel = 2131558747;
			
			// aapt resource value: 0x7f0d0140
			public const int InspectionDateText = 2131558720;
			
			// aapt resource value: 0x7f0d0151
			public const int InspectionDescText = 2131558737;
			
			// aapt resource value: 0x7f0d014f
			public const int InspectionDriverDeclarationTextView = 2131558735;
			
			// aapt resource value: 0x7f0d015e
			public const int InspectionDriverText = 2131558750;
			
			// aapt resource value: 0x7f0d0154
			public const int InspectionEditNotesButton = 2131558740;
			
			// aapt resource value: 0x7f0d0162
			public const int InspectionFailedLayout = 2131558754;
			
			// aapt resource value: 0x7f0d0163
			public const int InspectionFailedText = 2131558755;
			
			// aapt resource value: 0x7f0d0147
			public const int InspectionGroupTitle = 2131558727;
			
			// aapt resource value: 0x7f0d0145
			public const int InspectionItemList = 2131558725;
			
			// aapt resource value: 0x7f0d0164
			public const int InspectionNaLayout = 2131558756;
			
			// aapt resource value: 0x7f0d0165
			public const int InspectionNaText = 2131558757;
			
			// aapt resource value: 0x7f0d0155
			public const int InspectionNoteText = 2131558741;
			
			// aapt resource value: 0x7f0d0160
			public const int InspectionPassedLayout = 2131558752;
			
			// aapt resource value: 0x7f0d0161
			public const int InspectionPassedText = 2131558753;
			
			// aapt resource value: 0x7f0d013f
			public const int InspectionRegoText = 2131558719;
			
			// aapt resource value: 0x7f0d014d
			public const int InspectionSafetyDeclarationTextView = 2131558733;
			
			// aapt resource value: 0x7f0d014e
			public const int InspectionSignaturePad = 2131558734;
			
			// aapt resource value: 0x7f0d0143
			public const int InspectionStatusButton = 2131558723;
			
			// aapt resource value: 0x7f0d0149
			public const int InspectionSubmitButton = 2131558729;
			
			// aapt resource value: 0x7f0d0150
			public const int InspectionTitleText = 2131558736;
			
			// aapt resource value: 0x7f0d015f
			public const int InspectionVehicleText = 2131558751;
			
			// aapt resource value: 0x7f0d0146
			public const int InspectionWaterMarkImageView = 2131558726;
			
			// aapt resource value: 0x7f0d0159
			public const int LastInpectionLayout = 2131558745;
			
			// aapt resource value: 0x7f0d015a
			public const int LastInspectionLabel = 2131558746;
			
			// aapt resource value: 0x7f0d0189
			public const int LastNameCountText = 2131558793;
			
			// aapt resource value: 0x7f0d0188
			public const int LastNameText = 2131558792;
			
			// aapt resource value: 0x7f0d01f9
			public const int LicenceNoText = 2131558905;
			
			// aapt resource value: 0x7f0d015c
			public const int Line = 2131558748;
			
			// aapt resource value: 0x7f0d00dc
			public const int LinkImageView = 2131558620;
			
			// aapt resource value: 0x7f0d00bd
			public const int LobookNewVehicleLabel = 2131558589;
			
			// aapt resource value: 0x7f0d0172
			public const int LocationInputFragmentClear = 2131558770;
			
			// aapt resource value: 0x7f0d0171
			public const int LocationInputFragmentRefresh = 2131558769;
			
			// aapt resource value: 0x7f0d0179
			public const int LogbookAdditionalDetailsBillOfLadingLabel = 2131558777;
			
			// aapt resource value: 0x7f0d0178
			public const int LogbookAdditionalDetailsBillOfLadingText = 2131558776;
			
			// aapt resource value: 0x7f0d0176
			public const int LogbookAdditionalDetailsCoDriverLabel = 2131558774;
			
			// aapt resource value: 0x7f0d0177
			public const int LogbookAdditionalDetailsCoDriverText = 2131558775;
			
			// aapt resource value: 0x7f0d0264
			public const int LogbookAdditionalDetailsLayoutForm = 2131559012;
			
			// aapt resource value: 0x7f0d017a
			public const int LogbookAdditionalDetailsRemarkText = 2131558778;
			
			// aapt resource value: 0x7f0d017b
			public const int LogbookAdditionalDetailsRemarksLabel = 2131558779;
			
			// aapt resource value: 0x7f0d0174
			public const int LogbookAdditionalDetailsTitleLabel = 2131558772;
			
			// aapt resource value: 0x7f0d00c4
			public const int LogbookAlertMessageText = 2131558596;
			
			// aapt resource value: 0x7f0d023f
			public const int LogbookCertifiedImageview = 2131558975;
			
			// aapt resource value: 0x7f0d0240
			public const int LogbookCertifiedText = 2131558976;
			
			// aapt resource value: 0x7f0d02af
			public const int LogbookChangeTimeButton = 2131559087;
			
			// aapt resource value: 0x7f0d00b3
			public const int LogbookChangeVehicleTitle = 2131558579;
			
			// aapt resource value: 0x7f0d0262
			public const int LogbookConfirmDetailsLayoutForm = 2131559010;
			
			// aapt resource value: 0x7f0d018f
			public const int LogbookConfirmMessageText = 2131558799;
			
			// aapt resource value: 0x7f0d0190
			public const int LogbookConfirmNoButton = 2131558800;
			
			// aapt resource value: 0x7f0d018c
			public const int LogbookConfirmSectionHeader = 2131558796;
			
			// aapt resource value: 0x7f0d0191
			public const int LogbookConfirmYesButton = 2131558801;
			
			// aapt resource value: 0x7f0d00bb
			public const int LogbookCurrentOdoUnitLabel = 2131558587;
			
			// aapt resource value: 0x7f0d00b6
			public const int LogbookCurrentVehicleLabel = 2131558582;
			
			// aapt resource value: 0x7f0d00b4
			public const int LogbookCurrentVehicleLayout = 2131558580;
			
			// aapt resource value: 0x7f0d00b8
			public const int LogbookCurrentVehicleOdoLabel = 2131558584;
			
			// aapt resource value: 0x7f0d00ba
			public const int LogbookCurrentVehicleOdoText = 2131558586;
			
			// aapt resource value: 0x7f0d00b7
			public const int LogbookCurrentVehicleRegoLabel = 2131558583;
			
			// aapt resource value: 0x7f0d00b9
			public const int LogbookCurrentVehicleRegoText = 2131558585;
			
			// aapt resource value: 0x7f0d018d
			public const int LogbookDateAndTime = 2131558797;
			
			// aapt resource value: 0x7f0d01b2
			public const int LogbookDayViewScreenFragment = 2131558834;
			
			// aapt resource value: 0x7f0d01ae
			public const int LogbookDayViewScreenProgressBar = 2131558830;
			
			// aapt resource value: 0x7f0d01b1
			public const int LogbookDayViewScreenUS = 2131558833;
			
			// aapt resource value: 0x7f0d0233
			public const int LogbookDetailsSummaryLayout = 2131558963;
			
			// aapt resource value: 0x7f0d00ad
			public const int LogbookDialogContainer = 2131558573;
			
			// aapt resource value: 0x7f0d025e
			public const int LogbookDialogHeader = 2131559006;
			
			// aapt resource value: 0x7f0d02a3
			public const int LogbookDriveCancelButton = 2131559075;
			
			// aapt resource value: 0x7f0d01ed
			public const int LogbookDriveLayout = 2131558893;
			
			// aapt resource value: 0x7f0d00f8
			public const int LogbookDutyPeriodHideShow = 2131558648;
			
			// aapt resource value: 0x7f0d0260
			public const int LogbookDynamicMessageText = 2131559008;
			
			// aapt resource value: 0x7f0d0110
			public const int LogbookEditNoteWordCountText = 2131558672;
			
			// aapt resource value: 0x7f0d02c6
			public const int LogbookEndDateSpinner = 2131559110;
			
			// aapt resource value: 0x7f0d01b7
			public const int LogbookEntryHistoryHeaderText = 2131558839;
			
			// aapt resource value: 0x7f0d01b8
			public const int LogbookEntryHistoryInfoContainer = 2131558840;
			
			// aapt resource value: 0x7f0d01bd
			public const int LogbookEntryHistoryListView = 2131558845;
			
			// aapt resource value: 0x7f0d019a
			public const int LogbookEntryLocationText = 2131558810;
			
			// aapt resource value: 0x7f0d0199
			public const int LogbookEntryOdoRegoText = 2131558809;
			
			// aapt resource value: 0x7f0d019c
			public const int LogbookEntryOdoText = 2131558812;
			
			// aapt resource value: 0x7f0d019b
			public const int LogbookEntryRegoText = 2131558811;
			
			// aapt resource value: 0x7f0d019d
			public const int LogbookEntryRemoveButton = 2131558813;
			
			// aapt resource value: 0x7f0d01b6
			public const int LogbookEntrySuperseededDateText = 2131558838;
			
			// aapt resource value: 0x7f0d0196
			public const int LogbookEntryTimeText = 2131558806;
			
			// aapt resource value: 0x7f0d0195
			public const int LogbookEntryTypeText = 2131558805;
			
			// aapt resource value: 0x7f0d02c2
			public const int LogbookFinishOdoText = 2131559106;
			
			// aapt resource value: 0x7f0d02c4
			public const int LogbookFinishRestDueText = 2131559108;
			
			// aapt resource value: 0x7f0d02cc
			public const int LogbookFinishTimePicker = 2131559116;
			
			// aapt resource value: 0x7f0d02cb
			public const int LogbookFinishTimePickerContainer = 2131559115;
			
			// aapt resource value: 0x7f0d02c8
			public const int LogbookFinishTimeText = 2131559112;
			
			// aapt resource value: 0x7f0d02cd
			public const int LogbookFinishWorkCancelButton = 2131559117;
			
			// aapt resource value: 0x7f0d02bf
			public const int LogbookFinishWorkConfirmMessageText = 2131559103;
			
			// aapt resource value: 0x7f0d02c0
			public const int LogbookFinishWorkFormLayout = 2131559104;
			
			// aapt resource value: 0x7f0d02ca
			public const int LogbookFinishWorkNoteText = 2131559114;
			
			// aapt resource value: 0x7f0d02a6
			public const int LogbookInputLayout = 2131559078;
			
			// aapt resource value: 0x7f0d01c1
			public const int LogbookInvalidDeviceTimeAlertMessageText = 2131558849;
			
			// aapt resource value: 0x7f0d01c0
			public const int LogbookInvalidDeviceTimeContainer = 2131558848;
			
			// aapt resource value: 0x7f0d00c7
			public const int LogbookInvalidTimeCloseButton = 2131558599;
			
			// aapt resource value: 0x7f0d02a2
			public const int LogbookLocationHelpLabel = 2131559074;
			
			// aapt resource value: 0x7f0d0267
			public const int LogbookLocationHelpLabelUS = 2131559015;
			
			// aapt resource value: 0x7f0d016d
			public const int LogbookLocationLabel = 2131558765;
			
			// aapt resource value: 0x7f0d0173
			public const int LogbookLocationText = 2131558771;
			
			// aapt resource value: 0x7f0d00f6
			public const int LogbookManageRulesLayout = 2131558646;
			
			// aapt resource value: 0x7f0d01fe
			public const int LogbookManualEntryErrorText = 2131558910;
			
			// aapt resource value: 0x7f0d01fd
			public const int LogbookManualEntryErrorTypeText = 2131558909;
			
			// aapt resource value: 0x7f0d01ff
			public const int LogbookManualEntryErrorsHeaderText = 2131558911;
			
			// aapt resource value: 0x7f0d0200
			public const int LogbookManualEntryErrorsListView = 2131558912;
			
			// aapt resource value: 0x7f0d0175
			public const int LogbookMiscHideShow = 2131558773;
			
			// aapt resource value: 0x7f0d00c2
			public const int LogbookNewOdoUnitLabel = 2131558594;
			
			// aapt resource value: 0x7f0d00c0
			public const int LogbookNewVehicleAutoComplete = 2131558592;
			
			// aapt resource value: 0x7f0d00bf
			public const int LogbookNewVehicleOdoLabel = 2131558591;
			
			// aapt resource value: 0x7f0d00c1
			public const int LogbookNewVehicleOdoText = 2131558593;
			
			// aapt resource value: 0x7f0d00be
			public const int LogbookNewVehicleRegoLabel = 2131558590;
			
			// aapt resource value: 0x7f0d017e
			public const int LogbookNoteWordCountText = 2131558782;
			
			// aapt resource value: 0x7f0d0222
			public const int LogbookOdoText = 2131558946;
			
			// aapt resource value: 0x7f0d02c3
			public const int LogbookOdoUnitLabel = 2131559107;
			
			// aapt resource value: 0x7f0d0220
			public const int LogbookOdometerLabel = 2131558944;
			
			// aapt resource value: 0x7f0d02a5
			public const int LogbookOdometerLayout = 2131559077;
			
			// aapt resource value: 0x7f0d0266
			public const int LogbookOfflineAlertMessageText = 2131559014;
			
			// aapt resource value: 0x7f0d023d
			public const int LogbookPeriodSeparator = 2131558973;
			
			// aapt resource value: 0x7f0d0224
			public const int LogbookPeriodSummaryContainer = 2131558948;
			
			// aapt resource value: 0x7f0d0232
			public const int LogbookPeriodSummarySeparator = 2131558962;
			
			// aapt resource value: 0x7f0d0225
			public const int LogbookPeriodSummaryTitle = 2131558949;
			
			// aapt resource value: 0x7f0d023c
			public const int LogbookPeriodTimelineCellLayout = 2131558972;
			
			// aapt resource value: 0x7f0d0231
			public const int LogbookPeriodTimelineListView = 2131558961;
			
			// aapt resource value: 0x7f0d0230
			public const int LogbookPeriodTotalText = 2131558960;
			
			// aapt resource value: 0x7f0d0268
			public const int LogbookPopupCancelButton = 2131559016;
			
			// aapt resource value: 0x7f0d025f
			public const int LogbookPopupHeaderLayout = 2131559007;
			
			// aapt resource value: 0x7f0d0269
			public const int LogbookRulesScreenActivity = 2131559017;
			
			// aapt resource value: 0x7f0d026a
			public const int LogbookRulesTitle = 2131559018;
			
			// aapt resource value: 0x7f0d00fa
			public const int LogbookRulesToggleButtonGroup = 2131558650;
			
			// aapt resource value: 0x7f0d02f5
			public const int LogbookSaveRulesButton = 2131559157;
			
			// aapt resource value: 0x7f0d022e
			public const int LogbookScrollContainer = 2131558958;
			
			// aapt resource value: 0x7f0d02f3
			public const int LogbookSettingsMaintitleText = 2131559155;
			
			// aapt resource value: 0x7f0d029e
			public const int LogbookSnapshotAddNoteButton = 2131559070;
			
			// aapt resource value: 0x7f0d01e7
			public const int LogbookSnapshotButton = 2131558887;
			
			// aapt resource value: 0x7f0d02f9
			public const int LogbookSnapshotButtonText = 2131559161;
			
			// aapt resource value: 0x7f0d028d
			public const int LogbookSnapshotCancelButton = 2131559053;
			
			// aapt resource value: 0x7f0d02a0
			public const int LogbookSnapshotCloseButton = 2131559072;
			
			// aapt resource value: 0x7f0d029f
			public const int LogbookSnapshotEmailButton = 2131559071;
			
			// aapt resource value: 0x7f0d028a
			public const int LogbookSnapshotEmailMessageText = 2131559050;
			
			// aapt resource value: 0x7f0d028c
			public const int LogbookSnapshotEmailText = 2131559052;
			
			// aapt resource value: 0x7f0d0294
			public const int LogbookSnapshotIdText = 2131559060;
			
			// aapt resource value: 0x7f0d0291
			public const int LogbookSnapshotProgressBar = 2131559057;
			
			// aapt resource value: 0x7f0d0290
			public const int LogbookSnapshotRequestByText = 2131559056;
			
			// aapt resource value: 0x7f0d029d
			public const int LogbookSnapshotViewDetailsButton = 2131559069;
			
			// aapt resource value: 0x7f0d02b4
			public const int LogbookStartDateLabel = 2131559092;
			
			// aapt resource value: 0x7f0d02b6
			public const int LogbookStartDateSpinner = 2131559094;
			
			// aapt resource value: 0x7f0d0298
			public const int LogbookStartOfWorkPeriodText = 2131559064;
			
			// aapt resource value: 0x7f0d02b0
			public const int LogbookStartRestCancelButton = 2131559088;
			
			// aapt resource value: 0x7f0d02a4
			public const int LogbookStartRestMessageText = 2131559076;
			
			// aapt resource value: 0x7f0d02b5
			public const int LogbookStartTimeLabel = 2131559093;
			
			// aapt resource value: 0x7f0d02b9
			public const int LogbookStartTimePicker = 2131559097;
			
			// aapt resource value: 0x7f0d02b8
			public const int LogbookStartTimePickerContainer = 2131559096;
			
			// aapt resource value: 0x7f0d02b7
			public const int LogbookStartTimeText = 2131559095;
			
			// aapt resource value: 0x7f0d02ba
			public const int LogbookStartWorkCancelButton = 2131559098;
			
			// aapt resource value: 0x7f0d02b3
			public const int LogbookStartWorkFormLayout = 2131559091;
			
			// aapt resource value: 0x7f0d02b1
			public const int LogbookStartWorkHeaderLayout = 2131559089;
			
			// aapt resource value: 0x7f0d01fc
			public const int LogbookStateChangeLayout = 2131558908;
			
			// aapt resource value: 0x7f0d01f5
			public const int LogbookStatusContainer = 2131558901;
			
			// aapt resource value: 0x7f0d01ee
			public const int LogbookStatusLayout = 2131558894;
			
			// aapt resource value: 0x7f0d02bc
			public const int LogbookStopDriveCancelButton = 2131559100;
			
			// aapt resource value: 0x7f0d02bb
			public const int LogbookStopDriveMessageText = 2131559099;
			
			// aapt resource value: 0x7f0d02be
			public const int LogbookStopRestCancelButton = 2131559102;
			
			// aapt resource value: 0x7f0d02bd
			public const int LogbookStopRestMessageText = 2131559101;
			
			// aapt resource value: 0x7f0d02d1
			public const int LogbookStopWorkDayHoursLeftText = 2131559121;
			
			// aapt resource value: 0x7f0d02d0
			public const int LogbookStopWorkDayHoursText = 2131559120;
			
			// aapt resource value: 0x7f0d02cf
			public const int LogbookStopWorkDayProgressLayout = 2131559119;
			
			// aapt resource value: 0x7f0d02d2
			public const int LogbookStopWorkDayViolationText = 2131559122;
			
			// aapt resource value: 0x7f0d02d5
			public const int LogbookStopWorkPeriodHoursLeftText = 2131559125;
			
			// aapt resource value: 0x7f0d02d4
			public const int LogbookStopWorkPeriodHoursText = 2131559124;
			
			// aapt resource value: 0x7f0d02d3
			public const int LogbookStopWorkPeriodProgressLayout = 2131559123;
			
			// aapt resource value: 0x7f0d02d6
			public const int LogbookStopWorkPeriodViolationText = 2131559126;
			
			// aapt resource value: 0x7f0d00c6
			public const int LogbookSubmitButton = 2131558598;
			
			// aapt resource value: 0x7f0d02ce
			public const int LogbookSummaryWorkDayDetailsLabel = 2131559118;
			
			// aapt resource value: 0x7f0d02d8
			public const int LogbookTimeSectionHeader = 2131559128;
			
			// aapt resource value: 0x7f0d023e
			public const int LogbookTimelineDate = 2131558974;
			
			// aapt resource value: 0x7f0d0241
			public const int LogbookTimelineLayout = 2131558977;
			
			// aapt resource value: 0x7f0d0296
			public const int LogbookTimestampText = 2131559062;
			
			// aapt resource value: 0x7f0d029a
			public const int LogbookTotalHoursText = 2131559066;
			
			// aapt resource value: 0x7f0d0263
			public const int LogbookVehicleDetailsLayoutForm = 2131559011;
			
			// aapt resource value: 0x7f0d010e
			public const int LogbookVehicleEndOdoText = 2131558670;
			
			// aapt resource value: 0x7f0d02dd
			public const int LogbookVehicleOdoLabel = 2131559133;
			
			// aapt resource value: 0x7f0d010b
			public const int LogbookVehicleOdoText = 2131558667;
			
			// aapt resource value: 0x7f0d02dc
			public const int LogbookVehicleRegoAutoComplete = 2131559132;
			
			// aapt resource value: 0x7f0d02db
			public const int LogbookVehicleRegoLabel = 2131559131;
			
			// aapt resource value: 0x7f0d02da
			public const int LogbookVehicleTitleLabel = 2131559130;
			
			// aapt resource value: 0x7f0d02de
			public const int LogbookVehicleTrailerLabel = 2131559134;
			
			// aapt resource value: 0x7f0d02df
			public const int LogbookVehicleTrailerText = 2131559135;
			
			// aapt resource value: 0x7f0d01cf
			public const int LogbookViolationBadgeAnimLayout = 2131558863;
			
			// aapt resource value: 0x7f0d01cc
			public const int LogbookViolationBadgeLayout = 2131558860;
			
			// aapt resource value: 0x7f0d01ce
			public const int LogbookViolationBadgeText = 2131558862;
			
			// aapt resource value: 0x7f0d024d
			public const int LogbookWorkDayLimit = 2131558989;
			
			// aapt resource value: 0x7f0d024e
			public const int LogbookWorkDayLimitLabel = 2131558990;
			
			// aapt resource value: 0x7f0d01ec
			public const int LogbookWorkLayout = 2131558892;
			
			// aapt resource value: 0x7f0d024a
			public const int LogbookWorkPeriodHours = 2131558986;
			
			// aapt resource value: 0x7f0d024b
			public const int LogbookWorkPeriodHoursLabel = 2131558987;
			
			// aapt resource value: 0x7f0d02e3
			public const int LoginClearDriverButton = 2131559139;
			
			// aapt resource value: 0x7f0d02ec
			public const int LoginContainer = 2131559148;
			
			// aapt resource value: 0x7f0d00a7
			public const int LoginDetailsLabel = 2131558567;
			
			// aapt resource value: 0x7f0d02e0
			public const int LoginFragmentContainer = 2131559136;
			
			// aapt resource value: 0x7f0d02e4
			public const int LoginNameTipImage = 2131559140;
			
			// aapt resource value: 0x7f0d02e8
			public const int LoginPin1Text = 2131559144;
			
			// aapt resource value: 0x7f0d02e9
			public const int LoginPin2Text = 2131559145;
			
			// aapt resource value: 0x7f0d02ea
			public const int LoginPin3Text = 2131559146;
			
			// aapt resource value: 0x7f0d02eb
			public const int LoginPin4Text = 2131559147;
			
			// aapt resource value: 0x7f0d02ee
			public const int LogoutAdditionalMessageText = 2131559150;
			
			// aapt resource value: 0x7f0d02ef
			public const int LogoutCancelButton = 2131559151;
			
			// aapt resource value: 0x7f0d02f0
			public const int LogoutFinishWorkButton = 2131559152;
			
			// aapt resource value: 0x7f0d02ed
			public const int LogoutMessageText = 2131559149;
			
			// aapt resource value: 0x7f0d02f1
			public const int LogoutSubmitButton = 2131559153;
			
			// aapt resource value: 0x7f0d0041
			public const int META = 2131558465;
			
			// aapt resource value: 0x7f0d013e
			public const int MainContainer = 2131558718;
			
			// aapt resource value: 0x7f0d016c
			public const int MainContent = 2131558764;
			
			// aapt resource value: 0x7f0d0167
			public const int MainOrganizationText = 2131558759;
			
			// aapt resource value: 0x7f0d00fc
			public const int ManageLogbookRules60HourButton = 2131558652;
			
			// aapt resource value: 0x7f0d00fb
			public const int ManageLogbookRules70HourButton = 2131558651;
			
			// aapt resource value: 0x7f0d00ae
			public const int ManageLogbookRulesTitle = 2131558574;
			
			// aapt resource value: 0x7f0d02f2
			public const int ManagerLogbookDutyPeriod = 2131559154;
			
			// aapt resource value: 0x7f0d021c
			public const int ManualEntryDelete = 2131558940;
			
			// aapt resource value: 0x7f0d037d
			public const int MenuBack = 2131559293;
			
			// aapt resource value: 0x7f0d02f6
			public const int MenuButtonsContainter = 2131559158;
			
			// aapt resource value: 0x7f0d038b
			public const int MenuClearData = 2131559307;
			
			// aapt resource value: 0x7f0d038e
			public const int MenuNewMessage = 2131559310;
			
			// aapt resource value: 0x7f0d038a
			public const int MenuRefreshScreen = 2131559306;
			
			// aapt resource value: 0x7f0d01e8
			public const int MenuSeparator0 = 2131558888;
			
			// aapt resource value: 0x7f0d01e9
			public const int MenuSeparator1 = 2131558889;
			
			// aapt resource value: 0x7f0d01ea
			public const int MenuSeparator2 = 2131558890;
			
			// aapt resource value: 0x7f0d01e0
			public const int MenuSeparator3 = 2131558880;
			
			// aapt resource value: 0x7f0d0384
			public const int MenuSyncData = 2131559300;
			
			// aapt resource value: 0x7f0d0308
			public const int MessageBodyButton = 2131559176;
			
			// aapt resource value: 0x7f0d0304
			public const int MessageBodyTextview = 2131559172;
			
			// aapt resource value: 0x7f0d0306
			public const int MessageDetailsTextView = 2131559174;
			
			// aapt resource value: 0x7f0d0303
			public const int MessageItemLayout = 2131559171;
			
			// aapt resource value: 0x7f0d028e
			public const int MessageLabel = 2131559054;
			
			// aapt resource value: 0x7f0d0305
			public const int MessageSendFailedImage = 2131559173;
			
			// aapt resource value: 0x7f0d0181
			public const int MessageText = 2131558785;
			
			// aapt resource value: 0x7f0d0307
			public const int MessageTimestampTextView = 2131559175;
			
			// aapt resource value: 0x7f0d030f
			public const int MessagesListView = 2131559183;
			
			// aapt resource value: 0x7f0d001d
			public const int MvxBindingTagUnique = 2131558429;
			
			// aapt resource value: 0x7f0d01e1
			public const int NameLicenseSeparator = 2131558881;
			
			// aapt resource value: 0x7f0d0158
			public const int NewInspectionButton = 2131558744;
			
			// aapt resource value: 0x7f0d032b
			public const int NewMessageEditText = 2131559211;
			
			// aapt resource value: 0x7f0d032a
			public const int NewMessageRoot = 2131559210;
			
			// aapt resource value: 0x7f0d01ef
			public const int NextActionProgressContainer = 2131558895;
			
			// aapt resource value: 0x7f0d030d
			public const int NoMessagesTextView = 2131559181;
			
			// aapt resource value: 0x7f0d032c
			public const int NoQuickMessagesTextView = 2131559212;
			
			// aapt resource value: 0x7f0d013c
			public const int NotesCancelButton = 2131558716;
			
			// aapt resource value: 0x7f0d0112
			public const int NotesContainer = 2131558674;
			
			// aapt resource value: 0x7f0d02c9
			public const int NotesLabel = 2131559113;
			
			// aapt resource value: 0x7f0d013d
			public const int NotesSaveButton = 2131558717;
			
			// aapt resource value: 0x7f0d0113
			public const int NotesText = 2131558675;
			
			// aapt resource value: 0x7f0d034b
			public const int NumKey0 = 2131559243;
			
			// aapt resource value: 0x7f0d0341
			public const int NumKey1 = 2131559233;
			
			// aapt resource value: 0x7f0d0342
			public const int NumKey2 = 2131559234;
			
			// aapt resource value: 0x7f0d0343
			public const int NumKey3 = 2131559235;
			
			// aapt resource value: 0x7f0d0344
			public const int NumKey4 = 2131559236;
			
			// aapt resource value: 0x7f0d0345
			public const int NumKey5 = 2131559237;
			
			// aapt resource value: 0x7f0d0346
			public const int NumKey6 = 2131559238;
			
			// aapt resource value: 0x7f0d0347
			public const int NumKey7 = 2131559239;
			
			// aapt resource value: 0x7f0d0348
			public const int NumKey8 = 2131559240;
			
			// aapt resource value: 0x7f0d0349
			public const int NumKey9 = 2131559241;
			
			// aapt resource value: 0x7f0d034c
			public const int NumKeyDelete = 2131559244;
			
			// aapt resource value: 0x7f0d034a
			public const int NumKeyForgotPIN = 2131559242;
			
			// aapt resource value: 0x7f0d01ba
			public const int NumberOfVersionsLabelText = 2131558842;
			
			// aapt resource value: 0x7f0d01b9
			public const int NumberOfVersionsText = 2131558841;
			
			// aapt resource value: 0x7f0d02c1
			public const int OdoLabel = 2131559105;
			
			// aapt resource value: 0x7f0d01f4
			public const int OffDutyButton = 2131558900;
			
			// aapt resource value: 0x7f0d030b
			public const int OfflineModeText = 2131559179;
			
			// aapt resource value: 0x7f0d00cd
			public const int OkButton = 2131558605;
			
			// aapt resource value: 0x7f0d01f1
			public const int OnDutyButton = 2131558897;
			
			// aapt resource value: 0x7f0d00f0
			public const int OnDutyTimeProgressBar = 2131558640;
			
			// aapt resource value: 0x7f0d00ef
			public const int OnDutyTimeText = 2131558639;
			
			// aapt resource value: 0x7f0d00e3
			public const int PassphraseTextView = 2131558627;
			
			// aapt resource value: 0x7f0d00aa
			public const int PasswordLabel = 2131558570;
			
			// aapt resource value: 0x7f0d00ab
			public const int PasswordText = 2131558571;
			
			// aapt resource value: 0x7f0d023a
			public const int PeriodSummaryCarrierAddress = 2131558970;
			
			// aapt resource value: 0x7f0d0238
			public const int PeriodSummaryCarrierLabel = 2131558968;
			
			// aapt resource value: 0x7f0d0239
			public const int PeriodSummaryCarrierName = 2131558969;
			
			// aapt resource value: 0x7f0d0234
			public const int PeriodSummaryDriverLabel = 2131558964;
			
			// aapt resource value: 0x7f0d0235
			public const int PeriodSummaryDriverName = 2131558965;
			
			// aapt resource value: 0x7f0d0237
			public const int PeriodSummaryTimeZone = 2131558967;
			
			// aapt resource value: 0x7f0d0236
			public const int PeriodSummaryTimeZoneLabel = 2131558966;
			
			// aapt resource value: 0x7f0d0242
			public const int PilotFeedbackMessage = 2131558978;
			
			// aapt resource value: 0x7f0d01af
			public const int PreviewTimeLineContainer = 2131558831;
			
			// aapt resource value: 0x7f0d0101
			public const int PreviousEntryDurationLabelText = 2131558657;
			
			// aapt resource value: 0x7f0d0100
			public const int PreviousEntryDurationText = 2131558656;
			
			// aapt resource value: 0x7f0d034d
			public const int QuickMessageListItemText = 2131559245;
			
			// aapt resource value: 0x7f0d032d
			public const int QuickMessagesListView = 2131559213;
			
			// aapt resource value: 0x7f0d01bc
			public const int RecentEntryDateLabel = 2131558844;
			
			// aapt resource value: 0x7f0d01bb
			public const int RecentEntryDateText = 2131558843;
			
			// aapt resource value: 0x7f0d0381
			public const int RefreshList = 2131559297;
			
			// aapt resource value: 0x7f0d0385
			public const int RemarksAction = 2131559301;
			
			// aapt resource value: 0x7f0d034e
			public const int ReminderMessageText = 2131559246;
			
			// aapt resource value: 0x7f0d0309
			public const int ReplyToMessageButton = 2131559177;
			
			// aapt resource value: 0x7f0d028f
			public const int RequestByLabel = 2131559055;
			
			// aapt resource value: 0x7f0d02a8
			public const int RestDueLabel = 2131559080;
			
			// aapt resource value: 0x7f0d0042
			public const int SHIFT = 2131558466;
			
			// aapt resource value: 0x7f0d0043
			public const int SYM = 2131558467;
			
			// aapt resource value: 0x7f0d018b
			public const int SaveButton = 2131558795;
			
			// aapt resource value: 0x7f0d037f
			public const int SendMessage = 2131559295;
			
			// aapt resource value: 0x7f0d0380
			public const int SendViaEmail = 2131559296;
			
			// aapt resource value: 0x7f0d034f
			public const int SetupNextButton = 2131559247;
			
			// aapt resource value: 0x7f0d00a5
			public const int SetupScrollContainer = 2131558565;
			
			// aapt resource value: 0x7f0d00af
			public const int SignaturePadLayout = 2131558575;
			
			// aapt resource value: 0x7f0d01f3
			public const int SleeperButton = 2131558899;
			
			// aapt resource value: 0x7f0d035b
			public const int SlidingMenuSectionItemIcon = 2131559259;
			
			// aapt resource value: 0x7f0d035c
			public const int SlidingMenuSectionItemLabel = 2131559260;
			
			// aapt resource value: 0x7f0d035a
			public const int SlidingMenuSectionTitle = 2131559258;
			
			// aapt resource value: 0x7f0d0357
			public const int SlidingMenuView = 2131559255;
			
			// aapt resource value: 0x7f0d023b
			public const int SnapshotButton = 2131558971;
			
			// aapt resource value: 0x7f0d0293
			public const int SnapshotIdLabel = 2131559059;
			
			// aapt resource value: 0x7f0d028b
			public const int SnapshotMessageLabel = 2131559051;
			
			// aapt resource value: 0x7f0d0292
			public const int SnapshotTakenLabel = 2131559058;
			
			// aapt resource value: 0x7f0d0297
			public const int StartOfWorkPeriodLabel = 2131559063;
			
			// aapt resource value: 0x7f0d018e
			public const int StartWork_LocationInputFragment = 2131558798;
			
			// aapt resource value: 0x7f0d0360
			public const int StateChangeButton = 2131559264;
			
			// aapt resource value: 0x7f0d01f6
			public const int StatusLabel = 2131558902;
			
			// aapt resource value: 0x7f0d014a
			public const int StatusRadioGroup = 2131558730;
			
			// aapt resource value: 0x7f0d01f7
			public const int StatusText = 2131558903;
			
			// aapt resource value: 0x7f0d01e2
			public const int SummaryLayout1 = 2131558882;
			
			// aapt resource value: 0x7f0d0245
			public const int SyncCheckbox = 2131558981;
			
			// aapt resource value: 0x7f0d00de
			public const int SyncServiceProgressBar = 2131558622;
			
			// aapt resource value: 0x7f0d0366
			public const int TermsAndConditionsWebView = 2131559270;
			
			// aapt resource value: 0x7f0d00a4
			public const int TermsButton = 2131558564;
			
			// aapt resource value: 0x7f0d035d
			public const int TextView01 = 2131559261;
			
			// aapt resource value: 0x7f0d02aa
			public const int TimeLabel = 2131559082;
			
			// aapt resource value: 0x7f0d02ae
			public const int TimePicker = 2131559086;
			
			// aapt resource value: 0x7f0d02ac
			public const int TimePickerContainer = 2131559084;
			
			// aapt resource value: 0x7f0d02ad
			public const int TimePickerLayout = 2131559085;
			
			// aapt resource value: 0x7f0d02ab
			public const int TimeText = 2131559083;
			
			// aapt resource value: 0x7f0d0368
			public const int TimeTextView = 2131559272;
			
			// aapt resource value: 0x7f0d0295
			public const int TimestampLabel = 2131559061;
			
			// aapt resource value: 0x7f0d0299
			public const int TotalHoursLabel = 2131559065;
			
			// aapt resource value: 0x7f0d029b
			public const int TotalViolationsLabel = 2131559067;
			
			// aapt resource value: 0x7f0d029c
			public const int TotalViolationsText = 2131559068;
			
			// aapt resource value: 0x7f0d0387
			public const int TrailerAction = 2131559303;
			
			// aapt resource value: 0x7f0d0372
			public const int UpgradeMessageText = 2131559282;
			
			// aapt resource value: 0x7f0d0373
			public const int UserItemImage = 2131559283;
			
			// aapt resource value: 0x7f0d0374
			public const int UserItemText = 2131559284;
			
			// aapt resource value: 0x7f0d0157
			public const int VehicleAutoComplete = 2131558743;
			
			// aapt resource value: 0x7f0d00dd
			public const int VehicleIdentityTextview = 2131558621;
			
			// aapt resource value: 0x7f0d0375
			public const int VehicleItemImage = 2131559285;
			
			// aapt resource value: 0x7f0d0376
			public const int VehicleItemText = 2131559286;
			
			// aapt resource value: 0x7f0d01fa
			public const int VehicleLabel = 2131558906;
			
			// aapt resource value: 0x7f0d01fb
			public const int VehicleRegoText = 2131558907;
			
			// aapt resource value: 0x7f0d0166
			public const int ViewDetailsButton = 2131558758;
			
			// aapt resource value: 0x7f0d00c8
			public const int YearTextView = 2131558600;
			
			// aapt resource value: 0x7f0d0331
			public const int action0 = 2131559217;
			
			// aapt resource value: 0x7f0d0089
			public const int action_bar = 2131558537;
			
			// aapt resource value: 0x7f0d0001
			public const int action_bar_activity_content = 2131558401;
			
			// aapt resource value: 0x7f0d0088
			public const int action_bar_container = 2131558536;
			
			// aapt resource value: 0x7f0d0084
			public const int action_bar_root = 2131558532;
			
			// aapt resource value: 0x7f0d0002
			public const int action_bar_spinner = 2131558402;
			
			// aapt resource value: 0x7f0d0068
			public const int action_bar_subtitle = 2131558504;
			
			// aapt resource value: 0x7f0d0067
			public const int action_bar_title = 2131558503;
			
			// aapt resource value: 0x7f0d032e
			public const int action_container = 2131559214;
			
			// aapt resource value: 0x7f0d008a
			public const int action_context_bar = 2131558538;
			
			// aapt resource value: 0x7f0d0335
			public const int action_divider = 2131559221;
			
			// aapt resource value: 0x7f0d032f
			public const int action_image = 2131559215;
			
			// aapt resource value: 0x7f0d0003
			public const int action_menu_divider = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int action_menu_presenter = 2131558404;
			
			// aapt resource value: 0x7f0d0086
			public const int action_mode_bar = 2131558534;
			
			// aapt resource value: 0x7f0d0085
			public const int action_mode_bar_stub = 2131558533;
			
			// aapt resource value: 0x7f0d0069
			public const int action_mode_close_button = 2131558505;
			
			// aapt resource value: 0x7f0d0330
			public const int action_text = 2131559216;
			
			// aapt resource value: 0x7f0d033e
			public const int actions = 2131559230;
			
			// aapt resource value: 0x7f0d006a
			public const int activity_chooser_view_content = 2131558506;
			
			// aapt resource value: 0x7f0d0038
			public const int @add = 2131558456;
			
			// aapt resource value: 0x7f0d020c
			public const int addEntryTab = 2131558924;
			
			// aapt resource value: 0x7f0d0218
			public const int addManualWorkButton = 2131558936;
			
			// aapt resource value: 0x7f0d0023
			public const int adjust_height = 2131558435;
			
			// aapt resource value: 0x7f0d0024
			public const int adjust_width = 2131558436;
			
			// aapt resource value: 0x7f0d007d
			public const int alertTitle = 2131558525;
			
			// aapt resource value: 0x7f0d005d
			public const int all = 2131558493;
			
			// aapt resource value: 0x7f0d0044
			public const int always = 2131558468;
			
			// aapt resource value: 0x7f0d0061
			public const int @async = 2131558497;
			
			// aapt resource value: 0x7f0d00a2
			public const int authCodeHint = 2131558562;
			
			// aapt resource value: 0x7f0d0355
			public const int authenticate = 2131559253;
			
			// aapt resource value: 0x7f0d0356
			public const int authenticateHint = 2131559254;
			
			// aapt resource value: 0x7f0d0028
			public const int auto = 2131558440;
			
			// aapt resource value: 0x7f0d01cd
			public const int badgeTitle = 2131558861;
			
			// aapt resource value: 0x7f0d003b
			public const int beginning = 2131558459;
			
			// aapt resource value: 0x7f0d0062
			public const int blocking = 2131558498;
			
			// aapt resource value: 0x7f0d0049
			public const int bottom = 2131558473;
			
			// aapt resource value: 0x7f0d037a
			public const int box = 2131559290;
			
			// aapt resource value: 0x7f0d0364
			public const int button = 2131559268;
			
			// aapt resource value: 0x7f0d0070
			public const int buttonPanel = 2131558512;
			
			// aapt resource value: 0x7f0d0128
			public const int button_add_response = 2131558696;
			
			// aapt resource value: 0x7f0d0123
			public const int button_attachment = 2131558691;
			
			// aapt resource value: 0x7f0d012d
			public const int button_login = 2131558701;
			
			// aapt resource value: 0x7f0d014b
			public const int button_one = 2131558731;
			
			// aapt resource value: 0x7f0d0129
			public const int button_refresh = 2131558697;
			
			// aapt resource value: 0x7f0d0124
			public const int button_send = 2131558692;
			
			// aapt resource value: 0x7f0d0153
			public const int button_three = 2131558739;
			
			// aapt resource value: 0x7f0d014c
			public const int button_two = 2131558732;
			
			// aapt resource value: 0x7f0d0131
			public const int button_update = 2131558705;
			
			// aapt resource value: 0x7f0d0332
			public const int cancel_action = 2131559218;
			
			// aapt resource value: 0x7f0d00ed
			public const int card_container = 2131558637;
			
			// aapt resource value: 0x7f0d0050
			public const int center = 2131558480;
			
			// aapt resource value: 0x7f0d0051
			public const int center_horizontal = 2131558481;
			
			// aapt resource value: 0x7f0d0052
			public const int center_vertical = 2131558482;
			
			// aapt resource value: 0x7f0d0080
			public const int checkbox = 2131558528;
			
			// aapt resource value: 0x7f0d033a
			public const int chronometer = 2131559226;
			
			// aapt resource value: 0x7f0d0059
			public const int clip_horizontal = 2131558489;
			
			// aapt resource value: 0x7f0d005a
			public const int clip_vertical = 2131558490;
			
			// aapt resource value: 0x7f0d0045
			public const int collapseActionView = 2131558469;
			
			// aapt resource value: 0x7f0d00d0
			public const int container = 2131558608;
			
			// aapt resource value: 0x7f0d0073
			public const int contentPanel = 2131558515;
			
			// aapt resource value: 0x7f0d00ec
			public const int content_webview = 2131558636;
			
			// aapt resource value: 0x7f0d00d1
			public const int coordinator = 2131558609;
			
			// aapt resource value: 0x7f0d026d
			public const int countryDescription = 2131559021;
			
			// aapt resource value: 0x7f0d026c
			public const int countryTitle = 2131559020;
			
			// aapt resource value: 0x7f0d007a
			public const int custom = 2131558522;
			
			// aapt resource value: 0x7f0d00ca
			public const int customDatePicker = 2131558602;
			
			// aapt resource value: 0x7f0d0079
			public const int customPanel = 2131558521;
			
			// aapt resource value: 0x7f0d0369
			public const int customTimePicker = 2131559273;
			
			// aapt resource value: 0x7f0d0029
			public const int dark = 2131558441;
			
			// aapt resource value: 0x7f0d0087
			public const int decor_content_parent = 2131558535;
			
			// aapt resource value: 0x7f0d006d
			public const int default_activity_button = 2131558509;
			
			// aapt resource value: 0x7f0d0210
			public const int description = 2131558928;
			
			// aapt resource value: 0x7f0d00d3
			public const int design_bottom_sheet = 2131558611;
			
			// aapt resource value: 0x7f0d00da
			public const int design_menu_item_action_area = 2131558618;
			
			// aapt resource value: 0x7f0d00d9
			public const int design_menu_item_action_area_stub = 2131558617;
			
			// aapt resource value: 0x7f0d00d8
			public const int design_menu_item_text = 2131558616;
			
			// aapt resource value: 0x7f0d00d7
			public const int design_navigation_view = 2131558615;
			
			// aapt resource value: 0x7f0d002d
			public const int disableHome = 2131558445;
			
			// aapt resource value: 0x7f0d027e
			public const int disclaimerText = 2131559038;
			
			// aapt resource value: 0x7f0d0363
			public const int divider = 2131559267;
			
			// aapt resource value: 0x7f0d01f0
			public const int drivingtimewrapper = 2131558896;
			
			// aapt resource value: 0x7f0d0216
			public const int duration = 2131558934;
			
			// aapt resource value: 0x7f0d0215
			public const int durationLabel = 2131558933;
			
			// aapt resource value: 0x7f0d0217
			public const int durationText = 2131558935;
			
			// aapt resource value: 0x7f0d0204
			public const int earliestEntryDate = 2131558916;
			
			// aapt resource value: 0x7f0d0203
			public const int earlistEntryDateLabel = 2131558915;
			
			// aapt resource value: 0x7f0d008b
			public const int edit_query = 2131558539;
			
			// aapt resource value: 0x7f0d003c
			public const int end = 2131558460;
			
			// aapt resource value: 0x7f0d0340
			public const int end_padder = 2131559232;
			
			// aapt resource value: 0x7f0d004b
			public const int enterAlways = 2131558475;
			
			// aapt resource value: 0x7f0d004c
			public const int enterAlwaysCollapsed = 2131558476;
			
			// aapt resource value: 0x7f0d004d
			public const int exitUntilCollapsed = 2131558477;
			
			// aapt resource value: 0x7f0d006b
			public const int expand_activities_button = 2131558507;
			
			// aapt resource value: 0x7f0d007f
			public const int expanded_menu = 2131558527;
			
			// aapt resource value: 0x7f0d005b
			public const int fill = 2131558491;
			
			// aapt resource value: 0x7f0d005c
			public const int fill_horizontal = 2131558492;
			
			// aapt resource value: 0x7f0d0053
			public const int fill_vertical = 2131558483;
			
			// aapt resource value: 0x7f0d005f
			public const int @fixed = 2131558495;
			
			// aapt resource value: 0x7f0d0063
			public const int forever = 2131558499;
			
			// aapt resource value: 0x7f0d00c3
			public const int fragment_frame_layout = 2131558595;
			
			// aapt resource value: 0x7f0d0065
			public const int fullscreen = 2131558501;
			
			// aapt resource value: 0x7f0d000a
			public const int ghost_view = 2131558410;
			
			// aapt resource value: 0x7f0d0005
			public const int home = 2131558405;
			
			// aapt resource value: 0x7f0d002e
			public const int homeAsUp = 2131558446;
			
			// aapt resource value: 0x7f0d027d
			public const int hosDisclaimer = 2131559037;
			
			// aapt resource value: 0x7f0d026e
			public const int hosDutyPeriodToggle = 2131559022;
			
			// aapt resource value: 0x7f0d0287
			public const int hosErrorMessage = 2131559047;
			
			// aapt resource value: 0x7f0d001e
			public const int hybrid = 2131558430;
			
			// aapt resource value: 0x7f0d006f
			public const int icon = 2131558511;
			
			// aapt resource value: 0x7f0d033f
			public const int icon_group = 2131559231;
			
			// aapt resource value: 0x7f0d0025
			public const int icon_only = 2131558437;
			
			// aapt resource value: 0x7f0d0046
			public const int ifRoom = 2131558470;
			
			// aapt resource value: 0x7f0d006c
			public const int image = 2131558508;
			
			// aapt resource value: 0x7f0d0371
			public const int imageView1 = 2131559281;
			
			// aapt resource value: 0x7f0d035e
			public const int imgLogo = 2131559262;
			
			// aapt resource value: 0x7f0d035f
			public const int imgLogoText = 2131559263;
			
			// aapt resource value: 0x7f0d033b
			public const int info = 2131559227;
			
			// aapt resource value: 0x7f0d0252
			public const int infoGraphicDriveTimeRemaining = 2131558994;
			
			// aapt resource value: 0x7f0d0248
			public const int infoGraphicDriveWarning = 2131558984;
			
			// aapt resource value: 0x7f0d0249
			public const int infoGraphicDutyRemaining = 2131558985;
			
			// aapt resource value: 0x7f0d024f
			public const int infoGraphicReadyForNewPeriod = 2131558991;
			
			// aapt resource value: 0x7f0d025a
			public const int infoGraphicResetDrivingLimit = 2131559002;
			
			// aapt resource value: 0x7f0d0254
			public const int infoGraphicRestRecommended = 2131558996;
			
			// aapt resource value: 0x7f0d025c
			public const int infoGraphicRestSatisfied = 2131559004;
			
			// aapt resource value: 0x7f0d025d
			public const int infoGraphicRestSatisfiedLabel = 2131559005;
			
			// aapt resource value: 0x7f0d0258
			public const int infoGraphicRestart = 2131559000;
			
			// aapt resource value: 0x7f0d0259
			public const int infoGraphicRestartLabel = 2131559001;
			
			// aapt resource value: 0x7f0d0256
			public const int infoGraphicRestedFor = 2131558998;
			
			// aapt resource value: 0x7f0d025b
			public const int infoGraphicSplitSleeper = 2131559003;
			
			// aapt resource value: 0x7f0d024c
			public const int infoGraphicSuggestedEndTime = 2131558988;
			
			// aapt resource value: 0x7f0d0250
			public const int infoGraphicTimeOnDuty = 2131558992;
			
			// aapt resource value: 0x7f0d021a
			public const int infoHeader = 2131558938;
			
			// aapt resource value: 0x7f0d0219
			public const int infoPanel = 2131558937;
			
			// aapt resource value: 0x7f0d021b
			public const int infoText = 2131558939;
			
			// aapt resource value: 0x7f0d0253
			public const int infographicDriveTimeRemainingValue = 2131558995;
			
			// aapt resource value: 0x7f0d0257
			public const int infographicRestedForValue = 2131558999;
			
			// aapt resource value: 0x7f0d0251
			public const int infographicTimeonDutyValue = 2131558993;
			
			// aapt resource value: 0x7f0d011f
			public const int input_email = 2131558687;
			
			// aapt resource value: 0x7f0d0121
			public const int input_message = 2131558689;
			
			// aapt resource value: 0x7f0d011e
			public const int input_name = 2131558686;
			
			// aapt resource value: 0x7f0d012c
			public const int input_password = 2131558700;
			
			// aapt resource value: 0x7f0d0120
			public const int input_subject = 2131558688;
			
			// aapt resource value: 0x7f0d0064
			public const int italic = 2131558500;
			
			// aapt resource value: 0x7f0d0000
			public const int item_touch_helper_previous_elevation = 2131558400;
			
			// aapt resource value: 0x7f0d01b3
			public const int label0 = 2131558835;
			
			// aapt resource value: 0x7f0d0133
			public const int label_author = 2131558707;
			
			// aapt resource value: 0x7f0d0134
			public const int label_date = 2131558708;
			
			// aapt resource value: 0x7f0d0126
			public const int label_last_updated = 2131558694;
			
			// aapt resource value: 0x7f0d011b
			public const int label_message = 2131558683;
			
			// aapt resource value: 0x7f0d0135
			public const int label_text = 2131558709;
			
			// aapt resource value: 0x7f0d012f
			public const int label_title = 2131558703;
			
			// aapt resource value: 0x7f0d0130
			public const int label_version = 2131558704;
			
			// aapt resource value: 0x7f0d00f9
			public const int labelmanagelogbookrules1 = 2131558649;
			
			// aapt resource value: 0x7f0d00cf
			public const int largeLabel = 2131558607;
			
			// aapt resource value: 0x7f0d009d
			public const int layout1 = 2131558557;
			
			// aapt resource value: 0x7f0d0354
			public const int layoutbuttons = 2131559252;
			
			// aapt resource value: 0x7f0d0350
			public const int layoutlogo = 2131559248;
			
			// aapt resource value: 0x7f0d0351
			public const int layoutregionselect = 2131559249;
			
			// aapt resource value: 0x7f0d0054
			public const int left = 2131558484;
			
			// aapt resource value: 0x7f0d002a
			public const int light = 2131558442;
			
			// aapt resource value: 0x7f0d0017
			public const int line1 = 2131558423;
			
			// aapt resource value: 0x7f0d0018
			public const int line3 = 2131558424;
			
			// aapt resource value: 0x7f0d00cb
			public const int linearLayout1 = 2131558603;
			
			// aapt resource value: 0x7f0d01c3
			public const int linearLayout2 = 2131558851;
			
			// aapt resource value: 0x7f0d01df
			public const int linearLayout3 = 2131558879;
			
			// aapt resource value: 0x7f0d002b
			public const int listMode = 2131558443;
			
			// aapt resource value: 0x7f0d0136
			public const int list_attachments = 2131558710;
			
			// aapt resource value: 0x7f0d012a
			public const int list_feedback_messages = 2131558698;
			
			// aapt resource value: 0x7f0d006e
			public const int list_item = 2131558510;
			
			// aapt resource value: 0x7f0d02fb
			public const int logbookAddNoteButton = 2131559163;
			
			// aapt resource value: 0x7f0d02fc
			public const int logbookAddNoteButtonText = 2131559164;
			
			// aapt resource value: 0x7f0d02fa
			public const int logbookAddNoteLayout = 2131559162;
			
			// aapt resource value: 0x7f0d02ff
			public const int logbookRestButtonText = 2131559167;
			
			// aapt resource value: 0x7f0d02fe
			public const int logbookRestWorkButton = 2131559166;
			
			// aapt resource value: 0x7f0d02fd
			public const int logbookRestWorkLayout = 2131559165;
			
			// aapt resource value: 0x7f0d026b
			public const int logbookRulesDescriptionText = 2131559019;
			
			// aapt resource value: 0x7f0d02f8
			public const int logbookSnapshotButton = 2131559160;
			
			// aapt resource value: 0x7f0d02f7
			public const int logbookSnapshotLayout = 2131559159;
			
			// aapt resource value: 0x7f0d0302
			public const int logbookStartStopButtonText = 2131559170;
			
			// aapt resource value: 0x7f0d0301
			public const int logbookStartStopWorkButton = 2131559169;
			
			// aapt resource value: 0x7f0d0300
			public const int logbookStartStopWorkLayout = 2131559168;
			
			// aapt resource value: 0x7f0d01be
			public const int logbookhelpbrowser = 2131558846;
			
			// aapt resource value: 0x7f0d0205
			public const int mainInfoHeader = 2131558917;
			
			// aapt resource value: 0x7f0d0206
			public const int mainInfoText = 2131558918;
			
			// aapt resource value: 0x7f0d01de
			public const int main_tooltipRelativeLayout = 2131558878;
			
			// aapt resource value: 0x7f0d020a
			public const int manualEntryCancelButton = 2131558922;
			
			// aapt resource value: 0x7f0d0208
			public const int manualEntryContinueButton = 2131558920;
			
			// aapt resource value: 0x7f0d020d
			public const int manualEntryFormContainer = 2131558925;
			
			// aapt resource value: 0x7f0d020e
			public const int manualEntryFormFieldAnchor = 2131558926;
			
			// aapt resource value: 0x7f0d0209
			public const int manualEntryList = 2131558921;
			
			// aapt resource value: 0x7f0d0207
			public const int manualEntryListContainer = 2131558919;
			
			// aapt resource value: 0x7f0d0066
			public const int margin = 2131558502;
			
			// aapt resource value: 0x7f0d037c
			public const int masked = 2131559292;
			
			// aapt resource value: 0x7f0d0334
			public const int media_actions = 2131559220;
			
			// aapt resource value: 0x7f0d0362
			public const int message_textView = 2131559266;
			
			// aapt resource value: 0x7f0d030c
			public const int messaging_sync_bar = 2131559180;
			
			// aapt resource value: 0x7f0d003d
			public const int middle = 2131558461;
			
			// aapt resource value: 0x7f0d005e
			public const int mini = 2131558494;
			
			// aapt resource value: 0x7f0d0277
			public const int minimumRestAfterWorkDay = 2131559031;
			
			// aapt resource value: 0x7f0d0278
			public const int minimumRestAfterWorkDayDescription = 2131559032;
			
			// aapt resource value: 0x7f0d0279
			public const int minimumRestAfterWorkPeriod = 2131559033;
			
			// aapt resource value: 0x7f0d027a
			public const int minimumRestAfterWorkPeriodDescription = 2131559034;
			
			// aapt resource value: 0x7f0d031c
			public const int mr_art = 2131559196;
			
			// aapt resource value: 0x7f0d0311
			public const int mr_chooser_list = 2131559185;
			
			// aapt resource value: 0x7f0d0314
			public const int mr_chooser_route_desc = 2131559188;
			
			// aapt resource value: 0x7f0d0312
			public const int mr_chooser_route_icon = 2131559186;
			
			// aapt resource value: 0x7f0d0313
			public const int mr_chooser_route_name = 2131559187;
			
			// aapt resource value: 0x7f0d0310
			public const int mr_chooser_title = 2131559184;
			
			// aapt resource value: 0x7f0d0319
			public const int mr_close = 2131559193;
			
			// aapt resource value: 0x7f0d031f
			public const int mr_control_divider = 2131559199;
			
			// aapt resource value: 0x7f0d0325
			public const int mr_control_playback_ctrl = 2131559205;
			
			// aapt resource value: 0x7f0d0328
			public const int mr_control_subtitle = 2131559208;
			
			// aapt resource value: 0x7f0d0327
			public const int mr_control_title = 2131559207;
			
			// aapt resource value: 0x7f0d0326
			public const int mr_control_title_container = 2131559206;
			
			// aapt resource value: 0x7f0d031a
			public const int mr_custom_control = 2131559194;
			
			// aapt resource value: 0x7f0d031b
			public const int mr_default_control = 2131559195;
			
			// aapt resource value: 0x7f0d0316
			public const int mr_dialog_area = 2131559190;
			
			// aapt resource value: 0x7f0d0315
			public const int mr_expandable_area = 2131559189;
			
			// aapt resource value: 0x7f0d0329
			public const int mr_group_expand_collapse = 2131559209;
			
			// aapt resource value: 0x7f0d031d
			public const int mr_media_main_control = 2131559197;
			
			// aapt resource value: 0x7f0d0318
			public const int mr_name = 2131559192;
			
			// aapt resource value: 0x7f0d031e
			public const int mr_playback_control = 2131559198;
			
			// aapt resource value: 0x7f0d0317
			public const int mr_title_bar = 2131559191;
			
			// aapt resource value: 0x7f0d0320
			public const int mr_volume_control = 2131559200;
			
			// aapt resource value: 0x7f0d0321
			public const int mr_volume_group_list = 2131559201;
			
			// aapt resource value: 0x7f0d0323
			public const int mr_volume_item_icon = 2131559203;
			
			// aapt resource value: 0x7f0d0324
			public const int mr_volume_slider = 2131559204;
			
			// aapt resource value: 0x7f0d0033
			public const int multiply = 2131558451;
			
			// aapt resource value: 0x7f0d00d6
			public const int navigation_header_container = 2131558614;
			
			// aapt resource value: 0x7f0d0047
			public const int never = 2131558471;
			
			// aapt resource value: 0x7f0d001f
			public const int none = 2131558431;
			
			// aapt resource value: 0x7f0d0020
			public const int normal = 2131558432;
			
			// aapt resource value: 0x7f0d0275
			public const int normalRestTime = 2131559029;
			
			// aapt resource value: 0x7f0d0276
			public const int normalRestTimeDescription = 2131559030;
			
			// aapt resource value: 0x7f0d033d
			public const int notification_background = 2131559229;
			
			// aapt resource value: 0x7f0d0337
			public const int notification_main_column = 2131559223;
			
			// aapt resource value: 0x7f0d0336
			public const int notification_main_column_container = 2131559222;
			
			// aapt resource value: 0x7f0d0221
			public const int odoAutopopulateAnim = 2131558945;
			
			// aapt resource value: 0x7f0d0057
			public const int parallax = 2131558487;
			
			// aapt resource value: 0x7f0d0072
			public const int parentPanel = 2131558514;
			
			// aapt resource value: 0x7f0d000b
			public const int parent_matrix = 2131558411;
			
			// aapt resource value: 0x7f0d0058
			public const int pin = 2131558488;
			
			// aapt resource value: 0x7f0d0365
			public const int progressBar = 2131559269;
			
			// aapt resource value: 0x7f0d0006
			public const int progress_circular = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int progress_horizontal = 2131558407;
			
			// aapt resource value: 0x7f0d0082
			public const int radio = 2131558530;
			
			// aapt resource value: 0x7f0d0201
			public const int redline = 2131558913;
			
			// aapt resource value: 0x7f0d030e
			public const int refresher = 2131559182;
			
			// aapt resource value: 0x7f0d0055
			public const int right = 2131558485;
			
			// aapt resource value: 0x7f0d033c
			public const int right_icon = 2131559228;
			
			// aapt resource value: 0x7f0d0338
			public const int right_side = 2131559224;
			
			// aapt resource value: 0x7f0d0361
			public const int root_layout = 2131559265;
			
			// aapt resource value: 0x7f0d0021
			public const int satellite = 2131558433;
			
			// aapt resource value: 0x7f0d000c
			public const int save_image_matrix = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int save_non_transition_alpha = 2131558413;
			
			// aapt resource value: 0x7f0d000e
			public const int save_scale_type = 2131558414;
			
			// aapt resource value: 0x7f0d0034
			public const int screen = 2131558452;
			
			// aapt resource value: 0x7f0d004e
			public const int scroll = 2131558478;
			
			// aapt resource value: 0x7f0d0078
			public const int scrollIndicatorDown = 2131558520;
			
			// aapt resource value: 0x7f0d0074
			public const int scrollIndicatorUp = 2131558516;
			
			// aapt resource value: 0x7f0d0075
			public const int scrollView = 2131558517;
			
			// aapt resource value: 0x7f0d00ac
			public const int scrollView1 = 2131558572;
			
			// aapt resource value: 0x7f0d0060
			public const int scrollable = 2131558496;
			
			// aapt resource value: 0x7f0d009b
			public const int scrollbar = 2131558555;
			
			// aapt resource value: 0x7f0d008d
			public const int search_badge = 2131558541;
			
			// aapt resource value: 0x7f0d008c
			public const int search_bar = 2131558540;
			
			// aapt resource value: 0x7f0d008e
			public const int search_button = 2131558542;
			
			// aapt resource value: 0x7f0d0093
			public const int search_close_btn = 2131558547;
			
			// aapt resource value: 0x7f0d008f
			public const int search_edit_frame = 2131558543;
			
			// aapt resource value: 0x7f0d0095
			public const int search_go_btn = 2131558549;
			
			// aapt resource value: 0x7f0d0090
			public const int search_mag_icon = 2131558544;
			
			// aapt resource value: 0x7f0d0091
			public const int search_plate = 2131558545;
			
			// aapt resource value: 0x7f0d0092
			public const int search_src_text = 2131558546;
			
			// aapt resource value: 0x7f0d0096
			public const int search_voice_btn = 2131558550;
			
			// aapt resource value: 0x7f0d0097
			public const int select_dialog_listview = 2131558551;
			
			// aapt resource value: 0x7f0d001c
			public const int selected_view = 2131558428;
			
			// aapt resource value: 0x7f0d0099
			public const int settings_fragment = 2131558553;
			
			// aapt resource value: 0x7f0d0081
			public const int shortcut = 2131558529;
			
			// aapt resource value: 0x7f0d002f
			public const int showCustom = 2131558447;
			
			// aapt resource value: 0x7f0d0030
			public const int showHome = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int showTitle = 2131558449;
			
			// aapt resource value: 0x7f0d0202
			public const int sliding_layout = 2131558914;
			
			// aapt resource value: 0x7f0d0358
			public const int slidingmenu = 2131559256;
			
			// aapt resource value: 0x7f0d0359
			public const int slidingmenumain = 2131559257;
			
			// aapt resource value: 0x7f0d00ce
			public const int smallLabel = 2131558606;
			
			// aapt resource value: 0x7f0d00d5
			public const int snackbar_action = 2131558613;
			
			// aapt resource value: 0x7f0d00d4
			public const int snackbar_text = 2131558612;
			
			// aapt resource value: 0x7f0d004f
			public const int snap = 2131558479;
			
			// aapt resource value: 0x7f0d0071
			public const int spacer = 2131558513;
			
			// aapt resource value: 0x7f0d027b
			public const int splitSleeperRest = 2131559035;
			
			// aapt resource value: 0x7f0d027c
			public const int splitSleeperRestDescription = 2131559036;
			
			// aapt resource value: 0x7f0d0008
			public const int split_action_bar = 2131558408;
			
			// aapt resource value: 0x7f0d0035
			public const int src_atop = 2131558453;
			
			// aapt resource value: 0x7f0d0036
			public const int src_in = 2131558454;
			
			// aapt resource value: 0x7f0d0037
			public const int src_over = 2131558455;
			
			// aapt resource value: 0x7f0d0026
			public const int standard = 2131558438;
			
			// aapt resource value: 0x7f0d0056
			public const int start = 2131558486;
			
			// aapt resource value: 0x7f0d0212
			public const int startDate = 2131558930;
			
			// aapt resource value: 0x7f0d0211
			public const int startDateLabel = 2131558929;
			
			// aapt resource value: 0x7f0d0214
			public const int startTime = 2131558932;
			
			// aapt resource value: 0x7f0d0213
			public const int startTimeLabel = 2131558931;
			
			// aapt resource value: 0x7f0d0333
			public const int status_bar_latest_event_content = 2131559219;
			
			// aapt resource value: 0x7f0d0083
			public const int submenuarrow = 2131558531;
			
			// aapt resource value: 0x7f0d0094
			public const int submit_area = 2131558548;
			
			// aapt resource value: 0x7f0d0156
			public const int sync_bar = 2131558742;
			
			// aapt resource value: 0x7f0d002c
			public const int tabMode = 2131558444;
			
			// aapt resource value: 0x7f0d0022
			public const int terrain = 2131558434;
			
			// aapt resource value: 0x7f0d0019
			public const int text = 2131558425;
			
			// aapt resource value: 0x7f0d001a
			public const int text2 = 2131558426;
			
			// aapt resource value: 0x7f0d020f
			public const int textLabel = 2131558927;
			
			// aapt resource value: 0x7f0d0077
			public const int textSpacerNoButtons = 2131558519;
			
			// aapt resource value: 0x7f0d0076
			public const int textSpacerNoTitle = 2131558518;
			
			// aapt resource value: 0x7f0d0117
			public const int textView1 = 2131558679;
			
			// aapt resource value: 0x7f0d0119
			public const int textView2 = 2131558681;
			
			// aapt resource value: 0x7f0d012b
			public const int text_headline = 2131558699;
			
			// aapt resource value: 0x7f0d00db
			public const int text_input_password_toggle = 2131558619;
			
			// aapt resource value: 0x7f0d0014
			public const int textinput_counter = 2131558420;
			
			// aapt resource value: 0x7f0d0015
			public const int textinput_error = 2131558421;
			
			// aapt resource value: 0x7f0d0339
			public const int time = 2131559225;
			
			// aapt resource value: 0x7f0d0273
			public const int timeBeforeNormalRest = 2131559027;
			
			// aapt resource value: 0x7f0d0274
			public const int timeBeforeNormalRestDescription = 2131559028;
			
			// aapt resource value: 0x7f0d009a
			public const int timezonesSpinner = 2131558554;
			
			// aapt resource value: 0x7f0d001b
			public const int title = 2131558427;
			
			// aapt resource value: 0x7f0d007e
			public const int titleDividerNoCustom = 2131558526;
			
			// aapt resource value: 0x7f0d007c
			public const int title_template = 2131558524;
			
			// aapt resource value: 0x7f0d020b
			public const int tooltipRelativeLayout = 2131558923;
			
			// aapt resource value: 0x7f0d036f
			public const int tooltip_bottomframe = 2131559279;
			
			// aapt resource value: 0x7f0d036c
			public const int tooltip_contentholder = 2131559276;
			
			// aapt resource value: 0x7f0d036d
			public const int tooltip_contenttv = 2131559277;
			
			// aapt resource value: 0x7f0d0370
			public const int tooltip_pointer_down = 2131559280;
			
			// aapt resource value: 0x7f0d036b
			public const int tooltip_pointer_up = 2131559275;
			
			// aapt resource value: 0x7f0d036e
			public const int tooltip_shadow = 2131559278;
			
			// aapt resource value: 0x7f0d036a
			public const int tooltip_topframe = 2131559274;
			
			// aapt resource value: 0x7f0d004a
			public const int top = 2131558474;
			
			// aapt resource value: 0x7f0d007b
			public const int topPanel = 2131558523;
			
			// aapt resource value: 0x7f0d00d2
			public const int touch_outside = 2131558610;
			
			// aapt resource value: 0x7f0d000f
			public const int transition_current_scene = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int transition_layout_save = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int transition_position = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int transition_scene_layoutid_cache = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int transition_transform = 2131558419;
			
			// aapt resource value: 0x7f0d0118
			public const int txtExportEmail = 2131558680;
			
			// aapt resource value: 0x7f0d011a
			public const int txtExportPassword = 2131558682;
			
			// aapt resource value: 0x7f0d0039
			public const int uniform = 2131558457;
			
			// aapt resource value: 0x7f0d0009
			public const int up = 2131558409;
			
			// aapt resource value: 0x7f0d0032
			public const int useLogo = 2131558450;
			
			// aapt resource value: 0x7f0d012e
			public const int view_header = 2131558702;
			
			// aapt resource value: 0x7f0d0016
			public const int view_offset_helper = 2131558422;
			
			// aapt resource value: 0x7f0d037b
			public const int visible = 2131559291;
			
			// aapt resource value: 0x7f0d0322
			public const int volume_item_container = 2131559202;
			
			// aapt resource value: 0x7f0d0144
			public const int watermarkedLayout = 2131558724;
			
			// aapt resource value: 0x7f0d0132
			public const int web_update_details = 2131558706;
			
			// aapt resource value: 0x7f0d0027
			public const int wide = 2131558439;
			
			// aapt resource value: 0x7f0d0048
			public const int withText = 2131558472;
			
			// aapt resource value: 0x7f0d026f
			public const int workDay = 2131559023;
			
			// aapt resource value: 0x7f0d0270
			public const int workDayDescription = 2131559024;
			
			// aapt resource value: 0x7f0d0271
			public const int workPeriod = 2131559025;
			
			// aapt resource value: 0x7f0d0272
			public const int workPeriodDescription = 2131559026;
			
			// aapt resource value: 0x7f0d003a
			public const int wrap_content = 2131558458;
			
			// aapt resource value: 0x7f0d0122
			public const int wrapper_attachments = 2131558690;
			
			// aapt resource value: 0x7f0d011d
			public const int wrapper_feedback = 2131558685;
			
			// aapt resource value: 0x7f0d011c
			public const int wrapper_feedback_scroll = 2131558684;
			
			// aapt resource value: 0x7f0d0125
			public const int wrapper_messages = 2131558693;
			
			// aapt resource value: 0x7f0d0127
			public const int wrapper_messages_buttons = 2131558695;
		}
	}
}
#pragma warning restore 1591
