#pragma warning disable 1591

namespace TALRIVIA.Droid
{
	public partial class Resource
	{
		
		public partial class Id
		{
			
			public const int action = 2131296295;
			
			public const int action0 = 2131296296;
			
			public const int actions = 2131296315;
			
			public const int action_bar = 2131296297;
			
			public const int action_bar_activity_content = 2131296298;
			
			public const int action_bar_container = 2131296299;
			
			public const int action_bar_root = 2131296300;
			
			public const int action_bar_spinner = 2131296301;
			
			public const int action_bar_subtitle = 2131296302;
			
			public const int action_bar_title = 2131296303;
			
			public const int action_container = 2131296304;
			
			public const int action_context_bar = 2131296305;
			
			public const int action_divider = 2131296306;
			
			public const int action_image = 2131296307;
			
			public const int action_menu_divider = 2131296308;
			
			public const int action_menu_presenter = 2131296309;
			
			public const int action_mode_bar = 2131296310;
			
			public const int action_mode_bar_stub = 2131296311;
			
			public const int action_mode_close_button = 2131296312;
			
			public const int action_text = 2131296313;
			
			public const int action_text_rl = 2131296314;
			
			public const int activity_chooser_view_content = 2131296316;
			
			public const int activity_main = 2131296317;
			
			public const int @add = 2131296318;
			
			public const int adjust_height = 2131296319;
			
			public const int adjust_width = 2131296320;
			
			public const int age_of_device = 2131296321;
			
			public const int alertTitle = 2131296322;
			
			public const int all = 2131296323;
			
			public const int ALT = 2131296256;
			
			public const int always = 2131296324;
			
			public const int ampm_hitspace = 2131296325;
			
			public const int ampm_label = 2131296326;
			
			public const int animator = 2131296327;
			
			public const int AppDataStorage = 2131296257;
			
			public const int AssetNumber = 2131296258;
			
			public const int asset_layout = 2131296328;
			
			public const int asset_ll = 2131296329;
			
			public const int @async = 2131296330;
			
			public const int attachment = 2131296331;
			
			public const int auto = 2131296332;
			
			public const int basic = 2131296333;
			
			public const int beginning = 2131296334;
			
			public const int blocking = 2131296335;
			
			public const int bottom = 2131296336;
			
			public const int bottombar = 2131296339;
			
			public const int bottom_fragment_container = 2131296337;
			
			public const int bottom_navigation_bar12 = 2131296338;
			
			public const int btnbarcode = 2131296412;
			
			public const int btnbarcodeAsset = 2131296413;
			
			public const int btnbarcodeSerial = 2131296414;
			
			public const int btnCancel = 2131296340;
			
			public const int btnCancelAdditionalInfo = 2131296341;
			
			public const int btnCancelCreateWODetails = 2131296342;
			
			public const int btnControl = 2131296343;
			
			public const int btnCreateWO = 2131296344;
			
			public const int btnDelete = 2131296345;
			
			public const int btnDueDate = 2131296346;
			
			public const int btnDueEndDate = 2131296347;
			
			public const int btnDueStartDate = 2131296348;
			
			public const int btnDueTime = 2131296349;
			
			public const int btnEqSaveCopy = 2131296350;
			
			public const int btnEquipmentCancel = 2131296353;
			
			public const int btnEquipmentSave = 2131296354;
			
			public const int btnEquipSearch = 2131296351;
			
			public const int btnEquipSearchClose = 2131296352;
			
			public const int btnGo = 2131296355;
			
			public const int btnGoToControlScan = 2131296356;
			
			public const int btnIncomingInspection = 2131296357;
			
			public const int btnIssueDate = 2131296358;
			
			public const int btnIssueEndDate = 2131296359;
			
			public const int btnIssueStartDate = 2131296360;
			
			public const int btnIssueTime = 2131296361;
			
			public const int btnLaborStartDate = 2131296362;
			
			public const int btnLaborStartTime = 2131296363;
			
			public const int btnLocation = 2131296364;
			
			public const int btnLocationclick = 2131296365;
			
			public const int btnNext = 2131296366;
			
			public const int btnOk = 2131296367;
			
			public const int btnOpenFolder = 2131296368;
			
			public const int btnPrevious = 2131296369;
			
			public const int btnQuickClose = 2131296370;
			
			public const int btnReset = 2131296371;
			
			public const int btnRoom = 2131296372;
			
			public const int btnSave = 2131296373;
			
			public const int btnSaveAdditionalInfo = 2131296374;
			
			public const int btnSaveCloseWO = 2131296375;
			
			public const int btnSaveDeclineLayout = 2131296376;
			
			public const int btnSaveLocation = 2131296377;
			
			public const int btnSaveProfile = 2131296378;
			
			public const int btnScanBarCode = 2131296379;
			
			public const int btnSearch = 2131296380;
			
			public const int btnSearchCancel = 2131296381;
			
			public const int btnSearchControl = 2131296382;
			
			public const int btnSearchHistory = 2131296383;
			
			public const int btnSearchRefresh = 2131296384;
			
			public const int btnSerialScan = 2131296385;
			
			public const int btnServiceStartDate = 2131296386;
			
			public const int btnSignatureClose = 2131296387;
			
			public const int btnSignatureSave = 2131296388;
			
			public const int btnStartDate = 2131296389;
			
			public const int btnStartTime = 2131296390;
			
			public const int btnStatusDate = 2131296391;
			
			public const int btnStatusEndDate = 2131296392;
			
			public const int btnStatusStartDate = 2131296393;
			
			public const int btnStatusTime = 2131296394;
			
			public const int btnStopHour = 2131296395;
			
			public const int btnStore = 2131296396;
			
			public const int btnUDIScan = 2131296397;
			
			public const int btnUpdateWOCancel = 2131296398;
			
			public const int btnUpdateWOSave = 2131296399;
			
			public const int btn_add_equip_purchase_date = 2131296401;
			
			public const int btn_add_equip_schedule_date = 2131296402;
			
			public const int btn_add_equip_servicedate = 2131296403;
			
			public const int btn_add_equip_warranty = 2131296404;
			
			public const int btn_create_equipment = 2131296405;
			
			public const int btn_create_wo = 2131296406;
			
			public const int btn_editimg_save = 2131296407;
			
			public const int btn_login = 2131296408;
			
			public const int btn_settings_save = 2131296409;
			
			public const int btn_wo_issue_date = 2131296410;
			
			public const int btn_wo_issue_time = 2131296411;
			
			public const int btn__save = 2131296400;
			
			public const int buttonPanel = 2131296415;
			
			public const int buttons = 2131296416;
			
			public const int cameraView = 2131296417;
			
			public const int cancel = 2131296418;
			
			public const int cancel_action = 2131296419;
			
			public const int card = 2131296420;
			
			public const int cbAssignedEngg = 2131296421;
			
			public const int cbMarkShared = 2131296422;
			
			public const int cb_listfilter_Action = 2131296423;
			
			public const int cb_listfilter_asset_no = 2131296425;
			
			public const int cb_listfilter_assgn_engg = 2131296426;
			
			public const int cb_listfilter_category_name = 2131296427;
			
			public const int cb_listfilter_custodian = 2131296428;
			
			public const int cb_listfilter_dept = 2131296429;
			
			public const int cb_listfilter_due_date = 2131296430;
			
			public const int cb_listfilter_eqtype = 2131296431;
			
			public const int cb_listfilter_issuedate = 2131296432;
			
			public const int cb_listfilter_labor_eng = 2131296433;
			
			public const int cb_listfilter_labor_start_date = 2131296434;
			
			public const int cb_listfilter_last_inspection_date = 2131296435;
			
			public const int cb_listfilter_location = 2131296436;
			
			public const int cb_listfilter_manufacturer = 2131296437;
			
			public const int cb_listfilter_model = 2131296438;
			
			public const int cb_listfilter_model_name = 2131296439;
			
			public const int cb_listfilter_ownershp = 2131296440;
			
			public const int cb_listfilter_priority = 2131296441;
			
			public const int cb_listfilter_reqtext = 2131296442;
			
			public const int cb_listfilter_sa = 2131296443;
			
			public const int cb_listfilter_Serial = 2131296424;
			
			public const int cb_listfilter_specific = 2131296444;
			
			public const int cb_listfilter_status = 2131296445;
			
			public const int cb_listfilter_status_date = 2131296446;
			
			public const int cb_listfilter_wotype = 2131296447;
			
			public const int cb_wo_create = 2131296448;
			
			public const int center = 2131296449;
			
			public const int center_horizontal = 2131296450;
			
			public const int center_vertical = 2131296451;
			
			public const int center_view = 2131296452;
			
			public const int chains = 2131296453;
			
			public const int checkAsset = 2131296454;
			
			public const int checkbox = 2131296460;
			
			public const int checkEqtype = 2131296455;
			
			public const int checkLocation = 2131296456;
			
			public const int checkManufacturer = 2131296457;
			
			public const int checkModel = 2131296458;
			
			public const int checkSerial = 2131296459;
			
			public const int child_ll = 2131296461;
			
			public const int ChkAccepted = 2131296260;
			
			public const int ChkAssigned = 2131296261;
			
			public const int ChkCompleted = 2131296262;
			
			public const int ChkHrHour = 2131296263;
			
			public const int chkselect = 2131296463;
			
			public const int chk_compress = 2131296462;
			
			public const int chronometer = 2131296464;
			
			public const int clip_horizontal = 2131296465;
			
			public const int clip_vertical = 2131296466;
			
			public const int close = 2131296467;
			
			public const int close_wo_info_rl = 2131296468;
			
			public const int collapseActionView = 2131296469;
			
			public const int completed_action = 2131296470;
			
			public const int container = 2131296471;
			
			public const int contentPanel = 2131296472;
			
			public const int content_frame = 2131296473;
			
			public const int ControlNumber = 2131296264;
			
			public const int control_ll = 2131296474;
			
			public const int coordinator = 2131296475;
			
			public const int coordinator_layout = 2131296476;
			
			public const int CTRL = 2131296259;
			
			public const int custom = 2131296477;
			
			public const int customPanel = 2131296478;
			
			public const int dark = 2131296479;
			
			public const int date_ll = 2131296480;
			
			public const int date_picker_day = 2131296481;
			
			public const int date_picker_header = 2131296482;
			
			public const int date_picker_month = 2131296483;
			
			public const int date_picker_month_and_day = 2131296484;
			
			public const int date_picker_year = 2131296485;
			
			public const int day_ll = 2131296486;
			
			public const int day_picker_selected_date_layout = 2131296487;
			
			public const int decline_reason = 2131296488;
			
			public const int decline_reason_txt = 2131296489;
			
			public const int decor_content_parent = 2131296490;
			
			public const int default_activity_button = 2131296491;
			
			public const int department = 2131296492;
			
			public const int dept_layout = 2131296493;
			
			public const int dept_ll = 2131296494;
			
			public const int design_bottom_sheet = 2131296495;
			
			public const int design_menu_item_action_area = 2131296496;
			
			public const int design_menu_item_action_area_stub = 2131296497;
			
			public const int design_menu_item_text = 2131296498;
			
			public const int design_navigation_view = 2131296499;
			
			public const int disableHome = 2131296500;
			
			public const int document_ll = 2131296501;
			
			public const int done_background = 2131296502;
			
			public const int DraftEmail = 2131296265;
			
