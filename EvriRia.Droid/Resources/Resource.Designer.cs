#pragma warning disable 1591

namespace EvriRia.Droid {
	
	
	public partial class Resource {
		
		public class Drawable {
			
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
			
			public const int abc_action_bar_item_background_material = 2130837505;
			
			public const int abc_btn_borderless_material = 2130837506;
			
			public const int abc_btn_check_material = 2130837507;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
			
			public const int abc_btn_colored_material = 2130837510;
			
			public const int abc_btn_default_mtrl_shape = 2130837511;
			
			public const int abc_btn_radio_material = 2130837512;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
			
			public const int abc_btn_rating_star_off_mtrl_alpha = 2130837515;
			
			public const int abc_btn_rating_star_on_mtrl_alpha = 2130837516;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837517;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837518;
			
			public const int abc_cab_background_internal_bg = 2130837519;
			
			public const int abc_cab_background_top_material = 2130837520;
			
			public const int abc_cab_background_top_mtrl_alpha = 2130837521;
			
			public const int abc_control_background_material = 2130837522;
			
			public const int abc_dialog_material_background_dark = 2130837523;
			
			public const int abc_dialog_material_background_light = 2130837524;
			
			public const int abc_edit_text_material = 2130837525;
			
			public const int abc_ic_ab_back_mtrl_am_alpha = 2130837526;
			
			public const int abc_ic_clear_mtrl_alpha = 2130837527;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837528;
			
			public const int abc_ic_go_search_api_mtrl_alpha = 2130837529;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837530;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837531;
			
			public const int abc_ic_menu_moreoverflow_mtrl_alpha = 2130837532;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837533;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837534;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2130837535;
			
			public const int abc_ic_search_api_mtrl_alpha = 2130837536;
			
			public const int abc_ic_star_black_16dp = 2130837537;
			
			public const int abc_ic_star_black_36dp = 2130837538;
			
			public const int abc_ic_star_half_black_16dp = 2130837539;
			
			public const int abc_ic_star_half_black_36dp = 2130837540;
			
			public const int abc_ic_voice_search_api_mtrl_alpha = 2130837541;
			
			public const int abc_item_background_holo_dark = 2130837542;
			
			public const int abc_item_background_holo_light = 2130837543;
			
			public const int abc_list_divider_mtrl_alpha = 2130837544;
			
			public const int abc_list_focused_holo = 2130837545;
			
			public const int abc_list_longpressed_holo = 2130837546;
			
			public const int abc_list_pressed_holo_dark = 2130837547;
			
			public const int abc_list_pressed_holo_light = 2130837548;
			
			public const int abc_list_selector_background_transition_holo_dark = 2130837549;
			
			public const int abc_list_selector_background_transition_holo_light = 2130837550;
			
			public const int abc_list_selector_disabled_holo_dark = 2130837551;
			
			public const int abc_list_selector_disabled_holo_light = 2130837552;
			
			public const int abc_list_selector_holo_dark = 2130837553;
			
			public const int abc_list_selector_holo_light = 2130837554;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837555;
			
			public const int abc_popup_background_mtrl_mult = 2130837556;
			
			public const int abc_ratingbar_full_material = 2130837557;
			
			public const int abc_ratingbar_indicator_material = 2130837558;
			
			public const int abc_ratingbar_small_material = 2130837559;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837560;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837561;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837562;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2130837563;
			
			public const int abc_scrubber_track_mtrl_alpha = 2130837564;
			
			public const int abc_seekbar_thumb_material = 2130837565;
			
			public const int abc_seekbar_track_material = 2130837566;
			
			public const int abc_spinner_mtrl_am_alpha = 2130837567;
			
			public const int abc_spinner_textfield_background_material = 2130837568;
			
			public const int abc_switch_thumb_material = 2130837569;
			
			public const int abc_switch_track_mtrl_alpha = 2130837570;
			
			public const int abc_tab_indicator_material = 2130837571;
			
			public const int abc_tab_indicator_mtrl_alpha = 2130837572;
			
