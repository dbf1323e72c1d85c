/*
 * Maps resource names to Android resource identifiers, with one nested class per resource kind:
 * integer values, layouts, menus, mipmaps and strings, plus an Id class with no constants declared
 * here. Code passes these int constants to Android APIs that take a resource id, such as
 * SetContentView(Resource.Layout.Main) or GetString(Resource.String.app_name). Every nested class
 * has a private constructor, so none can be instantiated from outside, and a static constructor
 * that calls ResourceIdManager.UpdateIdValues. The classes share no other state and need no call
 * order. Because every member is const, a read is replaced by its literal at compile time and does
 * not by itself run those static constructors.
 */
using System;
using Java.Lang;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid;

namespace TALRIVIA.Droid {
	public partial class Resource {
		
		public partial class Id {
			
			/// <summary>
			/// Being private, this constructor means Resource.Id can't be instantiated outside its
			/// own body. Being partial, the class merges at compile time with any other declaration
			/// of Resource.Id in the same assembly.
			/// </summary>
			private Id() {
			}
			
			/// <summary>
			/// Runs at most once, the first time a non-const static member of Id is used; since no
			/// instance can be made from outside, that is the only trigger other code can cause.
			/// </summary>
			static Id() {
				// Every nested class repeats this call in its own static constructor, so it runs
				// once for each class that gets initialized, in whatever order code first touches
				// them; nothing here reads a result from it.
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
		}
		
		/// <summary>
		/// Inside Resource the simple name Integer means this class, since a nested type hides the
		/// imported Java.Lang.Integer. Its eleven constants run without gaps from 2131361792 to
		/// 2131361802 in the order declared.
		/// </summary>
		public class Integer {
			
			/// <summary>
			/// Each value here is the id of an integer resource, not the integer itself: pass it to
			/// Resources.GetInteger to read the configured number, so abc_config_activityDefaultDur
			/// gives 2131361792 only as an id, never as a duration.
			/// </summary>
			public const int abc_config_activityDefaultDur = 2131361792;
			
			public const int abc_config_activityShortDur = 2131361793;
			
			public const int app_bar_elevation_anim_duration = 2131361794;
			
			public const int bottom_sheet_slide_duration = 2131361795;
			
			public const int cancel_button_image_alpha = 2131361796;
			
			public const int config_tooltipAnimTime = 2131361797;
			
			public const int design_snackbar_text_max_lines = 2131361798;
			
			/// <summary>
			/// Like its neighbours this is only an id; the version number it names must be read
			/// through Resources.GetInteger rather than compared with 2131361799.
			/// </summary>
			public const int google_play_services_version = 2131361799;
			
			public const int hide_password_duration = 2131361800;
			
			public const int show_password_duration = 2131361801;
			
			public const int status_bar_notification_info_maxnum = 2131361802;
			
			/// <summary>
			/// Reading Integer.hide_password_duration alone does not run this, because const reads
			/// become literals at compile time; only an access that makes the runtime initialize
			/// the type does.
			/// </summary>
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private, so callers reach the constants through the type name, as
			/// Resource.Integer.status_bar_notification_info_maxnum, and never through an instance.
			/// </summary>
			private Integer() {
			}
		}
		
		/// <summary>
		/// Layout ids span 2131427328 (abc_action_bar_title_item) to 2131427526
		/// (workorder_attachments_list). Declaration order is not numeric order here, so code that
		/// walks these values must not assume the next declared name holds the next id.
		/// </summary>
		public class Layout {
			
			/// <summary>
			/// Pass a layout id to SetContentView or LayoutInflater.Inflate to build the view tree
			/// it names; the constant itself carries no layout data.
			/// </summary>
			public const int abc_action_bar_title_item = 2131427328;
			
			public const int abc_action_bar_up_container = 2131427329;
			
			public const int abc_action_bar_view_list_nav_layout = 2131427330;
			
			public const int abc_action_menu_item_layout = 2131427331;
			
			public const int abc_action_menu_layout = 2131427332;
			
			public const int abc_action_mode_bar = 2131427333;
			
			public const int abc_action_mode_close_item_material = 2131427334;
			
			public const int abc_activity_chooser_view = 2131427335;
			
			public const int abc_activity_chooser_view_list_item = 2131427336;
			
