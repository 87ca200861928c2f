#pragma warning disable 1591
namespace MelreNex.Droid.NZ {
	
	
	public partial class Resource {
		
		public partial class String {
			
			// aapt resource value: 0x7f09016d
			public const int AcceptTerms = 2131296621;
			
			// aapt resource value: 0x7f09011c
			public const int ActionMenuBackText = 2131296540;
			
			// aapt resource value: 0x7f09022b
			public const int AddBillOfLadingMessageText = 2131296811;
			
			// aapt resource value: 0x7f090228
			public const int AddBillOfLadingText = 2131296808;
			
			// aapt resource value: 0x7f09022a
			public const int AddCoDriverMessageText = 2131296810;
			
			// aapt resource value: 0x7f090227
			public const int AddCoDriverText = 2131296807;
			
			// aapt resource value: 0x7f090222
			public const int AddInfoText = 2131296802;
			
			// aapt resource value: 0x7f090259
			public const int AddNote = 2131296857;
			
			// aapt resource value: 0x7f090229
			public const int AddTrailerMessageText = 2131296809;
			
			// aapt resource value: 0x7f090226
			public const int AddTrailerText = 2131296806;
			
			// aapt resource value: 0x7f0900d9
			public const int Address1HintText = 2131296473;
			
			// aapt resource value: 0x7f0900d8
			public const int Address1Text = 2131296472;
			
			// aapt resource value: 0x7f0900db
			public const int Address2HintText = 2131296475;
			
			// aapt resource value: 0x7f0900da
			public const int Address2Text = 2131296474;
			
			// aapt resource value: 0x7f0900ec
			public const int AddressDetailsText = 2131296492;
			
			// aapt resource value: 0x7f0900e3
			public const int AgreeTermsText = 2131296483;
			
			// aapt resource value: 0x7f0900e5
			public const int AgreeText = 2131296485;
			
			// aapt resource value: 0x7f0900f5
			public const int AllFieldsRequiredMessage = 2131296501;
			
			// aapt resource value: 0x7f090107
			public const int AppLockdownText = 2131296519;
			
			// aapt resource value: 0x7f090106
			public const int AppLockdownTitle = 2131296518;
			
			// aapt resource value: 0x7f0900c3
			public const int ApplicationName = 2131296451;
			
			// aapt resource value: 0x7f090212
			public const int ApprovalNumberText = 2131296786;
			
			// aapt resource value: 0x7f09012f
			public const int AssociatedToText = 2131296559;
			
			// aapt resource value: 0x7f090119
			public const int AssociationCompleteText = 2131296537;
			
			// aapt resource value: 0x7f090105
			public const int AssociationProgressDialogText = 2131296517;
			
			// aapt resource value: 0x7f090104
			public const int AssociationProgressDialogTitle = 2131296516;
			
			// aapt resource value: 0x7f09011a
			public const int AssociationSuccessText = 2131296538;
			
			// aapt resource value: 0x7f0900fa
			public const int AuthenticationCodeHint = 2131296506;
			
			// aapt resource value: 0x7f090100
			public const int AuthenticationFailedText = 2131296512;
			
			// aapt resource value: 0x7f090101
			public const int AuthenticationFailedTitle = 2131296513;
			
			// aapt resource value: 0x7f0901a1
			public const int BackdateStartWorkMessageText = 2131296673;
			
			// aapt resource value: 0x7f090225
			public const int BillOfLadingText = 2131296805;
			
			// aapt resource value: 0x7f090199
			public const int BreakEnoughForNewDayMessageText = 2131296665;
			
			// aapt resource value: 0x7f09019a
			public const int BreakEnoughForNewPeriodMessageText = 2131296666;
			
			// aapt resource value: 0x7f09019b
			public const int BreakPassedContinuousRestTimeMessageText = 2131296667;
			
			// aapt resource value: 0x7f090185
			public const int BreakRequiredMessageFormattedText = 2131296645;
			
			// aapt resource value: 0x7f090183
			public const int BreakRequiredMessageText = 2131296643;
			
			// aapt resource value: 0x7f090182
			public const int BreakRequiredNoteMessageText = 2131296642;
			
			// aapt resource value: 0x7f09012b
			public const int BuildInformationText = 2131296555;
			
			// aapt resource value: 0x7f09015c
			public const int CancelText = 2131296604;
			
			// aapt resource value: 0x7f09015b
			public const int ChangeRulesText = 2131296603;
			
			// aapt resource value: 0x7f090161
			public const int ChangeVehicleMessageText = 2131296609;
			
			// aapt resource value: 0x7f0901e6
			public const int ChangeVehicleText = 2131296742;
			
			// aapt resource value: 0x7f090205
			public const int ChecklistAllNaMessageText = 2131296773;
			
			// aapt resource value: 0x7f090206
			public const int ChecklistNotSignedErrorMessage = 2131296774;
			
			// aapt resource value: 0x7f090207
			public const int ChecklistSafetyNotDeclaredErrorMessage = 2131296775;
			
			// aapt resource value: 0x7f0900fd
			public const int ChooseCountryText = 2131296509;
			
			// aapt resource value: 0x7f0900dd
			public const int CityHintText = 2131296477;
			
			// aapt resource value: 0x7f0900dc
			public const int CityText = 2131296476;
			
			// aapt resource value: 0x7f090114
			public const int ClearMessageButtonText = 2131296532;
			
			// aapt resource value: 0x7f09010b
			public const int CloseText = 2131296523;
			
			// aapt resource value: 0x7f090224
			public const int CoDriverText = 2131296804;
			
			// aapt resource value: 0x7f090209
			public const int CompletedInspectionText = 2131296777;
			
			// aapt resource value: 0x7f0900fc
			public const int ConfigureButtonText = 2131296508;
			
			// aapt resource value: 0x7f090146
			public const int ConfirmDataText = 2131296582;
			
			// aapt resource value: 0x7f0901c7
			public const int ConfirmFinishWorkMessageText = 2131296711;
			
			// aapt resource value: 0x7f0900e9
			public const int ConfirmPasswordHintText = 2131296489;
			
			// aapt resource value: 0x7f0900e8
			public const int ConfirmPasswordText = 2131296488;
			
			// aapt resource value: 0x7f090145
			public const int ConfirmText = 2131296581;
			
			// aapt resource value: 0x7f090140
			public const int ConnectedObuText = 2131296576;
			
			// aapt resource value: 0x7f0900eb
			public const int ContactDetailsText = 2131296491;
			
			// aapt resource value: 0x7f090141
			public const int ContinueLoginText = 2131296577;
			
			// aapt resource value: 0x7f090144
			public const int ContinueText = 2131296580;
			
			// aapt resource value: 0x7f0900e2
			public const int CountryText = 2131296482;
			
			// aapt resource value: 0x7f0901c4
			public const int CurrentOdoText = 2131296708;
			
			// aapt resource value: 0x7f090153
			public const int CurrentVehicleOdoText = 2131296595;
			
			// aapt resource value: 0x7f090137
			public const int CurrentVehicleText = 2131296567;
			
			// aapt resource value: 0x7f090177
			public const int CurrentWorkDayMessageText = 2131296631;
			
			// aapt resource value: 0x7f090151
			public const int DateFirstEntryText = 2131296593;
			
			// aapt resource value: 0x7f090134
			public const int DateFormatSort = 2131296564;
			
			// aapt resource value: 0x7f090260
			public const int DateTimeStartWorkFormat = 2131296864;
			
			// aapt resource value: 0x7f090166
			public const int DeleteNotesLabel = 2131296614;
			
			// aapt resource value: 0x7f09016c
			public const int DemoOffText = 2131296620;
			
			// aapt resource value: 0x7f09016b
			public const int DemoOnText = 2131296619;
			
			// aapt resource value: 0x7f09012e
			public const int DeviceFriendlyNameText = 2131296558;
			
			// aapt resource value: 0x7f090129
			public const int DeviceIDText = 2131296553;
			
			// aapt resource value: 0x7f090128
			public const int DeviceInfoMenuText = 2131296552;
			
			// aapt resource value: 0x7f0900f8
			public const int DeviceOfflinePopupMessage = 2131296504;
			