			public const int DueDateLayout = 2131296266;
			
			public const int dynamic1 = 2131296503;
			
			public const int dynamic2 = 2131296504;
			
			public const int dynamic_ll = 2131296505;
			
			public const int editRoom = 2131296508;
			
			public const int edit_query = 2131296509;
			
			public const int ed_label = 2131296506;
			
			public const int ed_password = 2131296507;
			
			public const int end = 2131296510;
			
			public const int end_padder = 2131296511;
			
			public const int enterAlways = 2131296512;
			
			public const int enterAlwaysCollapsed = 2131296513;
			
			public const int EqType_ll = 2131296267;
			
			public const int eq_sa = 2131296514;
			
			public const int eq_type_ll = 2131296515;
			
			public const int etAction = 2131296516;
			
			public const int etAppDataStorage = 2131296517;
			
			public const int etAsset = 2131296518;
			
			public const int etAssgEng = 2131296519;
			
			public const int etAssignEngg = 2131296520;
			
			public const int etAttachment = 2131296521;
			
			public const int etBtnBackImg = 2131296522;
			
			public const int etBtnFrontImg = 2131296523;
			
			public const int etBtnSelectAttachment = 2131296524;
			
			public const int etBuilding = 2131296525;
			
			public const int etCompletion = 2131296526;
			
			public const int etControl = 2131296527;
			
			public const int etCurrency = 2131296528;
			
			public const int etDateTime = 2131296529;
			
			public const int etDepartment = 2131296530;
			
			public const int etDeviceInclusion = 2131296531;
			
			public const int etDueDate = 2131296532;
			
			public const int etDueEndDate = 2131296533;
			
			public const int etDueStartDate = 2131296534;
			
			public const int etDueTime = 2131296535;
			
			public const int etEmail = 2131296537;
			
			public const int etEQType = 2131296536;
			
			public const int etEquipmentText = 2131296538;
			
			public const int etEscalation = 2131296539;
			
			public const int etFailureSubCode = 2131296540;
			
			public const int etFirstname = 2131296541;
			
			public const int etFloor = 2131296542;
			
			public const int etHours = 2131296543;
			
			public const int etImgDesc = 2131296544;
			
			public const int etImgName = 2131296545;
			
			public const int etIssueDate = 2131296546;
			
			public const int etIssueEndDate = 2131296547;
			
			public const int etIssueStartDate = 2131296548;
			
			public const int etIssueTime = 2131296549;
			
			public const int etLaborEng = 2131296550;
			
			public const int etLaborLumpSum = 2131296551;
			
			public const int etLaborStartDate = 2131296552;
			
			public const int etLaborStartTime = 2131296553;
			
			public const int etLastname = 2131296554;
			
			public const int etLocation = 2131296555;
			
			public const int etlocation = 2131296612;
			
			public const int etManufacturer = 2131296556;
			
			public const int etModel = 2131296557;
			
			public const int etModelName = 2131296558;
			
			public const int etOldLocation = 2131296559;
			
			public const int etOutcomeValue = 2131296560;
			
			public const int etOwnership = 2131296561;
			
			public const int etPO = 2131296562;
			
			public const int etPriority = 2131296563;
			
			public const int etPurchasedate = 2131296564;
			
			public const int etReadingValue = 2131296565;
			
			public const int etRequest = 2131296566;
			
			public const int etRequestercampus = 2131296567;
			
			public const int etResponse = 2131296568;
			
			public const int etRevision = 2131296569;
			
			public const int etRoom = 2131296570;
			
			public const int etScheduleDate = 2131296571;
			
			public const int etSearch = 2131296572;
			
			public const int etSelectControl = 2131296573;
			
			public const int etSelectLocation = 2131296574;
			
			public const int etSerial = 2131296575;
			
			public const int etServiceDate = 2131296576;
			
			public const int etServiceStartDate = 2131296577;
			
			public const int etSpeciality = 2131296578;
			
			public const int etStartDate = 2131296579;
			
			public const int etStartTime = 2131296580;
			
			public const int etStatus = 2131296581;
			
			public const int etStatusDate = 2131296582;
			
			public const int etStatusEndDate = 2131296583;
			
			public const int etStatusStartDate = 2131296584;
			
			public const int etStatusTime = 2131296585;
			
			public const int etSupplier = 2131296586;
			
			public const int etUDI = 2131296587;
			
			public const int etUpdatedAssetlNo = 2131296588;
			
			public const int etUpdatedEqtypelNo = 2131296589;
			
			public const int etUpdatedManufacturerValue = 2131296590;
			
			public const int etUpdatedModelValue = 2131296591;
			
			public const int etUpdatedSerialNo = 2131296592;
			
			public const int etUrl = 2131296593;
			
			public const int etWarrantyDate = 2131296596;
			
			public const int etWoCode = 2131296597;
			
			public const int etWONotes = 2131296594;
			
			public const int etWOType = 2131296595;
			
			public const int et_add_equip_assigned_eng = 2131296599;
			
			public const int et_add_equip_purchase_price = 2131296600;
			
			public const int et_btn_inspection_result = 2131296601;
			
			public const int et_control_serial = 2131296602;
			
			public const int et_login_pass = 2131296603;
			
			public const int et_login_username = 2131296604;
			
			public const int et_searchbox = 2131296605;
			
			public const int et_wo_action_text = 2131296606;
			
			public const int et_wo_issue_date = 2131296607;
			
			public const int et_wo_issue_time = 2131296608;
			
			public const int et_wo_labor_initials = 2131296609;
			
			public const int et_wo_status = 2131296610;
			
			public const int et_wo_total_time = 2131296611;
			
			public const int et__url = 2131296598;
			
			public const int exitUntilCollapsed = 2131296613;
			
			public const int expanded_menu = 2131296615;
			
			public const int expand_activities_button = 2131296614;
			
			public const int fill = 2131296616;
			
			public const int fill_horizontal = 2131296617;
			
			public const int fill_vertical = 2131296618;
			
			public const int @fixed = 2131296619;
			
			public const int forever = 2131296620;
			
			public const int FUNCTION = 2131296268;
			
			public const int genDevInspection = 2131296621;
			
			public const int genDevInspectionHeader = 2131296622;
			
			public const int ghost_view = 2131296623;
			
			public const int give_us_a_review_landmine_button = 2131296624;
			
			public const int give_us_a_review_landmine_main_layout = 2131296625;
			
			public const int give_us_a_review_landmine_text_1 = 2131296626;
			
			public const int give_us_a_review_landmine_text_2 = 2131296627;
			
			public const int header = 2131296628;
			
			public const int home = 2131296629;
			
			public const int homeAsUp = 2131296630;
			
			public const int horizaontalLine = 2131296631;
			
			public const int horizaontalLine1 = 2131296632;
			
			public const int horizaontalLine11 = 2131296633;
			
			public const int horizaontalLine12 = 2131296634;
			
			public const int horizaontalLine13 = 2131296635;
			
			public const int horizaontalLine14 = 2131296636;
			
			public const int horizaontalLine15 = 2131296637;
			
			public const int horizaontalLine3 = 2131296638;
			
			public const int horizaontalLine4 = 2131296639;
			
			public const int horizaontalLine5 = 2131296640;
			
			public const int horizaontalLine6 = 2131296641;
			
			public const int horizaontalLine9 = 2131296642;
			
			public const int horizaontalLineback = 2131296643;
			
			public const int hours = 2131296645;
			
			public const int hour_space = 2131296644;
			
			public const int icon = 2131296646;
			
			public const int icon_group = 2131296647;
			
			public const int icon_only = 2131296648;
			
			public const int ifRoom = 2131296649;
			
			public const int image = 2131296650;
			
			public const int ImageCount = 2131296274;
			
			public const int image_logo_circle = 2131296651;
			
			public const int imgAttachment = 2131296652;
			
			public const int imgBackClose = 2131296653;
			
			public const int imgFrontClose = 2131296654;
			
			public const int imgGoToWebUrlPage = 2131296655;
			
			public const int imgNewWOCreation = 2131296656;
			
			public const int imgSaveWOListSort = 2131296657;
			
			public const int imgToolbarTitle = 2131296658;
			
			public const int img_attachment_close = 2131296659;
			
			public const int img_close_barcode = 2131296660;
			
			public const int img_compress = 2131296661;
			
			public const int img_compress_chk = 2131296662;
			
			public const int img_download = 2131296663;
			
			public const int img_time_escalation = 2131296664;
			
			public const int info = 2131296665;
			
			public const int initials_layout = 2131296666;
			
			public const int issue_ll = 2131296667;
			
			public const int italic = 2131296668;
			
			public const int item_touch_helper_previous_elevation = 2131296669;
			
			public const int IV_CN = 2131296269;
			
			public const int IV_ephi = 2131296271;
			
			public const int IV_highRisk = 2131296272;
			
			public const int IV_rtls = 2131296273;
			
			public const int IV_Vender = 2131296270;
			
			public const int LaborEngLayout = 2131296275;
			
			public const int LaborStartDateLayout = 2131296276;
			
			public const int largeLabel = 2131296671;
			
			public const int layout100 = 2131296672;
			
			public const int layout90 = 2131296673;
			
			public const int layoutUpdatedAssetlNo = 2131296674;
			
			public const int layoutUpdatedSeriallNo = 2131296675;
			
			public const int lblbuilding = 2131296678;
			
			public const int lblcampus = 2131296679;
			
			public const int lblCampus = 2131296676;
			
			public const int lblLocation = 2131296677;
			
			public const int lblroom = 2131296680;
			
			public const int lblroomedit = 2131296681;
			
			public const int left = 2131296682;
			
			public const int light = 2131296683;
			
			public const int line1 = 2131296690;
			
			public const int line3 = 2131296691;
			
			public const int linearlayout = 2131296692;
			
			public const int LinearLayout1 = 2131296277;
			
			public const int linearlayout_attachment = 2131296693;
			
			public const int linearlayout_bottom = 2131296694;
			
			public const int linearlayout_buttons = 2131296695;
			
			public const int linearlayout_container = 2131296696;
			
			public const int linearlayout_details = 2131296697;
			
			public const int linearlayout_gradient = 2131296698;
			
			public const int linearlayout_top_child1 = 2131296699;
			
			public const int lin_building = 2131296684;
			
			public const int lin_campus_main = 2131296685;
			
			public const int lin_editRoom = 2131296686;
			
			public const int lin_filter_main = 2131296687;
			
			public const int lin_floor = 2131296688;
			
			public const int lin_room = 2131296689;
			
			public const int list = 2131296700;
			
			public const int listMode = 2131296701;
			
			public const int list_item = 2131296702;
			
			public const int ll1_layout = 2131296703;
			
			public const int ll2_layout = 2131296704;
			
			public const int ll3_layout = 2131296705;
			
			public const int ll4_layout = 2131296706;
			
			public const int ll5_layout = 2131296707;
			
			public const int llDropdown = 2131296708;
			
			public const int llElapsed = 2131296709;
			
			public const int llImgDesc = 2131296710;
			
			public const int llImgName = 2131296711;
			
			public const int llPMReadings = 2131296712;
			
			public const int llPMTaskHeader = 2131296713;
			
			public const int ll_action = 2131296715;
			
			public const int ll_Avg = 2131296714;
			
			public const int ll_billable = 2131296716;
			