			public const int abc_alert_dialog_button_bar_material = 2131427337;
			
			public const int abc_alert_dialog_material = 2131427338;
			
			public const int abc_alert_dialog_title_material = 2131427339;
			
			public const int abc_dialog_title_material = 2131427340;
			
			public const int abc_expanded_menu_layout = 2131427341;
			
			public const int abc_list_menu_item_checkbox = 2131427342;
			
			public const int abc_list_menu_item_icon = 2131427343;
			
			public const int abc_list_menu_item_layout = 2131427344;
			
			public const int abc_list_menu_item_radio = 2131427345;
			
			public const int abc_popup_menu_header_item_layout = 2131427346;
			
			public const int abc_popup_menu_item_layout = 2131427347;
			
			public const int abc_screen_content_include = 2131427348;
			
			public const int abc_screen_simple = 2131427349;
			
			public const int abc_screen_simple_overlay_action_mode = 2131427350;
			
			public const int abc_screen_toolbar = 2131427351;
			
			public const int abc_search_dropdown_item_icons_2line = 2131427352;
			
			public const int abc_search_view = 2131427353;
			
			public const int abc_select_dialog_material = 2131427354;
			
			/// <summary>
			/// AddEquipment (2131427355) and fragment_add_equipment (2131427488) are distinct ids,
			/// so choosing between similar names selects different layouts.
			/// </summary>
			public const int AddEquipment = 2131427355;
			
			public const int AddEquipmentSearch = 2131427356;
			
			public const int AlertDialogTitleLayout = 2131427357;
			
			public const int AttachmentItem = 2131427358;
			
			public const int BarcodePendingWOListItem = 2131427359;
			
			public const int BarcodePendinWOList = 2131427360;
			
			public const int BarcodeScan = 2131427361;
			
			public const int CloseWorkOrderListItem = 2131427362;
			
			public const int ControlScan = 2131427363;
			
			/// <summary>
			/// CreateWorkOrder is 2131427364, while CreateWorkOrders further down is 2131427470;
			/// one trailing letter switches to another layout.
			/// </summary>
			public const int CreateWorkOrder = 2131427364;
			
			public const int Dashboard = 2131427365;
			
			public const int DefaultActionTextDialog = 2131427366;
			
			public const int DefaultActionTextListItem = 2131427367;
			
			public const int design_bottom_navigation_item = 2131427368;
			
			public const int design_bottom_sheet_dialog = 2131427369;
			
			public const int design_layout_snackbar = 2131427370;
			
			public const int design_layout_snackbar_include = 2131427371;
			
			public const int design_layout_tab_icon = 2131427372;
			
			public const int design_layout_tab_text = 2131427373;
			
			public const int design_menu_item_action_area = 2131427374;
			
			public const int design_navigation_item = 2131427375;
			
			public const int design_navigation_item_header = 2131427376;
			
			public const int design_navigation_item_separator = 2131427377;
			
			public const int design_navigation_item_subheader = 2131427378;
			
			public const int design_navigation_menu = 2131427379;
			
			public const int design_navigation_menu_item = 2131427380;
			
			public const int design_text_input_password_icon = 2131427381;
			
			/// <summary>
			/// Here the numbers step out of line: DialogPartStockListLayout is 2131427383, yet
			/// dialog_layout, declared three constants later, holds 2131427382, the value right
			/// after design_text_input_password_icon at 2131427381.
			/// </summary>
			public const int DialogPartStockListLayout = 2131427383;
			
			public const int DialogSelectionLayout = 2131427384;
			
			public const int DialogSettingPasswordLayout = 2131427385;
			
			public const int dialog_layout = 2131427382;
			
			public const int dp_example = 2131427386;
			
			public const int DropdownSelectionDialog = 2131427387;
			
			public const int EditAttachment = 2131427388;
			
			public const int EquipmentList = 2131427389;
			
			public const int EquipmentListItem = 2131427390;
			
			public const int EquipmentListSearchControls = 2131427391;
			
			public const int EquipSearchItem = 2131427392;
			
			public const int FailureWorkOrderListItem = 2131427393;
			
			public const int GenDevInspectionHeader = 2131427394;
			
			public const int GenDevInspectionItem = 2131427395;
			
			public const int Home = 2131427396;
			
			public const int HourActionTextDialog = 2131427397;
			
