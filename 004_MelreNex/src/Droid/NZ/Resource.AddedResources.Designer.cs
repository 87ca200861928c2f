#pragma warning disable 1591

namespace MelreNex.Droid.NZ
{
	/// <summary>
	/// The resources of Resources/ that the code names and the generated files above lack.
	/// </summary>
	public partial class Resource
	{
		public partial class Animation
		{
			public const int AnimationDialogUp = 2130968613; // 0x7f040025
			public const int anim_zoom_in_out = 2130968614; // 0x7f040026
			public const int flipoutanimationnextin = 2130968615; // 0x7f040027
			public const int flipoutanimationnextout = 2130968616; // 0x7f040028
			public const int inspection_item_count_alpha = 2130968617; // 0x7f040029
			public const int inspection_overall_result_scale = 2130968618; // 0x7f04002a
			public const int push_left_out = 2130968619; // 0x7f04002b
			public const int push_loader = 2130968620; // 0x7f04002c
			public const int push_right_in = 2130968621; // 0x7f04002d
			public const int slide_out_right_delete = 2130968622; // 0x7f04002e
			public const int syncProgressBarAnimation = 2130968623; // 0x7f04002f
		}

		public partial class Boolean
		{
			public const int is_tablet = 2131623936; // 0x7f0e0000
		}

		public partial class Color
		{
			public const int GARROTO_Blue = 2131427425; // 0x7f0b0061
			public const int GARROTO_Orange = 2131427426; // 0x7f0b0062
			public const int eld_offduty_red = 2131427427; // 0x7f0b0063
			public const int eld_yellow = 2131427428; // 0x7f0b0064
			public const int ero_orange = 2131427429; // 0x7f0b0065
			public const int eroadgreen = 2131427430; // 0x7f0b0066
			public const int error_text = 2131427431; // 0x7f0b0067
			public const int form_divider = 2131427432; // 0x7f0b0068
			public const int garroto_active_day_date_color = 2131427433; // 0x7f0b0069
			public const int garroto_label_text_date = 2131427434; // 0x7f0b006a
			public const int mandy = 2131427435; // 0x7f0b006b
			public const int neptune = 2131427436; // 0x7f0b006c
			public const int note_created_color = 2131427437; // 0x7f0b006d
			public const int note_default_color = 2131427438; // 0x7f0b006e
			public const int note_inserted_color = 2131427439; // 0x7f0b006f
			public const int pizazz = 2131427440; // 0x7f0b0070
			public const int showdown = 2131427441; // 0x7f0b0071
			public const int white = 2131427442; // 0x7f0b0072
			public const int wizard_green = 2131427443; // 0x7f0b0073
		}

		public partial class Dimension
		{
			public const int ChangeVehicleSummaryTranslationYMaxPos = 2131493280; // 0x7f0c01a0
			public const int badge_offset = 2131493281; // 0x7f0c01a1
			public const int change_vehicle_minimum_position = 2131493282; // 0x7f0c01a2
			public const int dayDetailButtonHeight = 2131493283; // 0x7f0c01a3
			public const int dayDetailButtonPosY = 2131493284; // 0x7f0c01a4
			public const int dayDetailButtonWidth = 2131493285; // 0x7f0c01a5
			public const int eld_canada_timeline_text = 2131493286; // 0x7f0c01a6
			public const int eld_main_sec_margin = 2131493287; // 0x7f0c01a7
			public const int eld_main_sec_margin_right = 2131493288; // 0x7f0c01a8
			public const int eld_ruler_last_work_today_duty_signal_offset_x = 2131493289; // 0x7f0c01a9
			public const int eld_ruler_last_work_today_duty_signal_width = 2131493290; // 0x7f0c01aa
			public const int eld_ruler_next_work_day_duty_signal_offset_x = 2131493291; // 0x7f0c01ab
			public const int eld_ruler_next_work_day_duty_signal_width = 2131493292; // 0x7f0c01ac
			public const int eld_ruler_timeline_marker_offset = 2131493293; // 0x7f0c01ad
			public const int eld_ruler_timeline_vertical_spacing = 2131493294; // 0x7f0c01ae
			public const int eld_ruler_timeline_violation_height = 2131493295; // 0x7f0c01af
			public const int eld_timeline_violation_critical_height = 2131493296; // 0x7f0c01b0
			public const int figure_offset = 2131493297; // 0x7f0c01b1
			public const int label_x_offset = 2131493298; // 0x7f0c01b2
			public const int logbook_daily_driving_marker_offset_top = 2131493299; // 0x7f0c01b3
			public const int logbook_form_time_picker_height = 2131493300; // 0x7f0c01b4
			public const int logbook_manual_entry_picker_position = 2131493301; // 0x7f0c01b5
			public const int manual_entry_display_limits_information = 2131493302; // 0x7f0c01b6
			public const int manual_entry_slide_layout_min_height = 2131493303; // 0x7f0c01b7
			public const int period_layout_min_length = 2131493304; // 0x7f0c01b8
			public const int picker_content_height = 2131493305; // 0x7f0c01b9
			public const int pickers_height = 2131493306; // 0x7f0c01ba
			public const int progress_wheel_progress_percentage_text_size = 2131493307; // 0x7f0c01bb
			public const int progress_wheel_size = 2131493308; // 0x7f0c01bc
			public const int progress_wheel_width = 2131493309; // 0x7f0c01bd
			public const int text_size_medium = 2131493310; // 0x7f0c01be
			public const int text_size_medium_1 = 2131493311; // 0x7f0c01bf
			public const int text_size_small = 2131493312; // 0x7f0c01c0
			public const int text_size_smaller = 2131493313; // 0x7f0c01c1
			public const int timebar_text_size = 2131493314; // 0x7f0c01c2
			public const int timebar_work_zone_width = 2131493315; // 0x7f0c01c3
			public const int web_log_configuration_shape_height = 2131493316; // 0x7f0c01c4
			public const int web_log_configuration_shape_spacing = 2131493317; // 0x7f0c01c5
			public const int web_log_configuration_text_size = 2131493318; // 0x7f0c01c6
		}

