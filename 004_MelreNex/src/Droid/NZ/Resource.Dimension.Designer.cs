#pragma warning disable 1591

namespace MelreNex.Droid.NZ {
	
	
	public partial class Resource {
		
		public partial class Dimension {
			public const int abc_action_bar_content_inset_material = 2131492891;
			
			public const int abc_action_bar_content_inset_with_nav = 2131492892;
			
			public const int abc_action_bar_default_height_material = 2131492880;
			
			public const int abc_action_bar_default_padding_end_material = 2131492893;
			
			public const int abc_action_bar_default_padding_start_material = 2131492894;
			
			public const int abc_action_bar_elevation_material = 2131492896;
			
			public const int abc_action_bar_icon_vertical_padding_material = 2131492897;
			
			public const int abc_action_bar_overflow_padding_end_material = 2131492898;
			
			public const int abc_action_bar_overflow_padding_start_material = 2131492899;
			
			public const int abc_action_bar_progress_bar_size = 2131492881;
			
			public const int abc_action_bar_stacked_max_height = 2131492900;
			
			public const int abc_action_bar_stacked_tab_max_width = 2131492901;
			
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131492902;
			
			public const int abc_action_bar_subtitle_top_margin_material = 2131492903;
			
			public const int abc_action_button_min_height_material = 2131492904;
			
			public const int abc_action_button_min_width_material = 2131492905;
			
			public const int abc_action_button_min_width_overflow_material = 2131492906;
			
			public const int abc_alert_dialog_button_bar_height = 2131492879;
			
			public const int abc_button_inset_horizontal_material = 2131492907;
			
			public const int abc_button_inset_vertical_material = 2131492908;
			
			public const int abc_button_padding_horizontal_material = 2131492909;
			
			public const int abc_button_padding_vertical_material = 2131492910;
			
			public const int abc_cascading_menus_min_smallest_width = 2131492911;
			
			public const int abc_config_prefDialogWidth = 2131492884;
			
			public const int abc_control_corner_material = 2131492912;
			
			public const int abc_control_inset_material = 2131492913;
			
			public const int abc_control_padding_material = 2131492914;
			
			public const int abc_dialog_fixed_height_major = 2131492885;
			
			public const int abc_dialog_fixed_height_minor = 2131492886;
			
			public const int abc_dialog_fixed_width_major = 2131492887;
			
			public const int abc_dialog_fixed_width_minor = 2131492888;
			
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131492915;
			
			public const int abc_dialog_list_padding_top_no_title = 2131492916;
			
			public const int abc_dialog_min_width_major = 2131492889;
			
			public const int abc_dialog_min_width_minor = 2131492890;
			
			public const int abc_dialog_padding_material = 2131492917;
			
			public const int abc_dialog_padding_top_material = 2131492918;
			
			public const int abc_dialog_title_divider_material = 2131492919;
			
			public const int abc_disabled_alpha_material_dark = 2131492920;
			
			public const int abc_disabled_alpha_material_light = 2131492921;
			
			public const int abc_dropdownitem_icon_width = 2131492922;
			
			public const int abc_dropdownitem_text_padding_left = 2131492923;
			
			public const int abc_dropdownitem_text_padding_right = 2131492924;
			
			public const int abc_edit_text_inset_bottom_material = 2131492925;
			
			public const int abc_edit_text_inset_horizontal_material = 2131492926;
			
			public const int abc_edit_text_inset_top_material = 2131492927;
			
			public const int abc_floating_window_z = 2131492928;
			
			public const int abc_list_item_padding_horizontal_material = 2131492929;
			
			public const int abc_panel_menu_list_width = 2131492930;
			
			public const int abc_progress_bar_height_material = 2131492931;
			
			public const int abc_search_view_preferred_height = 2131492932;
			
			public const int abc_search_view_preferred_width = 2131492933;
			
			public const int abc_seekbar_track_background_height_material = 2131492934;
			
			public const int abc_seekbar_track_progress_height_material = 2131492935;
			
			public const int abc_select_dialog_padding_start_material = 2131492936;
			
			public const int abc_switch_padding = 2131492895;
			
			public const int abc_text_size_body_1_material = 2131492937;
			
			public const int abc_text_size_body_2_material = 2131492938;
			
			public const int abc_text_size_button_material = 2131492939;
			
			public const int abc_text_size_caption_material = 2131492940;
			