			public const int HourTextListItem = 2131427398;
			
			public const int HRHourDialog = 2131427399;
			
			public const int HRHourList = 2131427400;
			
			public const int items_view = 2131427401;
			
			public const int LayoutFooter = 2131427402;
			
			/// <summary>
			/// LocationDialogFragment (2131427403) and Location_DialogFragment (2131427471) differ
			/// only by an underscore but name separate layouts.
			/// </summary>
			public const int LocationDialogFragment = 2131427403;
			
			/// <summary>
			/// LocationScan is 2131427404; location_scan lower down is 2131427508, a different id
			/// despite the matching letters.
			/// </summary>
			public const int LocationScan = 2131427404;
			
			public const int Login = 2131427405;
			
			public const int LoginAdfsdata = 2131427406;
			
			public const int Main = 2131427407;
			
			public const int mdtp_date_picker_dialog = 2131427408;
			
			public const int mdtp_date_picker_header_view = 2131427409;
			
			public const int mdtp_date_picker_selected_date = 2131427410;
			
			public const int mdtp_date_picker_view_animator = 2131427411;
			
			public const int mdtp_done_button = 2131427412;
			
			public const int mdtp_time_header_label = 2131427413;
			
			public const int mdtp_time_picker_dialog = 2131427414;
			
			public const int mdtp_time_title_view = 2131427415;
			
			public const int mdtp_year_label_text_view = 2131427416;
			
			public const int MultiSelectLayout = 2131427417;
			
			public const int notification_action = 2131427418;
			
			public const int notification_action_tombstone = 2131427419;
			
			public const int notification_media_action = 2131427420;
			
			public const int notification_media_cancel_action = 2131427421;
			
			public const int notification_template_big_media = 2131427422;
			
			public const int notification_template_big_media_custom = 2131427423;
			
			public const int notification_template_big_media_narrow = 2131427424;
			
			public const int notification_template_big_media_narrow_custom = 2131427425;
			
			public const int notification_template_custom_big = 2131427426;
			
			public const int notification_template_icon_group = 2131427427;
			
			public const int notification_template_lines_media = 2131427428;
			
			public const int notification_template_media = 2131427429;
			
			public const int notification_template_media_custom = 2131427430;
			
			public const int notification_template_part_chronometer = 2131427431;
			
			public const int notification_template_part_time = 2131427432;
			
			public const int OutcomeSelection = 2131427433;
			
			public const int PMTaskItem = 2131427434;
			
			public const int PrioritySettingListItem = 2131427435;
			
			public const int Profile = 2131427436;
			
			public const int ProgressbarWithText = 2131427437;
			
			public const int ProgressDialog = 2131427438;
			
			/// <summary>
			/// ProgressItem (2131427439) and progress_item (2131427511) are separate members, since
			/// C# identifiers are case-sensitive, and each maps to its own layout.
			/// </summary>
			public const int ProgressItem = 2131427439;
			
			public const int RecyclerItemSingleSelect = 2131427440;
			
			public const int sdp_example = 2131427441;
			
			public const int select_dialog_item_material = 2131427442;
			
			public const int select_dialog_multichoice_material = 2131427443;
			
			public const int select_dialog_singlechoice_material = 2131427444;
			
			public const int Settings = 2131427445;
			
			public const int Signature = 2131427446;
			
			public const int SimpleTextboxItem = 2131427447;
			
			public const int Splash = 2131427448;
			
			public const int StoreRestore = 2131427449;
			
			public const int support_simple_spinner_dropdown_item = 2131427450;
			
			public const int TestFragment = 2131427451;
			
			public const int toolbar_main = 2131427452;
			
			public const int tooltip = 2131427453;
			
			public const int UpdateAdditionalInfo = 2131427454;
			
			public const int UpdateEquipment = 2131427455;
			
			public const int UpdateWOFormView = 2131427456;
			
			public const int UpdateWorkorder = 2131427457;
			
			public const int UpdateWOSummaryItem = 2131427458;
			
			public const int ViewAttachment = 2131427459;
			
			public const int WebserviceConfig = 2131427460;
			
			public const int WOListCloseControlsDialog = 2131427461;
			
			public const int WOListFailureControlsDialog = 2131427462;
			
			public const int WOListSearchControls = 2131427463;
			