			// aapt resource value: 0x7f090132
			public const int DeviceRequiresOnlineText = 2131296562;
			
			// aapt resource value: 0x7f0901ad
			public const int DistanceText = 2131296685;
			
			// aapt resource value: 0x7f090230
			public const int DriveCode = 2131296816;
			
			// aapt resource value: 0x7f0900c8
			public const int DriveSafeUrl = 2131296456;
			
			// aapt resource value: 0x7f090235
			public const int DrivingLimitViolationText = 2131296821;
			
			// aapt resource value: 0x7f090191
			public const int DrivingText = 2131296657;
			
			// aapt resource value: 0x7f090236
			public const int DutyLimitViolationText = 2131296822;
			
			// aapt resource value: 0x7f090237
			public const int DutyPeriodViolationText = 2131296823;
			
			// aapt resource value: 0x7f090168
			public const int EditNotesTitle = 2131296616;
			
			// aapt resource value: 0x7f090218
			public const int EditRemarksTitle = 2131296792;
			
			// aapt resource value: 0x7f0901ce
			public const int EmailHintText = 2131296718;
			
			// aapt resource value: 0x7f0901dd
			public const int EmailRequiredMessageText = 2131296733;
			
			// aapt resource value: 0x7f0901cd
			public const int EmailText = 2131296717;
			
			// aapt resource value: 0x7f0900d3
			public const int EmailUserNameText = 2131296467;
			
			// aapt resource value: 0x7f0901b9
			public const int EndDateText = 2131296697;
			
			// aapt resource value: 0x7f0901bc
			public const int EndDateTimeText = 2131296700;
			
			// aapt resource value: 0x7f0901bf
			public const int EndTimeEarlyMessageText = 2131296703;
			
			// aapt resource value: 0x7f0901ba
			public const int EndTimeText = 2131296698;
			
			// aapt resource value: 0x7f090258
			public const int EnforceCopy = 2131296856;
			
			// aapt resource value: 0x7f090115
			public const int EnterMessageTextHint = 2131296533;
			
			// aapt resource value: 0x7f0901ae
			public const int EnterOdoMessageText = 2131296686;
			
			// aapt resource value: 0x7f090157
			public const int EnterOdoText = 2131296599;
			
			// aapt resource value: 0x7f090155
			public const int EnterRegoText = 2131296597;
			
			// aapt resource value: 0x7f090156
			public const int EnterRegoTextUS = 2131296598;
			
			// aapt resource value: 0x7f090255
			public const int EnterSecurityPIN = 2131296853;
			
			// aapt resource value: 0x7f090158
			public const int EnterTrailerText = 2131296600;
			
			// aapt resource value: 0x7f0901a7
			public const int ErrorMissingPdfFile = 2131296679;
			
			// aapt resource value: 0x7f090149
			public const int ErrorSyncServiceMsg = 2131296585;
			
			// aapt resource value: 0x7f0901a6
			public const int ErrorWhileTakingSnapshot = 2131296678;
			
			// aapt resource value: 0x7f09021c
			public const int ExceededDrivingTimeNoteMessageText = 2131296796;
			
			// aapt resource value: 0x7f09012d
			public const int ExceededMessageLimitText = 2131296557;
			
			// aapt resource value: 0x7f09021b
			public const int ExceededOnDutyTimeNoteMessageText = 2131296795;
			
			// aapt resource value: 0x7f09021a
			public const int ExceededStandardTimeNoteMessageText = 2131296794;
			
			// aapt resource value: 0x7f09021d
			public const int ExceededWeekDutyTimeNoteMessageText = 2131296797;
			
			// aapt resource value: 0x7f090103
			public const int ExitAppDialogText = 2131296515;
			
			// aapt resource value: 0x7f090200
			public const int FailedText = 2131296768;
			
			// aapt resource value: 0x7f09025c
			public const int FinishRest = 2131296860;
			
			// aapt resource value: 0x7f09025b
			public const int FinishWork = 2131296859;
			
			// aapt resource value: 0x7f09014f
			public const int FinishWorkMessageText = 2131296591;
			
			// aapt resource value: 0x7f0901bd
			public const int FinishWorkNotesText = 2131296701;
			
			// aapt resource value: 0x7f090233
			public const int FinishWorkSummaryNoViolationText = 2131296819;
			
			// aapt resource value: 0x7f0901be
			public const int FinishWorkSummaryText = 2131296702;
			
			// aapt resource value: 0x7f090147
			public const int FinishWorkText = 2131296583;
			
			// aapt resource value: 0x7f0901b4
			public const int FinishWorkTodayText = 2131296692;
			
			// aapt resource value: 0x7f0900d5
			public const int FirstNameHintText = 2131296469;
			
			// aapt resource value: 0x7f0900d4
			public const int FirstNameText = 2131296468;
			
			// aapt resource value: 0x7f0901e4
			public const int ForceLogoutText = 2131296740;
			
			// aapt resource value: 0x7f0901e3
			public const int ForceLogoutTitle = 2131296739;
			
			// aapt resource value: 0x7f09017d
			public const int FutureDateNotAllowedMessageText = 2131296637;
			
			// aapt resource value: 0x7f0901ca
			public const int GeneratingSnaphotProgressMessage = 2131296714;
			
			// aapt resource value: 0x7f0901c8
			public const int GenericLoadingText = 2131296712;
			
			// aapt resource value: 0x7f09023b
			public const int GmsUpdateRequiredDialogButtonCancel = 2131296827;
			
			// aapt resource value: 0x7f09023c
			public const int GmsUpdateRequiredDialogButtonDoNotRemind = 2131296828;
			
			// aapt resource value: 0x7f09023a
			public const int GmsUpdateRequiredDialogButtonOk = 2131296826;
			
			// aapt resource value: 0x7f090239
			public const int GmsUpdateRequiredDialogMessage = 2131296825;
			
			// aapt resource value: 0x7f090238
			public const int GmsUpdateRequiredDialogTitle = 2131296824;
			
			// aapt resource value: 0x7f090186
			public const int GpsNotAvailableMessageText = 2131296646;
			
			// aapt resource value: 0x7f0900c2
			public const int Hello = 2131296450;
			
			// aapt resource value: 0x7f090165
			public const int HideTextUnderline = 2131296613;
			
			// aapt resource value: 0x7f09014d
			public const int IncorrectTimeMessageText = 2131296589;
			
			// aapt resource value: 0x7f09020d
			public const int InspectionDriverDeclaration = 2131296781;
			
			// aapt resource value: 0x7f090133
			public const int InspectionMenuText = 2131296563;
			
			// aapt resource value: 0x7f09020c
			public const int InspectionNotSafeToDrive = 2131296780;
			
			// aapt resource value: 0x7f09020b
			public const int InspectionSafeToDrive = 2131296779;
			
			// aapt resource value: 0x7f09020e
			public const int InspectionSafetyDeclarationAllPassed = 2131296782;
			
			// aapt resource value: 0x7f090210
			public const int InspectionSafetyDeclarationMarkedNotSafe = 2131296784;
			
			// aapt resource value: 0x7f09020f
			public const int InspectionSafetyDeclarationMarkedSafe = 2131296783;
			
			// aapt resource value: 0x7f09020a
			public const int InspectionSignAndSubmitText = 2131296778;
			
			// aapt resource value: 0x7f090211
			public const int InspectionVehicleCondition = 2131296785;
			
			// aapt resource value: 0x7f0901a5
			public const int InsufficientContinuousRestNoteMessageText = 2131296677;
			
			// aapt resource value: 0x7f0901c2
			public const int InsufficientViolationMessageText = 2131296706;
			
			// aapt resource value: 0x7f090148
			public const int InternetRequiredMessageText = 2131296584;
			
			// aapt resource value: 0x7f090257
			public const int InvalidDriverName = 2131296855;
			
			// aapt resource value: 0x7f0900f7
			public const int InvalidPasswordConfirmMessage = 2131296503;
			
			// aapt resource value: 0x7f090256
			public const int InvalidSecurityPIN = 2131296854;
			
			// aapt resource value: 0x7f09010f
			public const int LandingElogsButtonText = 2131296527;
			
			// aapt resource value: 0x7f09010e
			public const int LandingMessagingButtonText = 2131296526;
			
