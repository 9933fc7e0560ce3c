#pragma warning disable 1591

namespace DpBoxReader {
	
	
	/// <summary>Auto-generated class</summary>
	public partial class Resource {
		
		public partial class Dimension {
			
			// aapt resource value: 0x7F050000
			public const int abc_action_bar_content_inset_material = 2131034112;
			
			// aapt resource value: 0x7F050001
			public const int abc_action_bar_content_inset_with_nav = 2131034113;
			
			// aapt resource value: 0x7F050002
			public const int abc_action_bar_default_height_material = 2131034114;
			
			// aapt resource value: 0x7F050003
			public const int abc_action_bar_default_padding_end_material = 2131034115;
			
			// aapt resource value: 0x7F050004
			public const int abc_action_bar_default_padding_start_material = 2131034116;
			
			// aapt resource value: 0x7F050005
			public const int abc_action_bar_elevation_material = 2131034117;
			
			// aapt resource value: 0x7F050006
			public const int abc_action_bar_icon_vertical_padding_material = 2131034118;
			
			// aapt resource value: 0x7F050007
			public const int abc_action_bar_overflow_padding_end_material = 2131034119;
			
			// aapt resource value: 0x7F050008
			public const int abc_action_bar_overflow_padding_start_material = 2131034120;
			
			// aapt resource value: 0x7F050009
			public const int abc_action_bar_stacked_max_height = 2131034121;
			
			// aapt resource value: 0x7F05000A
			public const int abc_action_bar_stacked_tab_max_width = 2131034122;
			
			// aapt resource value: 0x7F05000B
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131034123;
			
			// aapt resource value: 0x7F05000C
			public const int abc_action_bar_subtitle_top_margin_material = 2131034124;
			
			// aapt resource value: 0x7F05000D
			public const int abc_action_button_min_height_material = 2131034125;
			
			// aapt resource value: 0x7F05000E
			public const int abc_action_button_min_width_material = 2131034126;
			
			// aapt resource value: 0x7F05000F
			public const int abc_action_button_min_width_overflow_material = 2131034127;
			
			// aapt resource value: 0x7F050010
			public const int abc_alert_dialog_button_bar_height = 2131034128;
			
			// aapt resource value: 0x7F050011
			public const int abc_alert_dialog_button_dimen = 2131034129;
			
			// aapt resource value: 0x7F050012
			public const int abc_button_inset_horizontal_material = 2131034130;
			
			// aapt resource value: 0x7F050013
			public const int abc_button_inset_vertical_material = 2131034131;
			
			// aapt resource value: 0x7F050014
			public const int abc_button_padding_horizontal_material = 2131034132;
			
			// aapt resource value: 0x7F050015
			public const int abc_button_padding_vertical_material = 2131034133;
			
			// aapt resource value: 0x7F050016
			public const int abc_cascading_menus_min_smallest_width = 2131034134;
			
			// aapt resource value: 0x7F050017
			public const int abc_config_prefDialogWidth = 2131034135;
			
			// aapt resource value: 0x7F050018
			public const int abc_control_corner_material = 2131034136;
			
			// aapt resource value: 0x7F050019
			public const int abc_control_inset_material = 2131034137;
			
			// aapt resource value: 0x7F05001A
			public const int abc_control_padding_material = 2131034138;
			
			// aapt resource value: 0x7F05001B
			public const int abc_dialog_corner_radius_material = 2131034139;
			
			// aapt resource value: 0x7F05001C
			public const int abc_dialog_fixed_height_major = 2131034140;
			
			// aapt resource value: 0x7F05001D
			public const int abc_dialog_fixed_height_minor = 2131034141;
			
			// aapt resource value: 0x7F05001E
			public const int abc_dialog_fixed_width_major = 2131034142;
			
			// aapt resource value: 0x7F05001F
			public const int abc_dialog_fixed_width_minor = 2131034143;
			
			// aapt resource value: 0x7F050020
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131034144;
			
			// aapt resource value: 0x7F050021
			public const int abc_dialog_list_padding_top_no_title = 2131034145;
			
			// aapt resource value: 0x7F050022
			public const int abc_dialog_min_width_major = 2131034146;
			
			// aapt resource value: 0x7F050023
			public const int abc_dialog_min_width_minor = 2131034147;
			
			// aapt resource value: 0x7F050024
			public const int abc_dialog_padding_material = 2131034148;
			
			// aapt resource value: 0x7F050025
			public const int abc_dialog_padding_top_material = 2131034149;
			
			// aapt resource value: 0x7F050026
			public const int abc_dialog_title_divider_material = 2131034150;
			
			// aapt resource value: 0x7F050027
			public const int abc_disabled_alpha_material_dark = 2131034151;
			
			// aapt resource value: 0x7F050028
			public const int abc_disabled_alpha_material_light = 2131034152;
			
			// aapt resource value: 0x7F050029
			public const int abc_dropdownitem_icon_width = 2131034153;
			