			public const int WOListSortControls = 2131427464;
			
			/// <summary>
			/// WorkOrdeList (2131427465) and WorkOrderList (2131427466) are adjacent but distinct;
			/// each name, used as it stands, picks its own layout.
			/// </summary>
			public const int WorkOrdeList = 2131427465;
			
			public const int WorkOrderList = 2131427466;
			
			public const int WorkOrderListItem = 2131427467;
			
			public const int WOViewAttachment = 2131427468;
			
			public const int WOViewListAttchamentList = 2131427469;
			
			/// <summary>
			/// From here to the end of the class the ids rise by one per constant, 2131427470
			/// through 2131427526, following declaration order.
			/// </summary>
			public const int CreateWorkOrders = 2131427470;
			
			public const int Location_DialogFragment = 2131427471;
			
			public const int WoListingLayout = 2131427472;
			
			public const int activity_adfs = 2131427473;
			
			public const int activity_config = 2131427474;
			
			public const int activity_login = 2131427475;
			
			public const int activity_main = 2131427476;
			
			public const int add_equipment_attachment_name = 2131427477;
			
			public const int alert_dialog_layout = 2131427478;
			
			public const int barcode_pending_WO_list = 2131427479;
			
			public const int close_control_dialog_layout = 2131427480;
			
			public const int custom_alert_edittext = 2131427481;
			
			public const int custom_progress_dialog_fragment = 2131427482;
			
			public const int default_action_text_dialog_layout = 2131427483;
			
			public const int dialog_search_controls = 2131427484;
			
			public const int equipment_list_layout = 2131427485;
			
			public const int fda_dialog_dropdown = 2131427486;
			
			public const int filer_options_grid_row = 2131427487;
			
			public const int fragment_add_equipment = 2131427488;
			
			public const int fragment_add_equipment_search = 2131427489;
			
			public const int fragment_control_scanner = 2131427490;
			
			public const int fragment_controls_filter = 2131427491;
			
			public const int fragment_edit_attachment = 2131427492;
			
			public const int fragment_hr_hours_recyclerview = 2131427493;
			
			public const int fragment_setting = 2131427494;
			
			public const int fragment_signature = 2131427495;
			
			public const int fragment_test = 2131427496;
			
			public const int fragment_update_equipment = 2131427497;
			
			public const int homeFragmentLayout = 2131427498;
			
			public const int hour_action_text_dialog_layout = 2131427499;
			
			public const int item_cardview_close_workorderlist = 2131427500;
			
			public const int item_cardview_update_wo = 2131427501;
			
			public const int layout_servicearea_spinner_item = 2131427502;
			
			public const int layout_updateAdditionalinformation = 2131427503;
			
			public const int list_adapter = 2131427504;
			
			public const int list_item_service_areas = 2131427505;
			
			public const int list_item_work_orders = 2131427506;
			
			public const int listview_equip_search = 2131427507;
			
			public const int location_scan = 2131427508;
			
			public const int pending_workorder_grid_row = 2131427509;
			
			public const int profile_info_fragment = 2131427510;
			
			public const int progress_item = 2131427511;
			
			public const int row_equipment = 2131427512;
			
			public const int row_failure_WOList = 2131427513;
			
			public const int row_hoursaction_detail = 2131427514;
			
			public const int row_hr_hours = 2131427515;
			
			public const int row_priority_settings = 2131427516;
			
			public const int row_string_view = 2131427517;
			
			public const int spinner_digital_service_area_item = 2131427518;
			
			public const int spinner_item = 2131427519;
			
			public const int store_restore_dialog = 2131427520;
			
			public const int testPopUp = 2131427521;
			
			public const int update_workorder = 2131427522;
			
			public const int view_attachment_fragment = 2131427523;
			
			public const int wo_list_sort_controls_dialog = 2131427524;
			
			public const int wolistfailurecontrolsdialogfragment = 2131427525;
			
			public const int workorder_attachments_list = 2131427526;
			
			/// <summary>
			/// This is the same initialization hook as in the other nested classes. It fires when
			/// Layout is first initialized, not on reads like Resource.Layout.Main, which compile
			/// to the literal 2131427407.
			/// </summary>
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Blocks instances from outside; every member is a const reached through
			/// Resource.Layout.
			/// </summary>
			private Layout() {
			}
		}
		