			// aapt resource value: 0x7f0901ff
			public const int LastInspectionText = 2131296767;
			
			// aapt resource value: 0x7f0900d7
			public const int LastNameHintText = 2131296471;
			
			// aapt resource value: 0x7f0900d6
			public const int LastNameText = 2131296470;
			
			// aapt resource value: 0x7f0900d0
			public const int LicenceHintText = 2131296464;
			
			// aapt resource value: 0x7f0900cf
			public const int LicenceText = 2131296463;
			
			// aapt resource value: 0x7f0900ca
			public const int LinkCasualAccountText = 2131296458;
			
			// aapt resource value: 0x7f09014c
			public const int LocationEnterHintText = 2131296588;
			
			// aapt resource value: 0x7f09014b
			public const int LocationHintText = 2131296587;
			
			// aapt resource value: 0x7f09014a
			public const int LocationText = 2131296586;
			
			// aapt resource value: 0x7f0900c6
			public const int LogbookHelpUrl = 2131296454;
			
			// aapt resource value: 0x7f0901e5
			public const int LogbookInvalidTimeCloseButtonText = 2131296741;
			
			// aapt resource value: 0x7f0901c6
			public const int LogbookMainScreenLoadingText = 2131296710;
			
			// aapt resource value: 0x7f0901e7
			public const int LogbookRulesDescriptionText = 2131296743;
			
			// aapt resource value: 0x7f0901e9
			public const int LogbookRulesDisclaimerText = 2131296745;
			
			// aapt resource value: 0x7f090136
			public const int LogbookRulesTitle = 2131296566;
			
			// aapt resource value: 0x7f0901e8
			public const int LogbookSettingsDescriptionText = 2131296744;
			
			// aapt resource value: 0x7f0900ed
			public const int LoginDetailsText = 2131296493;
			
			// aapt resource value: 0x7f0900ef
			public const int LoginErrorContinueLoginMessage = 2131296495;
			
			// aapt resource value: 0x7f0900f3
			public const int LoginErrorEntryLocationReasonMessage = 2131296499;
			
			// aapt resource value: 0x7f0900f4
			public const int LoginErrorEntryTimeReasonMessage = 2131296500;
			
			// aapt resource value: 0x7f0900f0
			public const int LoginErrorMessage = 2131296496;
			
			// aapt resource value: 0x7f0900f2
			public const int LoginErrorReasonsSeparator = 2131296498;
			
			// aapt resource value: 0x7f0900ee
			public const int LoginErrorTitle = 2131296494;
			
			// aapt resource value: 0x7f0900f1
			public const int LoginErrorWithReasonMessage = 2131296497;
			
			// aapt resource value: 0x7f090142
			public const int LoginText = 2131296578;
			
			// aapt resource value: 0x7f0901c5
			public const int LogoutMessageText = 2131296709;
			
			// aapt resource value: 0x7f090143
			public const int LogoutText = 2131296579;
			
			// aapt resource value: 0x7f0901ea
			public const int ManageLogbookRulesDescriptionText = 2131296746;
			
			// aapt resource value: 0x7f09023d
			public const int ManualEditAddEntry = 2131296829;
			
			// aapt resource value: 0x7f09023e
			public const int ManualEditChangeLog = 2131296830;
			
			// aapt resource value: 0x7f090242
			public const int ManualEditChangesSaved = 2131296834;
			
			// aapt resource value: 0x7f090247
			public const int ManualEditIgnoreEditsIgnore = 2131296839;
			
			// aapt resource value: 0x7f090246
			public const int ManualEditIgnoreEditsKeepEditing = 2131296838;
			
			// aapt resource value: 0x7f090245
			public const int ManualEditIgnoreEditsMessage = 2131296837;
			
			// aapt resource value: 0x7f090244
			public const int ManualEditIgnoreEditsTitle = 2131296836;
			
			// aapt resource value: 0x7f09023f
			public const int ManualEditRemoveEntry = 2131296831;
			
			// aapt resource value: 0x7f09024a
			public const int ManualEditRemoveEntryCancel = 2131296842;
			
			// aapt resource value: 0x7f090249
			public const int ManualEditRemoveEntryMessage = 2131296841;
			
			// aapt resource value: 0x7f09024b
			public const int ManualEditRemoveEntryRemove = 2131296843;
			
			// aapt resource value: 0x7f090248
			public const int ManualEditRemoveEntryTitle = 2131296840;
			
			// aapt resource value: 0x7f090240
			public const int ManualEditSaveChanges = 2131296832;
			
			// aapt resource value: 0x7f090241
			public const int ManualEditSavingChanges = 2131296833;
			
			// aapt resource value: 0x7f090243
			public const int ManualEditSavingChangesError = 2131296835;
			
			// aapt resource value: 0x7f0901e2
			public const int ManualEntriesConfirmText = 2131296738;
			
			// aapt resource value: 0x7f0901eb
			public const int ManualEntryDescriptionRequired = 2131296747;
			
			// aapt resource value: 0x7f0901ec
			public const int ManualEntryDurationRequired = 2131296748;
			
			// aapt resource value: 0x7f0901f6
			public const int ManualEntryEarliestDateMainInfoMessage = 2131296758;
			
			// aapt resource value: 0x7f0901f5
			public const int ManualEntryEarliestDateMessage = 2131296757;
			
			// aapt resource value: 0x7f0901f2
			public const int ManualEntryMaxWorkAllowedMessage = 2131296754;
			
			// aapt resource value: 0x7f0901ed
			public const int ManualEntryMustBeAfterEarliestAllowed = 2131296749;
			
			// aapt resource value: 0x7f0901ee
			public const int ManualEntryMustBeBeforeCurrentTime = 2131296750;
			
			// aapt resource value: 0x7f0901f3
			public const int ManualEntryOlderRecordRemovedMessage = 2131296755;
			
			// aapt resource value: 0x7f0901ef
			public const int ManualEntryWillProduceInvalidRestBreak = 2131296751;
			
			// aapt resource value: 0x7f0901f0
			public const int ManualEntryWillProduceMultipleWorkPeriods = 2131296752;
			
			// aapt resource value: 0x7f0901f1
			public const int ManualEntryWillProduceMultipleWorkPeriodsForLastEntry = 2131296753;
			
			// aapt resource value: 0x7f0901f4
			public const int ManualEntryWorkDayMessage = 2131296756;
			
			// aapt resource value: 0x7f090189
			public const int ManualFinishRestMessageText = 2131296649;
			
			// aapt resource value: 0x7f090188
			public const int ManualStartRestMessageText = 2131296648;
			
			// aapt resource value: 0x7f090125
			public const int MessageBroadcastFromAliasText = 2131296549;
			
			// aapt resource value: 0x7f09011b
			public const int MessageEmptyAlertText = 2131296539;
			
			// aapt resource value: 0x7f090124
			public const int MessageFromAliasText = 2131296548;
			
			// aapt resource value: 0x7f090118
			public const int MessageNotSentText = 2131296536;
			
			// aapt resource value: 0x7f090116
			public const int MessageSendingText = 2131296534;
			
			// aapt resource value: 0x7f090117
			public const int MessageSentText = 2131296535;
			
			// aapt resource value: 0x7f090126
			public const int MessageToAliasText = 2131296550;
			
			// aapt resource value: 0x7f0900c7
			public const int MessagingHelpUrl = 2131296455;
			
			// aapt resource value: 0x7f09019e
			public const int MinimumRestDurationNotMetSystemNote = 2131296670;
			
			// aapt resource value: 0x7f090187
			public const int ModifiedEndTimeDueToManualRestMessageText = 2131296647;
			
			// aapt resource value: 0x7f09018a
			public const int ModifiedStartTimeDueToManualRestMessageText = 2131296650;
			
			// aapt resource value: 0x7f09018c
			public const int ModifyEndTimeManualRestAdviseMessageText = 2131296652;
			
			// aapt resource value: 0x7f09018b
			public const int ModifyStartTimeManualRestAdviseMessageText = 2131296651;
			
			// aapt resource value: 0x7f090221
			public const int MoreText = 2131296801;
			
			// aapt resource value: 0x7f0901db
			public const int NameRequiredMessageText = 2131296731;
			