			public const int ll_billing_code = 2131296717;
			
			public const int ll_category = 2131296718;
			
			public const int ll_component = 2131296719;
			
			public const int ll_control = 2131296720;
			
			public const int ll_date = 2131296721;
			
			public const int ll_dept = 2131296722;
			
			public const int ll_downtime = 2131296723;
			
			public const int ll_dpc_code = 2131296724;
			
			public const int ll_due_date = 2131296725;
			
			public const int ll_failure_subcode = 2131296726;
			
			public const int ll_labor_main = 2131296727;
			
			public const int ll_lblHour = 2131296728;
			
			public const int ll_loc = 2131296729;
			
			public const int ll_lump_sum = 2131296730;
			
			public const int ll_main = 2131296731;
			
			public const int ll_parent = 2131296732;
			
			public const int ll_part = 2131296733;
			
			public const int ll_part_lump_sum = 2131296734;
			
			public const int ll_po = 2131296735;
			
			public const int ll_premium = 2131296736;
			
			public const int ll_quantity = 2131296737;
			
			public const int ll_sa = 2131296738;
			
			public const int ll_specific = 2131296739;
			
			public const int ll_status = 2131296740;
			
			public const int ll_storage_location = 2131296741;
			
			public const int ll_task = 2131296742;
			
			public const int ll_tester_control = 2131296743;
			
			public const int ll_time_elapsed = 2131296744;
			
			public const int ll_wo_code = 2131296745;
			
			public const int ll_wo_create = 2131296746;
			
			public const int location_ll = 2131296747;
			
			public const int lUpdateWOBottom = 2131296670;
			
			public const int lvdecline = 2131296749;
			
			public const int lvUpdateWOHeader = 2131296748;
			
			public const int manufacturer_ll = 2131296752;
			
			public const int manufacture_layout = 2131296750;
			
			public const int manufacture_ll = 2131296751;
			
			public const int MarkDeviceShares = 2131296279;
			
			public const int masked = 2131296753;
			
			public const int media_actions = 2131296754;
			
			public const int menu_add_equipment = 2131296755;
			
			public const int menu_barcode = 2131296756;
			
			public const int menu_filter = 2131296757;
			
			public const int menu_home = 2131296758;
			
			public const int menu_list = 2131296759;
			
			public const int menu_logout = 2131296760;
			
			public const int menu_notification = 2131296761;
			
			public const int menu_profile = 2131296762;
			
			public const int menu_scan_control = 2131296763;
			
			public const int menu_scan_location = 2131296764;
			
			public const int menu_settings = 2131296765;
			
			public const int menu_sync = 2131296766;
			
			public const int menu_work_orders = 2131296767;
			
			public const int message = 2131296768;
			
			public const int META = 2131296278;
			
			public const int middle = 2131296769;
			
			public const int mini = 2131296770;
			
			public const int minutes = 2131296771;
			
			public const int minutes_space = 2131296772;
			
			public const int model_layout = 2131296773;
			
			public const int month_text_view = 2131296774;
			
			public const int multiply = 2131296775;
			
			public const int navigation_header_container = 2131296776;
			
			public const int never = 2131296777;
			
			public const int none = 2131296778;
			
			public const int normal = 2131296779;
			
			public const int normal_ll = 2131296780;
			
			public const int notification_background = 2131296781;
			
			public const int notification_main_column = 2131296782;
			
			public const int notification_main_column_container = 2131296783;
			
			public const int offlineMode = 2131296784;
			
			public const int ok = 2131296785;
			
			public const int packed = 2131296786;
			
			public const int Pages_intervals = 2131296280;
			
			public const int parallax = 2131296787;
			
			public const int parent = 2131296788;
			
			public const int parentPanel = 2131296789;
			
			public const int parent_matrix = 2131296790;
			
			public const int pbEq = 2131296791;
			
			public const int pbWOListProgress = 2131296792;
			
			public const int pin = 2131296793;
			
			public const int priority = 2131296794;
			
			public const int PriorityStatus = 2131296281;
			
			public const int priority_ll = 2131296795;
			
			public const int progress1 = 2131296796;
			
			public const int progress2 = 2131296797;
			
			public const int progress3 = 2131296798;
			
			public const int progress4 = 2131296799;
			
			public const int progress5 = 2131296800;
			
			public const int ProgressBar = 2131296282;
			
			public const int progressBar1 = 2131296801;
			
			public const int progressBarFrag = 2131296802;
			
			public const int progressBarHolder = 2131296803;
			
			public const int progressBarHolder1 = 2131296804;
			
			public const int progressBarHolderAnother = 2131296805;
			
			public const int progressSyncCardView = 2131296806;
			
			public const int progressText = 2131296807;
			
			public const int progresstext1 = 2131296810;
			
			public const int progresstext2 = 2131296811;
			
			public const int progresstext3 = 2131296812;
			
			public const int progresstext4 = 2131296813;
			
			public const int progresstext5 = 2131296814;
			
			public const int progresstotalvalue1 = 2131296815;
			
			public const int progresstotalvalue2 = 2131296816;
			
			public const int progresstotalvalue3 = 2131296817;
			
			public const int progresstotalvalue4 = 2131296818;
			
			public const int progresstotalvalue5 = 2131296819;
			
			public const int progressvalue1 = 2131296820;
			
			public const int progressvalue2 = 2131296821;
			
			public const int progressvalue3 = 2131296822;
			
			public const int progressvalue4 = 2131296823;
			
			public const int progressvalue5 = 2131296824;
			
			public const int progress_circular = 2131296808;
			
			public const int progress_horizontal = 2131296809;
			
			public const int radio = 2131296825;
			
			public const int radioSearchGroup = 2131296826;
			
			public const int radioSearchGroup_priority = 2131296827;
			
			public const int radio_accept = 2131296828;
			
			public const int radio_all = 2131296829;
			
			public const int radio_asc = 2131296830;
			
			public const int radio_assign = 2131296831;
			
			public const int radio_complete = 2131296832;
			
			public const int radio_des = 2131296833;
			
			public const int radio_priority = 2131296834;
			
			public const int rbAllScduleUn = 2131296835;
			
			public const int rbControlNumber = 2131296836;
			
			public const int rbDepartment = 2131296837;
			
			public const int rbEQType = 2131296838;
			
			public const int rbEquipment = 2131296839;
			
			public const int rbFloat = 2131296840;
			
			public const int rbLocation = 2131296841;
			
			public const int rbModel = 2131296842;
			
			public const int rbNone = 2131296843;
			
			public const int rbSchedule = 2131296844;
			
			public const int rbSerialNumber = 2131296845;
			
			public const int rbUnSchedule = 2131296846;
			
			public const int rbWoNumber = 2131296847;
			
			public const int rdDuedate = 2131296848;
			
			public const int rdDuedatelabel = 2131296849;
			
			public const int rdIssuedate = 2131296850;
			
			public const int rdIssuedatelabel = 2131296851;
			
			public const int rdStatus = 2131296852;
			
			public const int rdStatusdate = 2131296853;
			
			public const int rdStatusdatelabel = 2131296854;
			
			public const int recyclerview = 2131296864;
			
			public const int recyclerViewActionTestList = 2131296855;
			
			public const int recyclerViewEQList = 2131296856;
			
			public const int recyclerViewEquipmentList = 2131296857;
			
			public const int recyclerViewHourList = 2131296858;
			
			public const int recyclerViewHrHour = 2131296859;
			
			public const int recyclerViewPendindWO = 2131296860;
			
			public const int recyclerViewWOCloseList = 2131296861;
			
			public const int recyclerViewWOFailureList = 2131296862;
			
			public const int recyclerViewWOList = 2131296863;
			
			public const int recyclerview_equip_attachments = 2131296865;
			
			public const int recyclerview_inspection_result = 2131296866;
			
			public const int recyclerview_item = 2131296867;
			
			public const int recyclerview_seperator = 2131296868;
			
			public const int recyclerview_seperator1 = 2131296869;
			
			public const int RelativeLayout1 = 2131296283;
			
			public const int relative_loginView = 2131296871;
			
			public const int rel_filter_head = 2131296870;
			
			public const int rgEquipment = 2131296872;
			
			public const int rgMain = 2131296873;
			
			public const int rgNumbers = 2131296874;
			
			public const int rgSchedule = 2131296875;
			
			public const int right = 2131296876;
			
			public const int right_icon = 2131296877;
			
			public const int right_side = 2131296878;
			
			public const int rlAccepted = 2131296879;
			
			public const int rlAssigned = 2131296880;
			
			public const int rlCompleted = 2131296881;
			
			public const int rlMain = 2131296882;
			
			public const int rlMainEqSearch = 2131296883;
			
			public const int rlUpdateWOSummary = 2131296884;
			
			public const int rlWOPriorities = 2131296885;
			
			public const int rl_top = 2131296886;
			
			public const int rootView = 2131296887;
			
			public const int rvOutcome = 2131296888;
			
			public const int rvUpdateWOSummary = 2131296889;
			
			public const int save_image_matrix = 2131296892;
			
			public const int save_non_transition_alpha = 2131296893;
			
			public const int save_scale_type = 2131296894;
			
			public const int sa_label_val = 2131296890;
			
			public const int sa_ll = 2131296891;
			
			public const int screen = 2131296895;
			
			public const int scroll = 2131296896;
			
			public const int scrollable = 2131296902;
			
			public const int scrollIndicatorDown = 2131296897;
			
			public const int scrollIndicatorUp = 2131296898;
			
			public const int scrollView = 2131296899;
			
			public const int ScrollView01 = 2131296286;
			
			public const int ScrollView02 = 2131296287;
			
			public const int scrollView1 = 2131296900;
			
			public const int scroll_view = 2131296901;
			
			public const int searchBox = 2131296903;
			
			public const int search_badge = 2131296904;
			
			public const int search_bar = 2131296905;
			
			public const int search_button = 2131296906;
			
			public const int search_close_btn = 2131296907;
			
			public const int search_edit_frame = 2131296908;
			
			public const int search_go_btn = 2131296909;
			
			public const int search_mag_icon = 2131296910;
			
			public const int search_plate = 2131296911;
			
			public const int search_src_text = 2131296912;
			
			public const int search_voice_btn = 2131296913;
			
			public const int seconds = 2131296914;
			
			public const int seconds_space = 2131296915;
			
			public const int seial_layout = 2131296916;
			
			public const int select_dialog_listview = 2131296917;
			
			public const int separator = 2131296918;
			
			public const int separator_seconds = 2131296919;
			
			public const int serial_layout = 2131296920;
			
			public const int serial_ll = 2131296921;
			
			public const int service_area = 2131296922;
			
			public const int SHIFT = 2131296284;
			
			public const int shift_ll = 2131296923;
			
			public const int shortcut = 2131296924;
			
			public const int showCustom = 2131296925;
			
			public const int showHome = 2131296926;
			
			public const int showTitle = 2131296927;
			
			public const int signatureView = 2131296928;
			
			public const int smallLabel = 2131296929;
			
			public const int snackbar_action = 2131296930;
			
			public const int snackbar_text = 2131296931;
			
			public const int snap = 2131296932;
			
			public const int SortByPriority = 2131296288;
			
			public const int spacer = 2131296947;
			
			public const int spArea = 2131296933;
			
			public const int spCompression = 2131296934;
			