			// aapt resource value: 0x7F05002A
			public const int abc_dropdownitem_text_padding_left = 2131034154;
			
			// aapt resource value: 0x7F05002B
			public const int abc_dropdownitem_text_padding_right = 2131034155;
			
			// aapt resource value: 0x7F05002C
			public const int abc_edit_text_inset_bottom_material = 2131034156;
			
			// aapt resource value: 0x7F05002D
			public const int abc_edit_text_inset_horizontal_material = 2131034157;
			
			// aapt resource value: 0x7F05002E
			public const int abc_edit_text_inset_top_material = 2131034158;
			
			// aapt resource value: 0x7F05002F
			public const int abc_floating_window_z = 2131034159;
			
			// aapt resource value: 0x7F050030
			public const int abc_list_item_padding_horizontal_material = 2131034160;
			
			// aapt resource value: 0x7F050031
			public const int abc_panel_menu_list_width = 2131034161;
			
			// aapt resource value: 0x7F050032
			public const int abc_progress_bar_height_material = 2131034162;
			
			// aapt resource value: 0x7F050033
			public const int abc_search_view_preferred_height = 2131034163;
			
			// aapt resource value: 0x7F050034
			public const int abc_search_view_preferred_width = 2131034164;
			
			// aapt resource value: 0x7F050035
			public const int abc_seekbar_track_background_height_material = 2131034165;
			
			// aapt resource value: 0x7F050036
			public const int abc_seekbar_track_progress_height_material = 2131034166;
			
			// aapt resource value: 0x7F050037
			public const int abc_select_dialog_padding_start_material = 2131034167;
			
			// aapt resource value: 0x7F050038
			public const int abc_switch_padding = 2131034168;
			
			// aapt resource value: 0x7F050039
			public const int abc_text_size_body_1_material = 2131034169;
			
			// aapt resource value: 0x7F05003A
			public const int abc_text_size_body_2_material = 2131034170;
			
			// aapt resource value: 0x7F05003B
			public const int abc_text_size_button_material = 2131034171;
			
			// aapt resource value: 0x7F05003C
			public const int abc_text_size_caption_material = 2131034172;
			
			// aapt resource value: 0x7F05003D
			public const int abc_text_size_display_1_material = 2131034173;
			
			// aapt resource value: 0x7F05003E
			public const int abc_text_size_display_2_material = 2131034174;
			
			// aapt resource value: 0x7F05003F
			public const int abc_text_size_display_3_material = 2131034175;
			
			// aapt resource value: 0x7F050040
			public const int abc_text_size_display_4_material = 2131034176;
			
			// aapt resource value: 0x7F050041
			public const int abc_text_size_headline_material = 2131034177;
			
			// aapt resource value: 0x7F050042
			public const int abc_text_size_large_material = 2131034178;
			
			// aapt resource value: 0x7F050043
			public const int abc_text_size_medium_material = 2131034179;
			
			// aapt resource value: 0x7F050044
			public const int abc_text_size_menu_header_material = 2131034180;
			
			// aapt resource value: 0x7F050045
			public const int abc_text_size_menu_material = 2131034181;
			
			// aapt resource value: 0x7F050046
			public const int abc_text_size_small_material = 2131034182;
			
			// aapt resource value: 0x7F050047
			public const int abc_text_size_subhead_material = 2131034183;
			
			// aapt resource value: 0x7F050048
			public const int abc_text_size_subtitle_material_toolbar = 2131034184;
			
			// aapt resource value: 0x7F050049
			public const int abc_text_size_title_material = 2131034185;
			
			// aapt resource value: 0x7F05004A
			public const int abc_text_size_title_material_toolbar = 2131034186;
			
			// aapt resource value: 0x7F05004B
			public const int compat_button_inset_horizontal_material = 2131034187;
			
			// aapt resource value: 0x7F05004C
			public const int compat_button_inset_vertical_material = 2131034188;
			
			// aapt resource value: 0x7F05004D
			public const int compat_button_padding_horizontal_material = 2131034189;
			
			// aapt resource value: 0x7F05004E
			public const int compat_button_padding_vertical_material = 2131034190;
			
			// aapt resource value: 0x7F05004F
			public const int compat_control_corner_material = 2131034191;
			
			// aapt resource value: 0x7F050050
			public const int compat_notification_large_icon_max_height = 2131034192;
			
			// aapt resource value: 0x7F050051
			public const int compat_notification_large_icon_max_width = 2131034193;
			
			// aapt resource value: 0x7F050052
			public const int disabled_alpha_material_dark = 2131034194;
			
			// aapt resource value: 0x7F050053
			public const int disabled_alpha_material_light = 2131034195;
			
			// aapt resource value: 0x7F050054
			public const int highlight_alpha_material_colored = 2131034196;
			
			// aapt resource value: 0x7F050055
			public const int highlight_alpha_material_dark = 2131034197;
			
			// aapt resource value: 0x7F050056
			public const int highlight_alpha_material_light = 2131034198;
			
