#pragma warning disable 1591

namespace Leviathan.Droid {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			// aapt resource value: 0x7F0D004D
			public const int ALT = 2131558477;
			
			// aapt resource value: 0x7F0D004E
			public const int CTRL = 2131558478;
			
			// aapt resource value: 0x7F0D010D
			public const int Cancel = 2131558669;
			
			// aapt resource value: 0x7F0D0111
			public const int Capture = 2131558673;
			
			// aapt resource value: 0x7F0D010E
			public const int Countdown = 2131558670;
			
			// aapt resource value: 0x7F0D004F
			public const int FUNCTION = 2131558479;
			
			// aapt resource value: 0x7F0D0050
			public const int META = 2131558480;
			
			// aapt resource value: 0x7F0D0112
			public const int Play = 2131558674;
			
			// aapt resource value: 0x7F0D010C
			public const int PlaybackVideoView = 2131558668;
			
			// aapt resource value: 0x7F0D010F
			public const int Retake = 2131558671;
			
			// aapt resource value: 0x7F0D0051
			public const int SHIFT = 2131558481;
			
			// aapt resource value: 0x7F0D0052
			public const int SYM = 2131558482;
			
			// aapt resource value: 0x7F0D010B
			public const int SampleVideoView = 2131558667;
			
			// aapt resource value: 0x7F0D0110
			public const int Submit = 2131558672;
			
			// aapt resource value: 0x7F0D01CC
			public const int acceptButton = 2131558860;
			
			// aapt resource value: 0x7F0D013C
			public const int acceptedBy = 2131558716;
			
			// aapt resource value: 0x7F0D0223
			public const int action0 = 2131558947;
			
			// aapt resource value: 0x7F0D015E
			public const int actionBarRelativeLayout = 2131558750;
			
			// aapt resource value: 0x7F0D015F
			public const int actionBarTextView = 2131558751;
			
			// aapt resource value: 0x7F0D009C
			public const int action_bar = 2131558556;
			
			// aapt resource value: 0x7F0D0001
			public const int action_bar_activity_content = 2131558401;
			
			// aapt resource value: 0x7F0D009B
			public const int action_bar_container = 2131558555;
			
			// aapt resource value: 0x7F0D0097
			public const int action_bar_root = 2131558551;
			
			// aapt resource value: 0x7F0D0002
			public const int action_bar_spinner = 2131558402;
			
			// aapt resource value: 0x7F0D007B
			public const int action_bar_subtitle = 2131558523;
			
			// aapt resource value: 0x7F0D007A
			public const int action_bar_title = 2131558522;
			
			// aapt resource value: 0x7F0D02E5
			public const int action_comprehension_icon = 2131559141;
			
			// aapt resource value: 0x7F0D0220
			public const int action_container = 2131558944;
			
			// aapt resource value: 0x7F0D009D
			public const int action_context_bar = 2131558557;
			
			// aapt resource value: 0x7F0D02E0
			public const int action_delete_item = 2131559136;
			
			// aapt resource value: 0x7F0D0227
			public const int action_divider = 2131558951;
			
			// aapt resource value: 0x7F0D02E2
			public const int action_gallery = 2131559138;
			
			// aapt resource value: 0x7F0D0221
			public const int action_image = 2131558945;
			
			// aapt resource value: 0x7F0D02E3
			public const int action_map_item = 2131559139;
			
			// aapt resource value: 0x7F0D0003
			public const int action_menu_divider = 2131558403;
			
			// aapt resource value: 0x7F0D0004
			public const int action_menu_presenter = 2131558404;
			
			// aapt resource value: 0x7F0D0099
			public const int action_mode_bar = 2131558553;
			
			// aapt resource value: 0x7F0D0098
			public const int action_mode_bar_stub = 2131558552;
			
			// aapt resource value: 0x7F0D007C
			public const int action_mode_close_button = 2131558524;
			
			// aapt resource value: 0x7F0D02E4
			public const int action_save_icon = 2131559140;
			
			// aapt resource value: 0x7F0D02E1
			public const int action_select_item = 2131559137;
			
			// aapt resource value: 0x7F0D02DF
			public const int action_summary_icon = 2131559135;
			
			// aapt resource value: 0x7F0D0222
			public const int action_text = 2131558946;
			
			// aapt resource value: 0x7F0D02DE
			public const int action_upload_icon = 2131559134;
			
			// aapt resource value: 0x7F0D0230
			public const int actions = 2131558960;
			
			// aapt resource value: 0x7F0D00AB
			public const int activeJobParent = 2131558571;
			
			// aapt resource value: 0x7F0D007D
			public const int activity_chooser_view_content = 2131558525;
			
			// aapt resource value: 0x7F0D0042
			public const int @add = 2131558466;
			
			// aapt resource value: 0x7F0D00B8
			public const int address1Parent = 2131558584;
			
			// aapt resource value: 0x7F0D0022
			public const int adjust_height = 2131558434;
			
			// aapt resource value: 0x7F0D0023
			public const int adjust_width = 2131558435;
			
			// aapt resource value: 0x7F0D0090
			public const int alertTitle = 2131558544;
			
			// aapt resource value: 0x7F0D0067
			public const int all = 2131558503;
			
			// aapt resource value: 0x7F0D01B4
			public const int allImagesTab = 2131558836;
			
			// aapt resource value: 0x7F0D0053
			public const int always = 2131558483;
			
			// aapt resource value: 0x7F0D00D8
			public const int amPmToggle = 2131558616;
			
			// aapt resource value: 0x7F0D018E
			public const int amountSpentInput = 2131558798;
			
			// aapt resource value: 0x7F0D018C
			public const int amountSpentParent = 2131558796;
			
			// aapt resource value: 0x7F0D018D
			public const int amountSpentTitle = 2131558797;
			
			// aapt resource value: 0x7F0D00E8
			public const int answerImageRadioBorder = 2131558632;
			
			// aapt resource value: 0x7F0D00E5
			public const int answerImageRadioButton = 2131558629;
			
			// aapt resource value: 0x7F0D00E9
			public const int answerImageRadioGrid = 2131558633;
			
			// aapt resource value: 0x7F0D00E6
			public const int answerImageRadioImage = 2131558630;
			
			// aapt resource value: 0x7F0D00E7
			public const int answerImageRadioText = 2131558631;
			
			// aapt resource value: 0x7F0D0248
			public const int answerLayout = 2131558984;
			
			// aapt resource value: 0x7F0D01CA
			public const int answerQuestionsTextView = 2131558858;
			
			// aapt resource value: 0x7F0D00ED
			public const int answerRadioGroup = 2131558637;
			
			// aapt resource value: 0x7F0D02CE
			public const int answerRequiredText = 2131559118;
			
			// aapt resource value: 0x7F0D0272
			public const int appBar = 2131559026;
			
			// aapt resource value: 0x7F0D00F1
			public const int areaCodeHomeImage = 2131558641;
			
			// aapt resource value: 0x7F0D00F0
			public const int areaCodeItemParent = 2131558640;
			
			// aapt resource value: 0x7F0D0079
			public const int areaCodeParentLayout = 2131558521;
			
			// aapt resource value: 0x7F0D0078
			public const int areaCodeScrollLayout = 2131558520;
			
			// aapt resource value: 0x7F0D00F2
			public const int areaCodeText = 2131558642;
			
			// aapt resource value: 0x7F0D00D0
			public const int areaInputParent = 2131558608;
			
			// aapt resource value: 0x7F0D00F3
			public const int areaItemParent = 2131558643;
			
			// aapt resource value: 0x7F0D00F4
			public const int areaItemText = 2131558644;
			
			// aapt resource value: 0x7F0D02C8
			public const int areaSpinner = 2131559112;
			
			// aapt resource value: 0x7F0D02C9
			public const int areaWarningText = 2131559113;
			
			// aapt resource value: 0x7F0D00F5
			public const int areaZipCodeText = 2131558645;
			
			// aapt resource value: 0x7F0D02CA
			public const int areasContentLayout = 2131559114;
			
			// aapt resource value: 0x7F0D02C5
			public const int areasParent = 2131559109;
			
			// aapt resource value: 0x7F0D02C6
			public const int areasTitle = 2131559110;
			
			// aapt resource value: 0x7F0D006B
			public const int @async = 2131558507;
			
			// aapt resource value: 0x7F0D023D
			public const int auditExpandableListView = 2131558973;
			
			// aapt resource value: 0x7F0D023C
			public const int auditExpandableListViewWrapper = 2131558972;
			
			// aapt resource value: 0x7F0D00F9
			public const int auditJobMainLayout = 2131558649;
			
			// aapt resource value: 0x7F0D0027
			public const int auto = 2131558439;
			
			// aapt resource value: 0x7F0D0107
			public const int autocompleteInput = 2131558663;
			
			// aapt resource value: 0x7F0D0105
			public const int autocompleteListCell = 2131558661;
			
			// aapt resource value: 0x7F0D0106
			public const int autocompleteMain = 2131558662;
			
			// aapt resource value: 0x7F0D002A
			public const int automatic = 2131558442;
			
			// aapt resource value: 0x7F0D01C6
			public const int availableDatesListLayout = 2131558854;
			
			// aapt resource value: 0x7F0D01C3
			public const int availableDatesSeperator = 2131558851;
			