			public const int spdayofweek = 2131296948;
			
			public const int spDept = 2131296935;
			
			public const int spFailureSubCode = 2131296936;
			
			public const int spinerTitle = 2131296949;
			
			public const int split_action_bar = 2131296950;
			
			public const int spPageIndex = 2131296937;
			
			public const int spPages = 2131296938;
			
			public const int spPriority = 2131296939;
			
			public const int spProcedure = 2131296940;
			
			public const int spread = 2131296951;
			
			public const int spread_inside = 2131296952;
			
			public const int spRetention = 2131296941;
			
			public const int spServiceArea = 2131296942;
			
			public const int spStatus = 2131296943;
			
			public const int spTimer = 2131296944;
			
			public const int spWoCode = 2131296946;
			
			public const int spWOType = 2131296945;
			
			public const int src_atop = 2131296953;
			
			public const int src_in = 2131296954;
			
			public const int src_over = 2131296955;
			
			public const int standard = 2131296956;
			
			public const int start = 2131296957;
			
			public const int status = 2131296958;
			
			public const int StatusDateLayout = 2131296289;
			
			public const int status_bar_latest_event_content = 2131296959;
			
			public const int status_layout = 2131296960;
			
			public const int status_ll = 2131296961;
			
			public const int StoreRestore = 2131296290;
			
			public const int submenuarrow = 2131296962;
			
			public const int submit_area = 2131296963;
			
			public const int sv = 2131296964;
			
			public const int SYM = 2131296285;
			
			public const int table_stocklist = 2131296966;
			
			public const int tabMode = 2131296965;
			
			public const int test = 2131296967;
			
			public const int text = 2131296968;
			
			public const int text1 = 2131296969;
			
			public const int text2 = 2131296970;
			
			public const int textinput_counter = 2131296974;
			
			public const int textinput_error = 2131296975;
			
			public const int textSpacerNoButtons = 2131296971;
			
			public const int textSpacerNoTitle = 2131296972;
			
			public const int text_input_password_toggle = 2131296973;
			
			public const int time = 2131296976;
			
			public const int timer_intervals = 2131296982;
			
			public const int time_display = 2131296977;
			
			public const int time_display_background = 2131296978;
			
			public const int time_picker = 2131296979;
			
			public const int time_picker_dialog = 2131296980;
			
			public const int time_picker_header = 2131296981;
			
			public const int title = 2131296983;
			
			public const int titleDividerNoCustom = 2131296984;
			
			public const int titleLocation = 2131296985;
			
			public const int title_template = 2131296986;
			
			public const int toolbarMain = 2131296987;
			
			public const int toolbar_title = 2131296988;
			
			public const int top = 2131296989;
			
			public const int topPanel = 2131296990;
			
			public const int touch_outside = 2131296991;
			
			public const int transition_current_scene = 2131296992;
			
			public const int transition_layout_save = 2131296993;
			
			public const int transition_position = 2131296994;
			
			public const int transition_scene_layoutid_cache = 2131296995;
			
			public const int transition_transform = 2131296996;
			
			public const int tv01 = 2131296997;
			
			public const int tv02 = 2131296998;
			
			public const int tv10 = 2131296999;
			
			public const int tv100 = 2131297000;
			
			public const int tv101 = 2131297001;
			
			public const int tv11 = 2131297002;
			
			public const int tv110 = 2131297003;
			
			public const int tv111 = 2131297004;
			
			public const int tv120 = 2131297005;
			
			public const int tv121 = 2131297006;
			
			public const int tv130 = 2131297007;
			
			public const int tv131 = 2131297008;
			
			public const int tv140 = 2131297009;
			
			public const int tv141 = 2131297010;
			
			public const int tv150 = 2131297011;
			
			public const int tv151 = 2131297012;
			
			public const int tv160 = 2131297013;
			
			public const int tv161 = 2131297014;
			
			public const int tv170 = 2131297015;
			
			public const int tv171 = 2131297016;
			
			public const int tv180 = 2131297017;
			
			public const int tv181 = 2131297018;
			
			public const int tv190 = 2131297019;
			
			public const int tv191 = 2131297020;
			
			public const int tv20 = 2131297021;
			
			public const int tv200 = 2131297022;
			
			public const int tv21 = 2131297023;
			
			public const int tv210 = 2131297024;
			
			public const int tv220 = 2131297025;
			
			public const int tv230 = 2131297026;
			
			public const int tv240 = 2131297027;
			
			public const int tv241 = 2131297028;
			
			public const int tv250 = 2131297029;
			
			public const int tv251 = 2131297030;
			
			public const int tv260 = 2131297031;
			
			public const int tv261 = 2131297032;
			
			public const int tv270 = 2131297033;
			
			public const int tv271 = 2131297034;
			
			public const int tv30 = 2131297035;
			
			public const int tv31 = 2131297036;
			
			public const int tv40 = 2131297037;
			
			public const int tv41 = 2131297038;
			
			public const int tv50 = 2131297039;
			
			public const int tv51 = 2131297040;
			
			public const int tv60 = 2131297041;
			
			public const int tv61 = 2131297042;
			
			public const int tv70 = 2131297043;
			
			public const int tv71 = 2131297044;
			
			public const int tv80 = 2131297045;
			
			public const int tv81 = 2131297046;
			
			public const int tv90 = 2131297047;
			
			public const int tv91 = 2131297048;
			
			public const int tvAction = 2131297049;
			
			public const int tvActionValidator = 2131297050;
			
			public const int tvAddEqNotesValidator = 2131297051;
			
			public const int tvAppDataStorage = 2131297052;
			
			public const int tvAsset = 2131297053;
			
			public const int tvAssetValue = 2131297054;
			
			public const int tvAssgEng = 2131297055;
			
			public const int tvAssgEngValidator = 2131297056;
			
			public const int tvAssigEnggValidator = 2131297057;
			
			public const int tvAssignedEngg = 2131297059;
			
			public const int tvAssignEngg = 2131297058;
			
			public const int tvBuilding = 2131297060;
			
			public const int tvCampus = 2131297061;
			
			public const int tvConfigationChart = 2131297062;
			
			public const int tvControl = 2131297063;
			
			public const int tvControlNo = 2131297064;
			
			public const int tvControlval = 2131297067;
			
			public const int tvControlValidator = 2131297065;
			
			public const int tvControlValidator1 = 2131297066;
			
			public const int tvCount = 2131297068;
			
			public const int tvCurrency = 2131297069;
			
			public const int tvCustodianValue = 2131297070;
			
			public const int tvDateTime = 2131297071;
			
			public const int tvDe = 2131297072;
			
			public const int tvDepartment = 2131297073;
			
			public const int tvDepartmentValidator = 2131297074;
			
			public const int tvDepartnment = 2131297075;
			
			public const int tvDeptValue = 2131297076;
			
			public const int tvDevIncluValidator = 2131297077;
			
			public const int tvDueDate = 2131297078;
			
			public const int tvDuedate = 2131297080;
			
			public const int tvDueDateValidator = 2131297079;
			
			public const int tveEmail = 2131297359;
			
			public const int tveEmailValidator = 2131297360;
			
			public const int tvElapsedTimeValue = 2131297084;
			
			public const int tvEQTextValidator = 2131297081;
			
			public const int tvEQType = 2131297082;
			
			public const int tvEQTypeValidator = 2131297083;
			
			public const int tvEqTypeValue = 2131297085;
			
			public const int tvFailureSubCode = 2131297086;
			
			public const int tvFailureValidator = 2131297087;
			
			public const int tvFilterBy = 2131297088;
			
			public const int tvFirstname = 2131297089;
			
			public const int tvFirstnameValidator = 2131297090;
			
			public const int tvFloor = 2131297091;
			
			public const int tvHours = 2131297092;
			
			public const int tvHoursValidator = 2131297093;
			
			public const int tvHrsValidator = 2131297094;
			
			public const int tvImgDesc = 2131297095;
			
			public const int tvImgName = 2131297096;
			
			public const int tvimg_compress = 2131297361;
			
			public const int tvimg_dayofweek = 2131297362;
			
			public const int tvIssueDate = 2131297097;
			
			public const int tvIssuedate = 2131297100;
			
			public const int tvIssueDateValidator = 2131297098;
			
			public const int tvIssueDateValue = 2131297099;
			
			public const int tvLaborEng = 2131297103;
			
			public const int tvLaborEngValidator = 2131297104;
			
			public const int tvLaborEngValidator1 = 2131297105;
			
			public const int tvLaborLumpSum = 2131297108;
			
			public const int tvLaborLumpSValidator = 2131297107;
			
			public const int tvLaborLumSValidator = 2131297106;
			
			public const int tvLaborStartDate = 2131297109;
			
			public const int tvLaborStartDateValidator = 2131297110;
			
			public const int tvLastInspectionDateValue = 2131297111;
			
			public const int tvLastname = 2131297112;
			
			public const int tvLastnameValidator = 2131297113;
			
			public const int tvLocation = 2131297114;
			
			public const int tvLocationValidator = 2131297115;
			
			public const int tvLocationValue = 2131297116;
			
			public const int tvLOSName = 2131297101;
			
			public const int tvLOSValue = 2131297102;
			
			public const int tvManufacturer = 2131297117;
			
			public const int tvManufacturerValidator = 2131297118;
			
			public const int tvManufacturerValue = 2131297119;
			
			public const int tvMarkDeviceShares = 2131297120;
			
			public const int tvMax = 2131297121;
			
			public const int tvMaxValue = 2131297122;
			
			public const int tvMin = 2131297123;
			
			public const int tvMinValue = 2131297124;
			
			public const int tvModel = 2131297125;
			
			public const int tvModelName = 2131297126;
			
			public const int tvModelNameValidator = 2131297127;
			
			public const int tvModelValidator = 2131297128;
			
			public const int tvModelValue = 2131297129;
			
			public const int tvNoResultFound = 2131297130;
			
			public const int tvOldLocation = 2131297131;
			
			public const int tvOldLocationValidator = 2131297132;
			
			public const int tvOutcome = 2131297133;
			
			public const int tvOutcomeValue = 2131297134;
			
			public const int tvOwnership = 2131297135;
			
			public const int tvOwnershipValidator = 2131297136;
			
			public const int tvOwnershipValue = 2131297137;
			
			public const int tvPages_intervals = 2131297139;
			
			public const int tvParent = 2131297140;
			
			public const int tvParentVal = 2131297141;
			
			public const int tvPassword = 2131297142;
			
			public const int tvpath = 2131297363;
			
			public const int tvPOValidator = 2131297138;
			
			public const int tvPriority = 2131297143;
			
			public const int tvPriorityName = 2131297144;
			
			public const int tvPriorityValidator = 2131297145;
			
			public const int tvProcedure = 2131297147;
			
			public const int tvProcedureValidator = 2131297148;
			
			public const int tvProcValue = 2131297146;
			
			public const int tvProgressText = 2131297149;
			
			public const int tvProgressText1 = 2131297150;
			
			public const int tvPurchaseValidator = 2131297151;
			
			public const int tvReading = 2131297152;
			
			public const int tvReadingValue = 2131297153;
			
			public const int tvReqTextValue = 2131297154;
			
			public const int tvRequest = 2131297155;
			
			public const int tvRequestValidator = 2131297156;
			
			public const int tvretainsperiod = 2131297364;
			
