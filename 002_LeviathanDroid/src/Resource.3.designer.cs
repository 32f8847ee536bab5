#pragma warning disable 1591

namespace Leviathan.Droid {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f090001
			public const int abc_config_activityDefaultDur = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int abc_config_activityShortDur = 2131296258;
			
			// aapt resource value: 0x7f090006
			public const int app_bar_elevation_anim_duration = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int bottom_sheet_slide_duration = 2131296263;
			
			// aapt resource value: 0x7f090003
			public const int cancel_button_image_alpha = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int config_tooltipAnimTime = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int design_snackbar_text_max_lines = 2131296261;
			
			// aapt resource value: 0x7f090000
			public const int google_play_services_version = 2131296256;
			
			// aapt resource value: 0x7f090008
			public const int hide_password_duration = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int show_password_duration = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int status_bar_notification_info_maxnum = 2131296266;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int aaDrawerTestLayout = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_title_item = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_up_container = 2130903042;
			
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
			public const int ActiveJobDetailLayout = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int AddAreaLayout = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int Answer12HFormatTime = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int AnswerCheckBox = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int AnswerCommentSingleLine = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int AnswerCurrencyBox = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int AnswerDate = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int AnswerDateInput = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int AnswerGridQuestion = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int AnswerGridRadioGroup = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int AnswerHeight = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int AnswerImageRadioButton = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int AnswerImageRadioGroup = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int AnswerNPS = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int AnswerNumberBox = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int AnswerNumberRangedInput = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int AnswerPreciseTimeInput = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int AnswerRadioButton = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int AnswerRadioGroup = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int AnswerSelectBox = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int AnswerTemperatureBox = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int AnswerTimeHourMin = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int AnswerTimeMinSec = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int AnswerUSTimeView = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int AreaCodeItem = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int AreaItemLayout = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int AssessmentDescriptionLayout = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int AuditJobDetailLayout = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int AutocompleteListCell = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int AutocompletePopup = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int CameraLayout = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int CancelPopupLayout = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int CategoryButtonLayout = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int CertificationDescriptionLayout = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int CertificationDetailLayout = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int CertificationVideoLinkLayout = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int ChosenStepGuestLayout = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int ChosenStepTextLayout = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int com_facebook_activity_layout = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int com_facebook_device_auth_dialog_fragment = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int com_facebook_login_fragment = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int com_facebook_smart_device_dialog_fragment = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int com_facebook_tooltip_bubble = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int CpiLayout = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int CpiPopupLayout = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int CreateJobLayout = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int CustomActionBar = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int CustomDeleteItemText = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int CustomTabLayout = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int DateSelectorItemLayout = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int design_bottom_navigation_item = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int design_bottom_sheet_dialog = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int design_layout_snackbar = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int design_layout_snackbar_include = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int design_layout_tab_icon = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int design_layout_tab_text = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int design_menu_item_action_area = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int design_navigation_item = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int design_navigation_item_header = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int design_navigation_item_separator = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int design_navigation_item_subheader = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int design_navigation_menu = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int design_navigation_menu_item = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int design_text_input_password_icon = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int DetailNodeView = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int DetailTitleView = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int DoubleButtonLayout = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int DrawerLayout = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int EditGuestsLayout = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int ErrorTextView = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int FileExpensesFormQuestionLayout = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int FileExpensesLayout = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int ForgotPasswordLayout = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int FormQuestionDropdownLayout = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int FormQuestionInputLayout = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int FormQuestionPhoneLayout = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int FormQuestionTextLayout = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int Gallery_Item_Big = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int Gallery_Item_Small = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int GalleryDialogLayout = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int GenericButtonLayout = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int GenericButtonLayoutWithMarginLeft = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int GenericButtonLayoutWithMarginLeftAndTop = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int GenericButtonLayoutWithMarginSides = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int GenericButtonLayoutWithPadding = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int GuestItemLayout = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int IndicatorLayout = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int intercept_suggestion_layout = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int JobDetailLayout = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int DalvirenHomeLayout = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int LanguageLayout = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int ListView_Audit_Job_Layout = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int ListView_Item_Header = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int ListView_Item_Layout = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int ListWithProgress = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int LocaleSpinnerItem = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int LoginLayout = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int Main = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int MakeOfferDetailNodeView = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int messenger_button_send_blue_large = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int messenger_button_send_blue_round = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int messenger_button_send_blue_small = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int messenger_button_send_white_large = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int messenger_button_send_white_round = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int messenger_button_send_white_small = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int MyToolbar = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int NoDateTextView = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int NoItemTextView = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int notification_action = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int notification_action_tombstone = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int notification_media_action = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int notification_media_cancel_action = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int notification_template_big_media = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int notification_template_big_media_custom = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int notification_template_big_media_narrow = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int notification_template_big_media_narrow_custom = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int notification_template_custom_big = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int notification_template_icon_group = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int notification_template_lines_media = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int notification_template_media = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int notification_template_media_custom = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int notification_template_part_chronometer = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int notification_template_part_time = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int PlaceListLayout = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int PopupChooserMenu = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int QuestionAnswerItemLayout = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int QuestionItemLayout = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int QuestionToLinkLayout = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int ReceiptImageLayout = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int ReceiptLayout = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int RegisterDropdownLayout = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int RegisterFragment1Layout = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int RegisterFragment2Layout = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int RegisterFragmentFinishLayout = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int RegisterFragmentLayoutWithListview = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int RegisterInputLayout = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int RegisterLayout = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int RegisterPasswordLayout = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int RegisterTextLayout = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int ReportLocationWarningLayout = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int ReschedulePopupLayout = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int select_dialog_item_material = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int select_dialog_multichoice_material = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int select_dialog_singlechoice_material = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int ShopExpensesWarningLayout = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int SignatureLayout = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int SpinnerDropdownItem = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int SpinnerItem = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int SuccessText = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int SummaryItemLayout = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int support_simple_spinner_dropdown_item = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int SupportDropDownItem = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int SupportLayout = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int SupportSpinnerItem = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int ThumbnailImageLayout = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int Toolbar = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int tooltip = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int USAnswerCheckBox = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int USAnswerRadioButton = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int USAnswerSelectBox = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int UsAssignmentDetail = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int UsAssignmentDetailButton = 2130903228;
			