			// aapt resource value: 0x7F0D01C4
			public const int availableDatesText = 2131558852;
			
			// aapt resource value: 0x7F0D00CB
			public const int badgeText = 2131558603;
			
			// aapt resource value: 0x7F0D004A
			public const int beginning = 2131558474;
			
			// aapt resource value: 0x7F0D006C
			public const int blocking = 2131558508;
			
			// aapt resource value: 0x7F0D0034
			public const int bottom = 2131558452;
			
			// aapt resource value: 0x7F0D02A3
			public const int bottomLine = 2131559075;
			
			// aapt resource value: 0x7F0D0032
			public const int box_count = 2131558450;
			
			// aapt resource value: 0x7F0D01C0
			public const int briefDescriptionParent = 2131558848;
			
			// aapt resource value: 0x7F0D0033
			public const int button = 2131558451;
			
			// aapt resource value: 0x7F0D0181
			public const int button1 = 2131558785;
			
			// aapt resource value: 0x7F0D0182
			public const int button2 = 2131558786;
			
			// aapt resource value: 0x7F0D00CC
			public const int buttonBack = 2131558604;
			
			// aapt resource value: 0x7F0D027E
			public const int buttonCancel = 2131559038;
			
			// aapt resource value: 0x7F0D027F
			public const int buttonDone = 2131559039;
			
			// aapt resource value: 0x7F0D01C9
			public const int buttonExplanationParent = 2131558857;
			
			// aapt resource value: 0x7F0D00C7
			public const int buttonFooter = 2131558599;
			
			// aapt resource value: 0x7F0D02A2
			public const int buttonLabel = 2131559074;
			
			// aapt resource value: 0x7F0D00CD
			public const int buttonNext = 2131558605;
			
			// aapt resource value: 0x7F0D0083
			public const int buttonPanel = 2131558531;
			
			// aapt resource value: 0x7F0D0290
			public const int callButton = 2131559056;
			
			// aapt resource value: 0x7F0D028F
			public const int callDescription = 2131559055;
			
			// aapt resource value: 0x7F0D00B1
			public const int cancelAndRescheduleParentLayout = 2131558577;
			
			// aapt resource value: 0x7F0D00B3
			public const int cancelButton = 2131558579;
			
			// aapt resource value: 0x7F0D01B8
			public const int cancelImage = 2131558840;
			
			// aapt resource value: 0x7F0D0224
			public const int cancel_action = 2131558948;
			
			// aapt resource value: 0x7F0D0130
			public const int cancel_button = 2131558704;
			
			// aapt resource value: 0x7F0D011F
			public const int categoryButton = 2131558687;
			
			// aapt resource value: 0x7F0D0037
			public const int center = 2131558455;
			
			// aapt resource value: 0x7F0D005D
			public const int center_horizontal = 2131558493;
			
			// aapt resource value: 0x7F0D005E
			public const int center_vertical = 2131558494;
			
			// aapt resource value: 0x7F0D0124
			public const int certificationDetails = 2131558692;
			
			// aapt resource value: 0x7F0D0126
			public const int certificationPDFLink = 2131558694;
			
			// aapt resource value: 0x7F0D0123
			public const int certificationParent = 2131558691;
			
			// aapt resource value: 0x7F0D0125
			public const int certificationVideosParent = 2131558693;
			
			// aapt resource value: 0x7F0D00DF
			public const int charLeftText = 2131558623;
			
			// aapt resource value: 0x7F0D0093
			public const int checkbox = 2131558547;
			
			// aapt resource value: 0x7F0D022C
			public const int chronometer = 2131558956;
			
			// aapt resource value: 0x7F0D00F7
			public const int clientDescription = 2131558647;
			
			// aapt resource value: 0x7F0D0122
			public const int clientParent = 2131558690;
			
			// aapt resource value: 0x7F0D0063
			public const int clip_horizontal = 2131558499;
			
			// aapt resource value: 0x7F0D0064
			public const int clip_vertical = 2131558500;
			
			// aapt resource value: 0x7F0D0108
			public const int closeButton = 2131558664;
			
			// aapt resource value: 0x7F0D0054
			public const int collapseActionView = 2131558484;
			
			// aapt resource value: 0x7F0D0134
			public const int com_facebook_body_frame = 2131558708;
			
			// aapt resource value: 0x7F0D0136
			public const int com_facebook_button_xout = 2131558710;
			
			// aapt resource value: 0x7F0D012F
			public const int com_facebook_device_auth_instructions = 2131558703;
			
			// aapt resource value: 0x7F0D012C
			public const int com_facebook_fragment_container = 2131558700;
			
			// aapt resource value: 0x7F0D0131
			public const int com_facebook_login_fragment_progress_bar = 2131558705;
			
			// aapt resource value: 0x7F0D0132
			public const int com_facebook_smart_instructions_0 = 2131558706;
			
			// aapt resource value: 0x7F0D0133
			public const int com_facebook_smart_instructions_or = 2131558707;
			
			// aapt resource value: 0x7F0D0138
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131558712;
			
			// aapt resource value: 0x7F0D0137
			public const int com_facebook_tooltip_bubble_view_text_body = 2131558711;
			
			// aapt resource value: 0x7F0D0135
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131558709;
			
			// aapt resource value: 0x7F0D0295
			public const int commentTitle = 2131559061;
			
			// aapt resource value: 0x7F0D02AF
			public const int commentView = 2131559087;
			
			// aapt resource value: 0x7F0D02A7
			public const int comment_empname = 2131559079;
			
			// aapt resource value: 0x7F0D00DD
			public const int comment_mic = 2131558621;
			
			// aapt resource value: 0x7F0D00DC
			public const int comment_photo = 2131558620;
			
			// aapt resource value: 0x7F0D02AE
			public const int componentHint = 2131559086;
			
			// aapt resource value: 0x7F0D02AD
			public const int componentTitle = 2131559085;
			
			// aapt resource value: 0x7F0D012D
			public const int confirmation_code = 2131558701;
			
			// aapt resource value: 0x7F0D0164
			public const int container = 2131558756;
			
			// aapt resource value: 0x7F0D0086
			public const int contentPanel = 2131558534;
			
			// aapt resource value: 0x7F0D01C8
			public const int contentViewAboveButton = 2131558856;
			
			// aapt resource value: 0x7F0D0165
			public const int coordinator = 2131558757;
			
			// aapt resource value: 0x7F0D02E6
			public const int could_not_read = 2131559142;
			
			// aapt resource value: 0x7F0D0143
			public const int cpiAcceptedBy = 2131558723;
			
			// aapt resource value: 0x7F0D029F
			public const int cpiButtonLayout = 2131559071;
			
			// aapt resource value: 0x7F0D013B
			public const int cpiSigned = 2131558715;
			
			// aapt resource value: 0x7F0D0142
			public const int cpiSubmitSubheading = 2131558722;
			
			// aapt resource value: 0x7F0D0141
			public const int cpiSubmitTitle = 2131558721;
			
			// aapt resource value: 0x7F0D015C
			public const int createJobButton = 2131558748;
			
			// aapt resource value: 0x7F0D0151
			public const int createJobInputLayout = 2131558737;
			
			// aapt resource value: 0x7F0D0150
			public const int createJobInputScrollView = 2131558736;
			
			// aapt resource value: 0x7F0D014F
			public const int createJobListView = 2131558735;
			
			// aapt resource value: 0x7F0D014E
			public const int createJobListViewWrapper = 2131558734;
			
			// aapt resource value: 0x7F0D0147
			public const int createJobMainLayout = 2131558727;
			
			// aapt resource value: 0x7F0D015D
			public const int createJobProgressBar = 2131558749;
			
			// aapt resource value: 0x7F0D008D
			public const int custom = 2131558541;
			
			// aapt resource value: 0x7F0D008C
			public const int customPanel = 2131558540;
			
			// aapt resource value: 0x7F0D0028
			public const int dark = 2131558440;
			
			// aapt resource value: 0x7F0D0154
			public const int dateCaption = 2131558740;
			
			// aapt resource value: 0x7F0D0127
			public const int dateParent = 2131558695;
			
			// aapt resource value: 0x7F0D0161
			public const int dateText = 2131558753;
			
			// aapt resource value: 0x7F0D0153
			public const int dateTitle = 2131558739;
			
			// aapt resource value: 0x7F0D00E1
			public const int dayInput = 2131558625;
			
			// aapt resource value: 0x7F0D009A
			public const int decor_content_parent = 2131558554;
			
			// aapt resource value: 0x7F0D0080
			public const int default_activity_button = 2131558528;
			
			// aapt resource value: 0x7F0D01B2
			public const int deleteImage = 2131558834;
			
			// aapt resource value: 0x7F0D0109
			public const int description = 2131558665;
			
			// aapt resource value: 0x7F0D0255
			public const int descriptionText = 2131558997;
			
			// aapt resource value: 0x7F0D015B
			public const int descriptionTitle = 2131558747;
			
			// aapt resource value: 0x7F0D00F8
			public const int descriptionWebView = 2131558648;
			
			// aapt resource value: 0x7F0D0184
			public const int deselectIconView = 2131558788;
			
			// aapt resource value: 0x7F0D0167
			public const int design_bottom_sheet = 2131558759;
			
			// aapt resource value: 0x7F0D016E
			public const int design_menu_item_action_area = 2131558766;
			