			public const int tvRevisionValidator = 2131297157;
			
			public const int tvRoom = 2131297158;
			
			public const int tvSchedBy = 2131297159;
			
			public const int tvSchedOnDateValidator = 2131297160;
			
			public const int tvSearchByArea = 2131297161;
			
			public const int tvSerachBy = 2131297162;
			
			public const int tvSerial = 2131297163;
			
			public const int tvSerialValidator = 2131297164;
			
			public const int tvSerialValue = 2131297165;
			
			public const int tvServiceAreaName = 2131297166;
			
			public const int tvServiceDateValidator = 2131297167;
			
			public const int tvServiceStartDate = 2131297168;
			
			public const int tvServiceStartDateValidator = 2131297169;
			
			public const int tvService_Request = 2131297170;
			
			public const int tvSortBy = 2131297171;
			
			public const int tvSpace = 2131297172;
			
			public const int tvSpeciality = 2131297173;
			
			public const int tvSpecialityValidator = 2131297174;
			
			public const int tvStartDate = 2131297176;
			
			public const int tvStartDateValidator = 2131297177;
			
			public const int tvStatus = 2131297178;
			
			public const int tvStatusDate = 2131297179;
			
			public const int tvstatusdate = 2131297365;
			
			public const int tvStatusDateValidator = 2131297180;
			
			public const int tvStatusValidator = 2131297181;
			
			public const int tvStDateValidator = 2131297175;
			
			public const int tvStore = 2131297182;
			
			public const int tvStoreRestore = 2131297183;
			
			public const int tvStusDate = 2131297184;
			
			public const int tvSupplierValidator = 2131297185;
			
			public const int tvTask = 2131297186;
			
			public const int tvTaskName = 2131297187;
			
			public const int tvTaskVal = 2131297188;
			
			public const int tvtimer_intervals = 2131297366;
			
			public const int tvUDI = 2131297189;
			
			public const int tvUDIValidator = 2131297190;
			
			public const int tvUpdateEqLocation = 2131297191;
			
			public const int tvUrl = 2131297192;
			
			public const int tvWarrantyValidator = 2131297201;
			
			public const int tvWing = 2131297202;
			
			public const int tvWO = 2131297193;
			
			public const int tvWOCode = 2131297194;
			
			public const int tvWOCodeSValidator = 2131297195;
			
			public const int tvWOCodeValidator = 2131297196;
			
			public const int tvWOListingTimer = 2131297197;
			
			public const int tvWONumber = 2131297198;
			
			public const int tvWoType = 2131297203;
			
			public const int tvWOType = 2131297199;
			
			public const int tvWOTypeValidator = 2131297200;
			
			public const int tvWoTypeValidator = 2131297204;
			
			public const int tv_action = 2131297207;
			
			public const int tv_action_text_val = 2131297208;
			
			public const int tv_action_val = 2131297209;
			
			public const int tv_add_equip_assigned_eng = 2131297210;
			
			public const int tv_add_equip_device_inclusion = 2131297211;
			
			public const int tv_add_equip_equipment_text = 2131297212;
			
			public const int tv_add_equip_location = 2131297213;
			
			public const int tv_add_equip_ownership = 2131297214;
			
			public const int tv_add_equip_po = 2131297215;
			
			public const int tv_add_equip_purchase = 2131297216;
			
			public const int tv_add_equip_purchase_price1 = 2131297217;
			
			public const int tv_add_equip_revision = 2131297218;
			
			public const int tv_add_equip_schedule_date = 2131297219;
			
			public const int tv_add_equip_service_date = 2131297220;
			
			public const int tv_add_equip_supplier = 2131297221;
			
			public const int tv_add_equip_warranty = 2131297222;
			
			public const int tv_add_equip_wo_notes = 2131297223;
			
			public const int tv_asset = 2131297224;
			
			public const int tv_asset_val = 2131297225;
			
			public const int tv_attchment_desc = 2131297226;
			
			public const int tv_attchment_title = 2131297227;
			
			public const int tv_avg = 2131297228;
			
			public const int tv_avg_val = 2131297229;
			
			public const int tv_billable = 2131297230;
			
			public const int tv_billable_val = 2131297231;
			
			public const int tv_billing = 2131297232;
			
			public const int tv_billing_val = 2131297233;
			
			public const int tv_category = 2131297234;
			
			public const int tv_category_val = 2131297235;
			
			public const int tv_child = 2131297236;
			
			public const int tv_child_val = 2131297237;
			
			public const int tv_completed_action = 2131297238;
			
			public const int tv_completion = 2131297239;
			
			public const int tv_component = 2131297240;
			
			public const int tv_component_val = 2131297241;
			
			public const int tv_compres = 2131297242;
			
			public const int tv_control = 2131297243;
			
			public const int tv_control_name = 2131297244;
			
			public const int tv_control_serial = 2131297245;
			
			public const int tv_control_tab = 2131297246;
			
			public const int tv_control_val = 2131297247;
			
			public const int tv_control_value = 2131297248;
			
			public const int tv_copyright_info = 2131297249;
			
			public const int tv_date = 2131297250;
			
			public const int tv_date_val = 2131297251;
			
			public const int tv_day = 2131297252;
			
			public const int tv_day_val = 2131297253;
			
			public const int tv_dept = 2131297254;
			
			public const int tv_dept_val = 2131297255;
			
			public const int tv_dept_value = 2131297256;
			
			public const int tv_doc_hr = 2131297257;
			
			public const int tv_doc_val = 2131297258;
			
			public const int tv_downtime = 2131297259;
			
			public const int tv_downtime_val = 2131297260;
			
			public const int tv_dpc = 2131297261;
			
			public const int tv_dpc_val = 2131297262;
			
			public const int tv_due_date = 2131297263;
			
			public const int tv_due_date_val = 2131297264;
			
			public const int tv_elapsed_time = 2131297265;
			
			public const int tv_enddate = 2131297266;
			
			public const int tv_EqType = 2131297205;
			
			public const int tv_eqtype_name = 2131297268;
			
			public const int tv_eqtype_val = 2131297269;
			
			public const int tv_EqType_val = 2131297206;
			
			public const int tv_eqtype_value = 2131297270;
			
			public const int tv_eq_type = 2131297267;
			
			public const int tv_escalation = 2131297271;
			
			public const int tv_escalation_value = 2131297272;
			
			public const int tv_failure_subcode = 2131297273;
			
			public const int tv_failure_subcode_val = 2131297274;
			
			public const int tv_filter_tab = 2131297275;
			
			public const int tv_header_gen_insp = 2131297276;
			
			public const int tv_incoming_inspection_text = 2131297277;
			
			public const int tv_isschedule = 2131297278;
			
			public const int tv_issue = 2131297279;
			
			public const int tv_issue_val = 2131297280;
			
			public const int tv_lbl_hour = 2131297281;
			
			public const int tv_lbl_hour_val = 2131297282;
			
			public const int tv_lbl_lum_sum = 2131297283;
			
			public const int tv_lbl_lum_sum_val = 2131297284;
			
			public const int tv_location = 2131297285;
			
			public const int tv_location_val = 2131297286;
			
			public const int tv_manufacture = 2131297287;
			
			public const int tv_manufacturer = 2131297289;
			
			public const int tv_manufacturer_val = 2131297290;
			
			public const int tv_manufacture_val = 2131297288;
			
			public const int tv_model_name = 2131297291;
			
			public const int tv_model_value = 2131297292;
			
			public const int tv_opt_four = 2131297293;
			
			public const int tv_opt_one = 2131297294;
			
			public const int tv_opt_three = 2131297295;
			
			public const int tv_opt_two = 2131297296;
			
			public const int tv_part = 2131297297;
			
			public const int tv_partstocklist_Ok = 2131297301;
			
			public const int tv_part_lump_sum = 2131297298;
			
			public const int tv_part_lump_sum_val = 2131297299;
			
			public const int tv_part_val = 2131297300;
			
			public const int tv_po = 2131297302;
			
			public const int tv_po_val = 2131297303;
			
			public const int tv_premium = 2131297304;
			
			public const int tv_premium_val = 2131297305;
			
			public const int tv_priority = 2131297306;
			
			public const int tv_priority_value = 2131297307;
			
			public const int tv_quantity = 2131297308;
			
			public const int tv_quantity_val = 2131297309;
			
			public const int tv_responder_value = 2131297310;
			
			public const int tv_response = 2131297311;
			
			public const int tv_room = 2131297312;
			
			public const int tv_sa = 2131297313;
			
			public const int tv_sa_val = 2131297314;
			
			public const int tv_serial = 2131297315;
			
			public const int tv_serial_name = 2131297316;
			
			public const int tv_serial_val = 2131297317;
			
			public const int tv_serial_value = 2131297318;
			
			public const int tv_shift = 2131297319;
			
			public const int tv_shift_val = 2131297320;
			
			public const int tv_specific = 2131297321;
			
			public const int tv_specific_val = 2131297322;
			
			public const int tv_sr_number = 2131297323;
			
			public const int tv_startdate = 2131297324;
			
			public const int tv_status = 2131297325;
			
			public const int tv_status_val = 2131297326;
			
			public const int tv_status_value = 2131297327;
			
			public const int tv_stocklistheading = 2131297328;
			
			public const int tv_storage_location = 2131297329;
			
			public const int tv_storage_location_val = 2131297330;
			
			public const int tv_tester_control = 2131297331;
			
			public const int tv_tester_control_val = 2131297332;
			
			public const int tv_time_completion = 2131297333;
			
			public const int tv_title = 2131297334;
			
			public const int tv_version_info = 2131297335;
			
			public const int tv_wo = 2131297336;
			
			public const int tv_workorder = 2131297357;
			
			public const int tv_workorder_value = 2131297358;
			
			public const int tv_work_order = 2131297355;
			
			public const int tv_work_order_no = 2131297356;
			
			public const int tv_woType = 2131297337;
			
			public const int tv_woType_value = 2131297338;
			
			public const int tv_wo_action_text = 2131297339;
			
			public const int tv_wo_action_text_validator = 2131297340;
			
			public const int tv_wo_code = 2131297341;
			
			public const int tv_wo_code_val = 2131297342;
			
			public const int tv_wo_create = 2131297343;
			
			public const int tv_wo_issue_date = 2131297344;
			
			public const int tv_wo_issue_date_validator = 2131297345;
			
			public const int tv_wo_issue_time = 2131297346;
			
			public const int tv_wo_issue_time_validator = 2131297347;
			
			public const int tv_wo_labor_initials = 2131297348;
			
			public const int tv_wo_labor_initials_validator = 2131297349;
			
			public const int tv_wo_status = 2131297350;
			
			public const int tv_wo_status_validator = 2131297351;
			
			public const int tv_wo_total_time = 2131297352;
			
			public const int tv_wo_total_time_validator = 2131297353;
			
			public const int tv_wo_value = 2131297354;
			
			public const int txtAsset = 2131297367;
			
			public const int txtAssetNo = 2131297368;
			
			public const int txtBackImgName = 2131297369;
			
			public const int txtControl = 2131297370;
			
			public const int txtControlNo = 2131297371;
			
			public const int txtCustodian = 2131297372;
			
			public const int txtCustodianValue = 2131297373;
			
			public const int txtEQType = 2131297374;
			
			public const int txtEQTypeValue = 2131297375;
			