			public const int abc_text_cursor_material = 2130837573;
			
			public const int abc_textfield_activated_mtrl_alpha = 2130837574;
			
			public const int abc_textfield_default_mtrl_alpha = 2130837575;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837576;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2130837577;
			
			public const int abc_textfield_search_material = 2130837578;
			
			public const int bluetraingle = 2130837579;
			
			public const int cardviewitem = 2130837580;
			
			public const int completed = 2130837581;
			
			public const int design_fab_background = 2130837582;
			
			public const int design_snackbar_background = 2130837583;
			
			public const int fab_shadow = 2130837584;
			
			public const int fab_shadow_mini = 2130837585;
			
			public const int failed = 2130837586;
			
			public const int ixnenor_logo = 2130837587;
			
			public const int ixnenor_logo2 = 2130837588;
			
			public const int goal = 2130837589;
			
			public const int gradient = 2130837590;
			
			public const int greentraingle = 2130837591;
			
			public const int ic_add = 2130837592;
			
			public const int ic_barcode = 2130837593;
			
			public const int ic_calendar_day = 2130837594;
			
			public const int ic_camera = 2130837595;
			
			public const int ic_complete = 2130837596;
			
			public const int ic_delete = 2130837597;
			
			public const int ic_done = 2130837598;
			
			public const int ic_gallery = 2130837599;
			
			public const int ic_home = 2130837600;
			
			public const int ic_info = 2130837601;
			
			public const int ic_launcher = 2130837602;
			
			public const int ic_logout = 2130837603;
			
			public const int ic_menu = 2130837604;
			
			public const int ic_preferences = 2130837605;
			
			public const int ic_refresh = 2130837606;
			
			public const int ic_rightarrow = 2130837607;
			
			public const int ic_save = 2130837608;
			
			public const int ic_search = 2130837609;
			
			public const int ic_submit = 2130837610;
			
			public const int ic_survey = 2130837611;
			
			public const int ic_template = 2130837612;
			
			public const int ic_user = 2130837613;
			
			public const int ic_view = 2130837614;
			
			public const int inprogress = 2130837615;
			
			public const int item_count = 2130837616;
			
			public const int misc = 2130837617;
			
			public const int NearMiss = 2130837618;
			
			public const int notification = 2130837619;
			
			public const int Observation = 2130837620;
			
			public const int Pack = 2130837621;
			
			public const int passed = 2130837622;
			
			public const int pendingreview = 2130837623;
			
			public const int Process = 2130837624;
			
			public const int Receiving = 2130837625;
			
			public const int rounded_button = 2130837626;
			
			public const int rounded_edittext = 2130837627;
			
			public const int Safety = 2130837628;
			
			public const int shipping = 2130837629;
			
			public const int splash = 2130837630;
			
			public const int submitted = 2130837631;
			
			public const int total = 2130837632;
			
			public const int Verify_LTL = 2130837633;
			
			public const int notification_template_icon_bg = 2130837634;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int AcQtyview = 2131165442;
			
			public const int Aduitbtn = 2131165388;
			
			public const int AuditRef = 2131165321;
			
			public const int EditActualCartonType = 2131165359;
			
			public const int EditActualWeight = 2131165355;
			
			public const int EditExpectedCartonType = 2131165357;
			
			public const int EditExpectedWeight = 2131165353;
			
			public const int EditExpectedqty = 2131165351;
			
			public const int EditHawb = 2131165363;
			
			public const int EditLocation = 2131165349;
			
			public const int EditUOM = 2131165361;
			
			public const int Editwavenumber = 2131165365;
			
			public const int ErrorImage = 2131165367;
			
			public const int ErrorText1 = 2131165368;
			
			public const int ErrorText2 = 2131165369;
			
			public const int GaleryButton = 2131165374;
			
			public const int LicensePlate = 2131165342;
			
			public const int MATERIAL = 2131165345;
			
			public const int MATERIALDSC = 2131165347;
			
