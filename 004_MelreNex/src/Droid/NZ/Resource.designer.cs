#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("MelreNex.Droid.NZ.Resource", IsApplication=true)]

namespace MelreNex.Droid.NZ {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {

		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues() {
			global::Cirrious.MvvmCross.Droid.FullFragging.Resource.String.ApplicationName = 2131296451;
			global::Cirrious.MvvmCross.Droid.FullFragging.Resource.String.Hello = 2131296450;
			global::HockeyApp.Resource.Color.hockeyapp_background_header = 2131427415;
			global::HockeyApp.Resource.Color.hockeyapp_background_light = 2131427416;
			global::HockeyApp.Resource.Color.hockeyapp_background_white = 2131427417;
			global::HockeyApp.Resource.Color.hockeyapp_button_background = 2131427418;
			global::HockeyApp.Resource.Color.hockeyapp_button_background_pressed = 2131427419;
			global::HockeyApp.Resource.Color.hockeyapp_button_background_selected = 2131427420;
			global::HockeyApp.Resource.Color.hockeyapp_text_black = 2131427421;
			global::HockeyApp.Resource.Color.hockeyapp_text_light = 2131427422;
			global::HockeyApp.Resource.Color.hockeyapp_text_normal = 2131427423;
			global::HockeyApp.Resource.Color.hockeyapp_text_white = 2131427424;
			global::HockeyApp.Resource.Drawable.hockeyapp_btn_background = 2130837727;
			global::HockeyApp.Resource.Id.button_add_response = 2131558696;
			global::HockeyApp.Resource.Id.button_attachment = 2131558691;
			global::HockeyApp.Resource.Id.button_login = 2131558701;
			global::HockeyApp.Resource.Id.button_refresh = 2131558697;
			global::HockeyApp.Resource.Id.button_send = 2131558692;
			global::HockeyApp.Resource.Id.button_update = 2131558705;
			global::HockeyApp.Resource.Id.input_email = 2131558687;
			global::HockeyApp.Resource.Id.input_message = 2131558689;
			global::HockeyApp.Resource.Id.input_name = 2131558686;
			global::HockeyApp.Resource.Id.input_password = 2131558700;
			global::HockeyApp.Resource.Id.input_subject = 2131558688;
			global::HockeyApp.Resource.Id.label_author = 2131558707;
			global::HockeyApp.Resource.Id.label_date = 2131558708;
			global::HockeyApp.Resource.Id.label_last_updated = 2131558694;
			global::HockeyApp.Resource.Id.label_message = 2131558683;
			global::HockeyApp.Resource.Id.label_text = 2131558709;
			global::HockeyApp.Resource.Id.label_title = 2131558703;
			global::HockeyApp.Resource.Id.label_version = 2131558704;
			global::HockeyApp.Resource.Id.list_attachments = 2131558710;
			global::HockeyApp.Resource.Id.list_feedback_messages = 2131558698;
			global::HockeyApp.Resource.Id.text_headline = 2131558699;
			global::HockeyApp.Resource.Id.view_header = 2131558702;
			global::HockeyApp.Resource.Id.web_update_details = 2131558706;
			global::HockeyApp.Resource.Id.wrapper_attachments = 2131558690;
			global::HockeyApp.Resource.Id.wrapper_feedback = 2131558685;
			global::HockeyApp.Resource.Id.wrapper_feedback_scroll = 2131558684;
			global::HockeyApp.Resource.Id.wrapper_messages = 2131558693;
			global::HockeyApp.Resource.Id.wrapper_messages_buttons = 2131558695;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_expiry_info = 2130903099;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_feedback = 2130903100;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_login = 2130903101;
			global::HockeyApp.Resource.Layout.hockeyapp_fragment_update = 2130903102;
			global::HockeyApp.Resource.Layout.hockeyapp_view_feedback_message = 2130903103;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_app_name_fallback = 2131296364;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_message = 2131296365;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_negative_button = 2131296366;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_neutral_button = 2131296367;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_positive_button = 2131296368;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_title = 2131296369;
			global::HockeyApp.Resource.String.hockeyapp_dialog_error_message = 2131296370;
			global::HockeyApp.Resource.String.hockeyapp_dialog_error_title = 2131296371;
			global::HockeyApp.Resource.String.hockeyapp_dialog_positive_button = 2131296372;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_message = 2131296373;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_negative_button = 2131296374;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_positive_button = 2131296375;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_title = 2131296376;
			global::HockeyApp.Resource.String.hockeyapp_error_install_form_unknown_sources_disabled = 2131296377;
			global::HockeyApp.Resource.String.hockeyapp_error_no_external_storage_permission = 2131296378;
			global::HockeyApp.Resource.String.hockeyapp_error_no_network_message = 2131296379;
			global::HockeyApp.Resource.String.hockeyapp_expiry_info_text = 2131296380;
			global::HockeyApp.Resource.String.hockeyapp_expiry_info_title = 2131296381;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attach_file = 2131296382;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attach_picture = 2131296383;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_added = 2131296384;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_button_text = 2131296385;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_error = 2131296386;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_loading = 2131296387;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_remove_description = 2131296388;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_removed = 2131296389;
			global::HockeyApp.Resource.String.hockeyapp_feedback_email_hint = 2131296390;
			global::HockeyApp.Resource.String.hockeyapp_feedback_email_hint_required = 2131296391;
			global::HockeyApp.Resource.String.hockeyapp_feedback_fetching_feedback_text = 2131296392;
			global::HockeyApp.Resource.String.hockeyapp_feedback_last_updated_text = 2131296393;
			global::HockeyApp.Resource.String.hockeyapp_feedback_max_attachments_allowed = 2131296394;
			global::HockeyApp.Resource.String.hockeyapp_feedback_message_hint = 2131296395;
			global::HockeyApp.Resource.String.hockeyapp_feedback_message_hint_required = 2131296396;
			global::HockeyApp.Resource.String.hockeyapp_feedback_name_hint = 2131296397;
			global::HockeyApp.Resource.String.hockeyapp_feedback_name_hint_required = 2131296398;
			global::HockeyApp.Resource.String.hockeyapp_feedback_new_answer_notification_message = 2131296399;
			global::HockeyApp.Resource.String.hockeyapp_feedback_notification_channel = 2131296448;
			global::HockeyApp.Resource.String.hockeyapp_feedback_notification_title = 2131296400;
			global::HockeyApp.Resource.String.hockeyapp_feedback_refresh_button_text = 2131296401;
			global::HockeyApp.Resource.String.hockeyapp_feedback_response_button_text = 2131296402;
			global::HockeyApp.Resource.String.hockeyapp_feedback_screenshot_fail = 2131296403;
			global::HockeyApp.Resource.String.hockeyapp_feedback_screenshot_notification_message = 2131296404;
			global::HockeyApp.Resource.String.hockeyapp_feedback_select_file = 2131296405;
			global::HockeyApp.Resource.String.hockeyapp_feedback_select_picture = 2131296406;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_button_text = 2131296407;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_generic_error = 2131296408;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_network_error = 2131296409;
			global::HockeyApp.Resource.String.hockeyapp_feedback_sending_feedback_text = 2131296410;
			global::HockeyApp.Resource.String.hockeyapp_feedback_sent_toast = 2131296411;
			global::HockeyApp.Resource.String.hockeyapp_feedback_subject_hint = 2131296412;
			global::HockeyApp.Resource.String.hockeyapp_feedback_subject_hint_required = 2131296413;
			global::HockeyApp.Resource.String.hockeyapp_feedback_title = 2131296414;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_email_empty = 2131296415;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_email_error = 2131296416;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_name_error = 2131296417;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_subject_error = 2131296418;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_text_error = 2131296419;
			global::HockeyApp.Resource.String.hockeyapp_login_email_hint_required = 2131296420;
			global::HockeyApp.Resource.String.hockeyapp_login_headline_text = 2131296421;
			global::HockeyApp.Resource.String.hockeyapp_login_headline_text_email_only = 2131296422;
			global::HockeyApp.Resource.String.hockeyapp_login_login_button_text = 2131296423;
			global::HockeyApp.Resource.String.hockeyapp_login_missing_credentials_toast = 2131296424;
			global::HockeyApp.Resource.String.hockeyapp_login_password_hint_required = 2131296425;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_message = 2131296426;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_negative_button = 2131296427;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_neutral_button = 2131296428;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_positive_button = 2131296429;
			global::HockeyApp.Resource.String.hockeyapp_paint_indicator_toast = 2131296430;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_clear = 2131296431;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_save = 2131296432;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_undo = 2131296433;
			global::HockeyApp.Resource.String.hockeyapp_update_already_installed = 2131296434;
			global::HockeyApp.Resource.String.hockeyapp_update_button = 2131296435;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_message = 2131296436;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_negative_button = 2131296437;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_positive_button = 2131296438;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_title = 2131296439;
			global::HockeyApp.Resource.String.hockeyapp_update_loading = 2131296440;
			global::HockeyApp.Resource.String.hockeyapp_update_mandatory_toast = 2131296441;
			global::HockeyApp.Resource.String.hockeyapp_update_newest_version = 2131296442;
			global::HockeyApp.Resource.String.hockeyapp_update_no_info = 2131296443;
			global::HockeyApp.Resource.String.hockeyapp_update_restore = 2131296444;
			global::HockeyApp.Resource.String.hockeyapp_update_title = 2131296445;
			global::HockeyApp.Resource.String.hockeyapp_update_unknown_size = 2131296446;
			global::HockeyApp.Resource.String.hockeyapp_update_version = 2131296447;
			global::HockeyApp.Resource.String.hockeyapp_update_version_details_label = 2131296449;
			global::HockeyApp.Resource.String.library_name = 2131296344;
			global::HockeyApp.Resource.Style.HockeyApp_ButtonStyle = 2131624347;
			global::HockeyApp.Resource.Style.HockeyApp_EditTextStyle = 2131624348;
			global::HockeyApp.Resource.Style.HockeyApp_SingleLineInputStyle = 2131624349;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_dialog_actioned_on_disabled_toast = 2131296345;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_download_progress_number_format = 2131296346;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_downloading_mandatory_update = 2131296347;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_install = 2131296348;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_install_ready_message = 2131296349;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_install_ready_title = 2131296350;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_notification_category = 2131296351;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_unknown_sources_dialog_message = 2131296352;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_unknown_sources_dialog_settings = 2131296353;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_dialog_download = 2131296354;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_dialog_message_mandatory = 2131296355;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_dialog_message_optional = 2131296356;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_dialog_postpone = 2131296357;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_dialog_title = 2131296358;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_dialog_view_release_notes = 2131296359;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_failed_dialog_ignore = 2131296360;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_failed_dialog_message = 2131296361;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_failed_dialog_reinstall = 2131296362;
			global::Microsoft.AppCenter.Distribute.Resource.String.appcenter_distribute_update_failed_dialog_title = 2131296363;
			global::ModernHttpClient.Resource.String.library_name = 2131296344;
			global::Xamarin.Forms.Platform.Android.Resource.Attribute.actionBarSize = 2130772103;
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040000
			public const int abc_fade_in = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_fade_out = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_grow_fade_in_from_bottom = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_popup_enter = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_popup_exit = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_shrink_fade_out_from_bottom = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_slide_in_bottom = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_slide_in_top = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_slide_out_bottom = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_slide_out_top = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int alpha = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int cycle_7 = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int design_bottom_sheet_slide_in = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int design_bottom_sheet_slide_out = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int design_snackbar_in = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int design_snackbar_out = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int expand_circle = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int fade_in = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int fade_left_to_right = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int fade_out = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int flip_in = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int flip_out = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int left_in = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int left_out = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int left_to_right = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int manual_entry_tab_animation = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int manual_entry_tab_animation_down = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int move_layout = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int right_in = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int right_out = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int right_to_left = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int rotate = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int rotate_corner = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int shake = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int sync_bar_animation = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int tooltip_enter = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int tooltip_exit = 2130968612;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Animator {
			
			// aapt resource value: 0x7f050000
			public const int design_appbar_state_list_animator = 2131034112;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}
		
		public class Array {
			
			// aapt resource value: 0x7f0b0000
			public const int country_keys = 2131755008;
			
			// aapt resource value: 0x7f0b0001
			public const int country_names = 2131755009;
			
			// aapt resource value: 0x7f0b0002
			public const int country_urls = 2131755010;
			
			// aapt resource value: 0x7f0b0006
			public const int inspection_categories = 2131755014;
			
			// aapt resource value: 0x7f0b0003
			public const int pilot_country_keys = 2131755011;
			
			// aapt resource value: 0x7f0b0004
			public const int pilot_country_names = 2131755012;
			
			// aapt resource value: 0x7f0b0005
			public const int pilot_country_urls = 2131755013;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
	}
}
#pragma warning restore 1591
