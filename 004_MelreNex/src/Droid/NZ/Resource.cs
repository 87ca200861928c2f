#pragma warning disable 1591

namespace MelreNex.Droid.NZ
{
	public partial class Resource
	{
		
		public partial class Id
		{
			
			/// <summary>
			/// Runs once per app domain, before the first access to a static member of Id or the
			/// first use of the type that needs it. Each group repeats the same call, so the
			/// refresh happens whichever group is reached first.
			/// </summary>
			static Id()
			{
				// Asks the Xamarin.Android runtime to refresh resource ids, so ids assigned when
				// the app was packaged can be matched to the running application.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// A private constructor stops the class from being instantiated, so it is used only as
			/// a holder of static ids.
			/// </summary>
			private Id()
			{
			}
		}
		
		/// <summary>
		/// Holds ids of integer resources such as animation durations and limits. Each id has the
		/// usual Android layout: the top byte is the package (0x7f), the next byte is the resource
		/// type, and the low 16 bits are the entry. For example, 0x7f0a0004 is type 0x0a, entry 4,
		/// which is 2131361796 in decimal.
		/// </summary>
		public class Integer
		{
			
			// aapt resource value: 0x7f0a0004
			public const int abc_config_activityDefaultDur = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int abc_config_activityShortDur = 2131361797;
			
			// aapt resource value: 0x7f0a0009
			public const int app_bar_elevation_anim_duration = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int bottom_sheet_slide_duration = 2131361802;
			
			// aapt resource value: 0x7f0a0006
			public const int cancel_button_image_alpha = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int config_tooltipAnimTime = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int design_snackbar_text_max_lines = 2131361800;
			
			// aapt resource value: 0x7f0a0000
			public const int google_play_services_version = 2131361792;
			
			// aapt resource value: 0x7f0a000b
			public const int hide_password_duration = 2131361803;
			
			// aapt resource value: 0x7f0a000e
			public const int horisantalprogressbar_indeterminate_animduration = 2131361806;
			
			// aapt resource value: 0x7f0a0001
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131361795;
			
			// aapt resource value: 0x7f0a000c
			public const int show_password_duration = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int status_bar_notification_info_maxnum = 2131361805;
			
			/// <summary>
			/// Reading one of the const fields above does not run this constructor. C# copies const
			/// values into the calling code at compile time, so callers use the number stored here
			/// at build time.
			/// </summary>
			static Integer()
			{
				// Same runtime refresh as in every other group. Keep the call so the order in
				// which groups are first touched does not matter.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Prevents instantiation, because the class holds only ids.
			/// </summary>
			private Integer()
			{
			}
		}
		
		/// <summary>
		/// Holds ids of animation interpolator resources. They share type byte 0x06, so 0x7f060000
		/// is 2131099648 and the next entry is one higher.
		/// </summary>
		public class Interpolator
		{
			
			// aapt resource value: 0x7f060000
			public const int mr_fast_out_slow_in = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int mr_linear_out_slow_in = 2131099649;
			
			/// <summary>
			/// Runs once, before the first access to a static member of this class; const reads are
			/// compiled into callers and do not trigger it.
			/// </summary>
			static Interpolator()
			{
				// Triggers the same runtime id refresh that every group triggers.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Prevents instantiation, because the class holds only ids.
			/// </summary>
			private Interpolator()
			{
			}
		}
		
