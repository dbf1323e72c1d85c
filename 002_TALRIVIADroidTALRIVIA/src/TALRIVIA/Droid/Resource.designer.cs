#pragma warning disable 1591

namespace TALRIVIA.Droid {
	public partial class Resource {
		
		public partial class Dimension {
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			public const int abc_ab_share_pack_mtrl_alpha = 2131230727;
			
			public const int abc_action_bar_item_background_material = 2131230728;
			
			public const int abc_btn_borderless_material = 2131230729;
			
			public const int abc_btn_check_material = 2131230730;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2131230731;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2131230732;
			
			public const int abc_btn_colored_material = 2131230733;
			
			public const int abc_btn_default_mtrl_shape = 2131230734;
			
			public const int abc_btn_radio_material = 2131230735;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2131230736;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2131230737;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131230738;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131230739;
			
			public const int abc_cab_background_internal_bg = 2131230740;
			
			public const int abc_cab_background_top_material = 2131230741;
			
			public const int abc_cab_background_top_mtrl_alpha = 2131230742;
			
			public const int abc_control_background_material = 2131230743;
			
			public const int abc_dialog_material_background = 2131230744;
			
			public const int abc_edit_text_material = 2131230745;
			
			public const int abc_ic_ab_back_material = 2131230746;
			
			public const int abc_ic_arrow_drop_right_black_24dp = 2131230747;
			
			public const int abc_ic_clear_material = 2131230748;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131230749;
			
			public const int abc_ic_go_search_api_material = 2131230750;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230751;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2131230752;
			
			public const int abc_ic_menu_overflow_material = 2131230753;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230754;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131230755;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2131230756;
			
			public const int abc_ic_search_api_material = 2131230757;
			
			public const int abc_ic_star_black_16dp = 2131230758;
			
			public const int abc_ic_star_black_36dp = 2131230759;
			
			public const int abc_ic_star_black_48dp = 2131230760;
			
			public const int abc_ic_star_half_black_16dp = 2131230761;
			
			public const int abc_ic_star_half_black_36dp = 2131230762;
			
			public const int abc_ic_star_half_black_48dp = 2131230763;
			
			public const int abc_ic_voice_search_api_material = 2131230764;
			
			public const int abc_item_background_holo_dark = 2131230765;
			
			public const int abc_item_background_holo_light = 2131230766;
			
			public const int abc_list_divider_mtrl_alpha = 2131230767;
			
			public const int abc_list_focused_holo = 2131230768;
			
			public const int abc_list_longpressed_holo = 2131230769;
			
			public const int abc_list_pressed_holo_dark = 2131230770;
			
			public const int abc_list_pressed_holo_light = 2131230771;
			
			public const int abc_list_selector_background_transition_holo_dark = 2131230772;
			
			public const int abc_list_selector_background_transition_holo_light = 2131230773;
			
			public const int abc_list_selector_disabled_holo_dark = 2131230774;
			
			public const int abc_list_selector_disabled_holo_light = 2131230775;
			
			public const int abc_list_selector_holo_dark = 2131230776;
			
			public const int abc_list_selector_holo_light = 2131230777;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131230778;
			
			public const int abc_popup_background_mtrl_mult = 2131230779;
			
			public const int abc_ratingbar_indicator_material = 2131230780;
			
			public const int abc_ratingbar_material = 2131230781;
			
			public const int abc_ratingbar_small_material = 2131230782;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2131230783;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230784;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230785;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2131230786;
			
			public const int abc_scrubber_track_mtrl_alpha = 2131230787;
			
			public const int abc_seekbar_thumb_material = 2131230788;
			
			public const int abc_seekbar_tick_mark_material = 2131230789;
			
			public const int abc_seekbar_track_material = 2131230790;
			
			public const int abc_spinner_mtrl_am_alpha = 2131230791;
			
			public const int abc_spinner_textfield_background_material = 2131230792;
			
			public const int abc_switch_thumb_material = 2131230793;
			
			public const int abc_switch_track_mtrl_alpha = 2131230794;
			
			public const int abc_tab_indicator_material = 2131230795;
			
			public const int abc_tab_indicator_mtrl_alpha = 2131230796;
			