			// aapt resource value: 0x7f0900cb
			public const int NewCasualAccountText = 2131296459;
			
			// aapt resource value: 0x7f090110
			public const int NewFreeMessageButtonText = 2131296528;
			
			// aapt resource value: 0x7f090208
			public const int NewInspectionText = 2131296776;
			
			// aapt resource value: 0x7f090154
			public const int NewVehicleOdoText = 2131296596;
			
			// aapt resource value: 0x7f09013b
			public const int NewVehicleRegoEmptyMessageText = 2131296571;
			
			// aapt resource value: 0x7f09013c
			public const int NewVehicleRegoEmptyMessageTextUs = 2131296572;
			
			// aapt resource value: 0x7f090138
			public const int NewVehicleText = 2131296568;
			
			// aapt resource value: 0x7f090174
			public const int NewWorkDayManualEntriesNoteMessageText = 2131296628;
			
			// aapt resource value: 0x7f090176
			public const int NewWorkDayMessageText = 2131296630;
			
			// aapt resource value: 0x7f090173
			public const int NewWorkDayNoteMessageText = 2131296627;
			
			// aapt resource value: 0x7f09019d
			public const int NewWorkDayWithViolationMessageText = 2131296669;
			
			// aapt resource value: 0x7f090231
			public const int NewWorkPeriodAfterMaxDaysMessageText = 2131296817;
			
			// aapt resource value: 0x7f090232
			public const int NewWorkPeriodAfterMaxDaysNoteMessageText = 2131296818;
			
			// aapt resource value: 0x7f090175
			public const int NewWorkPeriodMessageText = 2131296629;
			
			// aapt resource value: 0x7f090172
			public const int NewWorkPeriodNoteMessageText = 2131296626;
			
			// aapt resource value: 0x7f09019c
			public const int NewWorkPeriodWithViolationMessageText = 2131296668;
			
			// aapt resource value: 0x7f090179
			public const int NoActiveWorkPeriodMessageText = 2131296633;
			
			// aapt resource value: 0x7f09017a
			public const int NoActiveWorkPeriodNoteMessageText = 2131296634;
			
			// aapt resource value: 0x7f090111
			public const int NoMessagesText = 2131296529;
			
			// aapt resource value: 0x7f090112
			public const int NoQuickMessagesText = 2131296530;
			
			// aapt resource value: 0x7f090109
			public const int NoText = 2131296521;
			
			// aapt resource value: 0x7f090193
			public const int NoVehicleText = 2131296659;
			
			// aapt resource value: 0x7f090202
			public const int NotApplicableText = 2131296770;
			
			// aapt resource value: 0x7f09018f
			public const int NotWorkingText = 2131296655;
			
			// aapt resource value: 0x7f090167
			public const int NotesHintText = 2131296615;
			
			// aapt resource value: 0x7f090164
			public const int NotesText = 2131296612;
			
			// aapt resource value: 0x7f090163
			public const int NotesTextUnderline = 2131296611;
			
			// aapt resource value: 0x7f0901b1
			public const int OdoAboveThresholdMessageText = 2131296689;
			
			// aapt resource value: 0x7f0901b2
			public const int OdoAboveThresholdMessageTextUs = 2131296690;
			
			// aapt resource value: 0x7f0901b3
			public const int OdoCannotBeGreaterThanMaxMessageText = 2131296691;
			
			// aapt resource value: 0x7f0901b0
			public const int OdoCannotBeLowerMessageText = 2131296688;
			
			// aapt resource value: 0x7f090213
			public const int OdoOverrideMessageText = 2131296787;
			
			// aapt resource value: 0x7f0901ac
			public const int OdometerText = 2131296684;
			
			// aapt resource value: 0x7f09022e
			public const int OffDutyCode = 2131296814;
			
			// aapt resource value: 0x7f09010d
			public const int OfflineAlertText = 2131296525;
			
			// aapt resource value: 0x7f09010c
			public const int OfflineAlertTitle = 2131296524;
			
			// aapt resource value: 0x7f09010a
			public const int OkText = 2131296522;
			
			// aapt resource value: 0x7f09022f
			public const int OnDutyCode = 2131296815;
			
			// aapt resource value: 0x7f0901ab
			public const int OverworkRestartNoteMessageText = 2131296683;
			
			// aapt resource value: 0x7f0901a8
			public const int OverworkStandardNoteMessageText = 2131296680;
			
			// aapt resource value: 0x7f0901a9
			public const int OverworkWorkDayNoteMessageText = 2131296681;
			
			// aapt resource value: 0x7f0901aa
			public const int OverworkWorkPeriodNoteMessageText = 2131296682;
			
			// aapt resource value: 0x7f0901da
			public const int PDFViewerNotAvailableMessage = 2131296730;
			
			// aapt resource value: 0x7f090201
			public const int PassedText = 2131296769;
			
			// aapt resource value: 0x7f09012a
			public const int PassphraseText = 2131296554;
			
			// aapt resource value: 0x7f0900ce
			public const int PasswordHintText = 2131296462;
			
			// aapt resource value: 0x7f0900cd
			public const int PasswordText = 2131296461;
			
			// aapt resource value: 0x7f09017e
			public const int PastStartDateNotAllowedMessageText = 2131296638;
			
			// aapt resource value: 0x7f0901dc
			public const int PeriodNoEntriesMessageText = 2131296732;
			
			// aapt resource value: 0x7f0900ea
			public const int PersonalDetailsText = 2131296490;
			
			// aapt resource value: 0x7f0900e7
			public const int PhoneHintText = 2131296487;
			
			// aapt resource value: 0x7f0900e6
			public const int PhoneText = 2131296486;
			
			// aapt resource value: 0x7f0900d2
			public const int PilotFeedbackEmailAddress = 2131296466;
			
			// aapt resource value: 0x7f0900d1
			public const int PilotFeedbackEmailSubject = 2131296465;
			
			// aapt resource value: 0x7f0900df
			public const int PostCodeHintText = 2131296479;
			
			// aapt resource value: 0x7f0900de
			public const int PostCodeText = 2131296478;
			
			// aapt resource value: 0x7f090178
			public const int PreviousWorkNotEndedMessageText = 2131296632;
			
			// aapt resource value: 0x7f090150
			public const int ProceedMessageText = 2131296592;
			
			// aapt resource value: 0x7f0900e1
			public const int RegionHintText = 2131296481;
			
			// aapt resource value: 0x7f0900e0
			public const int RegionText = 2131296480;
			
			// aapt resource value: 0x7f090139
			public const int RegistrationText = 2131296569;
			
			// aapt resource value: 0x7f09013a
			public const int RegistrationTextUS = 2131296570;
			
			// aapt resource value: 0x7f090217
			public const int RemarksHintText = 2131296791;
			
			// aapt resource value: 0x7f090216
			public const int RemarksText = 2131296790;
			
			// aapt resource value: 0x7f090215
			public const int RemarksTextUnderline = 2131296789;
			
			// aapt resource value: 0x7f090131
			public const int RemovingAssociationText = 2131296561;
			
			// aapt resource value: 0x7f090130
			public const int RemovingAssociationTitle = 2131296560;
			
			// aapt resource value: 0x7f09011d
			public const int ReplyToMessageButtonText = 2131296541;
			
			// aapt resource value: 0x7f0901cc
			public const int RequestedByHintText = 2131296716;
			
			// aapt resource value: 0x7f0901cb
			public const int RequestedByText = 2131296715;
			
			// aapt resource value: 0x7f0900f6
			public const int RequiredFieldsMessage = 2131296502;
			
			// aapt resource value: 0x7f0901a4
			public const int RestBeforeFinishWorkNoteMessageText = 2131296676;
			
			// aapt resource value: 0x7f090170
			public const int RestBeforeFinishWorkText = 2131296624;
			
			// aapt resource value: 0x7f0901bb
			public const int RestDueText = 2131296699;
			
			// aapt resource value: 0x7f090198
			public const int RestInsufficientCreateViolationMessageText = 2131296664;
			
			// aapt resource value: 0x7f0901a0
			public const int RestInsufficientStartWorkMessageText = 2131296672;
			