			public const int abc_text_size_display_1_material = 2131492941;
			
			public const int abc_text_size_display_2_material = 2131492942;
			
			public const int abc_text_size_display_3_material = 2131492943;
			
			public const int abc_text_size_display_4_material = 2131492944;
			
			public const int abc_text_size_headline_material = 2131492945;
			
			public const int abc_text_size_large_material = 2131492946;
			
			public const int abc_text_size_medium_material = 2131492947;
			
			public const int abc_text_size_menu_header_material = 2131492948;
			
			public const int abc_text_size_menu_material = 2131492949;
			
			public const int abc_text_size_small_material = 2131492950;
			
			public const int abc_text_size_subhead_material = 2131492951;
			
			public const int abc_text_size_subtitle_material_toolbar = 2131492882;
			
			public const int abc_text_size_title_material = 2131492952;
			
			public const int abc_text_size_title_material_toolbar = 2131492883;
			
			public const int action_button_height = 2131493118;
			
			public const int action_button_padding_left = 2131493119;
			
			public const int action_button_padding_right = 2131493120;
			
			public const int action_button_padding_top = 2131493121;
			
			public const int action_button_text = 2131493116;
			
			public const int action_button_width = 2131493117;
			
			public const int activity_horizontal_margin = 2131493045;
			
			public const int activity_vertical_margin = 2131493046;
			
			public const int addnote_button_left_margin = 2131493104;
			
			public const int addnote_button_text = 2131493105;
			
			public const int addnote_button_width = 2131493103;
			
			public const int anchor_size = 2131493203;
			
			public const int badge_bar_size = 2131493190;
			
			public const int badge_pos = 2131493193;
			
			public const int badge_subtitle = 2131493192;
			
			public const int badge_title = 2131493191;
			
			public const int button_height = 2131493080;
			
			public const int button_height_v2 = 2131493274;
			
			public const int button_text = 2131493081;
			
			public const int cardview_compat_inset_shadow = 2131492876;
			
			public const int cardview_default_elevation = 2131492877;
			
			public const int cardview_default_radius = 2131492878;
			
			public const int compat_button_inset_horizontal_material = 2131493012;
			
			public const int compat_button_inset_vertical_material = 2131493013;
			
			public const int compat_button_padding_horizontal_material = 2131493014;
			
			public const int compat_button_padding_vertical_material = 2131493015;
			
			public const int compat_control_corner_material = 2131493016;
			
			public const int daybutton_text = 2131493078;
			
			public const int daylist_left_margin = 2131493085;
			
			public const int daylist_location_width = 2131493086;
			
			public const int daylist_status_image_size = 2131493082;
			
			public const int daylist_status_left_margin = 2131493084;
			
			public const int daylist_status_top_margin = 2131493083;
			
			public const int daysummary_text = 2131493107;
			
			public const int dayview_button_height = 2131493123;
			
			public const int dayview_button_width = 2131493122;
			
			public const int design_appbar_elevation = 2131492978;
			
			public const int design_bottom_navigation_active_item_max_width = 2131492979;
			
			public const int design_bottom_navigation_active_text_size = 2131492980;
			
			public const int design_bottom_navigation_elevation = 2131492981;
			
			public const int design_bottom_navigation_height = 2131492982;
			
			public const int design_bottom_navigation_item_max_width = 2131492983;
			
			public const int design_bottom_navigation_item_min_width = 2131492984;
			
			public const int design_bottom_navigation_margin = 2131492985;
			
			public const int design_bottom_navigation_shadow_height = 2131492986;
			
			public const int design_bottom_navigation_text_size = 2131492987;
			
			public const int design_bottom_sheet_modal_elevation = 2131492988;
			
			public const int design_bottom_sheet_peek_height_min = 2131492989;
			
			public const int design_fab_border_width = 2131492990;
			
			public const int design_fab_elevation = 2131492991;
			
			public const int design_fab_image_size = 2131492992;
			
			public const int design_fab_size_mini = 2131492993;
			
			public const int design_fab_size_normal = 2131492994;
			
			public const int design_fab_translation_z_pressed = 2131492995;
			
			public const int design_navigation_elevation = 2131492996;
			
			public const int design_navigation_icon_padding = 2131492997;
			
			public const int design_navigation_icon_size = 2131492998;
			
			public const int design_navigation_max_width = 2131492970;
			