			// aapt resource value: 0x7F050057
			public const int hint_alpha_material_dark = 2131034199;
			
			// aapt resource value: 0x7F050058
			public const int hint_alpha_material_light = 2131034200;
			
			// aapt resource value: 0x7F050059
			public const int hint_pressed_alpha_material_dark = 2131034201;
			
			// aapt resource value: 0x7F05005A
			public const int hint_pressed_alpha_material_light = 2131034202;
			
			// aapt resource value: 0x7F05005B
			public const int notification_action_icon_size = 2131034203;
			
			// aapt resource value: 0x7F05005C
			public const int notification_action_text_size = 2131034204;
			
			// aapt resource value: 0x7F05005D
			public const int notification_big_circle_margin = 2131034205;
			
			// aapt resource value: 0x7F05005E
			public const int notification_content_margin_start = 2131034206;
			
			// aapt resource value: 0x7F05005F
			public const int notification_large_icon_height = 2131034207;
			
			// aapt resource value: 0x7F050060
			public const int notification_large_icon_width = 2131034208;
			
			// aapt resource value: 0x7F050061
			public const int notification_main_column_padding_top = 2131034209;
			
			// aapt resource value: 0x7F050062
			public const int notification_media_narrow_margin = 2131034210;
			
			// aapt resource value: 0x7F050063
			public const int notification_right_icon_size = 2131034211;
			
			// aapt resource value: 0x7F050064
			public const int notification_right_side_padding_top = 2131034212;
			
			// aapt resource value: 0x7F050065
			public const int notification_small_icon_background_padding = 2131034213;
			
			// aapt resource value: 0x7F050066
			public const int notification_small_icon_size_as_large = 2131034214;
			
			// aapt resource value: 0x7F050067
			public const int notification_subtext_size = 2131034215;
			
			// aapt resource value: 0x7F050068
			public const int notification_top_pad = 2131034216;
			
			// aapt resource value: 0x7F050069
			public const int notification_top_pad_large_text = 2131034217;
			
			// aapt resource value: 0x7F05006A
			public const int subtitle_corner_radius = 2131034218;
			
			// aapt resource value: 0x7F05006B
			public const int subtitle_outline_width = 2131034219;
			
			// aapt resource value: 0x7F05006C
			public const int subtitle_shadow_offset = 2131034220;
			
			// aapt resource value: 0x7F05006D
			public const int subtitle_shadow_radius = 2131034221;
			
			// aapt resource value: 0x7F05006E
			public const int tooltip_corner_radius = 2131034222;
			
			// aapt resource value: 0x7F05006F
			public const int tooltip_horizontal_padding = 2131034223;
			
			// aapt resource value: 0x7F050070
			public const int tooltip_margin = 2131034224;
			
			// aapt resource value: 0x7F050071
			public const int tooltip_precise_anchor_extra_offset = 2131034225;
			
			// aapt resource value: 0x7F050072
			public const int tooltip_precise_anchor_threshold = 2131034226;
			
			// aapt resource value: 0x7F050073
			public const int tooltip_vertical_padding = 2131034227;
			
			// aapt resource value: 0x7F050074
			public const int tooltip_y_offset_non_touch = 2131034228;
			
			// aapt resource value: 0x7F050075
			public const int tooltip_y_offset_touch = 2131034229;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7F060000
			public const int abc_ab_share_pack_mtrl_alpha = 2131099648;
			
			// aapt resource value: 0x7F060001
			public const int abc_action_bar_item_background_material = 2131099649;
			
			// aapt resource value: 0x7F060002
			public const int abc_btn_borderless_material = 2131099650;
			
			// aapt resource value: 0x7F060003
			public const int abc_btn_check_material = 2131099651;
			
			// aapt resource value: 0x7F060004
			public const int abc_btn_check_to_on_mtrl_000 = 2131099652;
			
			// aapt resource value: 0x7F060005
			public const int abc_btn_check_to_on_mtrl_015 = 2131099653;
			
			// aapt resource value: 0x7F060006
			public const int abc_btn_colored_material = 2131099654;
			
			// aapt resource value: 0x7F060007
			public const int abc_btn_default_mtrl_shape = 2131099655;
			
			// aapt resource value: 0x7F060008
			public const int abc_btn_radio_material = 2131099656;
			
			// aapt resource value: 0x7F060009
			public const int abc_btn_radio_to_on_mtrl_000 = 2131099657;
			
			// aapt resource value: 0x7F06000A
			public const int abc_btn_radio_to_on_mtrl_015 = 2131099658;
			
			// aapt resource value: 0x7F06000B
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131099659;
			
			// aapt resource value: 0x7F06000C
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131099660;
			
			// aapt resource value: 0x7F06000D
			public const int abc_cab_background_internal_bg = 2131099661;
			
			// aapt resource value: 0x7F06000E
			public const int abc_cab_background_top_material = 2131099662;
			
			// aapt resource value: 0x7F06000F
			public const int abc_cab_background_top_mtrl_alpha = 2131099663;
			