			// aapt resource value: 0x7f0300bd
			public const int USClosableListPopup = 2130903229;
			
			// aapt resource value: 0x7f0300be
			public const int USCommentView = 2130903230;
			
			// aapt resource value: 0x7f0300bf
			public const int USComponentLayout = 2130903231;
			
			// aapt resource value: 0x7f0300c0
			public const int USEndReportView = 2130903232;
			
			// aapt resource value: 0x7f0300c1
			public const int UserProfileLayout = 2130903233;
			
			// aapt resource value: 0x7f0300c2
			public const int USImageLayout = 2130903234;
			
			// aapt resource value: 0x7f0300c3
			public const int USNonCloasableListPopup = 2130903235;
			
			// aapt resource value: 0x7f0300c4
			public const int USQuestionView = 2130903236;
			
			// aapt resource value: 0x7f0300c5
			public const int VisitDatesForActiveJobDetailLayout = 2130903237;
			
			// aapt resource value: 0x7f0300c6
			public const int WaveGroupParentLayout = 2130903238;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0f0000
			public const int action_assignmentDetail = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int action_delete = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int action_deselect = 2131689474;
			
			// aapt resource value: 0x7f0f0003
			public const int action_gallery = 2131689475;
			
			// aapt resource value: 0x7f0f0004
			public const int action_map = 2131689476;
			
			// aapt resource value: 0x7f0f0005
			public const int action_saveCertification = 2131689477;
			
			// aapt resource value: 0x7f0f0006
			public const int action_showComprehension = 2131689478;
			
			// aapt resource value: 0x7f0f0007
			public const int EmpNameMenu = 2131689479;
			
			// aapt resource value: 0x7f0f0008
			public const int LocaleChooserMenu = 2131689480;
			
			// aapt resource value: 0x7f0f0009
			public const int PopupChooserMenu = 2131689481;
			
			// aapt resource value: 0x7f0f000a
			public const int PopupChooserMenuWithCamera = 2131689482;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f070000
			public const int gtm_analytics = 2131165184;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f080061
			public const int DrawerClose = 2131230817;
			
			// aapt resource value: 0x7f080060
			public const int DrawerOpen = 2131230816;
			
			// aapt resource value: 0x7f080037
			public const int abc_action_bar_home_description = 2131230775;
			
			// aapt resource value: 0x7f080038
			public const int abc_action_bar_up_description = 2131230776;
			
			// aapt resource value: 0x7f080039
			public const int abc_action_menu_overflow_description = 2131230777;
			
			// aapt resource value: 0x7f08003a
			public const int abc_action_mode_done = 2131230778;
			