			// aapt resource value: 0x7F0D016D
			public const int design_menu_item_action_area_stub = 2131558765;
			
			// aapt resource value: 0x7F0D016C
			public const int design_menu_item_text = 2131558764;
			
			// aapt resource value: 0x7F0D016B
			public const int design_navigation_view = 2131558763;
			
			// aapt resource value: 0x7F0D0173
			public const int detailTitleParent = 2131558771;
			
			// aapt resource value: 0x7F0D0121
			public const int detailTitleText = 2131558689;
			
			// aapt resource value: 0x7F0D0172
			public const int detail_node_description_text = 2131558770;
			
			// aapt resource value: 0x7F0D0170
			public const int detail_node_parent = 2131558768;
			
			// aapt resource value: 0x7F0D0171
			public const int detail_node_title_text = 2131558769;
			
			// aapt resource value: 0x7F0D0175
			public const int detail_status_image = 2131558773;
			
			// aapt resource value: 0x7F0D0180
			public const int detail_title_actual_shop_date_description = 2131558784;
			
			// aapt resource value: 0x7F0D017E
			public const int detail_title_actual_shop_date_parent = 2131558782;
			
			// aapt resource value: 0x7F0D017F
			public const int detail_title_actual_shop_date_title = 2131558783;
			
			// aapt resource value: 0x7F0D0174
			public const int detail_title_image = 2131558772;
			
			// aapt resource value: 0x7F0D0177
			public const int detail_title_text = 2131558775;
			
			// aapt resource value: 0x7F0D017A
			public const int detail_title_visit_date_description = 2131558778;
			
			// aapt resource value: 0x7F0D0178
			public const int detail_title_visit_date_parent = 2131558776;
			
			// aapt resource value: 0x7F0D0179
			public const int detail_title_visit_date_title = 2131558777;
			
			// aapt resource value: 0x7F0D017D
			public const int detail_title_will_do_date_description = 2131558781;
			
			// aapt resource value: 0x7F0D017B
			public const int detail_title_will_do_date_parent = 2131558779;
			
			// aapt resource value: 0x7F0D017C
			public const int detail_title_will_do_date_title = 2131558780;
			
			// aapt resource value: 0x7F0D01C1
			public const int detailedGuidelinesParent = 2131558849;
			
			// aapt resource value: 0x7F0D003C
			public const int disableHome = 2131558460;
			
			// aapt resource value: 0x7F0D002B
			public const int display_always = 2131558443;
			
			// aapt resource value: 0x7F0D0070
			public const int drawerLinearLayout = 2131558512;
			
			// aapt resource value: 0x7F0D0071
			public const int drawerLogoutButton = 2131558513;
			
			// aapt resource value: 0x7F0D0076
			public const int drawer_areaSeperator = 2131558518;
			
			// aapt resource value: 0x7F0D0077
			public const int drawer_areacodes_title = 2131558519;
			
			// aapt resource value: 0x7F0D0072
			public const int drawer_createjob_button = 2131558514;
			
			// aapt resource value: 0x7F0D01D6
			public const int drawer_language_button = 2131558870;
			
			// aapt resource value: 0x7F0D01D3
			public const int drawer_layout = 2131558867;
			
			// aapt resource value: 0x7F0D0075
			public const int drawer_profile_button = 2131558517;
			
			// aapt resource value: 0x7F0D0074
			public const int drawer_pushnotification_checkbox = 2131558516;
			
			// aapt resource value: 0x7F0D0073
			public const int drawer_support_button = 2131558515;
			
			// aapt resource value: 0x7F0D0280
			public const int dropdownText = 2131559040;
			
			// aapt resource value: 0x7F0D0186
			public const int editGuestsListView = 2131558790;
			
			// aapt resource value: 0x7F0D0185
			public const int editGuestsListViewWrapper = 2131558789;
			
			// aapt resource value: 0x7F0D0187
			public const int editGuestsProgressBar = 2131558791;
			
			// aapt resource value: 0x7F0D00DB
			public const int editText = 2131558619;
			
			// aapt resource value: 0x7F0D009E
			public const int edit_query = 2131558558;
			
			// aapt resource value: 0x7F0D004B
			public const int end = 2131558475;
			
			// aapt resource value: 0x7F0D0232
			public const int end_padder = 2131558962;
			
			// aapt resource value: 0x7F0D01DA
			public const int englishLanguageRadio = 2131558874;
			
			// aapt resource value: 0x7F0D0058
			public const int enterAlways = 2131558488;
			
			// aapt resource value: 0x7F0D0059
			public const int enterAlwaysCollapsed = 2131558489;
			
			// aapt resource value: 0x7F0D0192
			public const int enteringTime = 2131558802;
			
			// aapt resource value: 0x7F0D018F
			public const int enteringTimeParent = 2131558799;
			
			// aapt resource value: 0x7F0D0190
			public const int enteringTimeTitle = 2131558800;
			
			// aapt resource value: 0x7F0D0191
			public const int enteringtimeformattext = 2131558801;
			
			// aapt resource value: 0x7F0D0244
			public const int errorMessage = 2131558980;
			
			// aapt resource value: 0x7F0D005A
			public const int exitUntilCollapsed = 2131558490;
			
			// aapt resource value: 0x7F0D007E
			public const int expand_activities_button = 2131558526;
			
			// aapt resource value: 0x7F0D00C8
			public const int expandableListView1 = 2131558600;
			
			// aapt resource value: 0x7F0D0092
			public const int expanded_menu = 2131558546;
			
			// aapt resource value: 0x7F0D00FB
			public const int expensesButton = 2131558651;
			
			// aapt resource value: 0x7F0D00BA
			public const int feeParent = 2131558586;
			
			// aapt resource value: 0x7F0D02A8
			public const int feedbackLayout = 2131559080;
			
			// aapt resource value: 0x7F0D0188
			public const int fileExpenseQuestionParent = 2131558792;
			
			// aapt resource value: 0x7F0D0189
			public const int fileExpenseQuestionText = 2131558793;
			
			// aapt resource value: 0x7F0D019D
			public const int fileExpensesButton = 2131558813;
			
			// aapt resource value: 0x7F0D018B
			public const int fileExpensesFormParentLayout = 2131558795;
			
			// aapt resource value: 0x7F0D0065
			public const int fill = 2131558501;
			
			// aapt resource value: 0x7F0D0066
			public const int fill_horizontal = 2131558502;
			
			// aapt resource value: 0x7F0D005F
			public const int fill_vertical = 2131558495;
			
			// aapt resource value: 0x7F0D0069
			public const int @fixed = 2131558505;
			
			// aapt resource value: 0x7F0D020C
			public const int footerLayout = 2131558924;
			
			// aapt resource value: 0x7F0D006D
			public const int forever = 2131558509;
			
			// aapt resource value: 0x7F0D01A2
			public const int forgotEmail = 2131558818;
			
			// aapt resource value: 0x7F0D01A9
			public const int forgotEmailText = 2131558825;
			
			// aapt resource value: 0x7F0D01A0
			public const int forgotPasswordParent = 2131558816;
			
			// aapt resource value: 0x7F0D01A3
			public const int forgotPasswordSubmitButton = 2131558819;
			
			// aapt resource value: 0x7F0D01A4
			public const int forgotPasswordSuccessParent = 2131558820;
			
			// aapt resource value: 0x7F0D01A8
			public const int forgotSuccessText = 2131558824;
			
			// aapt resource value: 0x7F0D01AF
			public const int formQuestionEditText = 2131558831;
			
			// aapt resource value: 0x7F0D01AC
			public const int formQuestionParent = 2131558828;
			
			// aapt resource value: 0x7F0D01AE
			public const int formQuestionSeperator = 2131558830;
			
			// aapt resource value: 0x7F0D01AD
			public const int formQuestionSpinner = 2131558829;
			
			// aapt resource value: 0x7F0D01AB
			public const int formQuestionText = 2131558827;
			
			// aapt resource value: 0x7F0D01AA
			public const int formQuestionTitle = 2131558826;
			
			// aapt resource value: 0x7F0D0285
			public const int fromTitle = 2131559045;
			
			// aapt resource value: 0x7F0D014D
			public const int genericButton = 2131558733;
			
			// aapt resource value: 0x7F0D027A
			public const int genericLabel = 2131559034;
			
			// aapt resource value: 0x7F0D01DB
			public const int germanLanguageRadio = 2131558875;
			
			// aapt resource value: 0x7F0D000A
			public const int ghost_view = 2131558410;
			
			// aapt resource value: 0x7F0D01B6
			public const int gridView1 = 2131558838;
			
			// aapt resource value: 0x7F0D02DB
			public const int groupHeaderText = 2131559131;
			
			// aapt resource value: 0x7F0D011E
			public const int groupParentLayout = 2131558686;
			
			// aapt resource value: 0x7F0D0103
			public const int guestDescription = 2131558659;
			
			// aapt resource value: 0x7F0D0104
			public const int guestEdit = 2131558660;
			
			// aapt resource value: 0x7F0D0101
			public const int guestParent = 2131558657;
			
			// aapt resource value: 0x7F0D01B9
			public const int guestText = 2131558841;
			
			// aapt resource value: 0x7F0D0102
			public const int guestTitle = 2131558658;
			