			public const int MvvmCrossTagId = 2131165195;
			
			public const int MvxBindingTagUnique = 2131165196;
			
			public const int RelativelayoutAudit = 2131165294;
			
			public const int Reltivelay = 2131165387;
			
			public const int action0 = 2131165426;
			
			public const int action_bar = 2131165276;
			
			public const int action_bar_activity_content = 2131165185;
			
			public const int action_bar_container = 2131165275;
			
			public const int action_bar_root = 2131165271;
			
			public const int action_bar_spinner = 2131165186;
			
			public const int action_bar_subtitle = 2131165245;
			
			public const int action_bar_title = 2131165244;
			
			public const int action_context_bar = 2131165277;
			
			public const int action_divider = 2131165430;
			
			public const int action_menu_divider = 2131165187;
			
			public const int action_menu_presenter = 2131165188;
			
			public const int action_mode_bar = 2131165273;
			
			public const int action_mode_bar_stub = 2131165272;
			
			public const int action_mode_close_button = 2131165246;
			
			public const int activity_chooser_view_content = 2131165247;
			
			public const int addButton = 2131165415;
			
			public const int alertTitle = 2131165259;
			
			public const int always = 2131165216;
			
			public const int appbar = 2131165372;
			
			public const int auditPoint = 2131165314;
			
			public const int auditSaveButton = 2131165377;
			
			public const int auditSubmitButton = 2131165378;
			
			public const int auditcompleterow = 2131165405;
			
			public const int auditdate = 2131165320;
			
			public const int auditsubmitrow = 2131165404;
			
			public const int auditviewpager = 2131165381;
			
			public const int badge_notification_2 = 2131165452;
			
			public const int barcodeButton = 2131165373;
			
			public const int beginning = 2131165213;
			
			public const int bottom = 2131165228;
			
			public const int btn_login = 2131165421;
			
			public const int btn_next = 2131165301;
			
			public const int btn_next2 = 2131165305;
			
			public const int btn_prev = 2131165303;
			
			public const int btn_prev2 = 2131165304;
			
			public const int btn_save = 2131165310;
			
			public const int btn_search = 2131165324;
			
			public const int buttonPanel = 2131165254;
			
			public const int cameraButton = 2131165375;
			
			public const int cancel_action = 2131165427;
			
			public const int categoriesSuery_grid = 2131165386;
			
			public const int categories_grid = 2131165385;
			
			public const int category_imgid = 2131165416;
			
			public const int center = 2131165229;
			
			public const int center_horizontal = 2131165230;
			
			public const int center_vertical = 2131165231;
			
			public const int checkbox = 2131165268;
			
			public const int chronometer = 2131165433;
			
			public const int clear = 2131165316;
			
			public const int clip_horizontal = 2131165237;
			
			public const int clip_vertical = 2131165238;
			
			public const int collapseActionView = 2131165217;
			
			public const int collapsing_toolbar = 2131165390;
			
			public const int completeButton = 2131165379;
			
			public const int contentFrame = 2131165454;
			
			public const int contentPanel = 2131165260;
			
			public const int content_frame = 2131165423;
			
			public const int coordinator = 2131165371;
			
			public const int curcust = 2131165307;
			
			public const int curfac = 2131165309;
			
			public const int custom = 2131165266;
			
			public const int customPanel = 2131165265;
			
			public const int customers_grid = 2131165383;
			
			public const int dashboard_grid = 2131165413;
			
			public const int dashboard_icon_text = 2131165344;
			
			public const int datePickerContainer = 2131165331;
			
			public const int day = 2131165329;
			
			public const int decor_content_parent = 2131165274;
			
			public const int default_activity_button = 2131165250;
			
			public const int deleteButton = 2131165376;
			
			public const int design_bottom_sheet = 2131165333;
			
			public const int design_menu_item_action_area = 2131165340;
			
			public const int design_menu_item_action_area_stub = 2131165339;
			
			public const int design_menu_item_text = 2131165338;
			