			// aapt resource value: 0x7f08003b
			public const int abc_activity_chooser_view_see_all = 2131230779;
			
			// aapt resource value: 0x7f08003c
			public const int abc_activitychooserview_choose_application = 2131230780;
			
			// aapt resource value: 0x7f08003d
			public const int abc_capital_off = 2131230781;
			
			// aapt resource value: 0x7f08003e
			public const int abc_capital_on = 2131230782;
			
			// aapt resource value: 0x7f080049
			public const int abc_font_family_body_1_material = 2131230793;
			
			// aapt resource value: 0x7f08004a
			public const int abc_font_family_body_2_material = 2131230794;
			
			// aapt resource value: 0x7f08004b
			public const int abc_font_family_button_material = 2131230795;
			
			// aapt resource value: 0x7f08004c
			public const int abc_font_family_caption_material = 2131230796;
			
			// aapt resource value: 0x7f08004d
			public const int abc_font_family_display_1_material = 2131230797;
			
			// aapt resource value: 0x7f08004e
			public const int abc_font_family_display_2_material = 2131230798;
			
			// aapt resource value: 0x7f08004f
			public const int abc_font_family_display_3_material = 2131230799;
			
			// aapt resource value: 0x7f080050
			public const int abc_font_family_display_4_material = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int abc_font_family_headline_material = 2131230801;
			
			// aapt resource value: 0x7f080052
			public const int abc_font_family_menu_material = 2131230802;
			
			// aapt resource value: 0x7f080053
			public const int abc_font_family_subhead_material = 2131230803;
			
			// aapt resource value: 0x7f080054
			public const int abc_font_family_title_material = 2131230804;
			
			// aapt resource value: 0x7f08003f
			public const int abc_search_hint = 2131230783;
			
			// aapt resource value: 0x7f080040
			public const int abc_searchview_description_clear = 2131230784;
			
			// aapt resource value: 0x7f080041
			public const int abc_searchview_description_query = 2131230785;
			
			// aapt resource value: 0x7f080042
			public const int abc_searchview_description_search = 2131230786;
			
			// aapt resource value: 0x7f080043
			public const int abc_searchview_description_submit = 2131230787;
			
			// aapt resource value: 0x7f080044
			public const int abc_searchview_description_voice = 2131230788;
			
			// aapt resource value: 0x7f080045
			public const int abc_shareactionprovider_share_with = 2131230789;
			
			// aapt resource value: 0x7f080046
			public const int abc_shareactionprovider_share_with_application = 2131230790;
			
			// aapt resource value: 0x7f080047
			public const int abc_toolbar_collapse_description = 2131230791;
			
			// aapt resource value: 0x7f08005f
			public const int app_name = 2131230815;
			
			// aapt resource value: 0x7f080055
			public const int appbar_scrolling_view_behavior = 2131230805;
			
			// aapt resource value: 0x7f080001
			public const int auth_google_play_services_client_facebook_display_name = 2131230721;
			
			// aapt resource value: 0x7f080000
			public const int auth_google_play_services_client_google_display_name = 2131230720;
			
			// aapt resource value: 0x7f080056
			public const int bottom_sheet_behavior = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int character_counter_pattern = 2131230807;
			
			// aapt resource value: 0x7f080020
			public const int com_facebook_device_auth_instructions = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int com_facebook_image_download_unknown_error = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int com_facebook_internet_permission_error_message = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int com_facebook_internet_permission_error_title = 2131230755;
			
			// aapt resource value: 0x7f080024
			public const int com_facebook_like_button_liked = 2131230756;
			
			// aapt resource value: 0x7f080025
			public const int com_facebook_like_button_not_liked = 2131230757;
			
			// aapt resource value: 0x7f080026
			public const int com_facebook_loading = 2131230758;
			
			// aapt resource value: 0x7f080027
			public const int com_facebook_loginview_cancel_action = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int com_facebook_loginview_log_in_button = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int com_facebook_loginview_log_in_button_continue = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int com_facebook_loginview_log_in_button_long = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int com_facebook_loginview_log_out_action = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int com_facebook_loginview_log_out_button = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int com_facebook_loginview_logged_in_as = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int com_facebook_loginview_logged_in_using_facebook = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int com_facebook_send_button_text = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int com_facebook_share_button_text = 2131230768;
			
			// aapt resource value: 0x7f080031
			public const int com_facebook_smart_device_instructions = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int com_facebook_smart_device_instructions_or = 2131230770;
			