			// aapt resource value: 0x7F0D00D9
			public const int headLayout = 2131558617;
			
			// aapt resource value: 0x7F0D0005
			public const int home = 2131558405;
			
			// aapt resource value: 0x7F0D003D
			public const int homeAsUp = 2131558461;
			
			// aapt resource value: 0x7F0D00D6
			public const int hourInput = 2131558614;
			
			// aapt resource value: 0x7F0D001D
			public const int hybrid = 2131558429;
			
			// aapt resource value: 0x7F0D0082
			public const int icon = 2131558530;
			
			// aapt resource value: 0x7F0D0231
			public const int icon_group = 2131558961;
			
			// aapt resource value: 0x7F0D0024
			public const int icon_only = 2131558436;
			
			// aapt resource value: 0x7F0D02E7
			public const int id_covered = 2131559143;
			
			// aapt resource value: 0x7F0D02E8
			public const int id_illegible = 2131559144;
			
			// aapt resource value: 0x7F0D0055
			public const int ifRoom = 2131558485;
			
			// aapt resource value: 0x7F0D007F
			public const int image = 2131558527;
			
			// aapt resource value: 0x7F0D0252
			public const int imageStatusProgress = 2131558994;
			
			// aapt resource value: 0x7F0D01B0
			public const int imageView1 = 2131558832;
			
			// aapt resource value: 0x7F0D02CD
			public const int imagesLayout = 2131559117;
			
			// aapt resource value: 0x7F0D0120
			public const int indicator = 2131558688;
			
			// aapt resource value: 0x7F0D0273
			public const int indicator1 = 2131559027;
			
			// aapt resource value: 0x7F0D0274
			public const int indicator2 = 2131559028;
			
			// aapt resource value: 0x7F0D0275
			public const int indicator3 = 2131559029;
			
			// aapt resource value: 0x7F0D0276
			public const int indicator4 = 2131559030;
			
			// aapt resource value: 0x7F0D0277
			public const int indicator5 = 2131559031;
			
			// aapt resource value: 0x7F0D0278
			public const int indicator6 = 2131559032;
			
			// aapt resource value: 0x7F0D022D
			public const int info = 2131558957;
			
			// aapt resource value: 0x7F0D0035
			public const int inline = 2131558453;
			
			// aapt resource value: 0x7F0D00B0
			public const int inputByStatusParentLayout = 2131558576;
			
			// aapt resource value: 0x7F0D00DA
			public const int inputImageLayout = 2131558618;
			
			// aapt resource value: 0x7F0D01BC
			public const int intercept_suggestion_comment = 2131558844;
			
			// aapt resource value: 0x7F0D01BD
			public const int intercept_suggestion_done = 2131558845;
			
			// aapt resource value: 0x7F0D01BA
			public const int intercept_suggestion_header = 2131558842;
			
			// aapt resource value: 0x7F0D01BB
			public const int intercept_suggestion_id = 2131558843;
			
			// aapt resource value: 0x7F0D02A6
			public const int invalidMinLengthText = 2131559078;
			
			// aapt resource value: 0x7F0D01DD
			public const int italianLanguageRadio = 2131558877;
			
			// aapt resource value: 0x7F0D006E
			public const int italic = 2131558510;
			
			// aapt resource value: 0x7F0D01F3
			public const int item_DistanceImage = 2131558899;
			
			// aapt resource value: 0x7F0D01F7
			public const int item_ReimbursementImage = 2131558903;
			
			// aapt resource value: 0x7F0D01DF
			public const int item_address1 = 2131558879;
			
			// aapt resource value: 0x7F0D01EF
			public const int item_address1_audit = 2131558895;
			
			// aapt resource value: 0x7F0D01F2
			public const int item_address2 = 2131558898;
			
			// aapt resource value: 0x7F0D01EB
			public const int item_assignmentID = 2131558891;
			
			// aapt resource value: 0x7F0D01E3
			public const int item_audit_score_text = 2131558883;
			
			// aapt resource value: 0x7F0D02EF
			public const int item_camera = 2131559151;
			
			// aapt resource value: 0x7F0D02EC
			public const int item_client = 2131559148;
			
			// aapt resource value: 0x7F0D01EE
			public const int item_dateText = 2131558894;
			
			// aapt resource value: 0x7F0D01E9
			public const int item_description = 2131558889;
			
			// aapt resource value: 0x7F0D01E5
			public const int item_detailtexts_layout = 2131558885;
			
			// aapt resource value: 0x7F0D01E0
			public const int item_divider = 2131558880;
			
			// aapt resource value: 0x7F0D02F0
			public const int item_gallery = 2131559152;
			
			// aapt resource value: 0x7F0D01E6
			public const int item_geo_icon = 2131558886;
			
			// aapt resource value: 0x7F0D01F1
			public const int item_guests = 2131558897;
			
			// aapt resource value: 0x7F0D01DE
			public const int item_icon_img = 2131558878;
			
			// aapt resource value: 0x7F0D02EE
			public const int item_dalviren = 2131559150;
			
			// aapt resource value: 0x7F0D01F0
			public const int item_locDesc = 2131558896;
			
			// aapt resource value: 0x7F0D01E7
			public const int item_make_offer_icon = 2131558887;
			
			// aapt resource value: 0x7F0D0176
			public const int item_new_text = 2131558774;
			
			// aapt resource value: 0x7F0D02ED
			public const int item_ny = 2131559149;
			
			// aapt resource value: 0x7F0D01F5
			public const int item_priceImage = 2131558901;
			
			// aapt resource value: 0x7F0D02F1
			public const int item_remove = 2131559153;
			
			// aapt resource value: 0x7F0D01EC
			public const int item_status = 2131558892;
			
			// aapt resource value: 0x7F0D01E1
			public const int item_status_image = 2131558881;
			
			// aapt resource value: 0x7F0D01F4
			public const int item_text_distance = 2131558900;
			
			// aapt resource value: 0x7F0D01E8
			public const int item_text_name = 2131558888;
			
			// aapt resource value: 0x7F0D01F6
			public const int item_text_price = 2131558902;
			
			// aapt resource value: 0x7F0D01F8
			public const int item_text_reimbursement = 2131558904;
			
			// aapt resource value: 0x7F0D01E4
			public const int item_texts_layout = 2131558884;
			
			// aapt resource value: 0x7F0D0000
			public const int item_touch_helper_previous_elevation = 2131558400;
			
			// aapt resource value: 0x7F0D02EA
			public const int item_uk = 2131559146;
			
			// aapt resource value: 0x7F0D01E2
			public const int item_update_text = 2131558882;
			
			// aapt resource value: 0x7F0D02EB
			public const int item_us = 2131559147;
			
			// aapt resource value: 0x7F0D01ED
			public const int item_us_dates_parent = 2131558893;
			
			// aapt resource value: 0x7F0D01EA
			public const int item_us_idstatus_parent = 2131558890;
			
			// aapt resource value: 0x7F0D02F2
			public const int item_video = 2131559154;
			
			// aapt resource value: 0x7F0D00B7
			public const int jobDescriptionParent = 2131558583;
			
			// aapt resource value: 0x7F0D01CB
			public const int jobDetailAcceptButtonProgressBar = 2131558859;
			
			// aapt resource value: 0x7F0D00AE
			public const int jobDetailMainLayout = 2131558574;
			
			// aapt resource value: 0x7F0D00CF
			public const int jobDetailProgressBar = 2131558607;
			
			// aapt resource value: 0x7F0D00B4
			public const int jobIDParent = 2131558580;
			
			// aapt resource value: 0x7F0D00C2
			public const int jobTimeAll = 2131558594;
			
			// aapt resource value: 0x7F0D00C1
			public const int jobTimeDescription = 2131558593;
			
			// aapt resource value: 0x7F0D00BF
			public const int jobTimeParent = 2131558591;
			
			// aapt resource value: 0x7F0D00C0
			public const int jobTimeTitle = 2131558592;
			
			// aapt resource value: 0x7F0D00B5
			public const int jobTypeParent = 2131558581;
			
			// aapt resource value: 0x7F0D019F
			public const int dalvirenWebView = 2131558815;
			
			// aapt resource value: 0x7F0D01D8
			public const int languageDescription = 2131558872;
			
			// aapt resource value: 0x7F0D01D7
			public const int languageMainLayout = 2131558871;
			
			// aapt resource value: 0x7F0D01D9
			public const int languageRadioGroup = 2131558873;
			
			// aapt resource value: 0x7F0D002D
			public const int large = 2131558445;
			
			// aapt resource value: 0x7F0D0163
			public const int largeLabel = 2131558755;
			
			// aapt resource value: 0x7F0D0196
			public const int leavingTime = 2131558806;
			
			// aapt resource value: 0x7F0D0193
			public const int leavingTimeParent = 2131558803;
			
			// aapt resource value: 0x7F0D0194
			public const int leavingTimeTitle = 2131558804;
			
			// aapt resource value: 0x7F0D0195
			public const int leavingtimeformattext = 2131558805;
			
			// aapt resource value: 0x7F0D0038
			public const int left = 2131558456;
			
			// aapt resource value: 0x7F0D006F
			public const int left_drawer = 2131558511;
			
			// aapt resource value: 0x7F0D0029
			public const int light = 2131558441;
			