		public partial class Drawable
		{
			public const int EntryCellAdverse = 2130837728; // 0x7f0200e0
			public const int EntryCellDepot = 2130837729; // 0x7f0200e1
			public const int EntryCellDriveBlue = 2130837730; // 0x7f0200e2
			public const int EntryCellDriveRed = 2130837731; // 0x7f0200e3
			public const int EntryCellFerry = 2130837732; // 0x7f0200e4
			public const int EntryCellNightBlue = 2130837733; // 0x7f0200e5
			public const int EntryCellNightRed = 2130837734; // 0x7f0200e6
			public const int EntryCellOnDutyBlue = 2130837735; // 0x7f0200e7
			public const int EntryCellOnDutyRed = 2130837736; // 0x7f0200e8
			public const int EntryCellOther = 2130837737; // 0x7f0200e9
			public const int EntryCellViolation = 2130837738; // 0x7f0200ea
			public const int EntryCellWaiting = 2130837739; // 0x7f0200eb
			public const int button_beginofday_not_working_background_selector = 2130837740; // 0x7f0200ec
			public const int button_beginofday_taking_break_background_selector = 2130837741; // 0x7f0200ed
			public const int button_beginofday_working_background_selector = 2130837742; // 0x7f0200ee
			public const int certified_logo_blue = 2130837743; // 0x7f0200ef
			public const int dialog_title = 2130837744; // 0x7f0200f0
			public const int divider = 2130837745; // 0x7f0200f1
			public const int error_icon = 2130837746; // 0x7f0200f2
			public const int event_adverse = 2130837747; // 0x7f0200f3
			public const int event_depot = 2130837748; // 0x7f0200f4
			public const int event_driving = 2130837749; // 0x7f0200f5
			public const int event_ferry = 2130837750; // 0x7f0200f6
			public const int event_mechanical_breakdown = 2130837751; // 0x7f0200f7
			public const int event_night_rest = 2130837752; // 0x7f0200f8
			public const int event_on_duty = 2130837753; // 0x7f0200f9
			public const int event_other = 2130837754; // 0x7f0200fa
			public const int event_pc = 2130837755; // 0x7f0200fb
			public const int event_violation = 2130837756; // 0x7f0200fc
			public const int event_waiting_authorised = 2130837757; // 0x7f0200fd
			public const int event_waiting_unauthorised = 2130837758; // 0x7f0200fe
			public const int event_yard_move = 2130837759; // 0x7f0200ff
			public const int final_arrowanimation_swipedown = 2130837760; // 0x7f020100
			public const int final_arrowanimation_swipeup = 2130837761; // 0x7f020101
			public const int ic_warning = 2130837762; // 0x7f020102
			public const int icon_arrow_cell_right_grey = 2130837763; // 0x7f020103
			public const int icon_arrow_down_grey = 2130837764; // 0x7f020104
			public const int icon_arrow_up_grey = 2130837765; // 0x7f020105
			public const int icon_notification = 2130837766; // 0x7f020106
			public const int icon_speaker_details = 2130837767; // 0x7f020107
			public const int logbook_day_list_item_background_added = 2130837768; // 0x7f020108
			public const int logbook_day_list_item_background_deleted = 2130837769; // 0x7f020109
			public const int logbook_day_list_item_background_info_active = 2130837770; // 0x7f02010a
			public const int logbook_day_list_item_background_info_deleted = 2130837771; // 0x7f02010b
			public const int logbook_day_list_item_background_modified_info = 2130837772; // 0x7f02010c
			public const int logbook_duty_sign = 2130837773; // 0x7f02010d
			public const int logbook_next_duty_sign = 2130837774; // 0x7f02010e
			public const int logbook_violation = 2130837775; // 0x7f02010f
			public const int logbook_violation_critical = 2130837776; // 0x7f020110
			public const int message_light_background_selector = 2130837777; // 0x7f020111
			public const int message_light_background_selector_address = 2130837778; // 0x7f020112
			public const int message_outgoing_pending_background = 2130837779; // 0x7f020113
			public const int message_selected_background_selector = 2130837780; // 0x7f020114
			public const int message_selected_background_selector_address = 2130837781; // 0x7f020115
			public const int radio_button_failed_selected = 2130837782; // 0x7f020116
			public const int radio_button_passed_selected = 2130837783; // 0x7f020117
			public const int roundeddialog = 2130837784; // 0x7f020118
			public const int selector_stop_work = 2130837785; // 0x7f020119
			public const int selector_work = 2130837786; // 0x7f02011a
			public const int status_driving_selector = 2130837787; // 0x7f02011b
			public const int status_not_working_selector = 2130837788; // 0x7f02011c
			public const int status_taking_break_selector = 2130837789; // 0x7f02011d
			public const int status_working_selector = 2130837790; // 0x7f02011e
			public const int summary_button_selector = 2130837791; // 0x7f02011f
			public const int textbox_forward_dark = 2130837792; // 0x7f020120
		}