			public const int txtFrontImgName = 2131297376;
			
			public const int txtHospital = 2131297377;
			
			public const int txtHospitalName = 2131297378;
			
			public const int txtHospitalValue = 2131297379;
			
			public const int txtId = 2131297380;
			
			public const int txtLastInspectionDate = 2131297382;
			
			public const int txtLastInspectionDateValue = 2131297383;
			
			public const int txtLOS = 2131297381;
			
			public const int txtManufacturer = 2131297384;
			
			public const int txtManufacturerValue = 2131297385;
			
			public const int txtModel = 2131297386;
			
			public const int txtModelValue = 2131297387;
			
			public const int txtOwnership = 2131297388;
			
			public const int txtOwnershipValue = 2131297389;
			
			public const int txtResult = 2131297390;
			
			public const int txtSerial = 2131297391;
			
			public const int txtSerialNo = 2131297392;
			
			public const int txtServiceArea = 2131297393;
			
			public const int txtServiceAreaName = 2131297394;
			
			public const int txtSingleSelectItemCaption = 2131297395;
			
			public const int txtSingleSelectItemId = 2131297396;
			
			public const int txtWO = 2131297397;
			
			public const int txtWONO = 2131297398;
			
			public const int txt_AttachmentName = 2131297399;
			
			public const int type_layout = 2131297400;
			
			public const int uniform = 2131297401;
			
			public const int up = 2131297402;
			
			public const int Url = 2131296291;
			
			public const int useLogo = 2131297403;
			
			public const int user_label_val_toolbar = 2131297404;
			
			public const int view_colorIndicator = 2131297405;
			
			public const int view_horizontal_line = 2131297406;
			
			public const int view_horizontal_line2 = 2131297407;
			
			public const int view_offset_helper = 2131297408;
			
			public const int visible = 2131297409;
			
			public const int WebCard = 2131296294;
			
			public const int webView = 2131297410;
			
			public const int wide = 2131297411;
			
			public const int withText = 2131297412;
			
			public const int work_order_list = 2131297416;
			
			public const int wotype_layout = 2131297417;
			
			public const int WOType_ll = 2131296292;
			
			public const int wo_control_ll = 2131297413;
			
			public const int WO_ll = 2131296293;
			
			public const int wo_schedule_ll = 2131297414;
			
			public const int wo_top = 2131297415;
			
			public const int wrap = 2131297418;
			
			public const int wrap_content = 2131297419;
			
			public const int AttachName = 2131297420;
			
			public const int ColorIndicator = 2131297421;
			
			public const int ControlNo = 2131297422;
			
			public const int EqType = 2131297423;
			
			public const int EquipSearchComponentId = 2131297424;
			
			public const int ImgCharCount = 2131297425;
			
			public const int LLParts = 2131297426;
			
			public const int Model = 2131297427;
			
			public const int PartDesc = 2131297428;
			
			public const int PartName = 2131297429;
			
			public const int ScrollView2 = 2131297430;
			
			public const int SerialNo = 2131297431;
			
			public const int SyncingImageView = 2131297432;
			
			public const int TxtItemTitle = 2131297433;
			
			public const int UpdatedAssetNoLayout = 2131297434;
			
			public const int UpdatedSerialNoLayout = 2131297435;
			
			public const int accept_wo = 2131297436;
			
			public const int actionLogout = 2131297437;
			
			public const int actionSync = 2131297438;
			
			public const int action_barcode = 2131297439;
			
			public const int action_equipment = 2131297440;
			
			public const int action_equipment_list = 2131297441;
			
			public const int action_filter = 2131297442;
			
			public const int action_refresh = 2131297443;
			
			public const int action_wo_inspection = 2131297444;
			
			public const int advance_sort = 2131297445;
			
			public const int advanced_search = 2131297446;
			
			public const int ageOfDevice = 2131297447;
			
			public const int alert_title = 2131297448;
			
			public const int assetNo = 2131297449;
			
			public const int bottomNavigation = 2131297450;
			
			public const int bottom_ToolBar = 2131297451;
			
			public const int bottom_nav = 2131297452;
			
			public const int bottom_navigation = 2131297453;
			
			public const int bottom_navigation_signature = 2131297454;
			
			public const int bottom_navigation_view = 2131297455;
			
			public const int botton_login = 2131297456;
			
			public const int btnBackPress = 2131297457;
			
			public const int btnCancelActioList = 2131297458;
			
			public const int btnCancelCloseWO = 2131297459;
			
			public const int btnCancelHourList = 2131297460;
			
			public const int btnCreateEquipment = 2131297461;
			
			public const int btnLabourStartDate = 2131297462;
			
			public const int btnLabourStartTime = 2131297463;
			
			public const int btnLogin = 2131297464;
			
			public const int btnReport = 2131297465;
			
			public const int btnSaveImg = 2131297466;
			
			public const int btnSaveWO = 2131297467;
			
			public const int btnSearcHistory = 2131297468;
			
			public const int btnStopTimer = 2131297469;
			
			public const int btn_CreateWorkOrder = 2131297470;
			
			public const int btn_Save_profile = 2131297471;
			
			public const int btn_cancel = 2131297472;
			
			public const int btn_draft_email = 2131297473;
			
			public const int btn_setting_cancel = 2131297474;
			
			public const int btn_store_restore = 2131297475;
			
			public const int btnbarcodeAssetNo = 2131297476;
			
			public const int btnbarcodeSerialNo = 2131297477;
			
			public const int btncancel = 2131297478;
			
			public const int btnok = 2131297479;
			
			public const int campustext = 2131297480;
			
			public const int cardView1 = 2131297481;
			
			public const int card_view = 2131297482;
			
			public const int cbWoCreate = 2131297483;
			
			public const int cb_assgined_engg = 2131297484;
			
			public const int cb_checkbox_compress = 2131297485;
			
			public const int cb_mark_shared_setting = 2131297486;
			
			public const int checkOldlocation = 2131297487;
			
			public const int chk_Accepted = 2131297488;
			
			public const int chk_Assigned = 2131297489;
			
			public const int chk_completed = 2131297490;
			
			public const int chk_hrhour = 2131297491;
			
			public const int color_indicator = 2131297492;
			
			public const int completion_timer = 2131297493;
			
			public const int completion_vale = 2131297494;
			
			public const int control = 2131297495;
			
			public const int control_value = 2131297496;
			
			public const int editRoomlbl = 2131297497;
			
			public const int ephi = 2131297498;
			
			public const int eqDelete = 2131297499;
			
			public const int escalation_label = 2131297500;
			
			public const int escalation_val = 2131297501;
			
			public const int etAsginEng = 2131297502;
			
			public const int etAssignedEng = 2131297503;
			
			public const int etAssignedEngg = 2131297504;
			
			public const int etBtnBackImgAttach = 2131297505;
			
			public const int etBtnFrontImgAttach = 2131297506;
			
			public const int etBtnInspResultAttach = 2131297507;
			
			public const int etEquipType = 2131297508;
			
			public const int etFailureCode = 2131297509;
			
			public const int etLaborEngg = 2131297510;
			
			public const int etLabourLum = 2131297511;
			
			public const int etPassword = 2131297512;
			
			public const int etProcedure = 2131297513;
			
			public const int etPurchasePrice = 2131297514;
			
			public const int etSearchBox = 2131297515;
			
			public const int etUpdateAsset = 2131297516;
			
			public const int etUpdateEqtype = 2131297517;
			
			public const int etUpdateManufacturer = 2131297518;
			
			public const int etUpdateModel = 2131297519;
			
			public const int etUpdateSerial = 2131297520;
			
			public const int etWOCode = 2131297521;
			
			public const int etWoActionText = 2131297522;
			
			public const int etWoIssueDate = 2131297523;
			
			public const int etWoIssueTime = 2131297524;
			
			public const int etWoLaborInitials = 2131297525;
			
			public const int etWoStatus = 2131297526;
			
			public const int etWoTotalTime = 2131297527;
			
			public const int etWoType = 2131297528;
			
			public const int et_SelectControl = 2131297529;
			
			public const int et_asset = 2131297530;
			
			public const int et_assignedeng = 2131297531;
			
			public const int et_btn_select_attachment = 2131297532;
			
			public const int et_btn_select_back_img = 2131297533;
			
			public const int et_btn_select_front_img = 2131297534;
			
			public const int et_btn_select_inspection_result = 2131297535;
			
			public const int et_control = 2131297536;
			
			public const int et_department = 2131297537;
			
			public const int et_device_inclusion = 2131297538;
			
			public const int et_email = 2131297539;
			
			public const int et_eq_type = 2131297540;
			
			public const int et_equipment_text = 2131297541;
			
			public const int et_location = 2131297542;
			
			public const int et_manufacturer = 2131297543;
			
			public const int et_model = 2131297544;
			
			public const int et_model_name = 2131297545;
			
			public const int et_ownership = 2131297546;
			
			public const int et_password = 2131297547;
			
			public const int et_po = 2131297548;
			
			public const int et_purchase_date = 2131297549;
			
			public const int et_purchaseprice = 2131297550;
			
			public const int et_revision = 2131297551;
			
			public const int et_schedule_date = 2131297552;
			
			public const int et_serial = 2131297553;
			
			public const int et_service_date = 2131297554;
			
			public const int et_start_date = 2131297555;
			
			public const int et_supplier = 2131297556;
			
			public const int et_udi = 2131297557;
			
			public const int et_username = 2131297558;
			
			public const int et_warranty_date = 2131297559;
			
			public const int et_wo_actiontext = 2131297560;
			
			public const int et_wo_issuedate = 2131297561;
			
			public const int et_wo_issuetime = 2131297562;
			
			public const int et_wo_laborinitials = 2131297563;
			
			public const int et_wo_notes = 2131297564;
			
			public const int et_wo_totaltime = 2131297565;
			
			public const int etfirstname = 2131297566;
			
			public const int etlastname = 2131297567;
			
			public const int fabBtnCancelEquipment = 2131297568;
			
			public const int fabBtnInspectionResult = 2131297569;
			
			public const int fabBtnSaveEquipment = 2131297570;
			
			public const int filter_Serial = 2131297571;
			
			public const int filter_action = 2131297572;
			
			public const int filter_asset_no = 2131297573;
			
			public const int filter_assgn_engg = 2131297574;
			
			public const int filter_category_name = 2131297575;
			
			public const int filter_custodian = 2131297576;
			
			public const int filter_dept = 2131297577;
			
			public const int filter_due_date = 2131297578;
			
			public const int filter_eqtype = 2131297579;
			
			public const int filter_issuedate = 2131297580;
			
			public const int filter_labor_eng = 2131297581;
			
			public const int filter_labor_start_date = 2131297582;
			
			public const int filter_last_inspection_date = 2131297583;
			
			public const int filter_location = 2131297584;
			
			public const int filter_manufacturer = 2131297585;
			
			public const int filter_model = 2131297586;
			
			public const int filter_model_name = 2131297587;
			
			public const int filter_ownership = 2131297588;
			
			public const int filter_priority = 2131297589;
			
			public const int filter_reqtext = 2131297590;
			
			public const int filter_sa = 2131297591;
			
			public const int filter_specific = 2131297592;
			
			public const int filter_status = 2131297593;
			
			public const int filter_status_date = 2131297594;
			
			public const int filter_wotype = 2131297595;
			