			public const int design_navigation_padding_bottom = 2131492999;
			
			public const int design_navigation_separator_vertical_padding = 2131493000;
			
			public const int design_snackbar_action_inline_max_width = 2131492971;
			
			public const int design_snackbar_background_corner_radius = 2131492972;
			
			public const int design_snackbar_elevation = 2131493001;
			
			public const int design_snackbar_extra_spacing_horizontal = 2131492973;
			
			public const int design_snackbar_max_width = 2131492974;
			
			public const int design_snackbar_min_width = 2131492975;
			
			public const int design_snackbar_padding_horizontal = 2131493002;
			
			public const int design_snackbar_padding_vertical = 2131493003;
			
			public const int design_snackbar_padding_vertical_2lines = 2131492976;
			
			public const int design_snackbar_text_size = 2131493004;
			
			public const int design_tab_max_width = 2131493005;
			
			public const int design_tab_scrollable_min_width = 2131492977;
			
			public const int design_tab_text_size = 2131493006;
			
			public const int design_tab_text_size_2line = 2131493007;
			
			public const int dialogmessage_left_right_padding = 2131493138;
			
			public const int dialogmessage_top_bottom_padding = 2131493139;
			
			public const int disabled_alpha_material_dark = 2131492953;
			
			public const int disabled_alpha_material_light = 2131492954;
			
			public const int fastscroll_default_thickness = 2131492864;
			
			public const int fastscroll_margin = 2131492865;
			
			public const int fastscroll_minimum_range = 2131492866;
			
			public const int finishwork_progresswheel_bar_width = 2131493188;
			
			public const int finishwork_progresswheel_size = 2131493187;
			
			public const int finishwork_progresswheel_text = 2131493189;
			
			public const int group_label = 2131493110;
			
			public const int hide_button_bottom_margin = 2131493127;
			
			public const int hide_button_right_margin = 2131493128;
			
			public const int hide_button_text = 2131493126;
			
			public const int highlight_alpha_material_colored = 2131492955;
			
			public const int highlight_alpha_material_dark = 2131492956;
			
			public const int highlight_alpha_material_light = 2131492957;
			
			public const int hint_alpha_material_dark = 2131492958;
			
			public const int hint_alpha_material_light = 2131492959;
			
			public const int hint_pressed_alpha_material_dark = 2131492960;
			
			public const int hint_pressed_alpha_material_light = 2131492961;
			
			public const int info_panel_text = 2131493141;
			
			public const int input_form_right_margin = 2131493050;
			
			public const int inspection_label_width = 2131493099;
			
			public const int inspection_label_with_icon_width = 2131493100;
			
			public const int inspection_notebutton_offset = 2131493098;
			
			public const int inspection_radio_height = 2131493223;
			
			public const int inspection_radio_text = 2131493224;
			
			public const int inspection_radio_width = 2131493222;
			
			public const int inspectionrego_offset = 2131493091;
			
			public const int inspectionrego_text = 2131493092;
			
			public const int inspectionstatus_box_height = 2131493097;
			
			public const int inspectionstatus_box_width = 2131493096;
			
			public const int inspectionstatus_height = 2131493095;
			
			public const int inspectionstatus_text = 2131493093;
			
			public const int inspectionstatus_width = 2131493094;
			
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131492867;
			
			public const int item_touch_helper_swipe_escape_max_velocity = 2131492868;
			
			public const int item_touch_helper_swipe_escape_velocity = 2131492869;
			
			public const int landingscreen_app_subtitle = 2131493071;
			
			public const int landingscreen_app_title = 2131493070;
			
			public const int landingscreen_link = 2131493072;
			
			public const int landingscreen_link_top_margin = 2131493074;
			
			public const int landingscreen_logo_size = 2131493069;
			
			public const int landingscreen_logo_top_margin = 2131493073;
			
			public const int large_text = 2131493088;
			
			public const int mainstatus_button_text = 2131493140;
			
			public const int manualwork_form_top_margin = 2131493217;
			
			public const int manualwork_info_panel_show = 2131493221;
			
			public const int manualwork_sliding_panel_height = 2131493216;
			
			public const int manualwork_timeline_container_height = 2131493218;
			
			public const int manualwork_timeline_offset = 2131493220;
			
			public const int manualwork_timeline_ypos = 2131493219;
			
			public const int medium_text = 2131493089;
			