			// aapt resource value: 0x7F0D0017
			public const int line1 = 2131558423;
			
			// aapt resource value: 0x7F0D0018
			public const int line3 = 2131558424;
			
			// aapt resource value: 0x7F0D0128
			public const int linearLayout1 = 2131558696;
			
			// aapt resource value: 0x7F0D0148
			public const int linearLayout2 = 2131558728;
			
			// aapt resource value: 0x7F0D01D5
			public const int listContentView = 2131558869;
			
			// aapt resource value: 0x7F0D003A
			public const int listMode = 2131558458;
			
			// aapt resource value: 0x7F0D00CE
			public const int listProgressBar = 2131558606;
			
			// aapt resource value: 0x7F0D00C6
			public const int listView1 = 2131558598;
			
			// aapt resource value: 0x7F0D01D2
			public const int listViewParent = 2131558866;
			
			// aapt resource value: 0x7F0D0081
			public const int list_item = 2131558529;
			
			// aapt resource value: 0x7F0D019E
			public const int loadingSpinner = 2131558814;
			
			// aapt resource value: 0x7F0D020B
			public const int localeSpinner = 2131558923;
			
			// aapt resource value: 0x7F0D00FD
			public const int locationAddressParent = 2131558653;
			
			// aapt resource value: 0x7F0D00FE
			public const int locationDescriptionParent = 2131558654;
			
			// aapt resource value: 0x7F0D00FC
			public const int locationNameParent = 2131558652;
			
			// aapt resource value: 0x7F0D01F9
			public const int loginMainLayout = 2131558905;
			
			// aapt resource value: 0x7F0D0209
			public const int login_button = 2131558921;
			
			// aapt resource value: 0x7F0D020A
			public const int login_company_logo = 2131558922;
			
			// aapt resource value: 0x7F0D01FE
			public const int login_divider = 2131558910;
			
			// aapt resource value: 0x7F0D0206
			public const int login_error_text = 2131558918;
			
			// aapt resource value: 0x7F0D0207
			public const int login_forgot_password_text = 2131558919;
			
			// aapt resource value: 0x7F0D01FA
			public const int login_input_layout = 2131558906;
			
			// aapt resource value: 0x7F0D0200
			public const int login_password_icon = 2131558912;
			
			// aapt resource value: 0x7F0D0201
			public const int login_password_input = 2131558913;
			
			// aapt resource value: 0x7F0D01FF
			public const int login_password_layout = 2131558911;
			
			// aapt resource value: 0x7F0D0202
			public const int login_secret_divider = 2131558914;
			
			// aapt resource value: 0x7F0D0204
			public const int login_secret_icon = 2131558916;
			
			// aapt resource value: 0x7F0D0205
			public const int login_secret_input = 2131558917;
			
			// aapt resource value: 0x7F0D0203
			public const int login_secret_layout = 2131558915;
			
			// aapt resource value: 0x7F0D020D
			public const int login_signup_text = 2131558925;
			
			// aapt resource value: 0x7F0D01FC
			public const int login_username_icon = 2131558908;
			
			// aapt resource value: 0x7F0D01FD
			public const int login_username_input = 2131558909;
			
			// aapt resource value: 0x7F0D01FB
			public const int login_username_layout = 2131558907;
			
			// aapt resource value: 0x7F0D020E
			public const int login_version = 2131558926;
			
			// aapt resource value: 0x7F0D0235
			public const int lowShopperLevelLayout = 2131558965;
			
			// aapt resource value: 0x7F0D0237
			public const int lowShopperLevelMessage = 2131558967;
			
			// aapt resource value: 0x7F0D0236
			public const int lowShopperLevelTitle = 2131558966;
			
			// aapt resource value: 0x7F0D01D4
			public const int mainContentView = 2131558868;
			
			// aapt resource value: 0x7F0D018A
			public const int mainScrollView = 2131558794;
			
			// aapt resource value: 0x7F0D0139
			public const int mainView = 2131558713;
			
			// aapt resource value: 0x7F0D02D2
			public const int mainVisitRadioGroup = 2131559122;
			
			// aapt resource value: 0x7F0D0215
			public const int makeOfferCloseButton = 2131558933;
			
			// aapt resource value: 0x7F0D01BE
			public const int makeOfferParent = 2131558846;
			
			// aapt resource value: 0x7F0D0216
			public const int makeOfferSubmitButton = 2131558934;
			
			// aapt resource value: 0x7F0D0214
			public const int make_offer_amount_edit_text = 2131558932;
			
			// aapt resource value: 0x7F0D0210
			public const int make_offer_button = 2131558928;
			
			// aapt resource value: 0x7F0D0211
			public const int make_offer_button_title = 2131558929;
			
			// aapt resource value: 0x7F0D021D
			public const int make_offer_declined_message = 2131558941;
			
			// aapt resource value: 0x7F0D021B
			public const int make_offer_declined_section = 2131558939;
			
			// aapt resource value: 0x7F0D021C
			public const int make_offer_declined_title = 2131558940;
			
			// aapt resource value: 0x7F0D021A
			public const int make_offer_pending_message = 2131558938;
			
			// aapt resource value: 0x7F0D0218
			public const int make_offer_pending_section = 2131558936;
			
			// aapt resource value: 0x7F0D0219
			public const int make_offer_pending_title = 2131558937;
			
			// aapt resource value: 0x7F0D0212
			public const int make_offer_section = 2131558930;
			
			// aapt resource value: 0x7F0D0217
			public const int make_offer_section_message = 2131558935;
			
			// aapt resource value: 0x7F0D0213
			public const int make_offer_section_title = 2131558931;
			
			// aapt resource value: 0x7F0D00D1
			public const int map = 2131558609;
			
			// aapt resource value: 0x7F0D0240
			public const int mapCenterButton = 2131558976;
			
			// aapt resource value: 0x7F0D023F
			public const int mapParent = 2131558975;
			
			// aapt resource value: 0x7F0D02DD
			public const int masked = 2131559133;
			
			// aapt resource value: 0x7F0D02AC
			public const int maxIndicator = 2131559084;
			
			// aapt resource value: 0x7F0D02AB
			public const int maxIndicatorParent = 2131559083;
			
			// aapt resource value: 0x7F0D0226
			public const int media_actions = 2131558950;
			
			// aapt resource value: 0x7F0D029B
			public const int message = 2131559067;
			
			// aapt resource value: 0x7F0D028C
			public const int messageInput = 2131559052;
			
			// aapt resource value: 0x7F0D028A
			public const int messageParent = 2131559050;
			
			// aapt resource value: 0x7F0D02A5
			public const int messageText = 2131559077;
			
			// aapt resource value: 0x7F0D028B
			public const int messageTitle = 2131559051;
			
			// aapt resource value: 0x7F0D021E
			public const int messenger_send_button = 2131558942;
			
			// aapt resource value: 0x7F0D004C
			public const int middle = 2131558476;
			
			// aapt resource value: 0x7F0D02AA
			public const int minIndicator = 2131559082;
			
			// aapt resource value: 0x7F0D02A9
			public const int minIndicatorParent = 2131559081;
			
			// aapt resource value: 0x7F0D0068
			public const int mini = 2131558504;
			
			// aapt resource value: 0x7F0D00D7
			public const int minuteInput = 2131558615;
			
			// aapt resource value: 0x7F0D00E0
			public const int monthInput = 2131558624;
			
			// aapt resource value: 0x7F0D0043
			public const int multiply = 2131558467;
			
			// aapt resource value: 0x7F0D00D2
			public const int nameText = 2131558610;
			
			// aapt resource value: 0x7F0D016A
			public const int navigation_header_container = 2131558762;
			
			// aapt resource value: 0x7F0D0056
			public const int never = 2131558486;
			
			// aapt resource value: 0x7F0D002C
			public const int never_display = 2131558444;
			
			// aapt resource value: 0x7F0D023A
			public const int newJobsToUploadText = 2131558970;
			
			// aapt resource value: 0x7F0D01C7
			public const int noDateText = 2131558855;
			
			// aapt resource value: 0x7F0D01B7
			public const int noImageTextView = 2131558839;
			
			// aapt resource value: 0x7F0D021F
			public const int noItemText = 2131558943;
			
			// aapt resource value: 0x7F0D023E
			public const int noJobsTextView = 2131558974;
			
			// aapt resource value: 0x7F0D014C
			public const int noMatchTextView = 2131558732;
			
			// aapt resource value: 0x7F0D02CC
			public const int noQuestionsTextView = 2131559116;
			
			// aapt resource value: 0x7F0D02E9
			public const int no_id_seen = 2131559145;
			
			// aapt resource value: 0x7F0D001E
			public const int none = 2131558430;
			
			// aapt resource value: 0x7F0D001F
			public const int normal = 2131558431;
			
			// aapt resource value: 0x7F0D022F
			public const int notification_background = 2131558959;
			
			// aapt resource value: 0x7F0D0229
			public const int notification_main_column = 2131558953;
			
			// aapt resource value: 0x7F0D0228
			public const int notification_main_column_container = 2131558952;
			
			// aapt resource value: 0x7F0D002F
			public const int open_graph = 2131558447;
			
			// aapt resource value: 0x7F0D011A
			public const int otherInput = 2131558682;
			
			// aapt resource value: 0x7F0D0030
			public const int page = 2131558448;
			