		public partial class Id
		{
			public const int ACCEPT_TERMS_CHECKBOX = 2131559311; // 0x7f0d038f
			public const int AssociatedEntryEndOdometer = 2131559312; // 0x7f0d0390
			public const int AssociatedEntryStartOdometer = 2131559313; // 0x7f0d0391
			public const int EditLogBookEntryModalTitle = 2131559314; // 0x7f0d0392
			public const int EditLogBookEntryRowEditNotesLayout = 2131559315; // 0x7f0d0393
			public const int EditLogBookEntryRowNotesEditText = 2131559316; // 0x7f0d0394
			public const int EditLogBookEntryRowNotesHeadingLabel = 2131559317; // 0x7f0d0395
			public const int EditLogBookEntryRowNotesSaveButton = 2131559318; // 0x7f0d0396
			public const int EditLogBookEntryRowNotesWordCountTextView = 2131559319; // 0x7f0d0397
			public const int EditLogbookEntryNotesListView = 2131559320; // 0x7f0d0398
			public const int EditLogbookTimePicker = 2131559321; // 0x7f0d0399
			public const int OfflineIndicator = 2131559322; // 0x7f0d039a
			public const int OrgNameText = 2131559323; // 0x7f0d039b
			public const int TermsAndConditionsAcceptButton = 2131559324; // 0x7f0d039c
			public const int TitleBarText = 2131559325; // 0x7f0d039d
			public const int action_settings = 2131559326; // 0x7f0d039e
			public const int action_sign_out = 2131559327; // 0x7f0d039f
			public const int addNoteTitle = 2131559328; // 0x7f0d03a0
			public const int addbutton = 2131559329; // 0x7f0d03a1
			public const int agreeButton = 2131559330; // 0x7f0d03a2
			public const int arrow_down = 2131559331; // 0x7f0d03a3
			public const int arrow_up = 2131559332; // 0x7f0d03a4
			public const int authenticateButton = 2131559333; // 0x7f0d03a5
			public const int backButton = 2131559334; // 0x7f0d03a6
			public const int back_to_period_summary = 2131559335; // 0x7f0d03a7
			public const int breakTypeButton = 2131559336; // 0x7f0d03a8
			public const int btnAccept = 2131559337; // 0x7f0d03a9
			public const int btnCancel = 2131559338; // 0x7f0d03aa
			public const int btnConfirmCancel = 2131559339; // 0x7f0d03ab
			public const int btnConfirmDone = 2131559340; // 0x7f0d03ac
			public const int btnEditNotesClose = 2131559341; // 0x7f0d03ad
			public const int btnEditNotesSave = 2131559342; // 0x7f0d03ae
			public const int btnPreviousInspections = 2131559343; // 0x7f0d03af
			public const int btnStartNew = 2131559344; // 0x7f0d03b0
			public const int btn_done = 2131559345; // 0x7f0d03b1
			public const int btn_submit = 2131559346; // 0x7f0d03b2
			public const int btn_terms_conditions = 2131559347; // 0x7f0d03b3
			public const int btn_thread_reply = 2131559348; // 0x7f0d03b4
			public const int buttonBeginOfDayWork = 2131559349; // 0x7f0d03b5
			public const int buttonContainerRelativeLayout = 2131559350; // 0x7f0d03b6
			public const int button_edit_notes = 2131559351; // 0x7f0d03b7
			public const int button_progress_bar_loader = 2131559352; // 0x7f0d03b8
			public const int calendar_list = 2131559353; // 0x7f0d03b9
			public const int cancelButton = 2131559354; // 0x7f0d03ba
			public const int cancelPilotFeedbackButton = 2131559355; // 0x7f0d03bb
			public const int cancel_button = 2131559356; // 0x7f0d03bc
			public const int cancel_no = 2131559357; // 0x7f0d03bd
			public const int cancelbutton = 2131559358; // 0x7f0d03be
			public const int changeVehicleButton = 2131559359; // 0x7f0d03bf
			public const int chk_agree = 2131559360; // 0x7f0d03c0
			public const int clear_draft_message_menu_item = 2131559361; // 0x7f0d03c1
			public const int company_name_label = 2131559362; // 0x7f0d03c2
			public const int content_holder = 2131559363; // 0x7f0d03c3
			public const int content_text = 2131559364; // 0x7f0d03c4
			public const int controlEditDistanceInputButton = 2131559365; // 0x7f0d03c5
			public const int controlLoginOdometerLoading = 2131559366; // 0x7f0d03c6
			public const int countryLabel = 2131559367; // 0x7f0d03c7
			public const int countryLabelDescription = 2131559368; // 0x7f0d03c8
			public const int countryTextReview = 2131559369; // 0x7f0d03c9
			public const int currentRegion = 2131559370; // 0x7f0d03ca
			public const int currentRegionIcon = 2131559371; // 0x7f0d03cb
			public const int current_odo_header = 2131559372; // 0x7f0d03cc
			public const int current_odo_location_icon = 2131559373; // 0x7f0d03cd
			public const int current_odo_units = 2131559374; // 0x7f0d03ce
			public const int current_odo_value = 2131559375; // 0x7f0d03cf
			public const int date = 2131559376; // 0x7f0d03d0
			public const int debugview = 2131559377; // 0x7f0d03d1
			public const int dialog_cancel_button = 2131559378; // 0x7f0d03d2
			public const int dialog_date_text = 2131559379; // 0x7f0d03d3
			public const int dialog_datepicker = 2131559380; // 0x7f0d03d4
			public const int dialog_ok_button = 2131559381; // 0x7f0d03d5
			public const int dialog_time_text = 2131559382; // 0x7f0d03d6
			public const int dialog_timepicker = 2131559383; // 0x7f0d03d7
			public const int dialog_viewmodel_header = 2131559384; // 0x7f0d03d8
			public const int dialog_viewmodel_time_input = 2131559385; // 0x7f0d03d9
			public const int dialog_viewmodel_timepicker = 2131559386; // 0x7f0d03da
			public const int dialog_viewmodel_title = 2131559387; // 0x7f0d03db
			public const int dialog_year_text = 2131559388; // 0x7f0d03dc
			public const int driveStatusButton = 2131559389; // 0x7f0d03dd
			public const int driverTextView = 2131559390; // 0x7f0d03de
			public const int driver_name_separator = 2131559391; // 0x7f0d03df
			public const int durationBeforeMinBreakDescription = 2131559392; // 0x7f0d03e0
			public const int durationBeforeMinBreakLabel = 2131559393; // 0x7f0d03e1
			public const int duty_period_label = 2131559394; // 0x7f0d03e2
			public const int editLogBookEntryFragmentCancelButton = 2131559395; // 0x7f0d03e3
			public const int editLogBookEntryFragmentOkButton = 2131559396; // 0x7f0d03e4
			public const int editText_Odometer_StopWork = 2131559397; // 0x7f0d03e5
			public const int edit_logbook_entry_associated_entry_details_container = 2131559398; // 0x7f0d03e6
			public const int edit_logbook_entry_associated_entry_duration = 2131559399; // 0x7f0d03e7
			public const int edit_logbook_entry_associated_entry_title = 2131559400; // 0x7f0d03e8
			public const int edit_logbook_entry_end_odometer_container = 2131559401; // 0x7f0d03e9
			public const int edit_logbook_entry_entry_duration_container = 2131559402; // 0x7f0d03ea
			public const int edit_logbook_entry_location_textview = 2131559403; // 0x7f0d03eb
			public const int edit_logbook_entry_previous_entry_duration = 2131559404; // 0x7f0d03ec
			public const int edit_logbook_entry_previous_entry_title = 2131559405; // 0x7f0d03ed
			public const int edit_logbook_entry_start_odometer_container = 2131559406; // 0x7f0d03ee
			public const int edit_logbook_entry_type_chooser = 2131559407; // 0x7f0d03ef
			public const int email_button = 2131559408; // 0x7f0d03f0
			public const int email_input = 2131559409; // 0x7f0d03f1
			public const int endDateSpinner = 2131559410; // 0x7f0d03f2
			public const int endTimeText = 2131559411; // 0x7f0d03f3
			public const int endWorkScreenRestTxtView = 2131559412; // 0x7f0d03f4
			public const int endWorkScreenRestValue = 2131559413; // 0x7f0d03f5
			public const int enter_email_instruction = 2131559414; // 0x7f0d03f6
			public const int errorTextView = 2131559415; // 0x7f0d03f7
			public const int error_description_text = 2131559416; // 0x7f0d03f8
			public const int error_message_text = 2131559417; // 0x7f0d03f9
			public const int etNote = 2131559418; // 0x7f0d03fa
			public const int et_time = 2131559419; // 0x7f0d03fb
			public const int failedTextView = 2131559420; // 0x7f0d03fc
			public const int finishWorkbutton = 2131559421; // 0x7f0d03fd
			public const int footer_cancel = 2131559422; // 0x7f0d03fe
			public const int footer_message = 2131559423; // 0x7f0d03ff
			public const int frame_distance_reading = 2131559424; // 0x7f0d0400
			public const int headerTxtView = 2131559425; // 0x7f0d0401
			public const int hos_rules_error_message = 2131559426; // 0x7f0d0402
			public const int image_verified_status = 2131559427; // 0x7f0d0403
			public const int img_thread_warning = 2131559428; // 0x7f0d0404
			public const int inspectionCategoryTextView = 2131559429; // 0x7f0d0405
			public const int inspectionDateTextView = 2131559430; // 0x7f0d0406
			public const int inspectionDetailsLayout = 2131559431; // 0x7f0d0407
			public const int inspectionDriverTextView = 2131559432; // 0x7f0d0408
			public const int inspectionVehicleTextView = 2131559433; // 0x7f0d0409
			public const int instruction = 2131559434; // 0x7f0d040a
			public const int iv_populate = 2131559435; // 0x7f0d040b
			public const int layout = 2131559436; // 0x7f0d040c
			public const int layout_detail = 2131559437; // 0x7f0d040d
			public const int layout_pickerview = 2131559438; // 0x7f0d040e
			public const int lblAppVersion = 2131559439; // 0x7f0d040f
			public const int lblDeviceId = 2131559440; // 0x7f0d0410
			public const int lblDriverId = 2131559441; // 0x7f0d0411
			public const int lblDriverName = 2131559442; // 0x7f0d0412
			public const int lblPassphrase = 2131559443; // 0x7f0d0413
			public const int lblTxtView_DisUnit_StopWork = 2131559444; // 0x7f0d0414
			public const int lblTxtView_Distance_StopWork = 2131559445; // 0x7f0d0415
			public const int lbl_endDate = 2131559446; // 0x7f0d0416
			public const int lbl_endTime = 2131559447; // 0x7f0d0417
			public const int licenseNoTextView = 2131559448; // 0x7f0d0418
			public const int list_item_image_status = 2131559449; // 0x7f0d0419
			public const int list_item_note_view = 2131559450; // 0x7f0d041a
			public const int list_item_text_delete_note = 2131559451; // 0x7f0d041b
			public const int list_item_text_edit_note = 2131559452; // 0x7f0d041c
			public const int list_item_text_event_time = 2131559453; // 0x7f0d041d
			public const int list_item_text_event_type = 2131559454; // 0x7f0d041e
			public const int list_item_text_location = 2131559455; // 0x7f0d041f
			public const int list_item_text_note = 2131559456; // 0x7f0d0420
			public const int list_item_text_odometer = 2131559457; // 0x7f0d0421
			public const int list_item_text_rego = 2131559458; // 0x7f0d0422
			public const int list_item_text_remove = 2131559459; // 0x7f0d0423
			public const int logbookAddNoteLinearLayout = 2131559460; // 0x7f0d0424
			public const int logbookStartStopWorkImageView = 2131559461; // 0x7f0d0425
			public const int logbookStartStopWorkLinearLayout = 2131559462; // 0x7f0d0426
			public const int logbookStartStopWorkTextView = 2131559463; // 0x7f0d0427
			public const int logbookStatusIndicatorButton = 2131559464; // 0x7f0d0428
			public const int logbookTakeARestImageView = 2131559465; // 0x7f0d0429
			public const int logbookTakeARestLinearLayout = 2131559466; // 0x7f0d042a
			public const int logbookTakeARestTextView = 2131559467; // 0x7f0d042b
			public const int logbookWorkPeriodLayout = 2131559468; // 0x7f0d042c
			public const int logbook_edit_start_time_layout = 2131559469; // 0x7f0d042d
			public const int logbook_manual_entry_start_date_text = 2131559470; // 0x7f0d042e
			public const int logbook_push = 2131559471; // 0x7f0d042f
			public const int logbook_screen_title = 2131559472; // 0x7f0d0430
			public const int logbook_snapshot_linear_layout = 2131559473; // 0x7f0d0431
			public const int logbook_snapshot_notes = 2131559474; // 0x7f0d0432
			public const int logbook_start_work_cancel_button = 2131559475; // 0x7f0d0433
			public const int logbook_start_work_date_spinner = 2131559476; // 0x7f0d0434
			public const int logbook_start_work_day_reminder_text = 2131559477; // 0x7f0d0435
			public const int logbook_start_work_edit_start_time = 2131559478; // 0x7f0d0436
			public const int logbook_start_work_finish_button = 2131559479; // 0x7f0d0437
			public const int logbook_start_work_message = 2131559480; // 0x7f0d0438
			public const int logbook_start_work_odometer_text = 2131559481; // 0x7f0d0439
			public const int logbook_start_work_start_time_text = 2131559482; // 0x7f0d043a
			public const int logbook_start_work_time_picker = 2131559483; // 0x7f0d043b
			public const int logbook_start_work_title = 2131559484; // 0x7f0d043c
			public const int logbook_violation_tool_tip_message = 2131559485; // 0x7f0d043d
			public const int logbook_violation_tool_tip_time = 2131559486; // 0x7f0d043e
			public const int logbook_violation_tool_tip_view_notes = 2131559487; // 0x7f0d043f
			public const int location_dialog_holder = 2131559665; // 0x7f0d04f1
			public const int loginFragmentContainer = 2131559488; // 0x7f0d0440
			public const int logoutAlertMessage = 2131559489; // 0x7f0d0441
			public const int logoutAlertTitle = 2131559490; // 0x7f0d0442
			public const int logoutbutton = 2131559491; // 0x7f0d0443
			public const int lvEditNotesList = 2131559492; // 0x7f0d0444
			public const int main_layout = 2131559493; // 0x7f0d0445
			public const int manage_logbook_rules_60_hour_rule_radio_button = 2131559494; // 0x7f0d0446
			public const int manage_logbook_rules_70_hour_rule_radio_button = 2131559495; // 0x7f0d0447
			public const int manage_logbook_rules_cancel_btn = 2131559496; // 0x7f0d0448
			public const int manage_logbook_rules_duty_period_label = 2131559497; // 0x7f0d0449
			public const int manage_logbook_rules_save_btn = 2131559498; // 0x7f0d044a
			public const int manualEntry_btn_AddNewWork = 2131559499; // 0x7f0d044b
			public const int manual_entry_add_new_work = 2131559500; // 0x7f0d044c
			public const int manual_entry_date_limit_information_message = 2131559501; // 0x7f0d044d
			public const int manual_entry_date_limit_information_wrapper = 2131559502; // 0x7f0d044e
			public const int manual_entry_duration_bar = 2131559503; // 0x7f0d044f
			public const int manual_entry_duration_text = 2131559504; // 0x7f0d0450
			public const int manual_entry_standard_body = 2131559505; // 0x7f0d0451
			public const int manual_entry_summary_timeline_exapandable_list_view = 2131559506; // 0x7f0d0452
			public const int manual_entry_work_ConfirmChanges = 2131559507; // 0x7f0d0453
			public const int manual_entry_work_cancel = 2131559508; // 0x7f0d0454
			public const int manual_entry_work_details = 2131559509; // 0x7f0d0455
			public const int manual_entry_work_start_date = 2131559510; // 0x7f0d0456
			public const int manual_entry_work_start_period = 2131559511; // 0x7f0d0457
			public const int manual_entry_work_start_time = 2131559512; // 0x7f0d0458
			public const int maxWorkDayDurationDescription = 2131559513; // 0x7f0d0459
			public const int maxWorkDayDurationLabel = 2131559514; // 0x7f0d045a
			public const int maxWorkPeriodDurationDescription = 2131559515; // 0x7f0d045b
			public const int maxWorkPeriodDurationLabel = 2131559516; // 0x7f0d045c
			public const int messageTextView = 2131559517; // 0x7f0d045d
			public const int message_progress_bar = 2131559518; // 0x7f0d045e
			public const int minBreakAfterDayDescription = 2131559519; // 0x7f0d045f
			public const int minBreakAfterDayLabel = 2131559520; // 0x7f0d0460
			public const int minBreakAfterPeriodDescription = 2131559521; // 0x7f0d0461
			public const int minBreakAfterPeriodLabel = 2131559522; // 0x7f0d0462
			public const int minBreakHoursDescription = 2131559523; // 0x7f0d0463
			public const int minBreakHoursLabel = 2131559524; // 0x7f0d0464
			public const int mtMessagesList = 2131559525; // 0x7f0d0465
			public const int mtnoMessages = 2131559526; // 0x7f0d0466
			public const int naTextView = 2131559527; // 0x7f0d0467
			public const int newMessageIcon = 2131559528; // 0x7f0d0468
			public const int new_message_edit_text = 2131559529; // 0x7f0d0469
			public const int new_note_edit_text = 2131559530; // 0x7f0d046a
			public const int new_odo_units = 2131559531; // 0x7f0d046b
			public const int new_odo_value = 2131559532; // 0x7f0d046c
			public const int new_snapshot_duration = 2131559533; // 0x7f0d046d
			public const int new_snapshot_event_date_time = 2131559534; // 0x7f0d046e
			public const int new_snapshot_id = 2131559535; // 0x7f0d046f
			public const int new_snapshot_violations = 2131559536; // 0x7f0d0470
			public const int new_snapshot_work_period_start = 2131559537; // 0x7f0d0471
			public const int no_quick_message_label = 2131559538; // 0x7f0d0472
			public const int noteTextView = 2131559539; // 0x7f0d0473
			public const int noteTextview = 2131559540; // 0x7f0d0474
			public const int note_entry_text_timestamp = 2131559541; // 0x7f0d0475
			public const int notesLabelTextView = 2131559542; // 0x7f0d0476
			public const int number_dot = 2131559543; // 0x7f0d0477
			public const int overworkTextView = 2131559544; // 0x7f0d0478
			public const int passedTextView = 2131559545; // 0x7f0d0479
			public const int period_separator = 2131559546; // 0x7f0d047a
			public const int period_timelines_holder = 2131559547; // 0x7f0d047b
			public const int pickerLayout = 2131559548; // 0x7f0d047c
			public const int pilot_fragment_diag_checkbox = 2131559549; // 0x7f0d047d
			public const int pilot_fragment_stats_checkbox = 2131559550; // 0x7f0d047e
			public const int popup_screen_header = 2131559551; // 0x7f0d047f
			public const int progressHolder = 2131559552; // 0x7f0d0480
			public const int progressHolderPeriodHours = 2131559553; // 0x7f0d0481
			public const int push = 2131559554; // 0x7f0d0482
			public const int quick_messages_list_view = 2131559555; // 0x7f0d0483
			public const int restLayout = 2131559556; // 0x7f0d0484
			public const int rl_PickerLayout = 2131559557; // 0x7f0d0485
			public const int rl_odoDelta = 2131559558; // 0x7f0d0486
			public const int rowEditNotesScrollView = 2131559559; // 0x7f0d0487
			public const int rule_1_textReview = 2131559560; // 0x7f0d0488
			public const int rule_2_textReview = 2131559561; // 0x7f0d0489
			public const int rule_3_textReview = 2131559562; // 0x7f0d048a
			public const int rule_4_textReview = 2131559563; // 0x7f0d048b
			public const int rule_5_textReview = 2131559564; // 0x7f0d048c
			public const int rule_6_textReview = 2131559565; // 0x7f0d048d
			public const int ruleset_radioButton7 = 2131559566; // 0x7f0d048e
			public const int ruleset_radioButton8 = 2131559567; // 0x7f0d048f
			public const int savebutton = 2131559568; // 0x7f0d0490
			public const int scrollview = 2131559569; // 0x7f0d0491
			public const int scvEditNoteScreen = 2131559570; // 0x7f0d0492
			public const int send_message_menu_item = 2131559571; // 0x7f0d0493
			public const int shadow = 2131559572; // 0x7f0d0494
			public const int slide_menu_header = 2131559573; // 0x7f0d0495
			public const int slide_menu_item_icon = 2131559574; // 0x7f0d0496
			public const int slide_menu_item_text = 2131559575; // 0x7f0d0497
			public const int sliding_layout_manual_entry_previous_work = 2131559576; // 0x7f0d0498
			public const int sliding_panel_expanded_header_tick_tooltip_container = 2131559577; // 0x7f0d0499
			public const int snapshotCancelButton = 2131559578; // 0x7f0d049a
			public const int snapshotRequestedByEditText = 2131559579; // 0x7f0d049b
			public const int snapshot_close_button = 2131559580; // 0x7f0d049c
			public const int snapshot_email_button = 2131559581; // 0x7f0d049d
			public const int snapshot_summary_online_label = 2131559582; // 0x7f0d049e
			public const int snapshot_view_pdf_button = 2131559583; // 0x7f0d049f
			public const int splitSleeperRestLabel = 2131559584; // 0x7f0d04a0
			public const int splitSleeperRestRow = 2131559585; // 0x7f0d04a1
			public const int splitSleeperRestTextReview = 2131559586; // 0x7f0d04a2
			public const int spn_date = 2131559587; // 0x7f0d04a3
			public const int startDateTextView = 2131559588; // 0x7f0d04a4
			public const int start_work_date = 2131559589; // 0x7f0d04a5
			public const int start_work_time = 2131559590; // 0x7f0d04a6
			public const int statusLayout = 2131559591; // 0x7f0d04a7
			public const int statusTextView = 2131559592; // 0x7f0d04a8
			public const int step2_current_vehicle_section = 2131559593; // 0x7f0d04a9
			public const int stopWorkConfirmScreenHider = 2131559594; // 0x7f0d04aa
			public const int submitPilotFeedbackButton = 2131559595; // 0x7f0d04ab
			public const int summary_date = 2131559596; // 0x7f0d04ac
			public const int summary_hours = 2131559597; // 0x7f0d04ad
			public const int summary_violations = 2131559598; // 0x7f0d04ae
			public const int syncProgressBar = 2131559599; // 0x7f0d04af
			public const int taskWorkdayTimeRemainingTextView = 2131559600; // 0x7f0d04b0
			public const int taskWorkdayTimeTextView = 2131559601; // 0x7f0d04b1
			public const int taskWorkdayViolationsTextView = 2131559602; // 0x7f0d04b2
			public const int taskWorkingHoursLastSevenDaysRemainingTextView = 2131559603; // 0x7f0d04b3
			public const int taskWorkingHoursLastSevenDaysTextView = 2131559604; // 0x7f0d04b4
			public const int taskWorkingHoursLastSevenDaysViolationsTextView = 2131559605; // 0x7f0d04b5
			public const int tbOdoReading = 2131559606; // 0x7f0d04b6
			public const int termsAndConditionsDeclineButton = 2131559607; // 0x7f0d04b7
			public const int textViewMessage = 2131559608; // 0x7f0d04b8
			public const int text_event_type = 2131559609; // 0x7f0d04b9
			public const int text_from_to_time = 2131559610; // 0x7f0d04ba
			public const int text_location = 2131559611; // 0x7f0d04bb
			public const int text_notes = 2131559612; // 0x7f0d04bc
			public const int text_odo = 2131559613; // 0x7f0d04bd
			public const int text_odo_rego = 2131559614; // 0x7f0d04be
			public const int timePicker = 2131559615; // 0x7f0d04bf
			public const int timeline = 2131559616; // 0x7f0d04c0
			public const int timelineInnerLayout = 2131559617; // 0x7f0d04c1
			public const int timelineTitle = 2131559618; // 0x7f0d04c2
			public const int titleDescription = 2131559619; // 0x7f0d04c3
			public const int titleTextReview = 2131559620; // 0x7f0d04c4
			public const int toolTipContainer = 2131559621; // 0x7f0d04c5
			public const int tooltip_bottom_frame = 2131559622; // 0x7f0d04c6
			public const int tooltip_top_frame = 2131559623; // 0x7f0d04c7
			public const int tp_time = 2131559624; // 0x7f0d04c8
			public const int tvConfirmMessage = 2131559625; // 0x7f0d04c9
			public const int tvNoteScreenTitle = 2131559626; // 0x7f0d04ca
			public const int tvNoteText = 2131559627; // 0x7f0d04cb
			public const int tvNoteTime = 2131559628; // 0x7f0d04cc
			public const int txtCurrentNoteTitle = 2131559629; // 0x7f0d04cd
			public const int txtWordCount = 2131559630; // 0x7f0d04ce
			public const int txt_LogMessageContent = 2131559631; // 0x7f0d04cf
			public const int txt_auth_token = 2131559632; // 0x7f0d04d0
			public const int txt_quick_message_item_text = 2131559633; // 0x7f0d04d1
			public const int txt_thread_address = 2131559634; // 0x7f0d04d2
			public const int txt_thread_from = 2131559635; // 0x7f0d04d3
			public const int txt_thread_message = 2131559636; // 0x7f0d04d4
			public const int txt_thread_status = 2131559637; // 0x7f0d04d5
			public const int txt_thread_to = 2131559638; // 0x7f0d04d6
			public const int txt_title = 2131559639; // 0x7f0d04d7
			public const int validation_message = 2131559640; // 0x7f0d04d8
			public const int vehicleRegAutoCompleteTextView = 2131559641; // 0x7f0d04d9
			public const int vehicleTextView = 2131559642; // 0x7f0d04da
			public const int vehicle_reg = 2131559643; // 0x7f0d04db
			public const int vehicle_to_change = 2131559644; // 0x7f0d04dc
			public const int vehiclesSearchingLayout = 2131559645; // 0x7f0d04dd
			public const int viewFlipper = 2131559646; // 0x7f0d04de
			public const int viewmodel_button_cancel = 2131559647; // 0x7f0d04df
			public const int viewmodel_button_done = 2131559648; // 0x7f0d04e0
			public const int viewmodel_distance_reading = 2131559649; // 0x7f0d04e1
			public const int viewmodel_help_text = 2131559650; // 0x7f0d04e2
			public const int viewmodel_input_dropdown = 2131559651; // 0x7f0d04e3
			public const int violationBadgeAnimLayout = 2131559652; // 0x7f0d04e4
			public const int violationBadgeLayout = 2131559653; // 0x7f0d04e5
			public const int webview = 2131559654; // 0x7f0d04e6
			public const int wordCount = 2131559655; // 0x7f0d04e7
			public const int workLayout = 2131559656; // 0x7f0d04e8
			public const int workPeriodDurationTextView = 2131559657; // 0x7f0d04e9
			public const int workPeriodViolationTextView = 2131559658; // 0x7f0d04ea
			public const int work_period_scroll_view = 2131559659; // 0x7f0d04eb
			public const int work_period_toggle_button = 2131559660; // 0x7f0d04ec
			public const int work_period_toggle_textview = 2131559661; // 0x7f0d04ed
			public const int wrapper = 2131559662; // 0x7f0d04ee
			public const int wvPrivacyAndTerms = 2131559663; // 0x7f0d04ef
			public const int wvTerms = 2131559664; // 0x7f0d04f0
		}