			public const int modal_width = 2131493227;
			
			public const int modalheader_text = 2131493079;
			
			public const int mr_controller_volume_group_list_item_height = 2131492870;
			
			public const int mr_controller_volume_group_list_item_icon_size = 2131492871;
			
			public const int mr_controller_volume_group_list_max_height = 2131492872;
			
			public const int mr_controller_volume_group_list_padding_top = 2131492875;
			
			public const int mr_dialog_fixed_width_major = 2131492873;
			
			public const int mr_dialog_fixed_width_minor = 2131492874;
			
			public const int notes_button_text = 2131493125;
			
			public const int notification_action_icon_size = 2131493017;
			
			public const int notification_action_text_size = 2131493018;
			
			public const int notification_big_circle_margin = 2131493019;
			
			public const int notification_content_margin_start = 2131493009;
			
			public const int notification_large_icon_height = 2131493020;
			
			public const int notification_large_icon_width = 2131493021;
			
			public const int notification_main_column_padding_top = 2131493010;
			
			public const int notification_media_narrow_margin = 2131493011;
			
			public const int notification_right_icon_size = 2131493022;
			
			public const int notification_right_side_padding_top = 2131493008;
			
			public const int notification_small_icon_background_padding = 2131493023;
			
			public const int notification_small_icon_size_as_large = 2131493024;
			
			public const int notification_subtext_size = 2131493025;
			
			public const int notification_top_pad = 2131493026;
			
			public const int notification_top_pad_large_text = 2131493027;
			
			public const int odo_label = 2131493111;
			
			public const int panel_text = 2131493113;
			
			public const int period_layout_min_ypos = 2131493215;
			
			public const int period_layout_min_ypos_us = 2131493277;
			
			public const int period_layout_offset = 2131493213;
			
			public const int period_layout_offset_us = 2131493214;
			
			public const int pin_height = 2131493152;
			
			public const int pin_offset = 2131493147;
			
			public const int pin_radius = 2131493148;
			
			public const int pin_stroke_width = 2131493149;
			
			public const int pin_text = 2131493150;
			
			public const int pin_width = 2131493151;
			
			public const int popup_buttonLayout_padding_bottom = 2131493262;
			
			public const int popup_buttonLayout_padding_left = 2131493264;
			
			public const int popup_buttonLayout_padding_right = 2131493263;
			
			public const int popup_buttonLayout_padding_top = 2131493261;
			
			public const int popup_cardLayout_margin_top = 2131493269;
			
			public const int popup_cardLayout_padding_bottom = 2131493266;
			
			public const int popup_cardLayout_padding_left = 2131493267;
			
			public const int popup_cardLayout_padding_right = 2131493268;
			
			public const int popup_cardLayout_padding_top = 2131493265;
			
			public const int popup_container_padding_bottom = 2131493234;
			
			public const int popup_container_padding_left = 2131493232;
			
			public const int popup_container_padding_right = 2131493233;
			
			public const int popup_container_padding_top = 2131493235;
			
			public const int popup_detailsLayout_margin_inner = 2131493273;
			
			public const int popup_detailsLayout_margin_left = 2131493259;
			
			public const int popup_detailsLayout_margin_right = 2131493260;
			
			public const int popup_detailsLayout_margin_top = 2131493272;
			
			public const int popup_details_margin_top = 2131493270;
			
			public const int popup_details_section_margin_top = 2131493258;
			
			public const int popup_grouplabel_margin_bottom = 2131493241;
			
			public const int popup_grouplabel_text_size = 2131493242;
			
			public const int popup_header_height = 2131493236;
			
			public const int popup_header_margin_bottom = 2131493255;
			
			public const int popup_header_margin_leftRight = 2131493256;
			
			public const int popup_header_margin_top = 2131493254;
			
			public const int popup_header_minHeight = 2131493257;
			
			public const int popup_header_width = 2131493271;
			
			public const int popup_infograhic_icon_padding_bottom = 2131493247;
			
			public const int popup_infograhic_icon_padding_top = 2131493246;
			
			public const int popup_infograhic_label_padding_top = 2131493252;
			
			public const int popup_infograhic_margin_left = 2131493249;
			
			public const int popup_infograhic_margin_right = 2131493250;
			
			public const int popup_infograhic_padding = 2131493248;
			
			public const int popup_infographic_label = 2131493245;
			
			public const int popup_infographic_label_size = 2131493253;
			