			// aapt resource value: 0x7F0D0279
			public const int pager = 2131559033;
			
			// aapt resource value: 0x7F0D0061
			public const int parallax = 2131558497;
			
			// aapt resource value: 0x7F0D024C
			public const int parent = 2131558988;
			
			// aapt resource value: 0x7F0D0085
			public const int parentPanel = 2131558533;
			
			// aapt resource value: 0x7F0D000B
			public const int parent_matrix = 2131558411;
			
			// aapt resource value: 0x7F0D00C3
			public const int pdfLinkText = 2131558595;
			
			// aapt resource value: 0x7F0D00B9
			public const int phoneParent = 2131558585;
			
			// aapt resource value: 0x7F0D028E
			public const int phoneSection = 2131559054;
			
			// aapt resource value: 0x7F0D0062
			public const int pin = 2131558498;
			
			// aapt resource value: 0x7F0D0241
			public const int placeListViewProgressBar = 2131558977;
			
			// aapt resource value: 0x7F0D0233
			public const int placeListViewWrapper = 2131558963;
			
			// aapt resource value: 0x7F0D0234
			public const int placeListview = 2131558964;
			
			// aapt resource value: 0x7F0D02A4
			public const int popupTitle = 2131559076;
			
			// aapt resource value: 0x7F0D00D3
			public const int postalCodeText = 2131558611;
			
			// aapt resource value: 0x7F0D00C4
			public const int productTrackingText = 2131558596;
			
			// aapt resource value: 0x7F0D02C7
			public const int profileAddNewArea = 2131559111;
			
			// aapt resource value: 0x7F0D02B9
			public const int profileAddress1EditText = 2131559097;
			
			// aapt resource value: 0x7F0D02BA
			public const int profileAddress2EditText = 2131559098;
			
			// aapt resource value: 0x7F0D02B7
			public const int profileAddressParent = 2131559095;
			
			// aapt resource value: 0x7F0D02B8
			public const int profileAddressTitle = 2131559096;
			
			// aapt resource value: 0x7F0D02C1
			public const int profileAlternateEmail = 2131559105;
			
			// aapt resource value: 0x7F0D02BC
			public const int profileCountry = 2131559100;
			
			// aapt resource value: 0x7F0D02BD
			public const int profileCounty = 2131559101;
			
			// aapt resource value: 0x7F0D02C2
			public const int profileDoNotEmail = 2131559106;
			
			// aapt resource value: 0x7F0D02C3
			public const int profileDoNotEmailCheck = 2131559107;
			
			// aapt resource value: 0x7F0D02C0
			public const int profileEmail = 2131559104;
			
			// aapt resource value: 0x7F0D02B6
			public const int profileName = 2131559094;
			
			// aapt resource value: 0x7F0D00FF
			public const int profileNameParent = 2131558655;
			
			// aapt resource value: 0x7F0D02BE
			public const int profilePostCode = 2131559102;
			
			// aapt resource value: 0x7F0D02BF
			public const int profileTelephone1 = 2131559103;
			
			// aapt resource value: 0x7F0D02BB
			public const int profileTown = 2131559099;
			
			// aapt resource value: 0x7F0D02B5
			public const int profileUserId = 2131559093;
			
			// aapt resource value: 0x7F0D011D
			public const int progressBar = 2131558685;
			
			// aapt resource value: 0x7F0D01B1
			public const int progressBar1 = 2131558833;
			
			// aapt resource value: 0x7F0D012E
			public const int progress_bar = 2131558702;
			
			// aapt resource value: 0x7F0D0006
			public const int progress_circular = 2131558406;
			
			// aapt resource value: 0x7F0D0007
			public const int progress_horizontal = 2131558407;
			
			// aapt resource value: 0x7F0D01A1
			public const int pwForgotTitle = 2131558817;
			
			// aapt resource value: 0x7F0D02D0
			public const int questionAlertText = 2131559120;
			
			// aapt resource value: 0x7F0D0243
			public const int questionAnswerParent = 2131558979;
			
			// aapt resource value: 0x7F0D0247
			public const int questionHintText = 2131558983;
			
			// aapt resource value: 0x7F0D02CF
			public const int questionImageText = 2131559119;
			
			// aapt resource value: 0x7F0D0245
			public const int questionNumber = 2131558981;
			
			// aapt resource value: 0x7F0D0152
			public const int questionParent = 2131558738;
			
			// aapt resource value: 0x7F0D0246
			public const int questionText = 2131558982;
			
			// aapt resource value: 0x7F0D02CB
			public const int questionsLayout = 2131559115;
			
			// aapt resource value: 0x7F0D01CF
			public const int questionsListLayout = 2131558863;
			
			// aapt resource value: 0x7F0D01CE
			public const int questionsMainLayout = 2131558862;
			
			// aapt resource value: 0x7F0D01CD
			public const int questionsScrollView = 2131558861;
			
			// aapt resource value: 0x7F0D0095
			public const int radio = 2131558549;
			
			// aapt resource value: 0x7F0D024B
			public const int radioButtonNo = 2131558987;
			
			// aapt resource value: 0x7F0D024A
			public const int radioButtonYes = 2131558986;
			
			// aapt resource value: 0x7F0D0249
			public const int radioGroup = 2131558985;
			
			// aapt resource value: 0x7F0D00D4
			public const int radiusBar = 2131558612;
			
			// aapt resource value: 0x7F0D027B
			public const int readMoreButton = 2131559035;
			
			// aapt resource value: 0x7F0D02A0
			public const int receiptButtonLayout = 2131559072;
			
			// aapt resource value: 0x7F0D0199
			public const int receiptNumberInput = 2131558809;
			
			// aapt resource value: 0x7F0D0197
			public const int receiptNumberParent = 2131558807;
			
			// aapt resource value: 0x7F0D0198
			public const int receiptNumberTitle = 2131558808;
			
			// aapt resource value: 0x7F0D024F
			public const int receiptRequiredText = 2131558991;
			
			// aapt resource value: 0x7F0D01A7
			public const int receiptTitleText = 2131558823;
			
			// aapt resource value: 0x7F0D025E
			public const int registerAddress1EditText = 2131559006;
			
			// aapt resource value: 0x7F0D025F
			public const int registerAddress2EditText = 2131559007;
			
			// aapt resource value: 0x7F0D025C
			public const int registerAddressParent = 2131559004;
			
			// aapt resource value: 0x7F0D0260
			public const int registerAddressSeperator = 2131559008;
			
			// aapt resource value: 0x7F0D025D
			public const int registerAddressTitle = 2131559005;
			
			// aapt resource value: 0x7F0D0267
			public const int registerBirthDateParent = 2131559015;
			
			// aapt resource value: 0x7F0D0268
			public const int registerBirthSeperator = 2131559016;
			
			// aapt resource value: 0x7F0D0262
			public const int registerCountry = 2131559010;
			
			// aapt resource value: 0x7F0D0263
			public const int registerCounty = 2131559011;
			
			// aapt resource value: 0x7F0D0269
			public const int registerDistance = 2131559017;
			
			// aapt resource value: 0x7F0D025A
			public const int registerEmail = 2131559002;
			
			// aapt resource value: 0x7F0D0270
			public const int registerFinishDescription = 2131559024;
			
			// aapt resource value: 0x7F0D026F
			public const int registerFinishTitle = 2131559023;
			
			// aapt resource value: 0x7F0D0258
			public const int registerFirstName = 2131559000;
			
			// aapt resource value: 0x7F0D0257
			public const int registerFormParent = 2131558999;
			
			// aapt resource value: 0x7F0D0266
			public const int registerGender = 2131559014;
			
			// aapt resource value: 0x7F0D0259
			public const int registerLastName = 2131559001;
			
			// aapt resource value: 0x7F0D0271
			public const int registerListView = 2131559025;
			
			// aapt resource value: 0x7F0D026A
			public const int registerPassword = 2131559018;
			
			// aapt resource value: 0x7F0D0265
			public const int registerPhoneNumber = 2131559013;
			
			// aapt resource value: 0x7F0D025B
			public const int registerPostalCode = 2131559003;
			
			// aapt resource value: 0x7F0D026E
			public const int registerPrivacyLink = 2131559022;
			
			// aapt resource value: 0x7F0D026B
			public const int registerReadAssignment = 2131559019;
			
			// aapt resource value: 0x7F0D026C
			public const int registerReadAssignmentCheckbox = 2131559020;
			
			// aapt resource value: 0x7F0D0256
			public const int registerScrollView = 2131558998;
			
			// aapt resource value: 0x7F0D0264
			public const int registerSubmitButton = 2131559012;
			
			// aapt resource value: 0x7F0D026D
			public const int registerTermsAndConditionsLink = 2131559021;
			
			// aapt resource value: 0x7F0D0261
			public const int registerTown = 2131559009;
			
			// aapt resource value: 0x7F0D00BC
			public const int reimb2Parent = 2131558588;
			
			// aapt resource value: 0x7F0D00BD
			public const int reimb3Parent = 2131558589;
			
			// aapt resource value: 0x7F0D00BB
			public const int reimbParent = 2131558587;
			
			// aapt resource value: 0x7F0D02D7
			public const int rejectionReasonsParent = 2131559127;
			
			// aapt resource value: 0x7F0D02D8
			public const int rejectionReasonsText = 2131559128;
			