			public const int design_navigation_view = 2131165337;
			
			public const int disableHome = 2131165200;
			
			public const int drawer_layout = 2131165370;
			
			public const int editActQty = 2131165443;
			
			public const int editText1 = 2131165322;
			
			public const int edit_query = 2131165278;
			
			public const int employeeComment = 2131165312;
			
			public const int end = 2131165214;
			
			public const int end_padder = 2131165438;
			
			public const int enterAlways = 2131165221;
			
			public const int enterAlwaysCollapsed = 2131165222;
			
			public const int error = 2131165420;
			
			public const int exitUntilCollapsed = 2131165223;
			
			public const int expand_activities_button = 2131165248;
			
			public const int expanded_menu = 2131165267;
			
			public const int fab = 2131165444;
			
			public const int facilities_grid = 2131165384;
			
			public const int failed_switch = 2131165325;
			
			public const int failedauditrow = 2131165412;
			
			public const int fill = 2131165239;
			
			public const int fill_horizontal = 2131165240;
			
			public const int fill_vertical = 2131165232;
			
			public const int @fixed = 2131165242;
			
			public const int followup_value = 2131165410;
			
			public const int getsign = 2131165317;
			
			public const int goal_Text = 2131165397;
			
			public const int goal_Text_value = 2131165398;
			
			public const int goal_imgid = 2131165396;
			
			public const int goal_imgid2 = 2131165402;
			
			public const int goalrow = 2131165395;
			
			public const int gridview = 2131165440;
			
			public const int home = 2131165189;
			
			public const int homeAsUp = 2131165201;
			
			public const int icon = 2131165252;
			
			public const int ifRoom = 2131165218;
			
			public const int image = 2131165249;
			
			public const int imageviewer = 2131165302;
			
			public const int img = 2131165453;
			
			public const int info = 2131165437;
			
			public const int inprogressrow = 2131165401;
			
			public const int input_email = 2131165418;
			
			public const int input_password = 2131165419;
			
			public const int isAuditFailedSwitch = 2131165298;
			
			public const int isAuditsALTEDSwitch = 2131165300;
			
			public const int isLeaderonlySwitch = 2131165323;
			
			public const int item_touch_helper_previous_elevation = 2131165184;
			
			public const int left = 2131165233;
			
			public const int line1 = 2131165431;
			
			public const int line3 = 2131165435;
			
			public const int lineActualCartonType = 2131165358;
			
			public const int lineActualWeight = 2131165354;
			
			public const int lineExpectedCartonType = 2131165356;
			
			public const int lineExpectedQty = 2131165350;
			
			public const int lineExpectedWeight = 2131165352;
			
			public const int lineHawb = 2131165362;
			
			public const int lineUOM = 2131165360;
			
			public const int lineWaveNumber = 2131165364;
			
			public const int linearLayout1 = 2131165445;
			
			public const int linelocation = 2131165348;
			
			public const int linerMtreDc = 2131165346;
			
			public const int linlice = 2131165341;
			
			public const int link_warning = 2131165306;
			
			public const int linmater = 2131165343;
			
			public const int listMode = 2131165197;
			
			public const int listView1 = 2131165446;
			
			public const int list_item = 2131165251;
			
			public const int logo_imgid = 2131165291;
			
			public const int main_content = 2131165382;
			
			public const int media_actions = 2131165429;
			
			public const int middle = 2131165215;
			
			public const int mini = 2131165241;
			
			public const int month = 2131165328;
			
			public const int multiply = 2131165208;
			
			public const int myButton1 = 2131165451;
			
			public const int mytext = 2131165292;
			
			public const int nav_home = 2131165455;
			
			public const int nav_logout = 2131165458;
			
			public const int nav_search = 2131165456;
			
			public const int nav_setting = 2131165457;
			
			public const int nav_view = 2131165424;
			
			public const int navigation_header_container = 2131165336;
			
			public const int never = 2131165219;
			
			public const int none = 2131165202;
			
			public const int normal = 2131165198;
			