			// aapt resource value: 0x7f09019f
			public const int RestInsufficientStartWorkNoteMessageText = 2131296671;
			
			// aapt resource value: 0x7f090197
			public const int RestInsufficientWarningMessageText = 2131296663;
			
			// aapt resource value: 0x7f09016f
			public const int RestOkayForNewWorkDayText = 2131296623;
			
			// aapt resource value: 0x7f09016e
			public const int RestOkayForNewWorkPeriodText = 2131296622;
			
			// aapt resource value: 0x7f0901a3
			public const int RestRevertedToFinishWorkNoteMessageText = 2131296675;
			
			// aapt resource value: 0x7f0901c3
			public const int RestSufficientMessageText = 2131296707;
			
			// aapt resource value: 0x7f09018d
			public const int RestText = 2131296653;
			
			// aapt resource value: 0x7f090180
			public const int RestTimeDurationAndPeriodDateTimeNoteMessageText = 2131296640;
			
			// aapt resource value: 0x7f090184
			public const int RestTimeDurationMessageFormattedText = 2131296644;
			
			// aapt resource value: 0x7f090181
			public const int RestTimeDurationMessageText = 2131296641;
			
			// aapt resource value: 0x7f09017f
			public const int RestTimeDurationNoteMessageText = 2131296639;
			
			// aapt resource value: 0x7f090171
			public const int RestTimeInsufficientMessageText = 2131296625;
			
			// aapt resource value: 0x7f090192
			public const int RestingText = 2131296658;
			
			// aapt resource value: 0x7f090102
			public const int RetryDialogText = 2131296514;
			
			// aapt resource value: 0x7f090219
			public const int SameDriverNameNotAllowedMessageText = 2131296793;
			
			// aapt resource value: 0x7f0900ff
			public const int SaveText = 2131296511;
			
			// aapt resource value: 0x7f090159
			public const int SaveVehicleText = 2131296601;
			
			// aapt resource value: 0x7f0900c5
			public const int ScreenType = 2131296453;
			
			// aapt resource value: 0x7f090113
			public const int SendMessageButtonText = 2131296531;
			
			// aapt resource value: 0x7f090160
			public const int SetVehicleMessageText = 2131296608;
			
			// aapt resource value: 0x7f09015a
			public const int SetVehicleText = 2131296602;
			
			// aapt resource value: 0x7f090169
			public const int SettingsText = 2131296617;
			
			// aapt resource value: 0x7f0900f9
			public const int SetupInfo1 = 2131296505;
			
			// aapt resource value: 0x7f0900cc
			public const int SetupScreenChangeRegion = 2131296460;
			
			// aapt resource value: 0x7f090127
			public const int ShowQuickMessagesText = 2131296551;
			
			// aapt resource value: 0x7f09022d
			public const int SleeperBerthCode = 2131296813;
			
			// aapt resource value: 0x7f0901d9
			public const int SnapshotEmailOfflineConfirmationText = 2131296729;
			
			// aapt resource value: 0x7f0901d7
			public const int SnapshotEmailOfflineMessageText = 2131296727;
			
			// aapt resource value: 0x7f0901d8
			public const int SnapshotEmailOnlineConfirmationText = 2131296728;
			
			// aapt resource value: 0x7f0901d6
			public const int SnapshotEmailOnlineMessageText = 2131296726;
			
			// aapt resource value: 0x7f0901d1
			public const int SnapshotIdText = 2131296721;
			
			// aapt resource value: 0x7f0901c9
			public const int SnapshotOverviewMessageText = 2131296713;
			
			// aapt resource value: 0x7f0901d0
			public const int SnapshotSummaryMessageText = 2131296720;
			
			// aapt resource value: 0x7f0901cf
			public const int SnapshotTakenText = 2131296719;
			
			// aapt resource value: 0x7f09013e
			public const int StartDateText = 2131296574;
			
			// aapt resource value: 0x7f09013d
			public const int StartDateTimeText = 2131296573;
			
			// aapt resource value: 0x7f090195
			public const int StartDrivingText = 2131296661;
			
			// aapt resource value: 0x7f09017c
			public const int StartTimeConflictMessageText = 2131296636;
			
			// aapt resource value: 0x7f09013f
			public const int StartTimeText = 2131296575;
			
			// aapt resource value: 0x7f09025d
			public const int StartWork = 2131296861;
			
			// aapt resource value: 0x7f0901d3
			public const int StartWorkPeriodText = 2131296723;
			
			// aapt resource value: 0x7f090162
			public const int StopButtonText = 2131296610;
			
			// aapt resource value: 0x7f0901af
			public const int StopDriveModeConfirmText = 2131296687;
			
			// aapt resource value: 0x7f090196
			public const int StopDrivingText = 2131296662;
			
			// aapt resource value: 0x7f0900fe
			public const int SubmitText = 2131296510;
			
			// aapt resource value: 0x7f0901fd
			public const int SwipeDownText = 2131296765;
			
			// aapt resource value: 0x7f0901fc
			public const int SwipeUpText = 2131296764;
			
			// aapt resource value: 0x7f09025a
			public const int TakeARest = 2131296858;
			
			// aapt resource value: 0x7f090194
			public const int TakeSnapshotText = 2131296660;
			
			// aapt resource value: 0x7f090220
			public const int TenHourEquivalenceMetText = 2131296800;
			
			// aapt resource value: 0x7f0900e4
			public const int TermsAndConditionsText = 2131296484;
			
			// aapt resource value: 0x7f0901c1
			public const int TimeEarlyCurrentEntryMessageText = 2131296705;
			
			// aapt resource value: 0x7f0901c0
			public const int TimeEarlyLastEntryMessageText = 2131296704;
			
			// aapt resource value: 0x7f090135
			public const int TimeFormat = 2131296565;
			
			// aapt resource value: 0x7f0901e1
			public const int TimeoutAlertText = 2131296737;
			
			// aapt resource value: 0x7f0901e0
			public const int TimeoutAlertTitle = 2131296736;
			
			// aapt resource value: 0x7f0901d2
			public const int TimestampText = 2131296722;
			
			// aapt resource value: 0x7f0901b8
			public const int TotalBreakTimeText = 2131296696;
			
			// aapt resource value: 0x7f0901d4
			public const int TotalHoursText = 2131296724;
			
			// aapt resource value: 0x7f0901d5
			public const int TotalViolationsText = 2131296725;
			
			// aapt resource value: 0x7f0901b7
			public const int TotalWorkHoursText = 2131296695;
			
			// aapt resource value: 0x7f09022c
			public const int TrailerNumberText = 2131296812;
			
			// aapt resource value: 0x7f090223
			public const int TrailerText = 2131296803;
			
			// aapt resource value: 0x7f09015d
			public const int UnknownVehicleMessageText = 2131296605;
			
			// aapt resource value: 0x7f09015e
			public const int UnknownVehicleMessageTextUs = 2131296606;
			
			// aapt resource value: 0x7f090234
			public const int UnsatisfiedRestViolationText = 2131296820;
			
			// aapt resource value: 0x7f090251
			public const int UpdateAvailableDialogButtonCancel = 2131296849;
			
			// aapt resource value: 0x7f090250
			public const int UpdateAvailableDialogButtonRemind = 2131296848;
			
			// aapt resource value: 0x7f09024f
			public const int UpdateAvailableDialogButtonUpdateNow = 2131296847;
			
			// aapt resource value: 0x7f09024e
			public const int UpdateAvailableDialogMessage = 2131296846;
			
			// aapt resource value: 0x7f09024c
			public const int UpdateAvailableDialogTitle = 2131296844;
			
			// aapt resource value: 0x7f09024d
			public const int UpdateAvailableDialogWithDateMessage = 2131296845;
			
			// aapt resource value: 0x7f090253
			public const int UpdateMandatoryDialogMessage = 2131296851;
			
			// aapt resource value: 0x7f090252
			public const int UpdateMandatoryDialogTitle = 2131296850;
			
			// aapt resource value: 0x7f090254
			public const int UpdateMandatoryDialogUpdateNow = 2131296852;
			
			// aapt resource value: 0x7f0901fe
			public const int UpgradeMessageText = 2131296766;
			