			// aapt resource value: 0x7F060010
			public const int abc_control_background_material = 2131099664;
			
			// aapt resource value: 0x7F060011
			public const int abc_dialog_material_background = 2131099665;
			
			// aapt resource value: 0x7F060012
			public const int abc_edit_text_material = 2131099666;
			
			// aapt resource value: 0x7F060013
			public const int abc_ic_ab_back_material = 2131099667;
			
			// aapt resource value: 0x7F060014
			public const int abc_ic_arrow_drop_right_black_24dp = 2131099668;
			
			// aapt resource value: 0x7F060015
			public const int abc_ic_clear_material = 2131099669;
			
			// aapt resource value: 0x7F060016
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131099670;
			
			// aapt resource value: 0x7F060017
			public const int abc_ic_go_search_api_material = 2131099671;
			
			// aapt resource value: 0x7F060018
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131099672;
			
			// aapt resource value: 0x7F060019
			public const int abc_ic_menu_cut_mtrl_alpha = 2131099673;
			
			// aapt resource value: 0x7F06001A
			public const int abc_ic_menu_overflow_material = 2131099674;
			
			// aapt resource value: 0x7F06001B
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131099675;
			
			// aapt resource value: 0x7F06001C
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131099676;
			
			// aapt resource value: 0x7F06001D
			public const int abc_ic_menu_share_mtrl_alpha = 2131099677;
			
			// aapt resource value: 0x7F06001E
			public const int abc_ic_search_api_material = 2131099678;
			
			// aapt resource value: 0x7F06001F
			public const int abc_ic_star_black_16dp = 2131099679;
			
			// aapt resource value: 0x7F060020
			public const int abc_ic_star_black_36dp = 2131099680;
			
			// aapt resource value: 0x7F060021
			public const int abc_ic_star_black_48dp = 2131099681;
			
			// aapt resource value: 0x7F060022
			public const int abc_ic_star_half_black_16dp = 2131099682;
			
			// aapt resource value: 0x7F060023
			public const int abc_ic_star_half_black_36dp = 2131099683;
			
			// aapt resource value: 0x7F060024
			public const int abc_ic_star_half_black_48dp = 2131099684;
			
			// aapt resource value: 0x7F060025
			public const int abc_ic_voice_search_api_material = 2131099685;
			
			// aapt resource value: 0x7F060026
			public const int abc_item_background_holo_dark = 2131099686;
			
			// aapt resource value: 0x7F060027
			public const int abc_item_background_holo_light = 2131099687;
			
			// aapt resource value: 0x7F060028
			public const int abc_list_divider_material = 2131099688;
			
			// aapt resource value: 0x7F060029
			public const int abc_list_divider_mtrl_alpha = 2131099689;
			
			// aapt resource value: 0x7F06002A
			public const int abc_list_focused_holo = 2131099690;
			
			// aapt resource value: 0x7F06002B
			public const int abc_list_longpressed_holo = 2131099691;
			
			// aapt resource value: 0x7F06002C
			public const int abc_list_pressed_holo_dark = 2131099692;
			
			// aapt resource value: 0x7F06002D
			public const int abc_list_pressed_holo_light = 2131099693;
			
			// aapt resource value: 0x7F06002E
			public const int abc_list_selector_background_transition_holo_dark = 2131099694;
			
			// aapt resource value: 0x7F06002F
			public const int abc_list_selector_background_transition_holo_light = 2131099695;
			
			// aapt resource value: 0x7F060030
			public const int abc_list_selector_disabled_holo_dark = 2131099696;
			
			// aapt resource value: 0x7F060031
			public const int abc_list_selector_disabled_holo_light = 2131099697;
			
			// aapt resource value: 0x7F060032
			public const int abc_list_selector_holo_dark = 2131099698;
			
			// aapt resource value: 0x7F060033
			public const int abc_list_selector_holo_light = 2131099699;
			
			// aapt resource value: 0x7F060034
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131099700;
			
			// aapt resource value: 0x7F060035
			public const int abc_popup_background_mtrl_mult = 2131099701;
			
			// aapt resource value: 0x7F060036
			public const int abc_ratingbar_indicator_material = 2131099702;
			
			// aapt resource value: 0x7F060037
			public const int abc_ratingbar_material = 2131099703;
			
			// aapt resource value: 0x7F060038
			public const int abc_ratingbar_small_material = 2131099704;
			
			// aapt resource value: 0x7F060039
			public const int abc_scrubber_control_off_mtrl_alpha = 2131099705;
			
			// aapt resource value: 0x7F06003A
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131099706;
			
			// aapt resource value: 0x7F06003B
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131099707;
			
			// aapt resource value: 0x7F06003C
			public const int abc_scrubber_primary_mtrl_alpha = 2131099708;
			
			// aapt resource value: 0x7F06003D
			public const int abc_scrubber_track_mtrl_alpha = 2131099709;
			