		/// <summary>
		/// Ten menu ids, 2131492864 to 2131492873, one apart in declaration order. Inflate one with
		/// MenuInflater.Inflate inside an options-menu callback to fill an IMenu.
		/// </summary>
		public class Menu {
			
			public const int bottom_navigation = 2131492864;
			
			public const int menu_toolbar = 2131492865;
			
			public const int toolbar_menu_add_equipment = 2131492866;
			
			public const int toolbar_menu_home = 2131492867;
			
			public const int toolbar_menu_profile = 2131492868;
			
			public const int toolbar_menu_work_orders = 2131492869;
			
			public const int menu_equipment = 2131492870;
			
			public const int menu_main = 2131492871;
			
			/// <summary>
			/// search names a menu resource; the String class has search_menu_title but no constant
			/// named search, so Resource.String.search would not compile.
			/// </summary>
			public const int search = 2131492872;
			
			public const int settings_home_profile_icon = 2131492873;
			
			/// <summary>
			/// Runs before the first non-const static use of Menu; with only consts and a private
			/// constructor, plain id reads leave it unrun.
			/// </summary>
			static Menu() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		/// <summary>
		/// Mipmap declares Icon (2131558401) before ic_config (2131558400), so its two values also
		/// do not follow declaration order.
		/// </summary>
		public class Mipmap {
			
			public const int Icon = 2131558401;
			
			public const int ic_config = 2131558400;
			
			static Mipmap() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		/// <summary>
		/// Within Resource the simple name String means this class, hiding both System.String and
		/// Java.Lang.String from the using directives. The fields' int keyword is unaffected and
		/// still means System.Int32, but code inside Resource that needs text must write string or
		/// System.String.
		/// </summary>
		public class String {
			
			/// <summary>
			/// Turn a string id into text with Context.GetString or Resources.GetString; formatting
			/// or concatenating the int gives the number, e.g. 2131623983, not the text.
			/// </summary>
			public const int abc_action_bar_home_description = 2131623983;
			
			public const int abc_action_bar_home_description_format = 2131623984;
			
			public const int abc_action_bar_home_subtitle_description_format = 2131623985;
			
			public const int abc_action_bar_up_description = 2131623986;
			
			public const int abc_action_menu_overflow_description = 2131623987;
			
			public const int abc_action_mode_done = 2131623988;
			
			public const int abc_activitychooserview_choose_application = 2131623990;
			
			public const int abc_activity_chooser_view_see_all = 2131623989;
			
			public const int abc_capital_off = 2131623991;
			
			public const int abc_capital_on = 2131623992;
			
			public const int abc_font_family_body_1_material = 2131623993;
			
			public const int abc_font_family_body_2_material = 2131623994;
			
			public const int abc_font_family_button_material = 2131623995;
			
			public const int abc_font_family_caption_material = 2131623996;
			
			public const int abc_font_family_display_1_material = 2131623997;
			
			public const int abc_font_family_display_2_material = 2131623998;
			
			public const int abc_font_family_display_3_material = 2131623999;
			
			public const int abc_font_family_display_4_material = 2131624000;
			
			public const int abc_font_family_headline_material = 2131624001;
			
			public const int abc_font_family_menu_material = 2131624002;
			
			public const int abc_font_family_subhead_material = 2131624003;
			
			public const int abc_font_family_title_material = 2131624004;
			
			public const int abc_searchview_description_clear = 2131624006;
			
			public const int abc_searchview_description_query = 2131624007;
			
			public const int abc_searchview_description_search = 2131624008;
			
			public const int abc_searchview_description_submit = 2131624009;
			
			public const int abc_searchview_description_voice = 2131624010;
			
			public const int abc_search_hint = 2131624005;
			
			public const int abc_shareactionprovider_share_with = 2131624011;
			
			public const int abc_shareactionprovider_share_with_application = 2131624012;
			
			public const int abc_toolbar_collapse_description = 2131624013;
			
			public const int accepted = 2131624014;
			
			/// <summary>
			/// The upper-case names and _url hold the lowest values in this class, from 2131623936
			/// for ACTION_LABEL up to 2131623982 for _url. That is below
			/// abc_action_bar_home_description at 2131623983, even though they are declared among
			/// the lower-case names.
			/// </summary>
			public const int ACTION_LABEL = 2131623936;
			