		/// <summary>
		/// Holds ids of layout resources, all with type byte 0x03. Entries are numbered in sorted
		/// name order, so adding or renaming a layout can shift every later id. For example,
		/// 0x7f030000 is 2130903040, and 0x7f03001b (entry 27) is 2130903067. Callers should use
		/// the names, not the numbers.
		/// </summary>
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_item_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_menu_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_bar = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_action_mode_close_item_material = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_button_bar_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_alert_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_dialog_title_material = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_expanded_menu_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_icon = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_layout = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_list_menu_item_radio = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_popup_menu_item_layout = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_content_include = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_screen_toolbar = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_search_view = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int abc_select_dialog_material = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int AppSettingsScreen = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int AssociateDeviceScreen = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int CasualAccountLoginScreen = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int CertifyLogbookEntriesScreen = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int ChangeVehicleScreen = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int DateDialogFragment = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int design_bottom_navigation_item = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int design_bottom_sheet_dialog = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int design_layout_snackbar = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int design_layout_snackbar_include = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int design_layout_tab_icon = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int design_layout_tab_text = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int design_menu_item_action_area = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int design_navigation_item = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int design_navigation_item_header = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int design_navigation_item_separator = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int design_navigation_item_subheader = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int design_navigation_menu = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int design_navigation_menu_item = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int design_text_input_password_icon = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int DeviceInformationFragment = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int DeviceInformationScreen = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int DriverActionCentreScreen = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int DriverActionItemLayout = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int DriveSafeScreen = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int dummy_layout = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int DutyLimitCountersLayout = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int DutyPeriodToggleInStateChangeLayout = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int DutyPeriodToggleLayout = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int EditLogbookEntryScreen = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int ExportDBDialog = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int FirstView = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int hockeyapp_activity_expiry_info = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int hockeyapp_activity_feedback = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int hockeyapp_activity_login = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int hockeyapp_fragment_update = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int hockeyapp_view_feedback_message = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int IncludeDriverActions = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int InpectionEditNotesScreen = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int InspectionChecklistScreen = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int InspectionChecklistScreenUS = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int InspectionGroupHeader = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int InspectionListFooter = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int InspectionListFooterUS = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int InspectionListItem = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int InspectionScreenFragment = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int LandingPageFragment = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int LandingScreen = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int LocationLayout = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int LogbookAdditionalDetailsLayout = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int LogbookAddNoteScreen = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int LogbookAddWorkDayInfoScreen = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int LogbookConfirmDetailsLayout = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int LogbookConfirmScreen = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int LogbookDayListFragment = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int LogbookDayListItemInactiveLayout = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int LogbookDayListItemLayout = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int LogbookDayViewScreen = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int LogbookDayViewScreenFragment = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int LogbookDayViewScreenUS = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int LogbookEditNotesScreen = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int LogbookEditNotesScreenUs = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int LogbookEntryHistoryItemLayout = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int LogbookEntryHistoryScreen = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int LogbookHelpScreen = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int LogbookInvalidDeviceTimeScreen = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int LogbookLocationInputFragment = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int LogbookMainScreen = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int LogbookMainScreenFragment = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int LogbookMainScreenFragmentUS = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int LogbookMainScreenUS = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int LogbookManualEntryErrorItemLayout = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int LogbookManualEntryErrorsScreen = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int LogbookManualEntryPreviousWork = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int LogbookManualEntrySummaryListItem = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int LogbookNoteItemLayout = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int LogbookOdometerLayout = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int LogbookPeriodSummaryFragment = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int LogbookPeriodSummaryFragmentUS = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int LogbookPeriodTimelineListItem = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int LogbookPilotFeedbackScreen = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int LogbookPopupInfographics = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int LogbookPopupScreenUS = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int LogbookRulesScreen = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int LogbookSnapshotEmailScreen = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int LogbookSnapshotScreen = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int LogbookSnapshotSummaryScreen = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int LogbookStartDriveScreen = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int LogbookStartRestScreen = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int LogbookStartWorkScreen = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int LogbookStopDriveScreen = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int LogbookStopRestScreen = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int LogbookStopWorkConfirmScreen = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int LogbookStopWorkSummaryScreen = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int LogbookTimeLayoutSingleLine = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int LogbookVehicleDetailsLayout = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int LoginFragment = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int LoginScreen = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int LogoutScreen = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int ManageLogbookRulesScreen = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int MenuButtons = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int MessageThreadDeviceItemLayout = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int MessageThreadServerItemLayout = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int MessagingThreadScreen = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int mr_chooser_dialog = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int mr_chooser_list_item = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int mr_controller_material_dialog_b = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int mr_controller_volume_item = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int mr_playback_control = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int mr_volume_control = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int NewMessageScreen = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int notification_action = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int notification_action_tombstone = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int notification_media_action = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int notification_media_cancel_action = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int notification_template_big_media = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int notification_template_big_media_custom = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int notification_template_big_media_narrow = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int notification_template_big_media_narrow_custom = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int notification_template_custom_big = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int notification_template_icon_group = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int notification_template_lines_media = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int notification_template_media = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int notification_template_media_custom = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int notification_template_part_chronometer = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int notification_template_part_time = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int NumericPadFragment = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int QuickMessageListItemLayout = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int ReminderToolTip = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int select_dialog_item_material = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int select_dialog_multichoice_material = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int select_dialog_singlechoice_material = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int SetupScreen = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int SetupScreen1 = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int SetupScreen2 = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int SlidingMenuFragment = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int SlidingMenuLayout = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int slidingmenumain = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int SlidingMenuSection = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int SlidingMenuSectionItem = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int SpinnerDropdownItemLayout = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int SpinnerItemLayout = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int SpinnerItemMainLayout = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int SplashScreen = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int StateChangeButtonLayout = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int superactivitytoast = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int superactivitytoast_button = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int superactivitytoast_progresscircle = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int superactivitytoast_progresshorizontal = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int supercardtoast = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int supercardtoast_button = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int supercardtoast_progresscircle = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int supercardtoast_progresshorizontal = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int supertoast = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int support_simple_spinner_dropdown_item = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int TermsAndConditionsFragment = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int TimeDialogFragment = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int Tooltip = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int UpgradeMessageFragment = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int UserListItemLayout = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int VehicleListItemLayout = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int ViolationMarkerToolTip = 2130903228;
			