		public partial class Layout
		{
			public const int AddNote = 2130903230; // 0x7f0300be
			public const int AutoDateSpinnerLayout = 2130903231; // 0x7f0300bf
			public const int Dashboard = 2130903232; // 0x7f0300c0
			public const int DialogEditNotes = 2130903233; // 0x7f0300c1
			public const int DialogStartDrive = 2130903234; // 0x7f0300c2
			public const int DialogStartRest = 2130903235; // 0x7f0300c3
			public const int FragmentPinNumeric = 2130903236; // 0x7f0300c4
			public const int HoursRulesEditorScreen = 2130903237; // 0x7f0300c5
			public const int InvalidDeviceTimeScreen = 2130903238; // 0x7f0300c6
			public const int LogbookConfirm = 2130903239; // 0x7f0300c7
			public const int LogbookNoteEdit = 2130903240; // 0x7f0300c8
			public const int LogbookScreenSpinner = 2130903241; // 0x7f0300c9
			public const int LogbookScreenSpinnerDropDown = 2130903242; // 0x7f0300ca
			public const int LogbookSetVehicleScreen = 2130903243; // 0x7f0300cb
			public const int LogbookStopWorkConfirmScreenActivity = 2130903244; // 0x7f0300cc
			public const int LogbookStopWorkSummaryScreenActivity = 2130903245; // 0x7f0300cd
			public const int Snapshot = 2130903246; // 0x7f0300ce
			public const int SpinnerDropDownItem = 2130903247; // 0x7f0300cf
			public const int SpinnerDropDownLayout = 2130903248; // 0x7f0300d0
			public const int SpinnerItem = 2130903249; // 0x7f0300d1
			public const int TermsAndConditions = 2130903250; // 0x7f0300d2
			public const int after_work_main_screen_layout = 2130903251; // 0x7f0300d3
			public const int autocompletetextview = 2130903252; // 0x7f0300d4
			public const int configure_device_screen = 2130903253; // 0x7f0300d5
			public const int day_list_entry = 2130903254; // 0x7f0300d6
			public const int day_list_entry_superseded = 2130903255; // 0x7f0300d7
			public const int day_list_note_entry = 2130903256; // 0x7f0300d8
			public const int dialog_layout_alert_message = 2130903257; // 0x7f0300d9
			public const int fragment_drivesafe = 2130903258; // 0x7f0300da
			public const int fragment_edit_logbook_entry = 2130903259; // 0x7f0300db
			public const int fragment_logbook_pilot_feedback = 2130903260; // 0x7f0300dc
			public const int fragment_logbook_usage_activity_list = 2130903261; // 0x7f0300dd
			public const int fragment_manage_logbook_rules_screen = 2130903262; // 0x7f0300de
			public const int layout_activity_manual_entry_previous_work = 2130903263; // 0x7f0300df
			public const int layout_activity_manual_entry_previous_work_spinner_dropdown_item = 2130903264; // 0x7f0300e0
			public const int layout_activity_manual_entry_previous_work_spinner_student = 2130903265; // 0x7f0300e1
			public const int layout_date_picker = 2130903266; // 0x7f0300e2
			public const int layout_time_picker = 2130903267; // 0x7f0300e3
			public const int logbook_day_list_item = 2130903268; // 0x7f0300e4
			public const int logbook_email_screen = 2130903269; // 0x7f0300e5
			public const int logbook_new_snapshot_detail = 2130903270; // 0x7f0300e6
			public const int logbook_start_work_day_reminder_tool_tip = 2130903271; // 0x7f0300e7
			public const int logbook_start_work_screen = 2130903272; // 0x7f0300e8
			public const int logbook_summary_layout = 2130903273; // 0x7f0300e9
			public const int logbook_violation_tool_tip = 2130903274; // 0x7f0300ea
			public const int main_view_flipper_layout = 2130903275; // 0x7f0300eb
			public const int manual_entry_error_item = 2130903276; // 0x7f0300ec
			public const int messagethreadslist = 2130903277; // 0x7f0300ed
			public const int messaging_thread_incoming_layout = 2130903278; // 0x7f0300ee
			public const int messaging_thread_outgoing_layout = 2130903279; // 0x7f0300ef
			public const int period_timeline_timeline_view = 2130903280; // 0x7f0300f0
			public const int quick_message_list_item = 2130903281; // 0x7f0300f1
			public const int screen_inspection_main = 2130903282; // 0x7f0300f2
			public const int skeleton_spinner_shift_type = 2130903283; // 0x7f0300f3
			public const int slide_menu_item_header = 2130903284; // 0x7f0300f4
			public const int slide_menu_item_list = 2130903285; // 0x7f0300f5
			public const int spinner_shift_type = 2130903286; // 0x7f0300f6
			public const int terms_and_conditions_dialog = 2130903287; // 0x7f0300f7
			public const int terms_screen = 2130903288; // 0x7f0300f8
			public const int tooltip = 2130903289; // 0x7f0300f9
			public const int view_autocomplete_textview = 2130903290; // 0x7f0300fa
		}