			public const int popup_infographic_large_text_size = 2131493243;
			
			public const int popup_infographic_margin_topBottom = 2131493251;
			
			public const int popup_infographic_medium_text_size = 2131493244;
			
			public const int popup_label_margin_bottom = 2131493240;
			
			public const int popup_label_margin_top = 2131493275;
			
			public const int popup_label_nz_thiner_width = 2131493239;
			
			public const int popup_label_nz_width = 2131493238;
			
			public const int popup_label_width = 2131493237;
			
			public const int popup_padding_bottom = 2131493230;
			
			public const int popup_padding_left = 2131493228;
			
			public const int popup_padding_leftRight = 2131493279;
			
			public const int popup_padding_right = 2131493229;
			
			public const int popup_padding_top = 2131493231;
			
			public const int progress_dialog_text = 2131493102;
			
			public const int progress_text_size = 2131493226;
			
			public const int progresswheel_arrow_head_height_us = 2131493183;
			
			public const int progresswheel_arrow_head_width_us = 2131493184;
			
			public const int progresswheel_arrow_shaft_height_us = 2131493185;
			
			public const int progresswheel_arrow_shaft_width_us = 2131493186;
			
			public const int progresswheel_bar_size = 2131493174;
			
			public const int progresswheel_bar_size_us = 2131493179;
			
			public const int progresswheel_header = 2131493172;
			
			public const int progresswheel_header_us = 2131493177;
			
			public const int progresswheel_header_ypos = 2131493175;
			
			public const int progresswheel_header_ypos_us = 2131493182;
			
			public const int progresswheel_hint = 2131493173;
			
			public const int progresswheel_hint_us = 2131493178;
			
			public const int progresswheel_main = 2131493171;
			
			public const int progresswheel_main_us = 2131493176;
			
			public const int progresswheel_rim_width_us = 2131493180;
			
			public const int progresswheel_violation_radius_us = 2131493181;
			
			public const int radio_text = 2131493077;
			
			public const int region_bottom_margin = 2131493052;
			
			public const int region_icon_size = 2131493062;
			
			public const int region_top_margin = 2131493051;
			
			public const int reminder_tooltip_width = 2131493210;
			
			public const int secondarybutton_top_margin = 2131493137;
			
			public const int secondarybutton_width = 2131493136;
			
			public const int setting_label = 2131493112;
			
			public const int setup_anchor_size = 2131493204;
			
			public const int setup_text = 2131493076;
			
			public const int setupscreen_btn_bottom_padding = 2131493060;
			
			public const int setupscreen_btn_top_padding = 2131493059;
			
			public const int setupscreen_button_container_topbottom_margin = 2131493058;
			
			public const int setupscreen_button_marginTop = 2131493064;
			
			public const int setupscreen_button_padding = 2131493063;
			
			public const int setupscreen_button_subtext = 2131493057;
			
			public const int setupscreen_button_text = 2131493056;
			
			public const int setupscreen_link_top_margin = 2131493055;
			
			public const int setupscreen_logo_size = 2131493053;
			
			public const int setupscreen_logo_top_margin = 2131493054;
			
			public const int setupscreen_regionlink_size = 2131493061;
			
			public const int slidingmenu_offset = 2131493143;
			
			public const int slidingmenu_section_group_title = 2131493144;
			
			public const int slidingmenu_section_item_height = 2131493145;
			
			public const int slidingmenu_section_item_icon = 2131493146;
			
			public const int slidingmenu_shadow_width = 2131493142;
			
			public const int small_text = 2131493090;
			
			public const int snapshot_anchor_size = 2131493207;
			
			public const int snapshot_button_text = 2131493124;
			
			public const int squarebutton_height = 2131493130;
			
			public const int squarebutton_paddingBottom = 2131493133;
			
			public const int squarebutton_paddingLeft = 2131493134;
			
			public const int squarebutton_paddingRight = 2131493135;
			
			public const int squarebutton_paddingTop = 2131493132;
			
			public const int squarebutton_text = 2131493131;
			
			public const int squarebutton_width = 2131493129;
			
			public const int status_panel_text = 2131493101;
			
			public const int status_text_size = 2131493225;
			
			public const int subitem_text = 2131493109;
			
			public const int summary_anchor_size = 2131493206;
			
			public const int summary_left_text = 2131493108;
			