			// aapt resource value: 0x7F06003E
			public const int abc_seekbar_thumb_material = 2131099710;
			
			// aapt resource value: 0x7F06003F
			public const int abc_seekbar_tick_mark_material = 2131099711;
			
			// aapt resource value: 0x7F060040
			public const int abc_seekbar_track_material = 2131099712;
			
			// aapt resource value: 0x7F060041
			public const int abc_spinner_mtrl_am_alpha = 2131099713;
			
			// aapt resource value: 0x7F060042
			public const int abc_spinner_textfield_background_material = 2131099714;
			
			// aapt resource value: 0x7F060043
			public const int abc_switch_thumb_material = 2131099715;
			
			// aapt resource value: 0x7F060044
			public const int abc_switch_track_mtrl_alpha = 2131099716;
			
			// aapt resource value: 0x7F060045
			public const int abc_tab_indicator_material = 2131099717;
			
			// aapt resource value: 0x7F060046
			public const int abc_tab_indicator_mtrl_alpha = 2131099718;
			
			// aapt resource value: 0x7F06004E
			public const int abc_textfield_activated_mtrl_alpha = 2131099726;
			
			// aapt resource value: 0x7F06004F
			public const int abc_textfield_default_mtrl_alpha = 2131099727;
			
			// aapt resource value: 0x7F060050
			public const int abc_textfield_search_activated_mtrl_alpha = 2131099728;
			
			// aapt resource value: 0x7F060051
			public const int abc_textfield_search_default_mtrl_alpha = 2131099729;
			
			// aapt resource value: 0x7F060052
			public const int abc_textfield_search_material = 2131099730;
			
			// aapt resource value: 0x7F060047
			public const int abc_text_cursor_material = 2131099719;
			
			// aapt resource value: 0x7F060048
			public const int abc_text_select_handle_left_mtrl_dark = 2131099720;
			
			// aapt resource value: 0x7F060049
			public const int abc_text_select_handle_left_mtrl_light = 2131099721;
			
			// aapt resource value: 0x7F06004A
			public const int abc_text_select_handle_middle_mtrl_dark = 2131099722;
			
			// aapt resource value: 0x7F06004B
			public const int abc_text_select_handle_middle_mtrl_light = 2131099723;
			
			// aapt resource value: 0x7F06004C
			public const int abc_text_select_handle_right_mtrl_dark = 2131099724;
			
			// aapt resource value: 0x7F06004D
			public const int abc_text_select_handle_right_mtrl_light = 2131099725;
			
			// aapt resource value: 0x7F060053
			public const int abc_vector_test = 2131099731;
			
			// aapt resource value: 0x7F060054
			public const int AppLogo = 2131099732;
			
			// aapt resource value: 0x7F060055
			public const int AppLogoLarge = 2131099733;
			
			// aapt resource value: 0x7F060056
			public const int apptheme_btn_radio_holo_light = 2131099734;
			
			// aapt resource value: 0x7F060057
			public const int apptheme_btn_radio_off_disabled_focused_holo_light = 2131099735;
			
			// aapt resource value: 0x7F060058
			public const int apptheme_btn_radio_off_disabled_holo_light = 2131099736;
			
			// aapt resource value: 0x7F060059
			public const int apptheme_btn_radio_off_focused_holo_light = 2131099737;
			
			// aapt resource value: 0x7F06005A
			public const int apptheme_btn_radio_off_holo_light = 2131099738;
			
			// aapt resource value: 0x7F06005B
			public const int apptheme_btn_radio_off_pressed_holo_light = 2131099739;
			
			// aapt resource value: 0x7F06005C
			public const int apptheme_btn_radio_on_disabled_focused_holo_light = 2131099740;
			
			// aapt resource value: 0x7F06005D
			public const int apptheme_btn_radio_on_disabled_holo_light = 2131099741;
			
			// aapt resource value: 0x7F06005E
			public const int apptheme_btn_radio_on_focused_holo_light = 2131099742;
			
			// aapt resource value: 0x7F06005F
			public const int apptheme_btn_radio_on_holo_light = 2131099743;
			
			// aapt resource value: 0x7F060060
			public const int apptheme_btn_radio_on_pressed_holo_light = 2131099744;
			
			// aapt resource value: 0x7F060061
			public const int Ascending = 2131099745;
			
			// aapt resource value: 0x7F060062
			public const int BackWhite = 2131099746;
			
			// aapt resource value: 0x7F060063
			public const int BackWhiteAndroid = 2131099747;
			
			// aapt resource value: 0x7F060064
			public const int Batt_05 = 2131099748;
			
			// aapt resource value: 0x7F060065
			public const int Batt_15 = 2131099749;
			
			// aapt resource value: 0x7F060066
			public const int Batt_25 = 2131099750;
			
			// aapt resource value: 0x7F060067
			public const int Batt_35 = 2131099751;
			
			// aapt resource value: 0x7F060068
			public const int Batt_45 = 2131099752;
			