		public partial class Menu
		{
			public const int FragmentLogbookMenu = 2131820552; // 0x7f110008
			public const int menu_log = 2131820553; // 0x7f110009
			public const int messaging_menu = 2131820554; // 0x7f11000a
			public const int new_message_menu = 2131820555; // 0x7f11000b
		}

		public partial class Raw
		{
			public const int new_message = 2131230725; // 0x7f080005
			public const int slide = 2131230726; // 0x7f080006
		}

		public partial class String
		{
			public const int AppRejectionMessage = 2131296865; // 0x7f090261
			public const int Button_FAIL = 2131296866; // 0x7f090262
			public const int Button_PASS = 2131296867; // 0x7f090263
			public const int DriveSafeLogin = 2131296868; // 0x7f090264
			public const int GenericOdometer = 2131296869; // 0x7f090265
			public const int LogMessageContentConclusion = 2131296870; // 0x7f090266
			public const int LogMessage_Cannot_AddEventAfterNextEventTime = 2131296871; // 0x7f090267
			public const int LogMessage_Cannot_AddEventInFuture = 2131296872; // 0x7f090268
			public const int LogbookConfirmContinueMessage = 2131296873; // 0x7f090269
			public const int LogbookHelpURL = 2131296874; // 0x7f09026a
			public const int LogbookValidityCheckStartTimeBeforePreviousEvent = 2131296875; // 0x7f09026b
			public const int LogbookValidityCheckStartTimeFuture = 2131296876; // 0x7f09026c
			public const int ManualEntryPreviouslyWorkStarted = 2131296877; // 0x7f09026d
			public const int Taking_Snapshot = 2131296878; // 0x7f09026e
			public const int Trip_Alert_BIGGER = 2131296879; // 0x7f09026f
			public const int Trip_Alert_DISTANCE_CONFIRMATION = 2131296880; // 0x7f090270
			public const int Trip_Alert_DISTANCE_CONFIRMATION_US = 2131296881; // 0x7f090271
			public const int Trip_Alert_LOWER = 2131296882; // 0x7f090272
			public const int Trip_Alert_ODOMETER_INVALID = 2131296883; // 0x7f090273
			public const int WarnLogbookEmpty = 2131296884; // 0x7f090274
			public const int WarnNameField = 2131296885; // 0x7f090275
			public const int alert_shift_start_mismatch = 2131296886; // 0x7f090276
			public const int assocation_invalid_message = 2131296887; // 0x7f090277
			public const int association_invalid_title = 2131296888; // 0x7f090278
			public const int association_progress_message = 2131296889; // 0x7f090279
			public const int association_progress_title = 2131296890; // 0x7f09027a
			public const int cancel = 2131296891; // 0x7f09027b
			public const int close_list_text = 2131296892; // 0x7f09027c
			public const int com_nztaDefaultNoteDepotLimit = 2131296893; // 0x7f09027d
			public const int com_nztaDefaultNoteDurationBeforeMin = 2131296894; // 0x7f09027e
			public const int com_nztaDefaultNoteDurationMaxDay = 2131296895; // 0x7f09027f
			public const int com_nztaDefaultNoteDurationMaxPeriod = 2131296896; // 0x7f090280
			public const int com_nztaDefaultSufficientBreakMessage = 2131296897; // 0x7f090281
			public const int com_nztaDefaultWorkDayLimitBreakMessage = 2131296898; // 0x7f090282
			public const int device_information_app_version = 2131296899; // 0x7f090283
			public const int device_information_device_id = 2131296900; // 0x7f090284
			public const int device_information_device_name = 2131296901; // 0x7f090285
			public const int device_information_driver_id = 2131296902; // 0x7f090286
			public const int device_information_passphrase = 2131296903; // 0x7f090287
			public const int device_type_code = 2131296904; // 0x7f090288
			public const int do_not_show_dialog = 2131296905; // 0x7f090289
			public const int downloadAndViewPdf = 2131296906; // 0x7f09028a
			public const int email_request_error = 2131296907; // 0x7f09028b
			public const int email_snap_failed = 2131296908; // 0x7f09028c
			public const int email_snapshot_instruction = 2131296909; // 0x7f09028d
			public const int email_snapshot_instruction_offline = 2131296910; // 0x7f09028e
			public const int empty_email_input = 2131296911; // 0x7f09028f
			public const int err_logbook_manual_entry_gt_current_time = 2131296912; // 0x7f090290
			public const int err_logbook_manual_entry_gt_start_time = 2131296913; // 0x7f090291
			public const int exit = 2131296914; // 0x7f090292
			public const int finish_work_alert_title = 2131296915; // 0x7f090293
			public const int force_logout_message = 2131296916; // 0x7f090294
			public const int force_logout_title = 2131296917; // 0x7f090295
			public const int future_time_message = 2131296918; // 0x7f090296
			public const int general_company_reg_number = 2131296919; // 0x7f090297
			public const int general_date_full_format = 2131296920; // 0x7f090298
			public const int general_upgrade_to_ezlogs_message = 2131296921; // 0x7f090299
			public const int global_error_cannot_be_empty = 2131296922; // 0x7f09029a
			public const int gms_update_needed_alert_message = 2131296923; // 0x7f09029b
			public const int gms_update_needed_alert_title = 2131296924; // 0x7f09029c
			public const int information_loading = 2131296925; // 0x7f09029d
			public const int initializing_logbook = 2131296926; // 0x7f09029e
			public const int invalid_email_input = 2131296927; // 0x7f09029f
			public const int label_approx_current_odo = 2131296928; // 0x7f0902a0
			public const int label_odo_confirmation_message = 2131296929; // 0x7f0902a1
			public const int locked_app_alert_message = 2131296930; // 0x7f0902a2
			public const int locked_title = 2131296931; // 0x7f0902a3
			public const int logbook_drive_mode = 2131296932; // 0x7f0902a4
			public const int logbook_driving = 2131296933; // 0x7f0902a5
			public const int logbook_invalid_date_detected_message = 2131296934; // 0x7f0902a6
			public const int logbook_invalid_finish_work_timeclocked_with_min_break_met_message = 2131296935; // 0x7f0902a7
			public const int logbook_invalid_finish_work_timeclocked_with_min_break_not_met_message = 2131296936; // 0x7f0902a8
			public const int logbook_invalid_invalid_rest_message = 2131296937; // 0x7f0902a9
			public const int logbook_new_vehicle_button = 2131296938; // 0x7f0902aa
			public const int logbook_not_working = 2131296939; // 0x7f0902ab
			public const int logbook_nz_break_passed_continuous_rest_time_message = 2131296940; // 0x7f0902ac
			public const int logbook_nz_break_required_message = 2131296941; // 0x7f0902ad
			public const int logbook_nz_break_required_note = 2131296942; // 0x7f0902ae
			public const int logbook_nz_break_sufficient_for_new_day_message = 2131296943; // 0x7f0902af
			public const int logbook_nz_break_sufficient_for_new_work_period_message = 2131296944; // 0x7f0902b0
			public const int logbook_nz_current_work_day_message = 2131296945; // 0x7f0902b1
			public const int logbook_nz_error_no_active_work_period = 2131296946; // 0x7f0902b2
			public const int logbook_nz_finish_work_message = 2131296947; // 0x7f0902b3
			public const int logbook_nz_finish_work_summary_message = 2131296948; // 0x7f0902b4
			public const int logbook_nz_manual_finish_rest_message = 2131296949; // 0x7f0902b5
			public const int logbook_nz_manual_start_rest_message = 2131296950; // 0x7f0902b6
			public const int logbook_nz_moddify_end_time_manual_rest_message_advise = 2131296951; // 0x7f0902b7
			public const int logbook_nz_modify_end_time_manual_rest_message = 2131296952; // 0x7f0902b8
			public const int logbook_nz_modify_start_time_manual_rest_message = 2131296953; // 0x7f0902b9
			public const int logbook_nz_modify_start_time_manual_rest_message_advise = 2131296954; // 0x7f0902ba
			public const int logbook_nz_new_work_day_manual_entries_note = 2131296955; // 0x7f0902bb
			public const int logbook_nz_new_work_day_message = 2131296956; // 0x7f0902bc
			public const int logbook_nz_new_work_day_note = 2131296957; // 0x7f0902bd
			public const int logbook_nz_new_work_day_with_violation_message = 2131296958; // 0x7f0902be
			public const int logbook_nz_new_work_period_message = 2131296959; // 0x7f0902bf
			public const int logbook_nz_new_work_period_note_message = 2131296960; // 0x7f0902c0
			public const int logbook_nz_new_work_period_with_violation_message = 2131296961; // 0x7f0902c1
			public const int logbook_nz_notes_hint_text = 2131296962; // 0x7f0902c2
			public const int logbook_nz_notes_text = 2131296963; // 0x7f0902c3
			public const int logbook_nz_rest_duration_time_message = 2131296964; // 0x7f0902c4
			public const int logbook_nz_rest_duration_time_note = 2131296965; // 0x7f0902c5
			public const int logbook_nz_rest_duration_time_note_message = 2131296966; // 0x7f0902c6
			public const int logbook_nz_rest_insufficient_message = 2131296967; // 0x7f0902c7
			public const int logbook_nz_rest_insufficient_note = 2131296968; // 0x7f0902c8
			public const int logbook_nz_rest_insufficient_start_work_time_message = 2131296969; // 0x7f0902c9
			public const int logbook_nz_rest_insufficient_start_work_time_note = 2131296970; // 0x7f0902ca
			public const int logbook_nz_rest_sufficient_message = 2131296971; // 0x7f0902cb
			public const int logbook_nz_underline_notes = 2131296972; // 0x7f0902cc
			public const int logbook_nz_valid_break_message = 2131296973; // 0x7f0902cd
			public const int logbook_nz_work_day_limit_exceeded_message = 2131296974; // 0x7f0902ce
			public const int logbook_on_break = 2131296975; // 0x7f0902cf
			public const int logbook_on_break_warning = 2131296976; // 0x7f0902d0
			public const int logbook_rest_time_insufficient_message = 2131296977; // 0x7f0902d1
			public const int logbook_start_drive_changed_odometer = 2131296978; // 0x7f0902d2
			public const int logbook_start_work_backdated_text = 2131296979; // 0x7f0902d3
			public const int logbook_start_work_button = 2131296980; // 0x7f0902d4
			public const int logbook_stop_rest_button = 2131296981; // 0x7f0902d5
			public const int logbook_stop_work_button = 2131296982; // 0x7f0902d6
			public const int logbook_take_a_rest_button = 2131296983; // 0x7f0902d7
			public const int logbook_timeout_message = 2131296984; // 0x7f0902d8
			public const int logbook_timeout_title = 2131296985; // 0x7f0902d9
			public const int logbook_work_mode = 2131296986; // 0x7f0902da
			public const int logbook_working = 2131296987; // 0x7f0902db
			public const int logbookmainscreen_notes_changed_vehicle = 2131296988; // 0x7f0902dc
			public const int logbookmainscreen_notes_changed_vehicle_to = 2131296989; // 0x7f0902dd
			public const int login_success = 2131296990; // 0x7f0902de
			public const int logout_alert_title = 2131296991; // 0x7f0902df
			public const int manual_entry_auto_break_start_note = 2131296992; // 0x7f0902e0
			public const int manual_entry_changing_period_to_later_date = 2131296993; // 0x7f0902e1
			public const int manual_entry_information_message = 2131296994; // 0x7f0902e2
			public const int manual_entry_page_body = 2131296995; // 0x7f0902e3
			public const int manual_entry_validation_error_cannot_occur_in_the_future = 2131296996; // 0x7f0902e4
			public const int manual_entry_validation_error_date_outside_maximum_allowed_period = 2131296997; // 0x7f0902e5
			public const int manual_entry_validation_error_duration_must_be_greater_than_zero = 2131296998; // 0x7f0902e6
			public const int manual_entry_validation_error_notes_must_be_provided = 2131296999; // 0x7f0902e7
			public const int manual_entry_validaton_error_less_than_minimum_break = 2131297000; // 0x7f0902e8
			public const int manual_entry_validaton_error_less_than_minimum_rest_before_confirming = 2131297001; // 0x7f0902e9
			public const int manual_entry_validaton_error_less_than_minimum_rest_while_confirming = 2131297002; // 0x7f0902ea
			public const int manual_entry_validaton_error_max_work_allowed_reached = 2131297003; // 0x7f0902eb
			public const int message_unable_to_send = 2131297004; // 0x7f0902ec
			public const int messagingHelpURL = 2131297005; // 0x7f0902ed
			public const int messaging_broadcast_prefix = 2131297006; // 0x7f0902ee
			public const int messaging_from_prefix = 2131297007; // 0x7f0902ef
			public const int messaging_status_pending = 2131297008; // 0x7f0902f0
			public const int messaging_status_sent = 2131297009; // 0x7f0902f1
			public const int messaging_to_prefix = 2131297010; // 0x7f0902f2
			public const int msg_empty_vehicle_registration = 2131297011; // 0x7f0902f3
			public const int mtMessages_Title_Structured = 2131297012; // 0x7f0902f4
			public const int mtMessages_Title_VehicleMessaging = 2131297013; // 0x7f0902f5
			public const int mtNoResponseMessageReceivedAccessibility = 2131297014; // 0x7f0902f6
			public const int network_alert_message = 2131297015; // 0x7f0902f7
			public const int network_alert_title = 2131297016; // 0x7f0902f8
			public const int new_message_screen_error_toast = 2131297017; // 0x7f0902f9
			public const int new_message_screen_max_message_length_exceeded_toast = 2131297018; // 0x7f0902fa
			public const int next_work_day_limit_info = 2131297019; // 0x7f0902fb
			public const int no_active_period_dialog_new_period_warning_message = 2131297020; // 0x7f0902fc
			public const int not_online_alert_message = 2131297021; // 0x7f0902fd
			public const int not_online_settings_alert_message = 2131297022; // 0x7f0902fe
			public const int not_online_title = 2131297023; // 0x7f0902ff
			public const int notification_overwork_violation_occurred = 2131297024; // 0x7f090300
			public const int notification_rest_warning_message_high = 2131297025; // 0x7f090301
			public const int notification_rest_warning_message_low = 2131297026; // 0x7f090302
			public const int notification_rest_warning_message_medium = 2131297027; // 0x7f090303
			public const int open_list_text = 2131297028; // 0x7f090304
			public const int please_wait = 2131297029; // 0x7f090305
			public const int prompt_remove_entry_dialog_button_cancel = 2131297030; // 0x7f090306
			public const int prompt_remove_entry_dialog_button_ok = 2131297031; // 0x7f090307
			public const int prompt_remove_entry_dialog_message = 2131297032; // 0x7f090308
			public const int prompt_remove_entry_dialog_title = 2131297033; // 0x7f090309
			public const int remove_asscociation_message = 2131297034; // 0x7f09030a
			public const int remove_asscociation_title = 2131297035; // 0x7f09030b
			public const int retry = 2131297036; // 0x7f09030c
			public const int ruler_user_label_drive = 2131297037; // 0x7f09030d
			public const int ruler_user_label_not_working = 2131297038; // 0x7f09030e
			public const int ruler_user_label_rest = 2131297039; // 0x7f09030f
			public const int ruler_user_label_work = 2131297040; // 0x7f090310
			public const int scan_regos_offline_change_rego = 2131297041; // 0x7f090311
			public const int snapshot_failed_msg = 2131297042; // 0x7f090312
			public const int snapshot_load_error = 2131297043; // 0x7f090313
			public const int timenz_next_day = 2131297044; // 0x7f090314
			public const int timenz_next_shift = 2131297045; // 0x7f090315
			public const int update = 2131297046; // 0x7f090316
			public const int update_available_body = 2131297047; // 0x7f090317
			public const int update_available_body_deadline = 2131297048; // 0x7f090318
			public const int update_available_title = 2131297049; // 0x7f090319
			public const int update_ignore = 2131297050; // 0x7f09031a
			public const int update_mandatory_body = 2131297051; // 0x7f09031b
			public const int update_mandatory_title = 2131297052; // 0x7f09031c
			public const int update_remind_tomorrow = 2131297053; // 0x7f09031d
			public const int validation_message = 2131297054; // 0x7f09031e
			public const int validation_title = 2131297055; // 0x7f09031f
			public const int version_number = 2131297056; // 0x7f090320
			public const int web_service_error_message = 2131297057; // 0x7f090321
			public const int web_service_error_title = 2131297058; // 0x7f090322
		}