			public const int abc_textfield_activated_mtrl_alpha = 2131230804;
			
			public const int abc_textfield_default_mtrl_alpha = 2131230805;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2131230806;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2131230807;
			
			public const int abc_textfield_search_material = 2131230808;
			
			public const int abc_text_cursor_material = 2131230797;
			
			public const int abc_text_select_handle_left_mtrl_dark = 2131230798;
			
			public const int abc_text_select_handle_left_mtrl_light = 2131230799;
			
			public const int abc_text_select_handle_middle_mtrl_dark = 2131230800;
			
			public const int abc_text_select_handle_middle_mtrl_light = 2131230801;
			
			public const int abc_text_select_handle_right_mtrl_dark = 2131230802;
			
			public const int abc_text_select_handle_right_mtrl_light = 2131230803;
			
			public const int abc_vector_test = 2131230809;
			
			public const int app_icon = 2131230810;
			
			public const int avd_hide_password = 2131230811;
			
			public const int avd_show_password = 2131230812;
			
			public const int background = 2131230813;
			
			public const int background_land = 2131230814;
			
			public const int barcode1 = 2131230816;
			
			public const int bar_code_scan128x128 = 2131230815;
			
			public const int bg_wo_create = 2131230817;
			
			public const int border = 2131230818;
			
			public const int button_bg = 2131230819;
			
			public const int button_gradient = 2131230820;
			
			public const int button_grey = 2131230821;
			
			public const int button_red = 2131230822;
			
			public const int check = 2131230823;
			
			public const int checkbox_selector = 2131230824;
			
			public const int close = 2131230825;
			
			public const int common_full_open_on_phone = 2131230826;
			
			public const int common_google_signin_btn_icon_dark = 2131230827;
			
			public const int common_google_signin_btn_icon_dark_focused = 2131230828;
			
			public const int common_google_signin_btn_icon_dark_normal = 2131230829;
			
			public const int common_google_signin_btn_icon_dark_normal_background = 2131230830;
			
			public const int common_google_signin_btn_icon_disabled = 2131230831;
			
			public const int common_google_signin_btn_icon_light = 2131230832;
			
			public const int common_google_signin_btn_icon_light_focused = 2131230833;
			
			public const int common_google_signin_btn_icon_light_normal = 2131230834;
			
			public const int common_google_signin_btn_icon_light_normal_background = 2131230835;
			
			public const int common_google_signin_btn_text_dark = 2131230836;
			
			public const int common_google_signin_btn_text_dark_focused = 2131230837;
			
			public const int common_google_signin_btn_text_dark_normal = 2131230838;
			
			public const int common_google_signin_btn_text_dark_normal_background = 2131230839;
			
			public const int common_google_signin_btn_text_disabled = 2131230840;
			
			public const int common_google_signin_btn_text_light = 2131230841;
			
			public const int common_google_signin_btn_text_light_focused = 2131230842;
			
			public const int common_google_signin_btn_text_light_normal = 2131230843;
			
			public const int common_google_signin_btn_text_light_normal_background = 2131230844;
			
			public const int config = 2131230845;
			
			public const int customBorder = 2131230847;
			
			public const int custom_spinner = 2131230846;
			
			public const int design_bottom_navigation_item_background = 2131230848;
			
			public const int design_fab_background = 2131230849;
			
			public const int design_ic_visibility = 2131230850;
			
			public const int design_ic_visibility_off = 2131230851;
			
			public const int design_password_eye = 2131230852;
			
			public const int design_snackbar_background = 2131230853;
			
			public const int documentImg = 2131230854;
			
			public const int edittext_background = 2131230855;
			
			public const int edittext_background_rounded_left = 2131230856;
			
			public const int edittext_background_rounded_right = 2131230857;
			
			public const int ephi1 = 2131230858;
			
			public const int esc_time_layout_background = 2131230859;
			
			public const int fab_shadow = 2131230860;
			
			public const int fab_shadow_mini = 2131230861;
			
			public const int flame = 2131230862;
			
			public const int frameShadow = 2131230863;
			
			public const int googleg_disabled_color_18 = 2131230864;
			
			public const int googleg_standard_color_18 = 2131230865;
			