			public const int addEquipment = 2131624015;
			
			public const int appbar_scrolling_view_behavior = 2131624017;
			
			public const int app_name = 2131624016;
			
			public const int area_prompt = 2131624018;
			
			public const int asset = 2131624019;
			
			public const int asset_number = 2131624020;
			
			/// <summary>
			/// assignedpending (2131624022) is declared before assigned_eng (2131624021), another
			/// spot where declaration order and numeric order part.
			/// </summary>
			public const int assignedpending = 2131624022;
			
			public const int assigned_eng = 2131624021;
			
			public const int ASS_ENGG_LABEL = 2131623937;
			
			public const int AVRAGE_LABEL = 2131623938;
			
			public const int barCodeScan = 2131624023;
			
			public const int BILLABLE_LABEL = 2131623939;
			
			public const int BILLIBG_CODE_LABEL = 2131623940;
			
			public const int bottom_sheet_behavior = 2131624024;
			
			public const int btnGo = 2131624025;
			
			public const int category = 2131624026;
			
			public const int character_counter_pattern = 2131624027;
			
			public const int common_google_play_services_enable_button = 2131624028;
			
			public const int common_google_play_services_enable_text = 2131624029;
			
			public const int common_google_play_services_enable_title = 2131624030;
			
			public const int common_google_play_services_install_button = 2131624031;
			
			public const int common_google_play_services_install_text = 2131624032;
			
			public const int common_google_play_services_install_title = 2131624033;
			
			public const int common_google_play_services_notification_ticker = 2131624034;
			
			public const int common_google_play_services_unknown_issue = 2131624035;
			
			public const int common_google_play_services_unsupported_text = 2131624036;
			
			public const int common_google_play_services_update_button = 2131624037;
			
			public const int common_google_play_services_update_text = 2131624038;
			
			public const int common_google_play_services_update_title = 2131624039;
			
			public const int common_google_play_services_updating_text = 2131624040;
			
			public const int common_google_play_services_wear_update_text = 2131624041;
			
			public const int common_open_on_phone = 2131624042;
			
			public const int common_signin_button_text = 2131624043;
			
			public const int common_signin_button_text_long = 2131624044;
			
			public const int COMPONENT_LABEL = 2131623941;
			
			public const int compression = 2131624045;
			
			public const int control = 2131624046;
			
			public const int CONTROL_LABEL = 2131623942;
			
			public const int control_number = 2131624047;
			
			public const int control_serial = 2131624048;
			
			public const int create_wo = 2131624049;
			
			public const int custodian = 2131624050;
			
			public const int date_and_time = 2131624051;
			
			public const int dayofweek = 2131624052;
			
			public const int DEFAULT_TESTER_LABEL = 2131623943;
			
			public const int department = 2131624053;
			
			public const int DEPARTMENT_LABEL = 2131623944;
			
			public const int device_inclusion = 2131624054;
			
			public const int DOWNTIME_LABEL = 2131623945;
			
			public const int DPC_CODE_LABEL = 2131623946;
			
			public const int due_after = 2131624055;
			
			public const int due_date = 2131624056;
			
			public const int DUE_DATE_LABEL = 2131623947;
			
			public const int eq2type = 2131624057;
			
			public const int equipment_text = 2131624059;
			
			public const int eq_type = 2131624058;
			
			public const int EQ_TYPE_LABEL = 2131623948;
			
			public const int estHours = 2131624060;
			
			public const int EST_HOUR_LABEL = 2131623949;
			
			public const int failuresubcode = 2131624061;
			
			public const int FAILURE_SUBCODE_LABEL = 2131623950;
			
			public const int fcm_fallback_notification_channel_label = 2131624062;
			
			/// <summary>
			/// This is the id of a string resource; the sender value it names comes from GetString,
			/// not from the number 2131624063.
			/// </summary>
			public const int gcm_defaultSenderId = 2131624063;
			
			public const int google_storage_bucket = 2131624064;
			
			public const int gs1_udi = 2131624065;
			
			public const int hint_search = 2131624066;
			
			public const int home = 2131624067;
			
			public const int HOSPITAL_LABEL = 2131623951;
			
			public const int HOURS_LABEL = 2131623952;
			