			public const int number_picker = 2131165439;
			
			public const int parallax = 2131165226;
			
			public const int parent = 2131165327;
			
			public const int parentPanel = 2131165256;
			
			public const int passedrow = 2131165411;
			
			public const int pending_Text_value = 2131165399;
			
			public const int pendingreviewdrow = 2131165406;
			
			public const int pin = 2131165227;
			
			public const int progress_circular = 2131165190;
			
			public const int progress_horizontal = 2131165191;
			
			public const int radio = 2131165270;
			
			public const int refreshButton = 2131165391;
			
			public const int relative_layout1 = 2131165450;
			
			public const int right = 2131165234;
			
			public const int salted_switch = 2131165326;
			
			public const int screen = 2131165209;
			
			public const int scroll = 2131165224;
			
			public const int scrollIndicatorDown = 2131165264;
			
			public const int scrollIndicatorUp = 2131165261;
			
			public const int scrollView = 2131165262;
			
			public const int scrollable = 2131165243;
			
			public const int search_badge = 2131165280;
			
			public const int search_bar = 2131165279;
			
			public const int search_button = 2131165281;
			
			public const int search_close_btn = 2131165286;
			
			public const int search_edit_frame = 2131165282;
			
			public const int search_go_btn = 2131165288;
			
			public const int search_mag_icon = 2131165283;
			
			public const int search_plate = 2131165284;
			
			public const int search_src_text = 2131165285;
			
			public const int search_voice_btn = 2131165289;
			
			public const int select_dialog_listview = 2131165290;
			
			public const int serachview = 2131165441;
			
			public const int shortcut = 2131165269;
			
			public const int showCustom = 2131165203;
			
			public const int showHome = 2131165204;
			
			public const int showTemplates = 2131165392;
			
			public const int showTitle = 2131165205;
			
			public const int signature = 2131165315;
			
			public const int signatureView = 2131165318;
			
			public const int snackbar_action = 2131165335;
			
			public const int snackbar_text = 2131165334;
			
			public const int snap = 2131165225;
			
			public const int spacer = 2131165255;
			
			public const int splash = 2131165447;
			
			public const int split_action_bar = 2131165192;
			
			public const int src_atop = 2131165210;
			
			public const int src_in = 2131165211;
			
			public const int src_over = 2131165212;
			
			public const int start = 2131165235;
			
			public const int status_bar_latest_event_content = 2131165428;
			
			public const int submit_area = 2131165287;
			
			public const int suerybtn = 2131165389;
			
			public const int summaryTable = 2131165394;
			
			public const int supervisorComment = 2131165313;
			
			public const int surface = 2131165417;
			
			public const int tabMode = 2131165199;
			
			public const int tabs = 2131165380;
			
			public const int template_icon = 2131165448;
			
			public const int template_icon_next = 2131165308;
			
			public const int templates_grid = 2131165414;
			
			public const int text = 2131165436;
			
			public const int text2 = 2131165434;
			
			public const int textAuditRef = 2131165319;
			
			public const int textSpacerNoButtons = 2131165263;
			
			public const int textView2 = 2131165311;
			
			public const int time = 2131165432;
			
			public const int title = 2131165253;
			
			public const int title_template = 2131165258;
			
			public const int toast_layout_error_root = 2131165366;
			
			public const int toolbar = 2131165449;
			
			public const int toolbar_layout = 2131165422;
			
			public const int top = 2131165236;
			
			public const int topPanel = 2131165257;
			
			public const int totalLabel = 2131165408;
			
			public const int totalLabel_value = 2131165409;
			
			public const int totalrow = 2131165407;
			
			public const int touch_outside = 2131165332;
			
			public const int txtAuditDate = 2131165297;
			
			public const int txtAuditNum = 2131165296;
			
			public const int txttemplate = 2131165293;
			
			public const int txttemplateAuditNum = 2131165295;
			
			public const int txttemplateSalted = 2131165299;
			
			public const int up = 2131165193;
			