		public partial class Style
		{
			public const int AlertDialogCustom = 2131689886; // 0x7f0f019e
			public const int DialogTheme = 2131689887; // 0x7f0f019f
			public const int ImageDialogTheme = 2131689888; // 0x7f0f01a0
			public const int NoActionBar = 2131689889; // 0x7f0f01a1
			public const int de_dialog_theme = 2131689890; // 0x7f0f01a2
			public const int de_dialog_theme_fullscreen = 2131689891; // 0x7f0f01a3
			public const int de_dialog_theme_nodim = 2131689892; // 0x7f0f01a4
			public const int logbook_header_text = 2131689893; // 0x7f0f01a5
			public const int login_button_dark_text = 2131689894; // 0x7f0f01a6
			public const int login_button_light_text = 2131689895; // 0x7f0f01a7
			public const int style_page_header_text = 2131689896; // 0x7f0f01a8
		}

		public partial class Xml
		{
			public const int preferences = 2131165186; // 0x7f070002
		}

		/// <summary>
		/// View ids the code reads under its screen's name; each is the Resource.Id of that name.
		/// </summary>
		public static class DriveSafeScreen
		{
			public const int layout = Id.layout;
			public const int webview = Id.webview;
		}

		/// <summary>
		/// View ids the code reads under its screen's name; each is the Resource.Id of that name.
		/// </summary>
		public static class DutyStatusScreen
		{
			public const int vehiclesSearchingLayout = Id.vehiclesSearchingLayout;
		}