			// aapt resource value: 0x7f09015f
			public const int UseVehicleText = 2131296607;
			
			// aapt resource value: 0x7f09014e
			public const int ValidBreakMessageText = 2131296590;
			
			// aapt resource value: 0x7f090121
			public const int ValidationText = 2131296545;
			
			// aapt resource value: 0x7f090120
			public const int ValidationTitleText = 2131296544;
			
			// aapt resource value: 0x7f0900fb
			public const int VehicleRegoEditTextHint = 2131296507;
			
			// aapt resource value: 0x7f090152
			public const int VehicleRegoText = 2131296594;
			
			// aapt resource value: 0x7f09021f
			public const int VehicleRequiredForDrivingMessageText = 2131296799;
			
			// aapt resource value: 0x7f090203
			public const int VehicleText = 2131296771;
			
			// aapt resource value: 0x7f0900c4
			public const int VersionNumber = 2131296452;
			
			// aapt resource value: 0x7f090204
			public const int ViewDetailsText = 2131296772;
			
			// aapt resource value: 0x7f09012c
			public const int ViewErrorsActivityText = 2131296556;
			
			// aapt resource value: 0x7f09021e
			public const int ViolationRestartNoteMessageText = 2131296798;
			
			// aapt resource value: 0x7f0901fb
			public const int VoiceMessageCannotBeSent = 2131296763;
			
			// aapt resource value: 0x7f0901f8
			public const int VoiceWarningHigh = 2131296760;
			
			// aapt resource value: 0x7f0901fa
			public const int VoiceWarningLow = 2131296762;
			
			// aapt resource value: 0x7f0901f9
			public const int VoiceWarningMedium = 2131296761;
			
			// aapt resource value: 0x7f0901f7
			public const int VoiceWarningSevere = 2131296759;
			
			// aapt resource value: 0x7f09016a
			public const int WaitProgressDialogText = 2131296618;
			
			// aapt resource value: 0x7f09011f
			public const int WebServiceErrorText = 2131296543;
			
			// aapt resource value: 0x7f09011e
			public const int WebServiceErrorTitleText = 2131296542;
			
			// aapt resource value: 0x7f090123
			public const int WebServiceServerDownErrorText = 2131296547;
			
			// aapt resource value: 0x7f090122
			public const int WebServiceServerDownErrorTitleText = 2131296546;
			
			// aapt resource value: 0x7f0901b6
			public const int WorkDayEndText = 2131296694;
			
			// aapt resource value: 0x7f09017b
			public const int WorkDayLimitExceededMessageText = 2131296635;
			
			// aapt resource value: 0x7f0901a2
			public const int WorkDayLimitMessageText = 2131296674;
			
			// aapt resource value: 0x7f0901b5
			public const int WorkDayStartText = 2131296693;
			
			// aapt resource value: 0x7f09018e
			public const int WorkDrivingText = 2131296654;
			
			// aapt resource value: 0x7f090214
			public const int WorkSummaryText = 2131296788;
			
			// aapt resource value: 0x7f090190
			public const int WorkingText = 2131296656;
			
			// aapt resource value: 0x7f0901de
			public const int WrongEmailFormatMessageText = 2131296734;
			
			// aapt resource value: 0x7f0901df
			public const int WrongLicenceFormatMessageText = 2131296735;
			
			// aapt resource value: 0x7f090108
			public const int YesText = 2131296520;
			
			// aapt resource value: 0x7f09002e
			public const int abc_action_bar_home_description = 2131296302;
			
			// aapt resource value: 0x7f09002f
			public const int abc_action_bar_home_description_format = 2131296303;
			
			// aapt resource value: 0x7f090030
			public const int abc_action_bar_home_subtitle_description_format = 2131296304;
			
			// aapt resource value: 0x7f090031
			public const int abc_action_bar_up_description = 2131296305;
			
			// aapt resource value: 0x7f090032
			public const int abc_action_menu_overflow_description = 2131296306;
			
			// aapt resource value: 0x7f090033
			public const int abc_action_mode_done = 2131296307;
			
			// aapt resource value: 0x7f090034
			public const int abc_activity_chooser_view_see_all = 2131296308;
			
			// aapt resource value: 0x7f090035
			public const int abc_activitychooserview_choose_application = 2131296309;
			
			// aapt resource value: 0x7f090036
			public const int abc_capital_off = 2131296310;
			
			// aapt resource value: 0x7f090037
			public const int abc_capital_on = 2131296311;
			
			// aapt resource value: 0x7f090043
			public const int abc_font_family_body_1_material = 2131296323;
			
			// aapt resource value: 0x7f090044
			public const int abc_font_family_body_2_material = 2131296324;
			
			// aapt resource value: 0x7f090045
			public const int abc_font_family_button_material = 2131296325;
			
			// aapt resource value: 0x7f090046
			public const int abc_font_family_caption_material = 2131296326;
			
			// aapt resource value: 0x7f090047
			public const int abc_font_family_display_1_material = 2131296327;
			
			// aapt resource value: 0x7f090048
			public const int abc_font_family_display_2_material = 2131296328;
			
			// aapt resource value: 0x7f090049
			public const int abc_font_family_display_3_material = 2131296329;
			
			// aapt resource value: 0x7f09004a
			public const int abc_font_family_display_4_material = 2131296330;
			
			// aapt resource value: 0x7f09004b
			public const int abc_font_family_headline_material = 2131296331;
			
			// aapt resource value: 0x7f09004c
			public const int abc_font_family_menu_material = 2131296332;
			
			// aapt resource value: 0x7f09004d
			public const int abc_font_family_subhead_material = 2131296333;
			
			// aapt resource value: 0x7f09004e
			public const int abc_font_family_title_material = 2131296334;
			
			// aapt resource value: 0x7f090038
			public const int abc_search_hint = 2131296312;
			
			// aapt resource value: 0x7f090039
			public const int abc_searchview_description_clear = 2131296313;
			
			// aapt resource value: 0x7f09003a
			public const int abc_searchview_description_query = 2131296314;
			
			// aapt resource value: 0x7f09003b
			public const int abc_searchview_description_search = 2131296315;
			
			// aapt resource value: 0x7f09003c
			public const int abc_searchview_description_submit = 2131296316;
			
			// aapt resource value: 0x7f09003d
			public const int abc_searchview_description_voice = 2131296317;
			
			// aapt resource value: 0x7f09003e
			public const int abc_shareactionprovider_share_with = 2131296318;
			
			// aapt resource value: 0x7f09003f
			public const int abc_shareactionprovider_share_with_application = 2131296319;
			
			// aapt resource value: 0x7f090040
			public const int abc_toolbar_collapse_description = 2131296320;
			
			// aapt resource value: 0x7f090057
			public const int app_name = 2131296343;
			
			// aapt resource value: 0x7f09004f
			public const int appbar_scrolling_view_behavior = 2131296335;
			
			// aapt resource value: 0x7f090059
			public const int appcenter_distribute_dialog_actioned_on_disabled_toast = 2131296345;
			
			// aapt resource value: 0x7f09005a
			public const int appcenter_distribute_download_progress_number_format = 2131296346;
			
			// aapt resource value: 0x7f09005b
			public const int appcenter_distribute_downloading_mandatory_update = 2131296347;
			
			// aapt resource value: 0x7f09005c
			public const int appcenter_distribute_install = 2131296348;
			
			// aapt resource value: 0x7f09005d
			public const int appcenter_distribute_install_ready_message = 2131296349;
			
			// aapt resource value: 0x7f09005e
			public const int appcenter_distribute_install_ready_title = 2131296350;
			
			// aapt resource value: 0x7f09005f
			public const int appcenter_distribute_notification_category = 2131296351;
			
			// aapt resource value: 0x7f090060
			public const int appcenter_distribute_unknown_sources_dialog_message = 2131296352;
			
			// aapt resource value: 0x7f090061
			public const int appcenter_distribute_unknown_sources_dialog_settings = 2131296353;
			
			// aapt resource value: 0x7f090062
			public const int appcenter_distribute_update_dialog_download = 2131296354;
			
			// aapt resource value: 0x7f090063
			public const int appcenter_distribute_update_dialog_message_mandatory = 2131296355;
			