			public const int useLogo = 2131165206;
			
			public const int usericon = 2131165425;
			
			public const int view_offset_helper = 2131165194;
			
			public const int viewgoalrow = 2131165400;
			
			public const int viewpager = 2131165393;
			
			public const int viewprogress = 2131165403;
			
			public const int withText = 2131165220;
			
			public const int wrap_content = 2131165207;
			
			public const int year = 2131165330;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131492865;
			
			public const int abc_config_activityShortDur = 2131492866;
			
			public const int abc_max_action_buttons = 2131492864;
			
			public const int bottom_sheet_slide_duration = 2131492870;
			
			public const int cancel_button_image_alpha = 2131492867;
			
			public const int design_snackbar_text_max_lines = 2131492869;
			
			public const int status_bar_notification_info_maxnum = 2131492868;
			
			public const int item_columns = 2131492871;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}

		public class Layout {

			public const int abc_action_bar_title_item = 2130903040;

			public const int abc_action_bar_up_container = 2130903041;

			public const int abc_action_bar_view_list_nav_layout = 2130903042;

			public const int abc_action_menu_item_layout = 2130903043;

			public const int abc_action_menu_layout = 2130903044;

			public const int abc_action_mode_bar = 2130903045;

			public const int abc_action_mode_close_item_material = 2130903046;

			public const int abc_activity_chooser_view = 2130903047;

			public const int abc_activity_chooser_view_list_item = 2130903048;

			public const int abc_alert_dialog_button_bar_material = 2130903049;

			public const int abc_alert_dialog_material = 2130903050;

			public const int abc_dialog_title_material = 2130903051;

			public const int abc_expanded_menu_layout = 2130903052;

			public const int abc_list_menu_item_checkbox = 2130903053;

			public const int abc_list_menu_item_icon = 2130903054;

			public const int abc_list_menu_item_layout = 2130903055;

			public const int abc_list_menu_item_radio = 2130903056;

			public const int abc_popup_menu_item_layout = 2130903057;

			public const int abc_screen_content_include = 2130903058;

			public const int abc_screen_simple = 2130903059;

			public const int abc_screen_simple_overlay_action_mode = 2130903060;

			public const int abc_screen_toolbar = 2130903061;

			public const int abc_search_dropdown_item_icons_2line = 2130903062;

			public const int abc_search_view = 2130903063;

			public const int abc_select_dialog_material = 2130903064;

			public const int actionbar = 2130903065;

			public const int auditeventheader = 2130903066;

			public const int auditimages = 2130903067;

			public const int auditpreference = 2130903068;

			public const int auditreview = 2130903069;

			public const int auditsearchview = 2130903070;

			public const int auditstatus = 2130903071;

			public const int audittarget = 2130903072;

			public const int date_picker = 2130903073;

			public const int date_picker_container = 2130903074;

			public const int date_picker_dialog = 2130903075;

			public const int date_picker_dialog_container = 2130903076;

			public const int design_bottom_sheet_dialog = 2130903077;

			public const int design_layout_snackbar = 2130903078;

			public const int design_layout_snackbar_include = 2130903079;

			public const int design_layout_tab_icon = 2130903080;

			public const int design_layout_tab_text = 2130903081;

			public const int design_menu_item_action_area = 2130903082;

			public const int design_navigation_item = 2130903083;

			public const int design_navigation_item_header = 2130903084;

			public const int design_navigation_item_separator = 2130903085;

			public const int design_navigation_item_subheader = 2130903086;

			public const int design_navigation_menu = 2130903087;

			public const int design_navigation_menu_item = 2130903088;

			public const int DialogFragment = 2130903089;

			public const int error_layout = 2130903090;

			public const int fragment_audit = 2130903091;

			public const int fragment_customerlookup = 2130903092;

			public const int fragment_facilitylookup = 2130903093;

			public const int fragment_home = 2130903094;

			public const int fragment_summary = 2130903095;

			public const int fragment_summarypager = 2130903096;

			public const int fragment_targetlookup = 2130903097;