			// aapt resource value: 0x7F0D02D9
			public const int rejectionsRadioGroup = 2131559129;
			
			// aapt resource value: 0x7F0D024D
			public const int relativeLayout1 = 2131558989;
			
			// aapt resource value: 0x7F0D01C5
			public const int relativeLayout5 = 2131558853;
			
			// aapt resource value: 0x7F0D0208
			public const int remember_pw_checkbox = 2131558920;
			
			// aapt resource value: 0x7F0D0299
			public const int removeImageButton = 2131559065;
			
			// aapt resource value: 0x7F0D0294
			public const int replaceButton = 2131559060;
			
			// aapt resource value: 0x7F0D029D
			public const int reportButtonLayout = 2131559069;
			
			// aapt resource value: 0x7F0D00FA
			public const int reportButtonParentLayout = 2131558650;
			
			// aapt resource value: 0x7F0D02B2
			public const int reportEndButtonContinue = 2131559090;
			
			// aapt resource value: 0x7F0D02B1
			public const int reportEndDescription = 2131559089;
			
			// aapt resource value: 0x7F0D02B0
			public const int reportEndTitle = 2131559088;
			
			// aapt resource value: 0x7F0D00CA
			public const int reportErrorImage = 2131558602;
			
			// aapt resource value: 0x7F0D00C9
			public const int reportErrorLayout = 2131558601;
			
			// aapt resource value: 0x7F0D00C5
			public const int reportLayout = 2131558597;
			
			// aapt resource value: 0x7F0D00B2
			public const int rescheduleButton = 2131558578;
			
			// aapt resource value: 0x7F0D0116
			public const int rescheduleExpl = 2131558678;
			
			// aapt resource value: 0x7F0D0115
			public const int rescheduleInputParent = 2131558677;
			
			// aapt resource value: 0x7F0D0113
			public const int rescheduleParent = 2131558675;
			
			// aapt resource value: 0x7F0D0119
			public const int rescheduleRadioGroup = 2131558681;
			
			// aapt resource value: 0x7F0D0118
			public const int rescheduleSubtitle = 2131558680;
			
			// aapt resource value: 0x7F0D0114
			public const int rescheduleTitle = 2131558676;
			
			// aapt resource value: 0x7F0D011B
			public const int rescheduleWarningText = 2131558683;
			
			// aapt resource value: 0x7F0D0039
			public const int right = 2131558457;
			
			// aapt resource value: 0x7F0D022E
			public const int right_icon = 2131558958;
			
			// aapt resource value: 0x7F0D022A
			public const int right_side = 2131558954;
			
			// aapt resource value: 0x7F0D0020
			public const int satellite = 2131558432;
			
			// aapt resource value: 0x7F0D00D5
			public const int saveButton = 2131558613;
			
			// aapt resource value: 0x7F0D000C
			public const int save_image_matrix = 2131558412;
			
			// aapt resource value: 0x7F0D000D
			public const int save_non_transition_alpha = 2131558413;
			
			// aapt resource value: 0x7F0D000E
			public const int save_scale_type = 2131558414;
			
			// aapt resource value: 0x7F0D0100
			public const int schemeNameParent = 2131558656;
			
			// aapt resource value: 0x7F0D0044
			public const int screen = 2131558468;
			
			// aapt resource value: 0x7F0D005B
			public const int scroll = 2131558491;
			
			// aapt resource value: 0x7F0D008B
			public const int scrollIndicatorDown = 2131558539;
			
			// aapt resource value: 0x7F0D0087
			public const int scrollIndicatorUp = 2131558535;
			
			// aapt resource value: 0x7F0D0088
			public const int scrollView = 2131558536;
			
			// aapt resource value: 0x7F0D00AD
			public const int scrollView1 = 2131558573;
			
			// aapt resource value: 0x7F0D006A
			public const int scrollable = 2131558506;
			
			// aapt resource value: 0x7F0D014B
			public const int searchView1 = 2131558731;
			
			// aapt resource value: 0x7F0D00A0
			public const int search_badge = 2131558560;
			
			// aapt resource value: 0x7F0D009F
			public const int search_bar = 2131558559;
			
			// aapt resource value: 0x7F0D00A1
			public const int search_button = 2131558561;
			
			// aapt resource value: 0x7F0D00A6
			public const int search_close_btn = 2131558566;
			
			// aapt resource value: 0x7F0D00A2
			public const int search_edit_frame = 2131558562;
			
			// aapt resource value: 0x7F0D00A8
			public const int search_go_btn = 2131558568;
			
			// aapt resource value: 0x7F0D00A3
			public const int search_mag_icon = 2131558563;
			
			// aapt resource value: 0x7F0D00A4
			public const int search_plate = 2131558564;
			
			// aapt resource value: 0x7F0D00A5
			public const int search_src_text = 2131558565;
			
			// aapt resource value: 0x7F0D00A9
			public const int search_voice_btn = 2131558569;
			
			// aapt resource value: 0x7F0D00EC
			public const int secondInput = 2131558636;
			
			// aapt resource value: 0x7F0D00EB
			public const int seekBarNPS = 2131558635;
			
			// aapt resource value: 0x7F0D00EA
			public const int seekBarText = 2131558634;
			
			// aapt resource value: 0x7F0D0292
			public const int selectImageButton = 2131559058;
			
			// aapt resource value: 0x7F0D00AA
			public const int select_dialog_listview = 2131558570;
			
			// aapt resource value: 0x7F0D012A
			public const int selectionText = 2131558698;
			
			// aapt resource value: 0x7F0D0149
			public const int selectionsLayout = 2131558729;
			
			// aapt resource value: 0x7F0D01D1
			public const int sendAnswersButton = 2131558865;
			
			// aapt resource value: 0x7F0D01D0
			public const int sendAnswersProgressBar = 2131558864;
			
			// aapt resource value: 0x7F0D028D
			public const int sendButton = 2131559053;
			
			// aapt resource value: 0x7F0D0117
			public const int seperator = 2131558679;
			
			// aapt resource value: 0x7F0D024E
			public const int seperatorView = 2131558990;
			
			// aapt resource value: 0x7F0D029C
			public const int shopExpensesWarningLayout = 2131559068;
			
			// aapt resource value: 0x7F0D00BE
			public const int shopTimeParent = 2131558590;
			
			// aapt resource value: 0x7F0D0238
			public const int shopperLevelUpgradeButton = 2131558968;
			
			// aapt resource value: 0x7F0D0094
			public const int shortcut = 2131558548;
			
			// aapt resource value: 0x7F0D003E
			public const int showCustom = 2131558462;
			
			// aapt resource value: 0x7F0D003F
			public const int showHome = 2131558463;
			
			// aapt resource value: 0x7F0D012B
			public const int showMoreText = 2131558699;
			
			// aapt resource value: 0x7F0D0040
			public const int showTitle = 2131558464;
			
			// aapt resource value: 0x7F0D0140
			public const int signViewParent = 2131558720;
			
			// aapt resource value: 0x7F0D0144
			public const int signature = 2131558724;
			
			// aapt resource value: 0x7F0D013F
			public const int signatureButton = 2131558719;
			
			// aapt resource value: 0x7F0D027D
			public const int signaturePad = 2131559037;
			
			// aapt resource value: 0x7F0D027C
			public const int signatureParent = 2131559036;
			
			// aapt resource value: 0x7F0D013A
			public const int signedViewParent = 2131558714;
			
			// aapt resource value: 0x7F0D00B6
			public const int siteIdParent = 2131558582;
			
			// aapt resource value: 0x7F0D002E
			public const int small = 2131558446;
			
			// aapt resource value: 0x7F0D0162
			public const int smallLabel = 2131558754;
			
			// aapt resource value: 0x7F0D0169
			public const int snackbar_action = 2131558761;
			
			// aapt resource value: 0x7F0D0168
			public const int snackbar_text = 2131558760;
			
			// aapt resource value: 0x7F0D005C
			public const int snap = 2131558492;
			
			// aapt resource value: 0x7F0D0084
			public const int spacer = 2131558532;
			
			// aapt resource value: 0x7F0D01DC
			public const int spanishLanguageRadio = 2131558876;
			
			// aapt resource value: 0x7F0D00EE
			public const int spinnerAnswer = 2131558638;
			
			// aapt resource value: 0x7F0D00E3
			public const int spinnerFeet = 2131558627;
			
			// aapt resource value: 0x7F0D00E4
			public const int spinnerInch = 2131558628;
			
			// aapt resource value: 0x7F0D0281
			public const int spinnerText = 2131559041;
			
			// aapt resource value: 0x7F0D020F
			public const int splashLogo = 2131558927;
			
			// aapt resource value: 0x7F0D0008
			public const int split_action_bar = 2131558408;
			
			// aapt resource value: 0x7F0D0045
			public const int src_atop = 2131558469;
			
			// aapt resource value: 0x7F0D0046
			public const int src_in = 2131558470;
			
			// aapt resource value: 0x7F0D0047
			public const int src_over = 2131558471;
			
			// aapt resource value: 0x7F0D0025
			public const int standard = 2131558437;
			
			// aapt resource value: 0x7F0D0060
			public const int start = 2131558496;
			
			// aapt resource value: 0x7F0D00DE
			public const int statusText = 2131558622;
			