			// aapt resource value: 0x7f090064
			public const int appcenter_distribute_update_dialog_message_optional = 2131296356;
			
			// aapt resource value: 0x7f090065
			public const int appcenter_distribute_update_dialog_postpone = 2131296357;
			
			// aapt resource value: 0x7f090066
			public const int appcenter_distribute_update_dialog_title = 2131296358;
			
			// aapt resource value: 0x7f090067
			public const int appcenter_distribute_update_dialog_view_release_notes = 2131296359;
			
			// aapt resource value: 0x7f090068
			public const int appcenter_distribute_update_failed_dialog_ignore = 2131296360;
			
			// aapt resource value: 0x7f090069
			public const int appcenter_distribute_update_failed_dialog_message = 2131296361;
			
			// aapt resource value: 0x7f09006a
			public const int appcenter_distribute_update_failed_dialog_reinstall = 2131296362;
			
			// aapt resource value: 0x7f09006b
			public const int appcenter_distribute_update_failed_dialog_title = 2131296363;
			
			// aapt resource value: 0x7f090050
			public const int bottom_sheet_behavior = 2131296336;
			
			// aapt resource value: 0x7f090051
			public const int character_counter_pattern = 2131296337;
			
			// aapt resource value: 0x7f090008
			public const int common_google_play_services_enable_button = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int common_google_play_services_enable_text = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int common_google_play_services_enable_title = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int common_google_play_services_install_button = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int common_google_play_services_install_text = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int common_google_play_services_install_title = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int common_google_play_services_notification_ticker = 2131296270;
			
			// aapt resource value: 0x7f090007
			public const int common_google_play_services_unknown_issue = 2131296263;
			
			// aapt resource value: 0x7f09000f
			public const int common_google_play_services_unsupported_text = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int common_google_play_services_update_button = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int common_google_play_services_update_text = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int common_google_play_services_update_title = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int common_google_play_services_updating_text = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int common_google_play_services_wear_update_text = 2131296276;
			
			// aapt resource value: 0x7f090015
			public const int common_open_on_phone = 2131296277;
			
			// aapt resource value: 0x7f090016
			public const int common_signin_button_text = 2131296278;
			
			// aapt resource value: 0x7f090017
			public const int common_signin_button_text_long = 2131296279;
			
			// aapt resource value: 0x7f090002
			public const int default_web_client_id = 2131296258;
			
			// aapt resource value: 0x7f09025e
			public const int driverMessagingTitle = 2131296862;
			
			// aapt resource value: 0x7f090018
			public const int fcm_fallback_notification_channel_label = 2131296280;
			
			// aapt resource value: 0x7f090003
			public const int firebase_database_url = 2131296259;
			
			// aapt resource value: 0x7f090000
			public const int gcm_defaultSenderId = 2131296256;
			
			// aapt resource value: 0x7f090006
			public const int gcm_fallback_notification_channel_label = 2131296262;
			
			// aapt resource value: 0x7f090004
			public const int google_api_key = 2131296260;
			
			// aapt resource value: 0x7f090001
			public const int google_app_id = 2131296257;
			
			// aapt resource value: 0x7f090005
			public const int google_crash_reporting_api_key = 2131296261;
			
			// aapt resource value: 0x7f09006c
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131296364;
			
			// aapt resource value: 0x7f09006d
			public const int hockeyapp_crash_dialog_message = 2131296365;
			
			// aapt resource value: 0x7f09006e
			public const int hockeyapp_crash_dialog_negative_button = 2131296366;
			
			// aapt resource value: 0x7f09006f
			public const int hockeyapp_crash_dialog_neutral_button = 2131296367;
			
			// aapt resource value: 0x7f090070
			public const int hockeyapp_crash_dialog_positive_button = 2131296368;
			
			// aapt resource value: 0x7f090071
			public const int hockeyapp_crash_dialog_title = 2131296369;
			
			// aapt resource value: 0x7f090072
			public const int hockeyapp_dialog_error_message = 2131296370;
			
			// aapt resource value: 0x7f090073
			public const int hockeyapp_dialog_error_title = 2131296371;
			
			// aapt resource value: 0x7f090074
			public const int hockeyapp_dialog_positive_button = 2131296372;
			
			// aapt resource value: 0x7f090075
			public const int hockeyapp_download_failed_dialog_message = 2131296373;
			
			// aapt resource value: 0x7f090076
			public const int hockeyapp_download_failed_dialog_negative_button = 2131296374;
			
			// aapt resource value: 0x7f090077
			public const int hockeyapp_download_failed_dialog_positive_button = 2131296375;
			
			// aapt resource value: 0x7f090078
			public const int hockeyapp_download_failed_dialog_title = 2131296376;
			
			// aapt resource value: 0x7f090079
			public const int hockeyapp_error_install_form_unknown_sources_disabled = 2131296377;
			
			// aapt resource value: 0x7f09007a
			public const int hockeyapp_error_no_external_storage_permission = 2131296378;
			
			// aapt resource value: 0x7f09007b
			public const int hockeyapp_error_no_network_message = 2131296379;
			
			// aapt resource value: 0x7f09007c
			public const int hockeyapp_expiry_info_text = 2131296380;
			
			// aapt resource value: 0x7f09007d
			public const int hockeyapp_expiry_info_title = 2131296381;
			
			// aapt resource value: 0x7f09007e
			public const int hockeyapp_feedback_attach_file = 2131296382;
			
			// aapt resource value: 0x7f09007f
			public const int hockeyapp_feedback_attach_picture = 2131296383;
			
			// aapt resource value: 0x7f090080
			public const int hockeyapp_feedback_attachment_added = 2131296384;
			
			// aapt resource value: 0x7f090081
			public const int hockeyapp_feedback_attachment_button_text = 2131296385;
			
			// aapt resource value: 0x7f090082
			public const int hockeyapp_feedback_attachment_error = 2131296386;
			
			// aapt resource value: 0x7f090083
			public const int hockeyapp_feedback_attachment_loading = 2131296387;
			
			// aapt resource value: 0x7f090084
			public const int hockeyapp_feedback_attachment_remove_description = 2131296388;
			
			// aapt resource value: 0x7f090085
			public const int hockeyapp_feedback_attachment_removed = 2131296389;
			
			// aapt resource value: 0x7f090086
			public const int hockeyapp_feedback_email_hint = 2131296390;
			
			// aapt resource value: 0x7f090087
			public const int hockeyapp_feedback_email_hint_required = 2131296391;
			
			// aapt resource value: 0x7f090088
			public const int hockeyapp_feedback_fetching_feedback_text = 2131296392;
			
			// aapt resource value: 0x7f090089
			public const int hockeyapp_feedback_last_updated_text = 2131296393;
			
			// aapt resource value: 0x7f09008a
			public const int hockeyapp_feedback_max_attachments_allowed = 2131296394;
			
			// aapt resource value: 0x7f09008b
			public const int hockeyapp_feedback_message_hint = 2131296395;
			
			// aapt resource value: 0x7f09008c
			public const int hockeyapp_feedback_message_hint_required = 2131296396;
			
			// aapt resource value: 0x7f09008d
			public const int hockeyapp_feedback_name_hint = 2131296397;
			
			// aapt resource value: 0x7f09008e
			public const int hockeyapp_feedback_name_hint_required = 2131296398;
			
			// aapt resource value: 0x7f09008f
			public const int hockeyapp_feedback_new_answer_notification_message = 2131296399;
			
			// aapt resource value: 0x7f0900c0
			public const int hockeyapp_feedback_notification_channel = 2131296448;
			
			// aapt resource value: 0x7f090090
			public const int hockeyapp_feedback_notification_title = 2131296400;
			
			// aapt resource value: 0x7f090091
			public const int hockeyapp_feedback_refresh_button_text = 2131296401;
			
			// aapt resource value: 0x7f090092
			public const int hockeyapp_feedback_response_button_text = 2131296402;
			
			// aapt resource value: 0x7f090093
			public const int hockeyapp_feedback_screenshot_fail = 2131296403;
			
			// aapt resource value: 0x7f090094
			public const int hockeyapp_feedback_screenshot_notification_message = 2131296404;
			
			// aapt resource value: 0x7f090095
			public const int hockeyapp_feedback_select_file = 2131296405;
			