			// aapt resource value: 0x7F060069
			public const int Batt_55 = 2131099753;
			
			// aapt resource value: 0x7F06006A
			public const int Batt_Alarm = 2131099754;
			
			// aapt resource value: 0x7F06006B
			public const int Batt_Icon = 2131099755;
			
			// aapt resource value: 0x7F06006C
			public const int BB50 = 2131099756;
			
			// aapt resource value: 0x7F06006D
			public const int BB51 = 2131099757;
			
			// aapt resource value: 0x7F06006E
			public const int BB52 = 2131099758;
			
			// aapt resource value: 0x7F06006F
			public const int BB53 = 2131099759;
			
			// aapt resource value: 0x7F060070
			public const int BB54 = 2131099760;
			
			// aapt resource value: 0x7F060071
			public const int BB55 = 2131099761;
			
			// aapt resource value: 0x7F060072
			public const int blank = 2131099762;
			
			// aapt resource value: 0x7F060073
			public const int BlueButton = 2131099763;
			
			// aapt resource value: 0x7F060074
			public const int BluethootIcon = 2131099764;
			
			// aapt resource value: 0x7F060075
			public const int BtCalDwn = 2131099765;
			
			// aapt resource value: 0x7F060076
			public const int BtCalUp = 2131099766;
			
			// aapt resource value: 0x7F060077
			public const int BtFieldDwn = 2131099767;
			
			// aapt resource value: 0x7F060078
			public const int BtFieldUp = 2131099768;
			
			// aapt resource value: 0x7F060079
			public const int Burst = 2131099769;
			
			// aapt resource value: 0x7F06007A
			public const int Calibration = 2131099770;
			
			// aapt resource value: 0x7F06007B
			public const int Calibration3 = 2131099771;
			
			// aapt resource value: 0x7F06007C
			public const int CalibrationSmall = 2131099772;
			
			// aapt resource value: 0x7F06007D
			public const int CalibrationType = 2131099773;
			
			// aapt resource value: 0x7F06007E
			public const int CalID = 2131099774;
			
			// aapt resource value: 0x7F06007F
			public const int CalID2 = 2131099775;
			
			// aapt resource value: 0x7F060080
			public const int Caution = 2131099776;
			
			// aapt resource value: 0x7F060081
			public const int Data = 2131099777;
			
			// aapt resource value: 0x7F060082
			public const int Data2 = 2131099778;
			
			// aapt resource value: 0x7F060083
			public const int DataList = 2131099779;
			
			// aapt resource value: 0x7F060084
			public const int Datas = 2131099780;
			
			// aapt resource value: 0x7F060085
			public const int DateAndTimeIcon = 2131099781;
			
			// aapt resource value: 0x7F060086
			public const int DeleteSelected = 2131099782;
			
			// aapt resource value: 0x7F060087
			public const int Descending = 2131099783;
			
			// aapt resource value: 0x7F060088
			public const int DmpAllDown = 2131099784;
			
			// aapt resource value: 0x7F060089
			public const int DmpAllUp = 2131099785;
			
			// aapt resource value: 0x7F06008A
			public const int DmpAvgDown = 2131099786;
			
			// aapt resource value: 0x7F06008B
			public const int DmpAvgUp = 2131099787;
			
			// aapt resource value: 0x7F06008C
			public const int DmpD1Down = 2131099788;
			
			// aapt resource value: 0x7F06008D
			public const int DmpD1Up = 2131099789;
			
			// aapt resource value: 0x7F06008E
			public const int DmpD2Down2 = 2131099790;
			
			// aapt resource value: 0x7F06008F
			public const int DmpD2Up = 2131099791;
			
			// aapt resource value: 0x7F060090
			public const int DmpD3Down2 = 2131099792;
			
			// aapt resource value: 0x7F060091
			public const int DmpD3Up = 2131099793;
			
			// aapt resource value: 0x7F060092
			public const int DmpGridAllDown = 2131099794;
			
			// aapt resource value: 0x7F060093
			public const int DmpGridAllDown1 = 2131099795;
			
			// aapt resource value: 0x7F060094
			public const int DmpGridAllUp = 2131099796;
			
			// aapt resource value: 0x7F060095
			public const int DmpGridAllUp1 = 2131099797;
			
			// aapt resource value: 0x7F060096
			public const int DmpGridDown = 2131099798;
			
			// aapt resource value: 0x7F060097
			public const int DmpGridUp = 2131099799;
			
			// aapt resource value: 0x7F060098
			public const int DmpIDown = 2131099800;
			
			// aapt resource value: 0x7F060099
			public const int DmpIUp = 2131099801;
			
			// aapt resource value: 0x7F06009A
			public const int DownIcon = 2131099802;
			
			// aapt resource value: 0x7F06009C
			public const int DragDown = 2131099804;
			
			// aapt resource value: 0x7F06009D
			public const int DragUp = 2131099805;
			
			// aapt resource value: 0x7F06009B
			public const int Drag_and_Drop_Icon = 2131099803;
			