			public const int initials = 2131624068;
			
			public const int INITIALS_LABEL = 2131623953;
			
			public const int invalid_url_msg = 2131624069;
			
			/// <summary>
			/// issueDate (2131624070), issue_date (2131624071) and ISSUE_DATE_LABEL (2131623954)
			/// are three separate ids; picking one of them by name chooses which string is shown.
			/// </summary>
			public const int issueDate = 2131624070;
			
			public const int issue_date = 2131624071;
			
			public const int ISSUE_DATE_LABEL = 2131623954;
			
			public const int LABOR_ENG_LABEL = 2131623955;
			
			public const int LABOR_LABEL = 2131623956;
			
			public const int LABOR_LUMP_SUM_LABEL = 2131623957;
			
			public const int labor_start_date = 2131624072;
			
			public const int LABOR_START_DATE_TIME_LABEL = 2131623958;
			
			public const int last_inspection_date = 2131624073;
			
			public const int library_name = 2131624074;
			
			public const int LINE_OF_SERVICE_LABEL = 2131623959;
			
			public const int location = 2131624075;
			
			public const int LOCATION_LABEL = 2131623960;
			
			public const int login = 2131624076;
			
			public const int logout = 2131624077;
			
			public const int manufacturer = 2131624078;
			
			public const int mdtp_ampm_circle_radius_multiplier = 2131624079;
			
			public const int mdtp_cancel = 2131624080;
			
			public const int mdtp_circle_radius_multiplier = 2131624081;
			
			public const int mdtp_circle_radius_multiplier_24HourMode = 2131624082;
			
			public const int mdtp_date_v1_monthyear = 2131624083;
			
			public const int mdtp_day_of_week_label_typeface = 2131624084;
			
			public const int mdtp_day_picker_description = 2131624085;
			
			public const int mdtp_deleted_key = 2131624086;
			
			public const int mdtp_done_label = 2131624087;
			
			public const int mdtp_hour_picker_description = 2131624088;
			
			public const int mdtp_item_is_selected = 2131624089;
			
			public const int mdtp_minute_picker_description = 2131624090;
			
			public const int mdtp_numbers_radius_multiplier_inner = 2131624091;
			
			public const int mdtp_numbers_radius_multiplier_normal = 2131624092;
			
			public const int mdtp_numbers_radius_multiplier_outer = 2131624093;
			
			public const int mdtp_ok = 2131624094;
			
			public const int mdtp_radial_numbers_typeface = 2131624095;
			
			public const int mdtp_sans_serif = 2131624096;
			
			public const int mdtp_second_picker_description = 2131624097;
			
			/// <summary>
			/// mdtp_selection_radius_multiplier holds 2131624103 but is declared ahead of
			/// mdtp_select_day at 2131624098; the five select constants fill 2131624098 to
			/// 2131624102 between them.
			/// </summary>
			public const int mdtp_selection_radius_multiplier = 2131624103;
			
			public const int mdtp_select_day = 2131624098;
			
			public const int mdtp_select_hours = 2131624099;
			
			public const int mdtp_select_minutes = 2131624100;
			
			public const int mdtp_select_seconds = 2131624101;
			
			public const int mdtp_select_year = 2131624102;
			
			public const int mdtp_text_size_multiplier_inner = 2131624104;
			
			public const int mdtp_text_size_multiplier_normal = 2131624105;
			
			public const int mdtp_text_size_multiplier_outer = 2131624106;
			
			public const int mdtp_time_placeholder = 2131624107;
			
			public const int mdtp_time_separator = 2131624108;
			
			public const int mdtp_year_picker_description = 2131624109;
			
			public const int mobile_enterprise = 2131624110;
			
			public const int model = 2131624111;
			
			public const int modelFilter = 2131624112;
			
			public const int notes = 2131624113;
			
			public const int OLD_LOCATION_LABEL = 2131623961;
			
			public const int ownership = 2131624114;
			
			public const int part = 2131624115;
			
			public const int PART_LABEL = 2131623962;
			
			public const int PART_LUMP_SUM_LABEL = 2131623963;
			
			public const int password = 2131624116;
			
			public const int password_toggle_content_description = 2131624117;
			
			public const int path_password_eye = 2131624118;
			
			public const int path_password_eye_mask_strike_through = 2131624119;
			