			// aapt resource value: 0x7f090096
			public const int hockeyapp_feedback_select_picture = 2131296406;
			
			// aapt resource value: 0x7f090097
			public const int hockeyapp_feedback_send_button_text = 2131296407;
			
			// aapt resource value: 0x7f090098
			public const int hockeyapp_feedback_send_generic_error = 2131296408;
			
			// aapt resource value: 0x7f090099
			public const int hockeyapp_feedback_send_network_error = 2131296409;
			
			// aapt resource value: 0x7f09009a
			public const int hockeyapp_feedback_sending_feedback_text = 2131296410;
			
			// aapt resource value: 0x7f09009b
			public const int hockeyapp_feedback_sent_toast = 2131296411;
			
			// aapt resource value: 0x7f09009c
			public const int hockeyapp_feedback_subject_hint = 2131296412;
			
			// aapt resource value: 0x7f09009d
			public const int hockeyapp_feedback_subject_hint_required = 2131296413;
			
			// aapt resource value: 0x7f09009e
			public const int hockeyapp_feedback_title = 2131296414;
			
			// aapt resource value: 0x7f09009f
			public const int hockeyapp_feedback_validate_email_empty = 2131296415;
			
			// aapt resource value: 0x7f0900a0
			public const int hockeyapp_feedback_validate_email_error = 2131296416;
			
			// aapt resource value: 0x7f0900a1
			public const int hockeyapp_feedback_validate_name_error = 2131296417;
			
			// aapt resource value: 0x7f0900a2
			public const int hockeyapp_feedback_validate_subject_error = 2131296418;
			
			// aapt resource value: 0x7f0900a3
			public const int hockeyapp_feedback_validate_text_error = 2131296419;
			
			// aapt resource value: 0x7f0900a4
			public const int hockeyapp_login_email_hint_required = 2131296420;
			
			// aapt resource value: 0x7f0900a5
			public const int hockeyapp_login_headline_text = 2131296421;
			
			// aapt resource value: 0x7f0900a6
			public const int hockeyapp_login_headline_text_email_only = 2131296422;
			
			// aapt resource value: 0x7f0900a7
			public const int hockeyapp_login_login_button_text = 2131296423;
			
			// aapt resource value: 0x7f0900a8
			public const int hockeyapp_login_missing_credentials_toast = 2131296424;
			
			// aapt resource value: 0x7f0900a9
			public const int hockeyapp_login_password_hint_required = 2131296425;
			
			// aapt resource value: 0x7f0900aa
			public const int hockeyapp_paint_dialog_message = 2131296426;
			
			// aapt resource value: 0x7f0900ab
			public const int hockeyapp_paint_dialog_negative_button = 2131296427;
			
			// aapt resource value: 0x7f0900ac
			public const int hockeyapp_paint_dialog_neutral_button = 2131296428;
			
			// aapt resource value: 0x7f0900ad
			public const int hockeyapp_paint_dialog_positive_button = 2131296429;
			
			// aapt resource value: 0x7f0900ae
			public const int hockeyapp_paint_indicator_toast = 2131296430;
			
			// aapt resource value: 0x7f0900af
			public const int hockeyapp_paint_menu_clear = 2131296431;
			
			// aapt resource value: 0x7f0900b0
			public const int hockeyapp_paint_menu_save = 2131296432;
			
			// aapt resource value: 0x7f0900b1
			public const int hockeyapp_paint_menu_undo = 2131296433;
			
			// aapt resource value: 0x7f0900b2
			public const int hockeyapp_update_already_installed = 2131296434;
			
			// aapt resource value: 0x7f0900b3
			public const int hockeyapp_update_button = 2131296435;
			
			// aapt resource value: 0x7f0900b4
			public const int hockeyapp_update_dialog_message = 2131296436;
			
			// aapt resource value: 0x7f0900b5
			public const int hockeyapp_update_dialog_negative_button = 2131296437;
			
			// aapt resource value: 0x7f0900b6
			public const int hockeyapp_update_dialog_positive_button = 2131296438;
			
			// aapt resource value: 0x7f0900b7
			public const int hockeyapp_update_dialog_title = 2131296439;
			
			// aapt resource value: 0x7f0900b8
			public const int hockeyapp_update_loading = 2131296440;
			
			// aapt resource value: 0x7f0900b9
			public const int hockeyapp_update_mandatory_toast = 2131296441;
			
			// aapt resource value: 0x7f0900ba
			public const int hockeyapp_update_newest_version = 2131296442;
			
			// aapt resource value: 0x7f0900bb
			public const int hockeyapp_update_no_info = 2131296443;
			
			// aapt resource value: 0x7f0900bc
			public const int hockeyapp_update_restore = 2131296444;
			
			// aapt resource value: 0x7f0900bd
			public const int hockeyapp_update_title = 2131296445;
			
			// aapt resource value: 0x7f0900be
			public const int hockeyapp_update_unknown_size = 2131296446;
			
			// aapt resource value: 0x7f0900bf
			public const int hockeyapp_update_version = 2131296447;
			
			// aapt resource value: 0x7f0900c1
			public const int hockeyapp_update_version_details_label = 2131296449;
			
			// aapt resource value: 0x7f090058
			public const int library_name = 2131296344;
			
			// aapt resource value: 0x7f090019
			public const int mr_button_content_description = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int mr_cast_button_connected = 2131296282;
			
			// aapt resource value: 0x7f09001b
			public const int mr_cast_button_connecting = 2131296283;
			
			// aapt resource value: 0x7f09001c
			public const int mr_cast_button_disconnected = 2131296284;
			
			// aapt resource value: 0x7f09001d
			public const int mr_chooser_searching = 2131296285;
			
			// aapt resource value: 0x7f09001e
			public const int mr_chooser_title = 2131296286;
			
			// aapt resource value: 0x7f09001f
			public const int mr_controller_album_art = 2131296287;
			
			// aapt resource value: 0x7f090020
			public const int mr_controller_casting_screen = 2131296288;
			
			// aapt resource value: 0x7f090021
			public const int mr_controller_close_description = 2131296289;
			
			// aapt resource value: 0x7f090022
			public const int mr_controller_collapse_group = 2131296290;
			
			// aapt resource value: 0x7f090023
			public const int mr_controller_disconnect = 2131296291;
			
			// aapt resource value: 0x7f090024
			public const int mr_controller_expand_group = 2131296292;
			
			// aapt resource value: 0x7f090025
			public const int mr_controller_no_info_available = 2131296293;
			
			// aapt resource value: 0x7f090026
			public const int mr_controller_no_media_selected = 2131296294;
			
			// aapt resource value: 0x7f090027
			public const int mr_controller_pause = 2131296295;
			
			// aapt resource value: 0x7f090028
			public const int mr_controller_play = 2131296296;
			
			// aapt resource value: 0x7f090029
			public const int mr_controller_stop = 2131296297;
			
			// aapt resource value: 0x7f09002a
			public const int mr_controller_stop_casting = 2131296298;
			
			// aapt resource value: 0x7f09002b
			public const int mr_controller_volume_slider = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public const int mr_system_route_name = 2131296300;
			
			// aapt resource value: 0x7f09002d
			public const int mr_user_route_category_name = 2131296301;
			
			// aapt resource value: 0x7f0900c9
			public const int ok = 2131296457;
			
			// aapt resource value: 0x7f090052
			public const int password_toggle_content_description = 2131296338;
			
			// aapt resource value: 0x7f090053
			public const int path_password_eye = 2131296339;
			
			// aapt resource value: 0x7f090054
			public const int path_password_eye_mask_strike_through = 2131296340;
			
			// aapt resource value: 0x7f090055
			public const int path_password_eye_mask_visible = 2131296341;
			
			// aapt resource value: 0x7f090056
			public const int path_password_strike_through = 2131296342;
			
			// aapt resource value: 0x7f090041
			public const int search_menu_title = 2131296321;
			
			// aapt resource value: 0x7f090042
			public const int status_bar_notification_info_overflow = 2131296322;
			
			// aapt resource value: 0x7f09025f
			public const int vehicleMessagingTitle = 2131296863;
		}
	}
}
#pragma warning restore 1591