			public const int summary_text_width = 2131493106;
			
			public const int superbuttontoast_button_x_padding = 2131493043;
			
			public const int superbuttontoast_buttondrawable_padding = 2131493044;
			
			public const int superbuttontoast_divider_width = 2131493042;
			
			public const int superbuttontoast_divider_y_margin = 2131493041;
			
			public const int superbuttontoast_layoutmargin_x = 2131493038;
			
			public const int superbuttontoast_layoutmargin_y = 2131493037;
			
			public const int superbuttontoast_textview_x_padding = 2131493039;
			
			public const int superbuttontoast_textview_y_padding = 2131493040;
			
			public const int superprogresstoast_progressbar_margin = 2131493034;
			
			public const int superprogresstoast_progressbar_width = 2131493035;
			
			public const int superprogresstoast_progressbar_x_padding = 2131493036;
			
			public const int supertoast_drawable_padding = 2131493031;
			
			public const int supertoast_textview_x_padding = 2131493032;
			
			public const int supertoast_textview_y_padding = 2131493033;
			
			public const int table_subtext = 2131493115;
			
			public const int table_text = 2131493114;
			
			public const int terms_dialog_leftright_margin = 2131493065;
			
			public const int terms_dialog_margin = 2131493278;
			
			public const int terms_dialog_topbottom_margin = 2131493066;
			
			public const int terms_header_text = 2131493067;
			
			public const int terms_scroll_padding = 2131493068;
			
			public const int textview_padding = 2131493030;
			
			public const int timeline_container_height = 2131493153;
			
			public const int timeline_detail_button_height = 2131493161;
			
			public const int timeline_detail_button_width = 2131493160;
			
			public const int timeline_detail_button_ypos = 2131493159;
			
			public const int timeline_height = 2131493154;
			
			public const int timeline_offset = 2131493155;
			
			public const int timeline_right_margin = 2131493156;
			
			public const int timeline_ruler_container_height = 2131493165;
			
			public const int timeline_ruler_height = 2131493164;
			
			public const int timeline_ruler_offset = 2131493162;
			
			public const int timeline_ruler_offset_us = 2131493163;
			
			public const int timeline_ruler_status_size = 2131493166;
			
			public const int timeline_ruler_status_size_us = 2131493167;
			
			public const int timeline_ruler_tick_size = 2131493168;
			
			public const int timeline_tick_font_size = 2131493158;
			
			public const int timeline_ypos = 2131493157;
			
			public const int timepicker_height = 2131493208;
			
			public const int timepicker_layout_height = 2131493209;
			
			public const int toast_sidemargin = 2131493029;
			
			public const int toast_yoffset = 2131493028;
			
			public const int tooltip_corner_radius = 2131492962;
			
			public const int tooltip_horizontal_padding = 2131492963;
			
			public const int tooltip_margin = 2131492964;
			
			public const int tooltip_precise_anchor_extra_offset = 2131492965;
			
			public const int tooltip_precise_anchor_threshold = 2131492966;
			
			public const int tooltip_vertical_padding = 2131492967;
			
			public const int tooltip_y_offset_non_touch = 2131492968;
			
			public const int tooltip_y_offset_touch = 2131492969;
			
			public const int vehicle_anchor_size = 2131493205;
			
			public const int verylarge_text = 2131493087;
			
			public const int violation_indicator_size = 2131493276;
			
			public const int violation_line_width = 2131493200;
			
			public const int violation_marker_offset = 2131493201;
			
			public const int violation_marker_period_offset = 2131493202;
			
			public const int violation_marker_size = 2131493199;
			
			public const int violation_tooltip_text_width = 2131493212;
			
			public const int violation_tooltip_width = 2131493211;
			
			public const int violations_container_padding_left_right = 2131493170;
			
			public const int violations_container_padding_top_bottom = 2131493169;
			
			public const int wdl_nextday_marker_offset = 2131493198;
			
			public const int wdl_nextday_marker_size = 2131493197;
			
			public const int wdl_today_marker_offset = 2131493195;
			
			public const int wdl_today_marker_size = 2131493194;
			
			public const int wdl_today_marker_ypos = 2131493196;
			
			public const int welcome_text = 2131493075;
			
			public const int welcome_text_bottom_margin = 2131493049;
			
			public const int welcome_text_top_margin = 2131493048;
			
			public const int welcome_text_width = 2131493047;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