			public const int fragmentContainer = 2131297596;
			
			public const int highRisk = 2131297597;
			
			public const int image_btn_purchase_date = 2131297598;
			
			public const int image_btn_schedule_date = 2131297599;
			
			public const int image_btn_service_date = 2131297600;
			
			public const int image_btn_start_date = 2131297601;
			
			public const int image_btn_warranty_date = 2131297602;
			
			public const int image_btn_wo_issuedate = 2131297603;
			
			public const int image_btn_wo_issuetime = 2131297604;
			
			public const int imgBtnClose = 2131297605;
			
			public const int imgBtnPurchaseDate = 2131297606;
			
			public const int imgBtnScheduleDate = 2131297607;
			
			public const int imgBtnSearch = 2131297608;
			
			public const int imgBtnServiceDate = 2131297609;
			
			public const int imgBtnServiceStartDate = 2131297610;
			
			public const int imgBtnWOIssueDate = 2131297611;
			
			public const int imgBtnWOIssueTime = 2131297612;
			
			public const int imgBtnWarrantyDate = 2131297613;
			
			public const int imgClose = 2131297614;
			
			public const int imgLocation = 2131297615;
			
			public const int imgSyncOffline = 2131297616;
			
			public const int img_back_clear = 2131297617;
			
			public const int img_back_go_to_web_url_page = 2131297618;
			
			public const int img_front_clear = 2131297619;
			
			public const int img_go_to_weburl_page = 2131297620;
			
			public const int imgbtnCancel = 2131297621;
			
			public const int imgbtnSave = 2131297622;
			
			public const int imgbtnSaveInfo = 2131297623;
			
			public const int isscheduled = 2131297624;
			
			public const int ivResetBtnUpdateEquip = 2131297625;
			
			public const int ivSaveEquipment = 2131297626;
			
			public const int iv_barcode = 2131297627;
			
			public const int lblAction = 2131297628;
			
			public const int lblAction_Req = 2131297629;
			
			public const int lblAsset = 2131297630;
			
			public const int lblAssgn = 2131297631;
			
			public const int lblAssgn_Req = 2131297632;
			
			public const int lblAssign = 2131297633;
			
			public const int lblAssignEngg_Req = 2131297634;
			
			public const int lblCkAssign = 2131297635;
			
			public const int lblControl = 2131297636;
			
			public const int lblControl_Req = 2131297637;
			
			public const int lblCurrency = 2131297638;
			
			public const int lblDebiceInclusion = 2131297639;
			
			public const int lblDepartment = 2131297640;
			
			public const int lblDepartment_Req = 2131297641;
			
			public const int lblDepartnment = 2131297642;
			
			public const int lblDepartnment_Req = 2131297643;
			
			public const int lblDeviceInc_Req = 2131297644;
			
			public const int lblDueDate = 2131297645;
			
			public const int lblDueDate_Req = 2131297646;
			
			public const int lblEQNotes_Req = 2131297647;
			
			public const int lblEQText_Req = 2131297648;
			
			public const int lblEqType = 2131297649;
			
			public const int lblEqType_Req = 2131297650;
			
			public const int lblEqtype_Req = 2131297651;
			
			public const int lblEquipmentText = 2131297652;
			
			public const int lblFailure = 2131297653;
			
			public const int lblFailure_Req = 2131297654;
			
			public const int lblHour = 2131297655;
			
			public const int lblHour_Req = 2131297656;
			
			public const int lblIssueDate = 2131297657;
			
			public const int lblIssueDate_Req = 2131297658;
			
			public const int lblIssue_Date = 2131297659;
			
			public const int lblLabor = 2131297660;
			
			public const int lblLaborStartDate = 2131297661;
			
			public const int lblLaborStartDate_Req = 2131297662;
			
			public const int lblLabor_Req = 2131297663;
			
			public const int lblLocation_Req = 2131297664;
			
			public const int lblManufacture = 2131297665;
			
			public const int lblManufacturer_Req = 2131297666;
			
			public const int lblModel = 2131297667;
			
			public const int lblModelName = 2131297668;
			
			public const int lblModelName_Req = 2131297669;
			
			public const int lblModel_Req = 2131297670;
			
			public const int lblOldLocation = 2131297671;
			
			public const int lblOldLocation_Req = 2131297672;
			
			public const int lblOwner_Req = 2131297673;
			
			public const int lblOwnership = 2131297674;
			
			public const int lblOwnership_Req = 2131297675;
			
			public const int lblPO = 2131297676;
			
			public const int lblPO_Req = 2131297677;
			
			public const int lblPassword = 2131297678;
			
			public const int lblPriority = 2131297679;
			
			public const int lblPriority_Req = 2131297680;
			
			public const int lblProcedure = 2131297681;
			
			public const int lblProceudre = 2131297682;
			
			public const int lblProceudre_Req = 2131297683;
			
			public const int lblPurchase = 2131297684;
			
			public const int lblPurchasePrice = 2131297685;
			
			public const int lblPurchase_Req = 2131297686;
			
			public const int lblRequest = 2131297687;
			
			public const int lblRequest_Req = 2131297688;
			
			public const int lblRevision = 2131297689;
			
			public const int lblRevision_Req = 2131297690;
			
			public const int lblRevison_Req = 2131297691;
			
			public const int lblScduleOneDate_Req = 2131297692;
			
			public const int lblScheduleDate = 2131297693;
			
			public const int lblScheduleOneDate_Req = 2131297694;
			
			public const int lblSerial = 2131297695;
			
			public const int lblSerial_Req = 2131297696;
			
			public const int lblServiceArea = 2131297697;
			
			public const int lblServiceDate = 2131297698;
			
			public const int lblServiceStart_date_Req = 2131297699;
			
			public const int lblService_date_Req = 2131297700;
			
			public const int lblSheduleBy = 2131297701;
			
			public const int lblSpeciality = 2131297702;
			
			public const int lblSpeciality_Req = 2131297703;
			
			public const int lblStartDate = 2131297704;
			
			public const int lblStartDate_Req = 2131297705;
			
			public const int lblStart_date_Req = 2131297706;
			
			public const int lblStatus = 2131297707;
			
			public const int lblStatusDate = 2131297708;
			
			public const int lblStatusDate_Req = 2131297709;
			
			public const int lblStatus_Req = 2131297710;
			
			public const int lblSupplier = 2131297711;
			
			public const int lblSupplier_Req = 2131297712;
			
			public const int lblUDI_Req = 2131297713;
			
			public const int lblUdi = 2131297714;
			
			public const int lblWONotes = 2131297715;
			
			public const int lblWOType = 2131297716;
			
			public const int lblWOType_Req = 2131297717;
			
			public const int lblWarrently = 2131297718;
			
			public const int lblWarrenty_Req = 2131297719;
			
			public const int lblWoCode = 2131297720;
			
			public const int lblWoCode_Req = 2131297721;
			
			public const int lblWoType = 2131297722;
			
			public const int lblWoType_Req = 2131297723;
			
			public const int lbl_PO_layout = 2131297724;
			
			public const int lbl_Part_layout = 2131297725;
			
			public const int lbl_Quantity_layout = 2131297726;
			
			public const int lbl_WOCode_layout = 2131297727;
			
			public const int lbl_action_layout = 2131297728;
			
			public const int lbl_avg_layout = 2131297729;
			
			public const int lbl_billable_layout = 2131297730;
			
			public const int lbl_category_layout = 2131297731;
			
			public const int lbl_component_layout = 2131297732;
			
			public const int lbl_downtime_layout = 2131297733;
			
			public const int lbl_duedate_layout = 2131297734;
			
			public const int lbl_failuresub_layout = 2131297735;
			
			public const int lbl_labour_lumsum_layout = 2131297736;
			
			public const int lbl_partlumsum_layout = 2131297737;
			
			public const int lbl_premium_layout = 2131297738;
			
			public const int lbl_sepcific_layout = 2131297739;
			
			public const int lbl_status_layout = 2131297740;
			
			public const int lbl_storageloc_layout = 2131297741;
			
			public const int lblprogress1 = 2131297742;
			
			public const int lblprogress2 = 2131297743;
			
			public const int lblprogress3 = 2131297744;
			
			public const int lblprogress4 = 2131297745;
			
			public const int lblprogress5 = 2131297746;
			
			public const int linearWorkOrderSummaryPart = 2131297747;
			
			public const int llMain = 2131297748;
			
			public const int llUrl = 2131297749;
			
			public const int llWoCreate = 2131297750;
			
			public const int ll_Dropdown = 2131297751;
			
			public const int loadingbar = 2131297752;
			
			public const int location = 2131297753;
			
			public const int logout = 2131297754;
			
			public const int mRecyclerViewWOCloseList = 2131297755;
			
			public const int mRecyclerViewWOList = 2131297756;
			
			public const int menuSettings = 2131297757;
			
			public const int menu_equipment = 2131297758;
			
			public const int menu_workorder = 2131297759;
			
			public const int navigation = 2131297760;
			
			public const int navigation_workOrders = 2131297761;
			
			public const int network = 2131297762;
			
			public const int network_offline = 2131297763;
			
			public const int opt_four = 2131297764;
			
			public const int opt_one = 2131297765;
			
			public const int opt_three = 2131297766;
			
			public const int opt_two = 2131297767;
			
			public const int pbLoader = 2131297769;
			
			public const int priority_complete_time = 2131297770;
			
			public const int priority_escalate_time = 2131297771;
			
			public const int priority_name = 2131297772;
			
			public const int priority_response_time = 2131297773;
			
			public const int profileFragment = 2131297774;
			
			public const int progressBar = 2131297775;
			
			public const int radioAccepted = 2131297776;
			
			public const int radioAll = 2131297777;
			
			public const int radioAllScheduleUnSchedule = 2131297778;
			
			public const int radioAssetNumber = 2131297779;
			
			public const int radioAssigned = 2131297780;
			
			public const int radioCompleted = 2131297781;
			
			public const int radioControl = 2131297782;
			
			public const int radioControlNumber = 2131297783;
			
			public const int radioGroup = 2131297784;
			
			public const int radioLetGroup = 2131297785;
			
			public const int radioPriority = 2131297786;
			
			public const int radioSchedule = 2131297787;
			
			public const int radioSerial = 2131297788;
			
			public const int radioUnSchedule = 2131297789;
			
			public const int radioWONumber = 2131297790;
			
			public const int radio_main = 2131297791;
			
			public const int radioascending = 2131297792;
			
			public const int radiodescending = 2131297793;
			
			public const int rbAssetNumber = 2131297794;
			
			public const int rdDepartment = 2131297795;
			
			public const int rdEQType = 2131297796;
			
			public const int rdEquipment = 2131297797;
			
			public const int rdFloat = 2131297798;
			
			public const int rdLocation = 2131297799;
			
			public const int rdModel = 2131297800;
			
			public const int rdNone = 2131297801;
			
			public const int rddepartment = 2131297802;
			
			public const int rdeqtype = 2131297803;
			
			public const int rdequipment = 2131297804;
			
			public const int rdfloat = 2131297805;
			
			public const int rdlocation = 2131297806;
			
			public const int rdmodel = 2131297807;
			
			public const int rdnone = 2131297808;
			
			public const int recyclerViewAttach = 2131297809;
			
			public const int recyclerViewEquipmentsList = 2131297810;
			