			public const int fragment_templatesall = 2130903098;

			public const int fragment_templatesrecent = 2130903099;

			public const int helpdailogue = 2130903100;

			public const int listitem_auditsearchresult = 2130903101;

			public const int listitems_categories = 2130903102;

			public const int listitems_customers = 2130903103;

			public const int listitems_facilities = 2130903104;

			public const int loginView = 2130903105;

			public const int mainView = 2130903106;

			public const int nav_header = 2130903107;

			public const int notification_media_action = 2130903108;

			public const int notification_media_cancel_action = 2130903109;

			public const int notification_template_big_media = 2130903110;

			public const int notification_template_big_media_narrow = 2130903111;

			public const int notification_template_lines = 2130903112;

			public const int notification_template_media = 2130903113;

			public const int notification_template_part_chronometer = 2130903114;

			public const int notification_template_part_time = 2130903115;

			public const int number_picker_day_month = 2130903116;

			public const int number_picker_year = 2130903117;

			public const int question_griditemtext = 2130903118;

			public const int questiongrid_item = 2130903119;

			public const int questionnairefragment = 2130903120;

			public const int questionoption = 2130903121;

			public const int scandatafragment = 2130903122;

			public const int searchresultview = 2130903123;

			public const int select_dialog_item_material = 2130903124;

			public const int select_dialog_multichoice_material = 2130903125;

			public const int select_dialog_singlechoice_material = 2130903126;

			public const int splashscreen = 2130903127;

			public const int support_simple_spinner_dropdown_item = 2130903128;

			public const int synapsedatatemplate = 2130903129;

			public const int templatesgridview = 2130903130;

			public const int toolbar = 2130903131;

			public const int toolbar_actionbar = 2130903132;

			public const int viewimageflipper = 2130903133;

			public const int zxingscanneractivitylayout = 2130903134;

			public const int zxingscannerfragmentlayout = 2130903135;

			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}

		public class Menu {

			public const int nav_menu = 2131558400;
			
			static Menu() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Raw {
			
			public const int beep = 2131034112;
			
			public const int loginvideo = 2131034113;
			
			static Raw() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}

		public class String {

			public const int ApplicationName = 2131361821;

			public const int Hello = 2131361820;

			public const int abc_action_bar_home_description = 2131361792;

			public const int abc_action_bar_home_description_format = 2131361793;

			public const int abc_action_bar_home_subtitle_description_format = 2131361794;

			public const int abc_action_bar_up_description = 2131361795;

			public const int abc_action_menu_overflow_description = 2131361796;

			public const int abc_action_mode_done = 2131361797;

			public const int abc_activity_chooser_view_see_all = 2131361798;

			public const int abc_activitychooserview_choose_application = 2131361799;

			public const int abc_capital_off = 2131361800;

			public const int abc_capital_on = 2131361801;

			public const int abc_search_hint = 2131361802;

			public const int abc_searchview_description_clear = 2131361803;

			public const int abc_searchview_description_query = 2131361804;

			public const int abc_searchview_description_search = 2131361805;

			public const int abc_searchview_description_submit = 2131361806;

			public const int abc_searchview_description_voice = 2131361807;

			public const int abc_shareactionprovider_share_with = 2131361808;

			public const int abc_shareactionprovider_share_with_application = 2131361809;

			public const int abc_toolbar_collapse_description = 2131361810;

			public const int app_name = 2131361815;

			public const int appbar_scrolling_view_behavior = 2131361812;

			public const int bottom_sheet_behavior = 2131361813;

			public const int character_counter_pattern = 2131361814;

			public const int drawer_close = 2131361823;

			public const int drawer_open = 2131361822;

			public const int fa_icon_areachart = 2131361817;

			public const int fa_icon_linechart = 2131361819;

			public const int fa_icon_piechart = 2131361818;

			public const int library_name = 2131361816;

			public const int menu_refresh = 2131361824;

			public const int status_bar_notification_info_overflow = 2131361811;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