			// aapt resource value: 0x7f0300bd
			public const int ViolationMarkerToolTipUS = 2130903229;
			
			/// <summary>
			/// Runs once, before the first access to a static member of this class; reading a const
			/// here does not run it.
			/// </summary>
			static Layout()
			{
				// Triggers the same runtime id refresh that every group triggers.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Prevents instantiation, because the class holds only ids.
			/// </summary>
			private Layout()
			{
			}
		}
		
		/// <summary>
		/// Holds ids of menu resources, all with type byte 0x11. For example, 0x7f110000 is
		/// 2131820544, and each following menu is one higher.
		/// </summary>
		public partial class Menu
		{
			
			// aapt resource value: 0x7f110000
			public const int ActionBarMenuBack = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int ActionBarMenuNewMessage = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int ActionBarMenuViewErrors = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int ActionModeEditEntries = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int LogbookActionBar = 2131820548;
			
			// aapt resource value: 0x7f110005
			public const int LogbookActionBar_US = 2131820549;
			
			// aapt resource value: 0x7f110006
			public const int LogbookActionBarDevMode = 2131820550;
			
			// aapt resource value: 0x7f110007
			public const int MessagingActionBar = 2131820551;

			/// <summary>
			/// Runs once, before the first access to a static member of this class; const reads are
			/// compiled into callers and do not trigger it.
			/// </summary>
			static Menu()
			{
				// Triggers the same runtime id refresh that every group triggers.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Prevents instantiation, because the class holds only ids.
			/// </summary>
			private Menu()
			{
			}
		}
		
		/// <summary>
		/// Holds ids of raw files, which are packaged unprocessed and opened as streams by id. They
		/// share type byte 0x08, so 0x7f080000 is 2131230720.
		/// </summary>
		public partial class Raw
		{
			
			// aapt resource value: 0x7f080000
			public const int checklist_nz = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int checklist_us = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int NewMessage = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int remotemanagerkey = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int Send = 2131230724;
			
			/// <summary>
			/// Runs once, before the first access to a static member of this class; const reads are
			/// compiled into callers and do not trigger it.
			/// </summary>
			static Raw()
			{
				// Triggers the same runtime id refresh that every group triggers.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Prevents instantiation, because the class holds only ids.
			/// </summary>
			private Raw()
			{
			}
		}
	}
}

#pragma warning restore 1591