			public const int path_password_eye_mask_visible = 2131624120;
			
			public const int path_password_strike_through = 2131624121;
			
			public const int pending = 2131624122;
			
			public const int po = 2131624123;
			
			public const int PO_LABEL = 2131623964;
			
			public const int PREMIUM_LABEL = 2131623965;
			
			public const int priority = 2131624124;
			
			public const int PRIORITY_LABEL = 2131623966;
			
			public const int procedure = 2131624125;
			
			public const int procedureno = 2131624126;
			
			public const int Procedure_LABEL = 2131623967;
			
			public const int profile = 2131624127;
			
			public const int purchase_price = 2131624128;
			
			public const int quantity = 2131624129;
			
			public const int QUANTITY_LABEL = 2131623968;
			
			public const int radio_option_dont_update_location = 2131624130;
			
			public const int radio_option_update_location = 2131624131;
			
			public const int requester = 2131624133;
			
			public const int REQUESTER_LABEL = 2131623969;
			
			public const int REQUEST_LABEL = 2131623970;
			
			/// <summary>
			/// request_text (2131624132) is declared after requester (2131624133) and the two
			/// upper-case request labels, yet holds the smallest of those four values.
			/// </summary>
			public const int request_text = 2131624132;
			
			public const int retention = 2131624134;
			
			public const int sa = 2131624135;
			
			public const int save = 2131624136;
			
			public const int scanControl = 2131624137;
			
			public const int scanLocation = 2131624138;
			
			public const int scheduled_by_date = 2131624140;
			
			public const int schedule_date = 2131624139;
			
			public const int search_menu_title = 2131624141;
			
			public const int serial = 2131624142;
			
			public const int serviceArea = 2131624143;
			
			public const int service_date = 2131624144;
			
			public const int speciality = 2131624145;
			
			public const int SPECIALITY_LABEL = 2131623971;
			
			public const int specific = 2131624146;
			
			public const int START_DATE_TIME_LABEL = 2131623972;
			
			public const int status = 2131624147;
			
			public const int status_bar_notification_info_overflow = 2131624148;
			
			public const int STATUS_DATE_LABEL = 2131623973;
			
			public const int STATUS_LABEL = 2131623974;
			
			public const int storageLocation = 2131624149;
			
			public const int STORAGE_LOCATION_LABEL = 2131623975;
			
			public const int supplier = 2131624150;
			
			public const int TESTER_CONTROL_LABEL = 2131623976;
			
			public const int txt_completion = 2131624151;
			
			public const int txt_escalation = 2131624152;
			
			public const int txt_response = 2131624153;
			
			public const int UPDATE_EQUIPMENT_LOCATION_DEPARTMENT_LABEL = 2131623977;
			
			public const int u_workorder = 2131624154;
			
			public const int username = 2131624155;
			
			public const int warranty = 2131624156;
			
			public const int welcome_msg = 2131624157;
			
			/// <summary>
			/// wo is 2131624158 and wolistcount 2131624160; the value between them, 2131624159,
			/// belongs to wo_type, declared further down.
			/// </summary>
			public const int wo = 2131624158;
			
			public const int wolistcount = 2131624160;
			
			public const int wonumber = 2131624161;
			
			public const int workOrders = 2131624162;
			
			public const int work_order_notes = 2131624163;
			
			public const int work_order_type = 2131624164;
			
			public const int wotype = 2131624165;
			
			public const int WOTYPE_LABEL = 2131623978;
			
			public const int WO_CODE_LABEL = 2131623979;
			
			public const int WO_LABEL = 2131623980;
			
			public const int wo_type = 2131624159;
			
			public const int WO_TYPE_LABEL = 2131623981;
			
			/// <summary>
			/// _url closes the upper block at 2131623982; the next number, 2131623983, starts the
			/// abc_ names at the top of the class.
			/// </summary>
			public const int _url = 2131623982;
			
			/// <summary>
			/// Like the other static constructors, this one is not reached by const reads such as
			/// Resource.String.app_name. Consts compiled into another assembly also keep the value
			/// they had when that assembly was built, whatever this class later declares.
			/// </summary>
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private, so String is used only as a container of ids through Resource.String and
			/// never instantiated from outside.
			/// </summary>
			private String() {
			}
		}
	}
}