			// aapt resource value: 0x7f080033
			public const int com_facebook_smart_login_confirmation_cancel = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int com_facebook_smart_login_confirmation_continue_as = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int com_facebook_smart_login_confirmation_title = 2131230773;
			
			// aapt resource value: 0x7f080036
			public const int com_facebook_tooltip_default = 2131230774;
			
			// aapt resource value: 0x7f080062
			public const int comments = 2131230818;
			
			// aapt resource value: 0x7f080018
			public const int common_google_play_services_api_unavailable_text = 2131230744;
			
			// aapt resource value: 0x7f08000a
			public const int common_google_play_services_enable_button = 2131230730;
			
			// aapt resource value: 0x7f080009
			public const int common_google_play_services_enable_text = 2131230729;
			
			// aapt resource value: 0x7f080008
			public const int common_google_play_services_enable_title = 2131230728;
			
			// aapt resource value: 0x7f080007
			public const int common_google_play_services_install_button = 2131230727;
			
			// aapt resource value: 0x7f080005
			public const int common_google_play_services_install_text_phone = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int common_google_play_services_install_text_tablet = 2131230726;
			
			// aapt resource value: 0x7f080004
			public const int common_google_play_services_install_title = 2131230724;
			
			// aapt resource value: 0x7f080013
			public const int common_google_play_services_invalid_account_text = 2131230739;
			
			// aapt resource value: 0x7f080012
			public const int common_google_play_services_invalid_account_title = 2131230738;
			
			// aapt resource value: 0x7f080011
			public const int common_google_play_services_network_error_text = 2131230737;
			
			// aapt resource value: 0x7f080010
			public const int common_google_play_services_network_error_title = 2131230736;
			
			// aapt resource value: 0x7f080003
			public const int common_google_play_services_notification_ticker = 2131230723;
			
			// aapt resource value: 0x7f08001c
			public const int common_google_play_services_restricted_profile_text = 2131230748;
			
			// aapt resource value: 0x7f08001b
			public const int common_google_play_services_restricted_profile_title = 2131230747;
			
			// aapt resource value: 0x7f08001a
			public const int common_google_play_services_sign_in_failed_text = 2131230746;
			
			// aapt resource value: 0x7f080019
			public const int common_google_play_services_sign_in_failed_title = 2131230745;
			
			// aapt resource value: 0x7f080002
			public const int common_google_play_services_unknown_issue = 2131230722;
			
			// aapt resource value: 0x7f080015
			public const int common_google_play_services_unsupported_text = 2131230741;
			
			// aapt resource value: 0x7f080014
			public const int common_google_play_services_unsupported_title = 2131230740;
			
			// aapt resource value: 0x7f080016
			public const int common_google_play_services_update_button = 2131230742;
			
			// aapt resource value: 0x7f08000c
			public const int common_google_play_services_update_text = 2131230732;
			
			// aapt resource value: 0x7f08000b
			public const int common_google_play_services_update_title = 2131230731;
			
			// aapt resource value: 0x7f08000f
			public const int common_google_play_services_updating_text = 2131230735;
			
			// aapt resource value: 0x7f08000e
			public const int common_google_play_services_updating_title = 2131230734;
			
			// aapt resource value: 0x7f08000d
			public const int common_google_play_services_wear_update_text = 2131230733;
			
			// aapt resource value: 0x7f080017
			public const int common_open_on_phone = 2131230743;
			
			// aapt resource value: 0x7f08001d
			public const int common_signin_button_text = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int common_signin_button_text_long = 2131230750;
			
			// aapt resource value: 0x7f08005e
			public const int library_name = 2131230814;
			
			// aapt resource value: 0x7f08001f
			public const int messenger_send_button_text = 2131230751;
			
			// aapt resource value: 0x7f080064
			public const int password = 2131230820;
			
			// aapt resource value: 0x7f080058
			public const int password_toggle_content_description = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int path_password_eye = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public const int path_password_eye_mask_strike_through = 2131230810;
			
			// aapt resource value: 0x7f08005b
			public const int path_password_eye_mask_visible = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public const int path_password_strike_through = 2131230812;
			
			// aapt resource value: 0x7f080048
			public const int search_menu_title = 2131230792;
			
			// aapt resource value: 0x7f08005d
			public const int status_bar_notification_info_overflow = 2131230813;
			
			// aapt resource value: 0x7f080065
			public const int superuser = 2131230821;
			
			// aapt resource value: 0x7f080063
			public const int username = 2131230819;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