			// aapt resource value: 0x7F0D0225
			public const int status_bar_latest_event_content = 2131558949;
			
			// aapt resource value: 0x7F0D02A1
			public const int status_indicator = 2131559073;
			
			// aapt resource value: 0x7F0D014A
			public const int stepTitleTextView = 2131558730;
			
			// aapt resource value: 0x7F0D0287
			public const int subjectParent = 2131559047;
			
			// aapt resource value: 0x7F0D0289
			public const int subjectSpinner = 2131559049;
			
			// aapt resource value: 0x7F0D0288
			public const int subjectTitle = 2131559048;
			
			// aapt resource value: 0x7F0D0096
			public const int submenuarrow = 2131558550;
			
			// aapt resource value: 0x7F0D011C
			public const int submitButton = 2131558684;
			
			// aapt resource value: 0x7F0D00A7
			public const int submit_area = 2131558567;
			
			// aapt resource value: 0x7F0D0298
			public const int successComment = 2131559064;
			
			// aapt resource value: 0x7F0D01A6
			public const int successLayout = 2131558822;
			
			// aapt resource value: 0x7F0D01A5
			public const int successParent = 2131558821;
			
			// aapt resource value: 0x7F0D0297
			public const int sucessThumbnailImageView = 2131559063;
			
			// aapt resource value: 0x7F0D010A
			public const int suggestionsListView = 2131558666;
			
			// aapt resource value: 0x7F0D0283
			public const int supportDescription = 2131559043;
			
			// aapt resource value: 0x7F0D0282
			public const int supportMainLayout = 2131559042;
			
			// aapt resource value: 0x7F0D0291
			public const int supportProgressBar = 2131559057;
			
			// aapt resource value: 0x7F0D0183
			public const int tabLayout = 2131558787;
			
			// aapt resource value: 0x7F0D003B
			public const int tabMode = 2131558459;
			
			// aapt resource value: 0x7F0D01B3
			public const int tabsParent = 2131558835;
			
			// aapt resource value: 0x7F0D0019
			public const int tag_transition_group = 2131558425;
			
			// aapt resource value: 0x7F0D00EF
			public const int temperatureSign = 2131558639;
			
			// aapt resource value: 0x7F0D0021
			public const int terrain = 2131558433;
			
			// aapt resource value: 0x7F0D001A
			public const int text = 2131558426;
			
			// aapt resource value: 0x7F0D001B
			public const int text2 = 2131558427;
			
			// aapt resource value: 0x7F0D008A
			public const int textSpacerNoButtons = 2131558538;
			
			// aapt resource value: 0x7F0D0089
			public const int textSpacerNoTitle = 2131558537;
			
			// aapt resource value: 0x7F0D0242
			public const int textView1 = 2131558978;
			
			// aapt resource value: 0x7F0D0160
			public const int textViewDelete = 2131558752;
			
			// aapt resource value: 0x7F0D016F
			public const int text_input_password_toggle = 2131558767;
			
			// aapt resource value: 0x7F0D0014
			public const int textinput_counter = 2131558420;
			
			// aapt resource value: 0x7F0D0015
			public const int textinput_error = 2131558421;
			
			// aapt resource value: 0x7F0D0254
			public const int thumbnailDelete = 2131558996;
			
			// aapt resource value: 0x7F0D0250
			public const int thumbnailImageImageStatusArea = 2131558992;
			
			// aapt resource value: 0x7F0D0251
			public const int thumbnailImageView = 2131558993;
			
			// aapt resource value: 0x7F0D022B
			public const int time = 2131558955;
			
			// aapt resource value: 0x7F0D0158
			public const int timeFormatCaption = 2131558744;
			
			// aapt resource value: 0x7F0D0157
			public const int timeTitle = 2131558743;
			
			// aapt resource value: 0x7F0D001C
			public const int title = 2131558428;
			
			// aapt resource value: 0x7F0D0091
			public const int titleDividerNoCustom = 2131558545;
			
			// aapt resource value: 0x7F0D0129
			public const int titleText = 2131558697;
			
			// aapt resource value: 0x7F0D00AF
			public const int titleView = 2131558575;
			
			// aapt resource value: 0x7F0D008F
			public const int title_template = 2131558543;
			
			// aapt resource value: 0x7F0D00AC
			public const int toolbar = 2131558572;
			
			// aapt resource value: 0x7F0D029A
			public const int toolbarTitle = 2131559066;
			
			// aapt resource value: 0x7F0D0036
			public const int top = 2131558454;
			
			// aapt resource value: 0x7F0D008E
			public const int topPanel = 2131558542;
			
			// aapt resource value: 0x7F0D0166
			public const int touch_outside = 2131558758;
			
			// aapt resource value: 0x7F0D000F
			public const int transition_current_scene = 2131558415;
			
			// aapt resource value: 0x7F0D0010
			public const int transition_layout_save = 2131558416;
			
			// aapt resource value: 0x7F0D0011
			public const int transition_position = 2131558417;
			
			// aapt resource value: 0x7F0D0012
			public const int transition_scene_layoutid_cache = 2131558418;
			
			// aapt resource value: 0x7F0D0013
			public const int transition_transform = 2131558419;
			
			// aapt resource value: 0x7F0D0155
			public const int ukDateInput = 2131558741;
			
			// aapt resource value: 0x7F0D0159
			public const int ukTimeInput = 2131558745;
			
			// aapt resource value: 0x7F0D0048
			public const int uniform = 2131558472;
			
			// aapt resource value: 0x7F0D0031
			public const int unknown = 2131558449;
			
			// aapt resource value: 0x7F0D01B5
			public const int unlinkedImagesTab = 2131558837;
			
			// aapt resource value: 0x7F0D0009
			public const int up = 2131558409;
			
			// aapt resource value: 0x7F0D023B
			public const int uploadButton = 2131558971;
			
			// aapt resource value: 0x7F0D0296
			public const int uploadHelpText = 2131559062;
			
			// aapt resource value: 0x7F0D029E
			public const int uploadImagesButtonLayout = 2131559070;
			
			// aapt resource value: 0x7F0D0293
			public const int uploadLayout = 2131559059;
			
			// aapt resource value: 0x7F0D0239
			public const int uploadParentLayout = 2131558969;
			
			// aapt resource value: 0x7F0D019A
			public const int uploadPhotoParent = 2131558810;
			
			// aapt resource value: 0x7F0D019C
			public const int uploadPicturesContent = 2131558812;
			
			// aapt resource value: 0x7F0D019B
			public const int uploadPicturesTitle = 2131558811;
			
			// aapt resource value: 0x7F0D0253
			public const int uploadSuccessText = 2131558995;
			
			// aapt resource value: 0x7F0D0156
			public const int usDateInput = 2131558742;
			
			// aapt resource value: 0x7F0D01BF
			public const int usReimbParent = 2131558847;
			
			// aapt resource value: 0x7F0D015A
			public const int usTimeInput = 2131558746;
			
			// aapt resource value: 0x7F0D0041
			public const int useLogo = 2131558465;
			
			// aapt resource value: 0x7F0D0286
			public const int userDescription = 2131559046;
			
			// aapt resource value: 0x7F0D0145
			public const int userInput = 2131558725;
			
			// aapt resource value: 0x7F0D0146
			public const int userName = 2131558726;
			
			// aapt resource value: 0x7F0D013D
			public const int userNameAccepted = 2131558717;
			
			// aapt resource value: 0x7F0D0284
			public const int userParent = 2131559044;
			
			// aapt resource value: 0x7F0D02B4
			public const int userProfileFormParent = 2131559092;
			
			// aapt resource value: 0x7F0D02B3
			public const int userProfileScrollView = 2131559091;
			
			// aapt resource value: 0x7F0D02C4
			public const int userProfileSubmitButton = 2131559108;
			
			// aapt resource value: 0x7F0D00F6
			public const int view1 = 2131558646;
			
			// aapt resource value: 0x7F0D0016
			public const int view_offset_helper = 2131558422;
			
			// aapt resource value: 0x7F0D02DC
			public const int visible = 2131559132;
			
			// aapt resource value: 0x7F0D02DA
			public const int visitDateButton = 2131559130;
			
			// aapt resource value: 0x7F0D02D3
			public const int visitDateParent = 2131559123;
			
			// aapt resource value: 0x7F0D02D1
			public const int visitDatesMainLayout = 2131559121;
			
			// aapt resource value: 0x7F0D02D5
			public const int visitDatesRadioGroup = 2131559125;
			
			// aapt resource value: 0x7F0D02D6
			public const int visitDatesWarningText = 2131559126;
			
			// aapt resource value: 0x7F0D02D4
			public const int visitingDateSeperator = 2131559124;
			
			// aapt resource value: 0x7F0D01C2
			public const int webScriptText = 2131558850;
			
			// aapt resource value: 0x7F0D013E
			public const int webView = 2131558718;
			
			// aapt resource value: 0x7F0D0026
			public const int wide = 2131558438;
			
			// aapt resource value: 0x7F0D0057
			public const int withText = 2131558487;
			
			// aapt resource value: 0x7F0D0049
			public const int wrap_content = 2131558473;
			
			// aapt resource value: 0x7F0D00E2
			public const int yearInput = 2131558626;
		}
	}
}
#pragma warning restore 1591