			public const int recyclerViewHourListBarcode = 2131297811;
			
			public const int recyclerViewList = 2131297812;
			
			public const int recycler_images = 2131297813;
			
			public const int recycler_inspection_result = 2131297814;
			
			public const int recycler_view = 2131297815;
			
			public const int recycler_view_MultiSelect = 2131297816;
			
			public const int reponse_label = 2131297817;
			
			public const int responder_val = 2131297818;
			
			public const int rl_main = 2131297819;
			
			public const int rvHrHoursRecyclerview = 2131297820;
			
			public const int rvImageAttachementList = 2131297821;
			
			public const int rvInspectionAttachement = 2131297822;
			
			public const int rvUpdateWoSummary = 2131297823;
			
			public const int search_due_end_date = 2131297824;
			
			public const int search_due_start_date = 2131297825;
			
			public const int search_issue_end_date = 2131297826;
			
			public const int search_issue_start_date = 2131297827;
			
			public const int search_refresh = 2131297828;
			
			public const int search_search = 2131297829;
			
			public const int search_search_cancel = 2131297830;
			
			public const int search_status_end_date = 2131297831;
			
			public const int search_status_start_date = 2131297832;
			
			public const int searchview = 2131297833;
			
			public const int serviceArea = 2131297834;
			
			public const int signaturePad = 2131297835;
			
			public const int spStoreRetentionDays = 2131297836;
			
			public const int spinnerDepartment = 2131297837;
			
			public const int spinnerPriority = 2131297838;
			
			public const int spinnerSearch = 2131297839;
			
			public const int spinnerServiceArea = 2131297840;
			
			public const int spinnerServiceAreaDG = 2131297841;
			
			public const int spinnerServiceAreas = 2131297842;
			
			public const int spinnerStatus = 2131297843;
			
			public const int spinner_compression = 2131297844;
			
			public const int spinner_dayofweek = 2131297845;
			
			public const int spinner_service_area = 2131297846;
			
			public const int spinner_service_areas = 2131297847;
			
			public const int spinner_time = 2131297848;
			
			public const int spinner_wolistcount = 2131297849;
			
			public const int storeMsg = 2131297850;
			
			public const int sync = 2131297851;
			
			public const int timerline = 2131297852;
			
			public const int toolbar = 2131297853;
			
			public const int tvActionText = 2131297854;
			
			public const int tvAppStorageData = 2131297855;
			
			public const int tvCopyRight = 2131297856;
			
			public const int tvCurrencyVal = 2131297857;
			
			public const int tvDateTimeVal = 2131297858;
			
			public const int tvDepartmentValue = 2131297859;
			
			public const int tvEmail = 2131297860;
			
			public const int tvFilter = 2131297861;
			
			public const int tvFirstName = 2131297862;
			
			public const int tvHelpCenter = 2131297863;
			
			public const int tvLastName = 2131297864;
			
			public const int tvSA = 2131297865;
			
			public const int tvServiceAreaValue = 2131297866;
			
			public const int tvSharedDevice = 2131297867;
			
			public const int tvTimer = 2131297868;
			
			public const int tvToolbarServiceAreaName = 2131297870;
			
			public const int tvVersionInfo = 2131297872;
			
			public const int tvWorkorder = 2131297873;
			
			public const int tv_BillingCode = 2131297874;
			
			public const int tv_Category = 2131297875;
			
			public const int tv_Compoment = 2131297876;
			
			public const int tv_DPC = 2131297877;
			
			public const int tv_Date = 2131297878;
			
			public const int tv_Downtime = 2131297879;
			
			public const int tv_DueDate = 2131297880;
			
			public const int tv_FailureSub = 2131297881;
			
			public const int tv_Laber_Hour = 2131297882;
			
			public const int tv_PO = 2131297883;
			
			public const int tv_Part = 2131297884;
			
			public const int tv_PartLumSum = 2131297885;
			
			public const int tv_Premium = 2131297886;
			
			public const int tv_Quantity = 2131297887;
			
			public const int tv_Serial = 2131297888;
			
			public const int tv_Specific = 2131297889;
			
			public const int tv_Status = 2131297890;
			
			public const int tv_StorageLoc = 2131297891;
			
			public const int tv_Tester = 2131297892;
			
			public const int tv_Title = 2131297893;
			
			public const int tv_WOCode = 2131297894;
			
			public const int tv_building = 2131297895;
			
			public const int tv_campus = 2131297896;
			
			public const int tv_childwo = 2131297897;
			
			public const int tv_ck_Billing = 2131297898;
			
			public const int tv_ck_avg = 2131297899;
			
			public const int tv_complete_action = 2131297900;
			
			public const int tv_controlno = 2131297901;
			
			public const int tv_copyright = 2131297902;
			
			public const int tv_equipmentType = 2131297903;
			
			public const int tv_floor = 2131297904;
			
			public const int tv_issuedate = 2131297905;
			
			public const int tv_labor_lumsum = 2131297906;
			
			public const int tv_lbl_BillingCode = 2131297907;
			
			public const int tv_lbl_DPC = 2131297908;
			
			public const int tv_lbl_StorageLoc = 2131297909;
			
			public const int tv_lbl_Tester = 2131297910;
			
			public const int tv_serviceArea = 2131297911;
			
			public const int tv_shift_hrs = 2131297912;
			
			public const int tv_space = 2131297913;
			
			public const int tv_wing = 2131297914;
			
			public const int txtAssetName = 2131297915;
			
			public const int txtAssetNoValue = 2131297916;
			
			public const int txtBtnGo = 2131297917;
			
			public const int txtControlValue = 2131297918;
			
			public const int txtDepartmentum = 2131297919;
			
			public const int txtDropdownView = 2131297920;
			
			public const int txtDueEnd = 2131297921;
			
			public const int txtDueStart = 2131297922;
			
			public const int txtEqType = 2131297923;
			
			public const int txtIssueDate = 2131297924;
			
			public const int txtIssueEnd = 2131297925;
			
			public const int txtIssueStart = 2131297926;
			
			public const int txtLastinspectionValue = 2131297927;
			
			public const int txtLoader = 2131297928;
			
			public const int txtLocation = 2131297929;
			
			public const int txtLos = 2131297930;
			
			public const int txtLosValue = 2131297931;
			
			public const int txtMechanic = 2131297932;
			
			public const int txtNotificationCount = 2131297933;
			
			public const int txtPriority = 2131297934;
			
			public const int txtPriorityval = 2131297935;
			
			public const int txtProcedure = 2131297936;
			
			public const int txtRequest = 2131297937;
			
			public const int txtSearch = 2131297938;
			
			public const int txtServiceAreaValue = 2131297939;
			
			public const int txtStatusEnd = 2131297940;
			
			public const int txtStatusStart = 2131297941;
			
			public const int txtStatusVal = 2131297942;
			
			public const int txtTitleMenu = 2131297943;
			
			public const int txtWOTypeval = 2131297945;
			
			public const int txtWoNo = 2131297946;
			
			public const int txtWoNoLabel = 2131297947;
			
			public const int txtWorkOrderNoValue = 2131297948;
			
			public const int txtWorkorder = 2131297949;
			
			public const int txt_01 = 2131297950;
			
			public const int txt_02 = 2131297951;
			
			public const int txt_10 = 2131297952;
			
			public const int txt_100 = 2131297953;
			
			public const int txt_101 = 2131297954;
			
			public const int txt_11 = 2131297955;
			
			public const int txt_110 = 2131297956;
			
			public const int txt_111 = 2131297957;
			
			public const int txt_120 = 2131297958;
			
			public const int txt_121 = 2131297959;
			
			public const int txt_130 = 2131297960;
			
			public const int txt_131 = 2131297961;
			
			public const int txt_140 = 2131297962;
			
			public const int txt_141 = 2131297963;
			
			public const int txt_150 = 2131297964;
			
			public const int txt_151 = 2131297965;
			
			public const int txt_160 = 2131297966;
			
			public const int txt_161 = 2131297967;
			
			public const int txt_170 = 2131297968;
			
			public const int txt_171 = 2131297969;
			
			public const int txt_180 = 2131297970;
			
			public const int txt_181 = 2131297971;
			
			public const int txt_190 = 2131297972;
			
			public const int txt_191 = 2131297973;
			
			public const int txt_20 = 2131297974;
			
			public const int txt_200 = 2131297975;
			
			public const int txt_21 = 2131297976;
			
			public const int txt_210 = 2131297977;
			
			public const int txt_220 = 2131297978;
			
			public const int txt_230 = 2131297979;
			
			public const int txt_240 = 2131297980;
			
			public const int txt_241 = 2131297981;
			
			public const int txt_250 = 2131297982;
			
			public const int txt_251 = 2131297983;
			
			public const int txt_260 = 2131297984;
			
			public const int txt_261 = 2131297985;
			
			public const int txt_270 = 2131297986;
			
			public const int txt_271 = 2131297987;
			
			public const int txt_30 = 2131297988;
			
			public const int txt_31 = 2131297989;
			
			public const int txt_40 = 2131297990;
			
			public const int txt_41 = 2131297991;
			
			public const int txt_50 = 2131297992;
			
			public const int txt_51 = 2131297993;
			
			public const int txt_60 = 2131297994;
			
			public const int txt_61 = 2131297995;
			
			public const int txt_70 = 2131297996;
			
			public const int txt_71 = 2131297997;
			
			public const int txt_80 = 2131297998;
			
			public const int txt_81 = 2131297999;
			
			public const int txt_90 = 2131298000;
			
			public const int txt_91 = 2131298001;
			
			public const int txt_actiontext = 2131298003;
			
			public const int txt_back_img_name = 2131298004;
			
			public const int txt_front_img_name = 2131298005;
			
			public const int txt_id = 2131298006;
			
			public const int txt_name = 2131298007;
			
			public const int txt_priority = 2131298008;
			
			public const int txtbuilding = 2131298012;
			
			public const int txtfloor = 2131298013;
			
			public const int txtlocation = 2131298014;
			
			public const int txtroom = 2131298015;
			
			public const int username = 2131298016;
			
			public const int username1 = 2131298017;
			
			public const int v_workorder = 2131298018;
			
			public const int vender = 2131298019;
			
			public const int view_horizontal = 2131298020;
			
			public const int view_horizontal1 = 2131298021;
			
			public const int web_view_for_login_ggd = 2131298022;
			
			public const int webview = 2131298023;
			
			public const int wofailurecontrols_btncancle = 2131298024;
			
			public const int wofailurecontrols_recyclerView = 2131298025;
			
			public const int wofailurecontrols_tvParentId = 2131298026;
			
			public const int wofailurecontrols_tv_Control = 2131298027;
			
			public const int wofailurecontrols_tv_Task = 2131298028;
			
			public const int workOrders_container = 2131298029;
			
			public const int work_order_label = 2131298030;
			
			public const int workorder = 2131298031;
			
			public const int workorder_value = 2131298032;
			
			public const int billingcodeLayout = 2131298033;
			
			public const int dpcLayout = 2131298034;
			
			public const int imgbtnAddLabour = 2131298035;
			
			public const int imgbtnDailySignature = 2131298036;
			
			public const int imgbtnUpdateAddinfo = 2131298037;
			
			public const int storageLocationLayout = 2131298038;
			
			public const int testerControlLayout = 2131298039;
		}
	}
}

#pragma warning restore 1591