		/// <summary>
		/// View ids the code reads under its screen's name; each is the Resource.Id of that name.
		/// </summary>
		public static class InspectionMainScreen
		{
			public const int btnPreviousInspections = Id.btnPreviousInspections;
			public const int btnStartNew = Id.btnStartNew;
			public const int failedTextView = Id.failedTextView;
			public const int inspectionCategoryTextView = Id.inspectionCategoryTextView;
			public const int inspectionDateTextView = Id.inspectionDateTextView;
			public const int inspectionDetailsLayout = Id.inspectionDetailsLayout;
			public const int inspectionDriverTextView = Id.inspectionDriverTextView;
			public const int inspectionVehicleTextView = Id.inspectionVehicleTextView;
			public const int logbookStatusIndicatorButton = Id.logbookStatusIndicatorButton;
			public const int naTextView = Id.naTextView;
			public const int passedTextView = Id.passedTextView;
			public const int vehicleRegAutoCompleteTextView = Id.vehicleRegAutoCompleteTextView;
		}

		/// <summary>
		/// View ids the code reads under its screen's name; each is the Resource.Id of that name.
		/// </summary>
		public static class MainLogbookScreenMenu
		{
			public const int push = Id.push;
		}

		/// <summary>
		/// View ids the code reads under its screen's name; each is the Resource.Id of that name.
		/// </summary>
		public static class TermsScreen
		{
			public const int agreeButton = Id.agreeButton;
			public const int wvPrivacyAndTerms = Id.wvPrivacyAndTerms;
		}
	}
}

#pragma warning restore 1591

namespace MelreNex.Core
{
	/// <summary>
	/// The resource ids under the name the day list and period timeline adapters import; they are
	/// the app's own.
	/// </summary>
	public class Resource : MelreNex.Droid.NZ.Resource
	{
	}
}