			public const int gradient_accordian = 2131230866;
			
			public const int gradient_green = 2131230867;
			
			public const int gradient_green_lighttodark = 2131230868;
			
			public const int gradient_light_greentoblue = 2131230869;
			
			public const int horizontal_line = 2131230870;
			
			public const int hRisk = 2131230871;
			
			public const int hyperlink_underline = 2131230872;
			
			public const int hyperlink_underline_blue = 2131230873;
			
			public const int ic_accept = 2131230874;
			
			public const int ic_action_barcode = 2131230875;
			
			public const int ic_action_equipment = 2131230876;
			
			public const int ic_action_filter = 2131230877;
			
			public const int ic_action_home = 2131230878;
			
			public const int ic_action_list = 2131230879;
			
			public const int ic_action_logout = 2131230880;
			
			public const int ic_action_notification_bell = 2131230881;
			
			public const int ic_action_profile = 2131230882;
			
			public const int ic_action_settings = 2131230883;
			
			public const int ic_action_work_order = 2131230884;
			
			public const int ic_add = 2131230885;
			
			public const int ic_age_of_device = 2131230886;
			
			public const int ic_arrow_down = 2131230887;
			
			public const int ic_attachment = 2131230888;
			
			public const int ic_barcode = 2131230889;
			
			public const int ic_calendar_check = 2131230890;
			
			public const int ic_calendar_flag = 2131230891;
			
			public const int ic_calender = 2131230892;
			
			public const int ic_cancel = 2131230893;
			
			public const int ic_check = 2131230894;
			
			public const int ic_circle_search = 2131230895;
			
			public const int ic_close = 2131230896;
			
			public const int ic_close_black = 2131230897;
			
			public const int ic_config = 2131230898;
			
			public const int ic_control = 2131230899;
			
			public const int ic_control_setting = 2131230900;
			
			public const int ic_create_wo = 2131230901;
			
			public const int ic_create_wo_new = 2131230902;
			
			public const int ic_cross = 2131230903;
			
			public const int ic_date = 2131230904;
			
			public const int ic_download = 2131230905;
			
			public const int ic_talrivia_logo_small = 2131230906;
			
			public const int ic_housing_damage_control = 2131230907;
			
			public const int ic_internet_conn = 2131230908;
			
			public const int ic_launcher = 2131230909;
			
			public const int ic_launcher_background = 2131230910;
			
			public const int ic_launcher_foreground = 2131230911;
			
			public const int ic_location_pin = 2131230912;
			
			public const int ic_logo_circle = 2131230913;
			
			public const int ic_perform_pm = 2131230914;
			
			public const int ic_pin = 2131230915;
			
			public const int ic_profile_edit = 2131230916;
			
			public const int ic_quick_close = 2131230917;
			
			public const int ic_radiogreenchecked = 2131230919;
			
			public const int ic_radiogreenunchecked = 2131230920;
			
			public const int ic_radio_check = 2131230918;
			
			public const int ic_redio_uncheck = 2131230921;
			
			public const int ic_refresh = 2131230922;
			
			public const int ic_reset = 2131230923;
			
			public const int ic_save = 2131230924;
			
			public const int ic_save_add_labour = 2131230925;
			
			public const int ic_save_copy = 2131230926;
			
			public const int ic_search = 2131230927;
			
			public const int ic_search_black_36dp = 2131230928;
			
			public const int ic_search_blue = 2131230929;
			
			public const int ic_setting_tool = 2131230930;
			
			public const int ic_sign = 2131230931;
			
			public const int ic_stop = 2131230932;
			
			public const int ic_sync = 2131230933;
			
			public const int ic_time = 2131230934;
			
			public const int ic_uncheck = 2131230935;
			
			public const int ic_update_additional_info = 2131230936;
			
			public const int ic_username = 2131230937;
			
			public const int ic_watch = 2131230938;
			
			public const int ic_watch_blue = 2131230939;
			
			public const int ic_watch_dotted_border = 2131230940;
			
			public const int ic_white_down_arrow = 2131230941;
			
			public const int ic_white_drop_arrow = 2131230942;
			
			public const int ic_white_drop_right_arrow = 2131230943;
			