			// aapt resource value: 0x7F06009E
			public const int EditSelected = 2131099806;
			
			// aapt resource value: 0x7F06009F
			public const int error2 = 2131099807;
			
			// aapt resource value: 0x7F0600A0
			public const int FirstPageIcon = 2131099808;
			
			// aapt resource value: 0x7F0600A1
			public const int ForwardBlackSml = 2131099809;
			
			// aapt resource value: 0x7F0600A2
			public const int ForwardBlueL = 2131099810;
			
			// aapt resource value: 0x7F0600A3
			public const int ForwardGreySml = 2131099811;
			
			// aapt resource value: 0x7F0600A4
			public const int ForwardRedLSml = 2131099812;
			
			// aapt resource value: 0x7F0600A5
			public const int ForwardRedSml = 2131099813;
			
			// aapt resource value: 0x7F0600A6
			public const int ForwardSolridorBlue = 2131099814;
			
			// aapt resource value: 0x7F0600A7
			public const int GreenButton = 2131099815;
			
			// aapt resource value: 0x7F0600A8
			public const int GreenPlay = 2131099816;
			
			// aapt resource value: 0x7F0600A9
			public const int GreenPlay2 = 2131099817;
			
			// aapt resource value: 0x7F0600AA
			public const int GroupCollapse = 2131099818;
			
			// aapt resource value: 0x7F0600AB
			public const int GroupExpander = 2131099819;
			
			// aapt resource value: 0x7F0600AC
			public const int GroupIcon_Android = 2131099820;
			
			// aapt resource value: 0x7F0600AD
			public const int Home = 2131099821;
			
			// aapt resource value: 0x7F0600B1
			public const int Icon = 2131099825;
			
			// aapt resource value: 0x7F0600B2
			public const int Icon2 = 2131099826;
			
			// aapt resource value: 0x7F0600AE
			public const int ic_action_help = 2131099822;
			
			// aapt resource value: 0x7F0600AF
			public const int ic_action_refresh = 2131099823;
			
			// aapt resource value: 0x7F0600B0
			public const int ic_bluetooth_white = 2131099824;
			
			// aapt resource value: 0x7F0600B3
			public const int InstrumentNotSet = 2131099827;
			
			// aapt resource value: 0x7F0600B4
			public const int LanguageAndKeyboardIcon = 2131099828;
			
			// aapt resource value: 0x7F0600B5
			public const int LastPageIcon = 2131099829;
			
			// aapt resource value: 0x7F0600B6
			public const int LightSeperator = 2131099830;
			
			// aapt resource value: 0x7F0600B7
			public const int LogoDpBoxReader = 2131099831;
			
			// aapt resource value: 0x7F0600B8
			public const int LogoDpBoxReader1 = 2131099832;
			
			// aapt resource value: 0x7F0600B9
			public const int LogoDpBoxReader2 = 2131099833;
			
			// aapt resource value: 0x7F0600BA
			public const int LogoSolridor2 = 2131099834;
			
			// aapt resource value: 0x7F0600BB
			public const int LogoSolridor3 = 2131099835;
			
			// aapt resource value: 0x7F0600BC
			public const int Nav = 2131099836;
			
			// aapt resource value: 0x7F0600BD
			public const int Nav2 = 2131099837;
			
			// aapt resource value: 0x7F0600BE
			public const int NextPageIcon = 2131099838;
			
			// aapt resource value: 0x7F0600BF
			public const int notification_action_background = 2131099839;
			
			// aapt resource value: 0x7F0600C0
			public const int notification_bg = 2131099840;
			
			// aapt resource value: 0x7F0600C1
			public const int notification_bg_low = 2131099841;
			
			// aapt resource value: 0x7F0600C2
			public const int notification_bg_low_normal = 2131099842;
			
			// aapt resource value: 0x7F0600C3
			public const int notification_bg_low_pressed = 2131099843;
			
			// aapt resource value: 0x7F0600C4
			public const int notification_bg_normal = 2131099844;
			
			// aapt resource value: 0x7F0600C5
			public const int notification_bg_normal_pressed = 2131099845;
			
			// aapt resource value: 0x7F0600C6
			public const int notification_icon_background = 2131099846;
			
			// aapt resource value: 0x7F0600C7
			public const int notification_template_icon_bg = 2131099847;
			
			// aapt resource value: 0x7F0600C8
			public const int notification_template_icon_low_bg = 2131099848;
			
			// aapt resource value: 0x7F0600C9
			public const int notification_tile_bg = 2131099849;
			
			// aapt resource value: 0x7F0600CA
			public const int notify_panel_notification_icon_bg = 2131099850;
			
			// aapt resource value: 0x7F0600CB
			public const int Play2 = 2131099851;
			
			// aapt resource value: 0x7F0600CC
			public const int PlusBlack = 2131099852;
			
			// aapt resource value: 0x7F0600CD
			public const int PlusBlue = 2131099853;
			