			public const int ic_white_right_arrow = 2131230944;
			
			public const int logo = 2131230945;
			
			public const int mdtp_done_background_color = 2131230946;
			
			public const int mdtp_done_background_color_dark = 2131230947;
			
			public const int mdtp_material_button_background = 2131230948;
			
			public const int mdtp_material_button_selected = 2131230949;
			
			public const int navigation_empty_icon = 2131230951;
			
			public const int nav_item_colors = 2131230950;
			
			public const int network_computer = 2131230952;
			
			public const int notification_action_background = 2131230953;
			
			public const int notification_bg = 2131230954;
			
			public const int notification_bg_low = 2131230955;
			
			public const int notification_bg_low_normal = 2131230956;
			
			public const int notification_bg_low_pressed = 2131230957;
			
			public const int notification_bg_normal = 2131230958;
			
			public const int notification_bg_normal_pressed = 2131230959;
			
			public const int notification_icon_background = 2131230960;
			
			public const int notification_template_icon_bg = 2131230961;
			
			public const int notification_template_icon_low_bg = 2131230962;
			
			public const int notification_tile_bg = 2131230963;
			
			public const int notify_panel_notification_icon_bg = 2131230964;
			
			public const int plus = 2131230965;
			
			public const int ProgressBackground = 2131230967;
			
			public const int progress_drawable = 2131230966;
			
			public const int radio_button_green_selector = 2131230968;
			
			public const int radio_button_selected = 2131230969;
			
			public const int radio_button_selector = 2131230970;
			
			public const int radio_button_unselected = 2131230971;
			
			public const int rectanglular_bottom_header_background = 2131230972;
			
			public const int rectangular_header_gradient = 2131230973;
			
			public const int rectangular_white_background_with_grey_border = 2131230974;
			
			public const int Resetfilter = 2131230975;
			
			public const int right_rounded_button_gradient = 2131230976;
			
			public const int right_rounded_corner_background = 2131230977;
			
			public const int right_rounded_gray = 2131230978;
			
			public const int rounded_bottom_corner_white_rectangle = 2131230979;
			
			public const int rounded_bottom_left_header_background = 2131230980;
			
			public const int rounded_bottom_right_header_background = 2131230981;
			
			public const int rounded_corner_dark_grey_background = 2131230983;
			
			public const int rounded_corner_grey_border = 2131230984;
			
			public const int rounded_corner__dark_grey_background = 2131230982;
			
			public const int rounded_dialog_background = 2131230985;
			
			public const int rounded_top_corner_gradient_rectangle = 2131230986;
			
			public const int rounded_top_left_header_gradient = 2131230987;
			
			public const int rounded_top_right_header_gradient = 2131230988;
			
			public const int rtls = 2131230989;
			
			public const int search_box_background = 2131230990;
			
			public const int splash9 = 2131230991;
			
			public const int tooltip_frame_dark = 2131230992;
			
			public const int tooltip_frame_light = 2131230993;
			
			public const int uncheck = 2131230994;
			
			public const int Vendor = 2131230995;
			
			public const int icon = 2131230996;
			
			public const int profile_default_attachment = 2131230997;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		/// <summary>
		/// Style resource ids, using prefix 0x7F0F (2131689472).
		/// </summary>
		public class Style {
			
			public const int FragmentDialogTheme = 2131689472;
			
			public const int MyTheme = 2131689473;
			
			public const int PopUpThemeSignature = 2131689474;
			
			public const int dialog_theam = 2131689475;
			
			public const int down_up_anim = 2131689476;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		/// <summary>
		/// String array resource ids, using prefix 0x7F10 (2131755008).
		/// </summary>
		public class Array {
			
			public const int Search = 2131755008;
			
			public const int compression_array = 2131755009;
			
			public const int day_of_week_array = 2131755010;
			
			public const int retensiondays = 2131755011;
			
			public const int time_array = 2131755012;
			
			public const int wolistcount_array = 2131755013;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		/// <summary>
		/// Colour resource ids, using prefix 0x7F11 (2131820544).
		/// </summary>
		public class Color {
			
			public const int appColor = 2131820544;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
	}
}
#pragma warning restore 1591