			// aapt resource value: 0x7F0600CE
			public const int PlusBlueL = 2131099854;
			
			// aapt resource value: 0x7F0600CF
			public const int PlusSolridorBlue = 2131099855;
			
			// aapt resource value: 0x7F0600D0
			public const int PrevPageIcon = 2131099856;
			
			// aapt resource value: 0x7F0600D1
			public const int progressbar = 2131099857;
			
			// aapt resource value: 0x7F0600D2
			public const int ProgressBarDmpC = 2131099858;
			
			// aapt resource value: 0x7F0600D3
			public const int QRCode = 2131099859;
			
			// aapt resource value: 0x7F0600D4
			public const int QrCodeIcon = 2131099860;
			
			// aapt resource value: 0x7F0600D5
			public const int QuickReading = 2131099861;
			
			// aapt resource value: 0x7F0600D6
			public const int QuickReading2 = 2131099862;
			
			// aapt resource value: 0x7F0600D7
			public const int RadioButton = 2131099863;
			
			// aapt resource value: 0x7F0600D8
			public const int RChrtDwn = 2131099864;
			
			// aapt resource value: 0x7F0600D9
			public const int RChrtUp = 2131099865;
			
			// aapt resource value: 0x7F0600DA
			public const int ReadytoRunTest = 2131099866;
			
			// aapt resource value: 0x7F0600DB
			public const int RedButton = 2131099867;
			
			// aapt resource value: 0x7F0600DC
			public const int ResetCounter = 2131099868;
			
			// aapt resource value: 0x7F0600DD
			public const int ResetCounterSml = 2131099869;
			
			// aapt resource value: 0x7F0600DE
			public const int ResizingIcon = 2131099870;
			
			// aapt resource value: 0x7F0600DF
			public const int RGidDwn = 2131099871;
			
			// aapt resource value: 0x7F0600E0
			public const int RGidUp = 2131099872;
			
			// aapt resource value: 0x7F0600E1
			public const int RIdDwn = 2131099873;
			
			// aapt resource value: 0x7F0600E2
			public const int RIdUp = 2131099874;
			
			// aapt resource value: 0x7F0600E3
			public const int RiskOfBurst1 = 2131099875;
			
			// aapt resource value: 0x7F0600E4
			public const int RiskOfBurst2 = 2131099876;
			
			// aapt resource value: 0x7F0600E5
			public const int SolridorLogo = 2131099877;
			
			// aapt resource value: 0x7F0600E6
			public const int Save = 2131099878;
			
			// aapt resource value: 0x7F0600E7
			public const int SelectInstrumentIcon = 2131099879;
			
			// aapt resource value: 0x7F0600E8
			public const int SelectProbe = 2131099880;
			
			// aapt resource value: 0x7F0600E9
			public const int SelectProbeIcon = 2131099881;
			
			// aapt resource value: 0x7F0600EA
			public const int SelextInstrument = 2131099882;
			
			// aapt resource value: 0x7F0600EB
			public const int SerialNumberIcon = 2131099883;
			
			// aapt resource value: 0x7F0600EC
			public const int SetCountdownTimer = 2131099884;
			
			// aapt resource value: 0x7F0600ED
			public const int setting = 2131099885;
			
			// aapt resource value: 0x7F0600EF
			public const int setting_small = 2131099887;
			
			// aapt resource value: 0x7F0600EE
			public const int setting_sm_Black = 2131099886;
			
			// aapt resource value: 0x7F0600F0
			public const int Sort = 2131099888;
			
			// aapt resource value: 0x7F0600F1
			public const int SortDescending = 2131099889;
			
			// aapt resource value: 0x7F0600F2
			public const int Stop = 2131099890;
			
			// aapt resource value: 0x7F0600F3
			public const int SwContact2 = 2131099891;
			
			// aapt resource value: 0x7F0600F4
			public const int SwStandard = 2131099892;
			
			// aapt resource value: 0x7F0600F5
			public const int Tests = 2131099893;
			
			// aapt resource value: 0x7F0600F6
			public const int tests_small = 2131099894;
			
			// aapt resource value: 0x7F0600F7
			public const int ThreeDotIcon = 2131099895;
			
			// aapt resource value: 0x7F0600F8
			public const int tooltip_frame_dark = 2131099896;
			
			// aapt resource value: 0x7F0600F9
			public const int tooltip_frame_light = 2131099897;
			
			// aapt resource value: 0x7F0600FA
			public const int TxtBorder = 2131099898;
			
			// aapt resource value: 0x7F0600FB
			public const int UnitsIcon = 2131099899;
			
			// aapt resource value: 0x7F0600FC
			public const int UpIcon = 2131099900;
			
			// aapt resource value: 0x7F0600FD
			public const int WhiteBlank = 2131099901;
			
			// aapt resource value: 0x7F0600FE
			public const int WhitePlus = 2131099902;
			
			// aapt resource value: 0x7F0600FF
			public const int YellowBurst = 2131099903;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
	}
}
#pragma warning restore 1591
