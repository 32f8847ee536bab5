#pragma warning disable 1591

// Constants the app code uses that the other five pieces do not hold (aapt numbering, above
// the highest existing value of each type; Animation 0x7f04 and Color 0x7f0b are new types).

namespace Leviathan.Droid {

	public partial class Resource {

		public partial class Animation {
			public const int abc_fade_in = 2130968576; // 0x7f040000
			public const int abc_fade_out = 2130968577; // 0x7f040001
			public const int shake = 2130968578; // 0x7f040002
		}

		public partial class Color {
			public const int accent = 2131427328; // 0x7f0b0000
			public const int accentColor = 2131427329; // 0x7f0b0001
			public const int item_selected = 2131427330; // 0x7f0b0002
			public const int LeviathanMainWarningRed = 2131427331; // 0x7f0b0003
			public const int lightGreen = 2131427332; // 0x7f0b0004
			public const int Main_Background = 2131427333; // 0x7f0b0005
			public const int primary = 2131427334; // 0x7f0b0006
			public const int red = 2131427335; // 0x7f0b0007
			public const int secondary_text = 2131427336; // 0x7f0b0008
			public const int selected_date = 2131427337; // 0x7f0b0009
			public const int Tab_Goodz_One = 2131427338; // 0x7f0b000a
			public const int textGrey = 2131427339; // 0x7f0b000b
			public const int white = 2131427340; // 0x7f0b000c
		}

		public partial class Drawable {
			public const int Chip = 2130838031; // 0x7f02020f
			public const int ChipGrey = 2130838032; // 0x7f020210
			public const int drawer_shadow = 2130838033; // 0x7f020211
			public const int grayCamera = 2130838034; // 0x7f020212
			public const int greenCheck = 2130838035; // 0x7f020213
			public const int GreenPinAirport = 2130838036; // 0x7f020214
			public const int GreenPinAuditNoPicturesRequired = 2130838037; // 0x7f020215
			public const int GreenPinAuditPicturesRequired = 2130838038; // 0x7f020216
			public const int GreenPinAutoService = 2130838039; // 0x7f020217
			public const int GreenPinBanking = 2130838040; // 0x7f020218
			public const int GreenPinBankingTelephoneShop = 2130838041; // 0x7f020219
			public const int GreenPinChildCare = 2130838042; // 0x7f02021a
			public const int GreenPinCoffee = 2130838043; // 0x7f02021b
			public const int GreenPinConvenienceStore = 2130838044; // 0x7f02021c
			public const int GreenPinFastCasual = 2130838045; // 0x7f02021d
			public const int GreenPinFastFood = 2130838046; // 0x7f02021e
			public const int GreenPinFlorist = 2130838047; // 0x7f02021f
			public const int GreenPinFrozenDessertBeverage = 2130838048; // 0x7f020220
			public const int GreenPinGaming = 2130838049; // 0x7f020221
			public const int GreenPinGasStation = 2130838050; // 0x7f020222
			public const int GreenPinGrocery = 2130838051; // 0x7f020223
			public const int GreenPinHealth = 2130838052; // 0x7f020224
			public const int GreenPinHomeImprovement = 2130838053; // 0x7f020225
			public const int GreenPinHotel = 2130838054; // 0x7f020226
			public const int GreenPinIncomeTaxService = 2130838055; // 0x7f020227
			public const int GreenPinMisc = 2130838056; // 0x7f020228
			public const int GreenPinMovieTheatre = 2130838057; // 0x7f020229
			public const int GreenPinNight_Club = 2130838058; // 0x7f02022a
			public const int GreenPinPharmacy = 2130838059; // 0x7f02022b
			public const int GreenPinPizza = 2130838060; // 0x7f02022c
			public const int GreenPinPub = 2130838061; // 0x7f02022d
			public const int GreenPinRestaurant = 2130838062; // 0x7f02022e
			public const int GreenPinRetail = 2130838063; // 0x7f02022f
			public const int GreenPinSurvey = 2130838064; // 0x7f020230
			public const int GreenPinTelephoneShop = 2130838065; // 0x7f020231
			public const int GreenPinTravel = 2130838066; // 0x7f020232
			public const int GreenPinWirelessRetail = 2130838067; // 0x7f020233
			public const int menu = 2130838068; // 0x7f020234
			public const int status_icon_notverified = 2130838069; // 0x7f020235
			public const int status_icon_resultsverified = 2130838070; // 0x7f020236
			public const int transparanticon18 = 2130838071; // 0x7f020237
			public const int usImageToggleButton = 2130838072; // 0x7f020238
			public const int usImageToggleButton2 = 2130838073; // 0x7f020239
		}

		public partial class Id {
			public const int accepted_by_label = 2131559155; // 0x7f0d02f3
			public const int action_comprehensionhelp = 2131559156; // 0x7f0d02f4
			public const int action_refresh = 2131559157; // 0x7f0d02f5
			public const int add_area_distance_spinner = 2131559158; // 0x7f0d02f6
			public const int alert_text = 2131559159; // 0x7f0d02f7
			public const int alertTextView = 2131559160; // 0x7f0d02f8
			public const int allTabText = 2131559161; // 0x7f0d02f9
			public const int amPmSpinner = 2131559162; // 0x7f0d02fa
			public const int AMPMToggle = 2131559163; // 0x7f0d02fb
			public const int answer_required_text = 2131559164; // 0x7f0d02fc
			public const int answer_required_text_view = 2131559165; // 0x7f0d02fd
			public const int answerText = 2131559166; // 0x7f0d02fe
			public const int audit_addressTextView = 2131559167; // 0x7f0d02ff
			public const int audit_auditIdTextview = 2131559168; // 0x7f0d0300
			public const int audit_guestTextview = 2131559169; // 0x7f0d0301
			public const int audit_lineUpload = 2131559170; // 0x7f0d0302
			public const int audit_locationAddressText = 2131559171; // 0x7f0d0303
			public const int audit_profileNameText = 2131559172; // 0x7f0d0304
			public const int audit_status = 2131559173; // 0x7f0d0305
			public const int audit_statusImage = 2131559174; // 0x7f0d0306
			public const int audit_uploadText = 2131559175; // 0x7f0d0307
			public const int audit_valueText = 2131559176; // 0x7f0d0308
			public const int btn_language = 2131559177; // 0x7f0d0309
			public const int btn_line_receipt_exchange = 2131559178; // 0x7f0d030a
			public const int btn_next = 2131559179; // 0x7f0d030b
			public const int btn_us_time_meridian = 2131559180; // 0x7f0d030c
			public const int btnSave = 2131559181; // 0x7f0d030d
			public const int camera_action = 2131559182; // 0x7f0d030e
			public const int cancel_autofill_button = 2131559183; // 0x7f0d030f
			public const int cancelFormProgressBar = 2131559184; // 0x7f0d0310
			public const int cancelForms = 2131559185; // 0x7f0d0311
			public const int cancelReasonsContainer = 2131559186; // 0x7f0d0312
			public const int cancelReasonsRadioGroup = 2131559187; // 0x7f0d0313
			public const int cancelSubheading = 2131559188; // 0x7f0d0314
			public const int cancelTitle = 2131559189; // 0x7f0d0315
			public const int category_name_display = 2131559190; // 0x7f0d0316
			public const int categoryBackground = 2131559191; // 0x7f0d0317
			public const int categoryText = 2131559192; // 0x7f0d0318
			public const int component_hint_text = 2131559193; // 0x7f0d0319
			public const int component_layout = 2131559194; // 0x7f0d031a
			public const int component_text = 2131559195; // 0x7f0d031b
			public const int create_adjust_date_layout = 2131559196; // 0x7f0d031c
			public const int create_adjust_time_layout = 2131559197; // 0x7f0d031d
			public const int create_date_description = 2131559198; // 0x7f0d031e
			public const int create_date_title = 2131559199; // 0x7f0d031f
			public const int create_job_data_listview = 2131559200; // 0x7f0d0320
			public const int create_job_description_title = 2131559201; // 0x7f0d0321
			public const int create_job_input_container = 2131559202; // 0x7f0d0322
			public const int create_job_refreshcontrol = 2131559203; // 0x7f0d0323
			public const int create_job_submit_button = 2131559204; // 0x7f0d0324
			public const int create_time_description = 2131559205; // 0x7f0d0325
			public const int create_time_title = 2131559206; // 0x7f0d0326
			public const int customerSupportNumberSection = 2131559207; // 0x7f0d0327
			public const int dalvirenWebview = 2131559208; // 0x7f0d0328
			public const int date_top_hint = 2131559209; // 0x7f0d0329
			public const int dateParentLayout = 2131559210; // 0x7f0d032a
			public const int day_edittext = 2131559211; // 0x7f0d032b
			public const int description_text = 2131559212; // 0x7f0d032c
			public const int deselectAllButton = 2131559213; // 0x7f0d032d
			public const int divider_bottom = 2131559214; // 0x7f0d032e
			public const int dividerView = 2131559215; // 0x7f0d032f
			public const int drawer = 2131559216; // 0x7f0d0330
			public const int drawerRelativeLayout = 2131559217; // 0x7f0d0331
			public const int edit_guests_progress_bar = 2131559218; // 0x7f0d0332
			public const int edit_guests_save = 2131559219; // 0x7f0d0333
			public const int editJobDescription = 2131559220; // 0x7f0d0334
			public const int eMailTextView = 2131559221; // 0x7f0d0335
			public const int eMailView = 2131559222; // 0x7f0d0336
			public const int emailView = 2131559223; // 0x7f0d0337
			public const int englishLanguage = 2131559224; // 0x7f0d0338
			public const int errorLayout = 2131559225; // 0x7f0d0339
			public const int etNameInput = 2131559226; // 0x7f0d033a
			public const int etPostalInput = 2131559227; // 0x7f0d033b
			public const int etv_us_time_hour = 2131559228; // 0x7f0d033c
			public const int etv_us_time_minute = 2131559229; // 0x7f0d033d
			public const int explanation_edit_text = 2131559230; // 0x7f0d033e
			public const int field_spinner_spinner = 2131559231; // 0x7f0d033f
			public const int field_title_text_input_text_input = 2131559232; // 0x7f0d0340
			public const int field_title_text_name = 2131559233; // 0x7f0d0341
			public const int field_title_text_name_text = 2131559234; // 0x7f0d0342
			public const int file_expense_amount_content = 2131559235; // 0x7f0d0343
			public const int file_expense_amount_input = 2131559236; // 0x7f0d0344
			public const int file_expense_amount_title = 2131559237; // 0x7f0d0345
			public const int file_expense_entering_time_content = 2131559238; // 0x7f0d0346
			public const int file_expense_entering_time_format = 2131559239; // 0x7f0d0347
			public const int file_expense_entering_time_layout = 2131559240; // 0x7f0d0348
			public const int file_expense_entering_time_title = 2131559241; // 0x7f0d0349
			public const int file_expense_file_button = 2131559242; // 0x7f0d034a
			public const int file_expense_leaving_time_content = 2131559243; // 0x7f0d034b
			public const int file_expense_leaving_time_format = 2131559244; // 0x7f0d034c
			public const int file_expense_leaving_time_layout = 2131559245; // 0x7f0d034d
			public const int file_expense_leaving_time_title = 2131559246; // 0x7f0d034e
			public const int file_expense_loading_spinner = 2131559247; // 0x7f0d034f
			public const int file_expense_main_content = 2131559248; // 0x7f0d0350
			public const int file_expense_main_scroll_view = 2131559249; // 0x7f0d0351
			public const int file_expense_receipt_number_content = 2131559250; // 0x7f0d0352
			public const int file_expense_receipt_number_input = 2131559251; // 0x7f0d0353
			public const int file_expense_receipt_number_title = 2131559252; // 0x7f0d0354
			public const int file_expense_upload_pictures_content = 2131559253; // 0x7f0d0355
			public const int file_expense_upload_pictures_main_content = 2131559254; // 0x7f0d0356
			public const int file_expense_upload_pictures_title = 2131559255; // 0x7f0d0357
			public const int file_expenses_dynamic_input = 2131559256; // 0x7f0d0358
			public const int file_expenses_pic_upload = 2131559257; // 0x7f0d0359
			public const int file_expenses_pic_uploaded = 2131559258; // 0x7f0d035a
			public const int file_expenses_question_layout_label = 2131559259; // 0x7f0d035b
			public const int file_expenses_signature_pad = 2131559260; // 0x7f0d035c
			public const int fill_suggestions = 2131559261; // 0x7f0d035d
			public const int filtered_input = 2131559262; // 0x7f0d035e
			public const int forgotPasswordScrollView = 2131559263; // 0x7f0d035f
			public const int forgotPasswordSuccessView = 2131559264; // 0x7f0d0360
			public const int forgotPasswordText = 2131559265; // 0x7f0d0361
			public const int forgotPasswordView = 2131559266; // 0x7f0d0362
			public const int fromLabel = 2131559267; // 0x7f0d0363
			public const int gallery_action = 2131559268; // 0x7f0d0364
			public const int galleryCancelButton = 2131559269; // 0x7f0d0365
			public const int galleryGridView = 2131559270; // 0x7f0d0366
			public const int galleryUnlinkedImagesText = 2131559271; // 0x7f0d0367
			public const int generic_button = 2131559272; // 0x7f0d0368
			public const int generic_col_pic_action_button = 2131559273; // 0x7f0d0369
			public const int germanLanguage = 2131559274; // 0x7f0d036a
			public const int groupIndicator = 2131559275; // 0x7f0d036b
			public const int guest_tab_text = 2131559276; // 0x7f0d036c
			public const int guests_listview = 2131559277; // 0x7f0d036d
			public const int guestSearch = 2131559278; // 0x7f0d036e
			public const int guestsNoResult = 2131559279; // 0x7f0d036f
			public const int guestsSwipeRefresh = 2131559280; // 0x7f0d0370
			public const int hour = 2131559281; // 0x7f0d0371
			public const int hour_edittext = 2131559282; // 0x7f0d0372
			public const int id_angle_error = 2131559283; // 0x7f0d0373
			public const int image_imageView = 2131559284; // 0x7f0d0374
			public const int image_lookup_text = 2131559285; // 0x7f0d0375
			public const int image_progressBar = 2131559286; // 0x7f0d0376
			public const int imagesGridView = 2131559287; // 0x7f0d0377
			public const int imageView = 2131559288; // 0x7f0d0378
			public const int indicatorFive = 2131559289; // 0x7f0d0379
			public const int indicatorFour = 2131559290; // 0x7f0d037a
			public const int indicatorOne = 2131559291; // 0x7f0d037b
			public const int indicatorSix = 2131559292; // 0x7f0d037c
			public const int indicatorThree = 2131559293; // 0x7f0d037d
			public const int indicatorTwo = 2131559294; // 0x7f0d037e
			public const int inputLayout = 2131559295; // 0x7f0d037f
			public const int inputTitle = 2131559296; // 0x7f0d0380
			public const int inputView = 2131559297; // 0x7f0d0381
			public const int invalid_min_length_text = 2131559298; // 0x7f0d0382
			public const int italianLanguage = 2131559299; // 0x7f0d0383
			public const int item_image_chooser_camera = 2131559300; // 0x7f0d0384
			public const int item_image_chooser_gallery = 2131559301; // 0x7f0d0385
			public const int iv_line_receipt_receipt = 2131559302; // 0x7f0d0386
			public const int justInstructionsSubtitleText = 2131559303; // 0x7f0d0387
			public const int label = 2131559304; // 0x7f0d0388
			public const int linear_day_picker = 2131559305; // 0x7f0d0389
			public const int linear_time_picker = 2131559306; // 0x7f0d038a
			public const int linearlayout_answer = 2131559307; // 0x7f0d038b
			public const int ListViewGeneric = 2131559308; // 0x7f0d038c
			public const int ll_picture_description_content = 2131559309; // 0x7f0d038d
			public const int loadingspinner = 2131559310; // 0x7f0d038e
			public const int locationDescriptionTextview = 2131559311; // 0x7f0d038f
			public const int login_progress = 2131559312; // 0x7f0d0390
			public const int loginintl = 2131559313; // 0x7f0d0391
			public const int loginkfw = 2131559314; // 0x7f0d0392
			public const int logintBtn = 2131559315; // 0x7f0d0393
			public const int loginuk = 2131559316; // 0x7f0d0394
			public const int loginus = 2131559317; // 0x7f0d0395
			public const int loginusclient = 2131559318; // 0x7f0d0396
			public const int logo = 2131559319; // 0x7f0d0397
			public const int logoutButton = 2131559320; // 0x7f0d0398
			public const int main_content = 2131559321; // 0x7f0d0399
			public const int maningnActivitiesCallButton = 2131559322; // 0x7f0d039a
			public const int maniningActivitiesDescription = 2131559323; // 0x7f0d039b
			public const int map_wrapper = 2131559324; // 0x7f0d039c
			public const int master_selection_category_title = 2131559325; // 0x7f0d039d
			public const int master_selection_create_no_match_message = 2131559326; // 0x7f0d039e
			public const int master_selection_layout = 2131559327; // 0x7f0d039f
			public const int master_selection_next_button = 2131559328; // 0x7f0d03a0
			public const int master_selection_progress_bar = 2131559329; // 0x7f0d03a1
			public const int master_selection_search_bar = 2131559330; // 0x7f0d03a2
			public const int max_indicator_parent = 2131559331; // 0x7f0d03a3
			public const int maximum = 2131559332; // 0x7f0d03a4
			public const int media_changedMind = 2131559333; // 0x7f0d03a5
			public const int media_countdown = 2131559334; // 0x7f0d03a6
			public const int media_playbackButton = 2131559335; // 0x7f0d03a7
			public const int media_recordButton = 2131559336; // 0x7f0d03a8
			public const int media_retakeVideo = 2131559337; // 0x7f0d03a9
			public const int media_useVideo = 2131559338; // 0x7f0d03aa
			public const int media_videoPlayback = 2131559339; // 0x7f0d03ab
			public const int media_videoPreview = 2131559340; // 0x7f0d03ac
			public const int messageLabel = 2131559341; // 0x7f0d03ad
			public const int mic_Icon = 2131559342; // 0x7f0d03ae
			public const int micImage = 2131559343; // 0x7f0d03af
			public const int min_indicator_parent = 2131559344; // 0x7f0d03b0
			public const int minimum = 2131559345; // 0x7f0d03b1
			public const int minute_edittext = 2131559346; // 0x7f0d03b2
			public const int minutes = 2131559347; // 0x7f0d03b3
			public const int month_edittext = 2131559348; // 0x7f0d03b4
			public const int my_area_item_area_name = 2131559349; // 0x7f0d03b5
			public const int my_area_item_post_code = 2131559350; // 0x7f0d03b6
			public const int no_id = 2131559351; // 0x7f0d03b7
			public const int noCancelReasonOtherContainer = 2131559352; // 0x7f0d03b8
			public const int noImagesTextView = 2131559353; // 0x7f0d03b9
			public const int noRadio = 2131559354; // 0x7f0d03ba
			public const int noReasonText = 2131559355; // 0x7f0d03bb
			public const int npsSeekBar = 2131559356; // 0x7f0d03bc
			public const int npsSeekBarText = 2131559357; // 0x7f0d03bd
			public const int numberEditText = 2131559358; // 0x7f0d03be
			public const int passwordInput = 2131559359; // 0x7f0d03bf
			public const int pb_activity_receipts_loading = 2131559360; // 0x7f0d03c0
			public const int pb_line_receipt_receipt_loading = 2131559361; // 0x7f0d03c1
			public const int persona_title = 2131559362; // 0x7f0d03c2
			public const int photo_menu_choose_photo = 2131559363; // 0x7f0d03c3
			public const int photo_menu_delete_photo = 2131559364; // 0x7f0d03c4
			public const int photo_menu_take_photo = 2131559365; // 0x7f0d03c5
			public const int photo_menu_take_video = 2131559366; // 0x7f0d03c6
			public const int photoDoneButton = 2131559367; // 0x7f0d03c7
			public const int photoImage = 2131559368; // 0x7f0d03c8
			public const int postView = 2131559369; // 0x7f0d03c9
			public const int progresBar = 2131559370; // 0x7f0d03ca
			public const int question_hint_text = 2131559371; // 0x7f0d03cb
			public const int question_image = 2131559372; // 0x7f0d03cc
			public const int question_number_text = 2131559373; // 0x7f0d03cd
			public const int question_text = 2131559374; // 0x7f0d03ce
			public const int questionAnswerLayout = 2131559375; // 0x7f0d03cf
			public const int questionErrorMessage = 2131559376; // 0x7f0d03d0
			public const int questionHint = 2131559377; // 0x7f0d03d1
			public const int questionsListView = 2131559378; // 0x7f0d03d2
			public const int register_address1_input = 2131559379; // 0x7f0d03d3
			public const int register_address2_input = 2131559380; // 0x7f0d03d4
			public const int register_address_title = 2131559381; // 0x7f0d03d5
			public const int register_birth_day_input = 2131559382; // 0x7f0d03d6
			public const int register_birth_month_input = 2131559383; // 0x7f0d03d7
			public const int register_birth_year_input = 2131559384; // 0x7f0d03d8
			public const int register_country_view = 2131559385; // 0x7f0d03d9
			public const int register_county_view = 2131559386; // 0x7f0d03da
			public const int register_distance = 2131559387; // 0x7f0d03db
			public const int register_email = 2131559388; // 0x7f0d03dc
			public const int register_empty_options = 2131559389; // 0x7f0d03dd
			public const int register_first_name = 2131559390; // 0x7f0d03de
			public const int register_gender = 2131559391; // 0x7f0d03df
			public const int register_last_name = 2131559392; // 0x7f0d03e0
			public const int register_options = 2131559393; // 0x7f0d03e1
			public const int register_password = 2131559394; // 0x7f0d03e2
			public const int register_phone = 2131559395; // 0x7f0d03e3
			public const int register_postcode = 2131559396; // 0x7f0d03e4
			public const int register_privacy = 2131559397; // 0x7f0d03e5
			public const int register_terms = 2131559398; // 0x7f0d03e6
			public const int register_terms_checkbox = 2131559399; // 0x7f0d03e7
			public const int register_town = 2131559400; // 0x7f0d03e8
			public const int rememeberPasswordCheckbox = 2131559401; // 0x7f0d03e9
			public const int reschedule_View = 2131559402; // 0x7f0d03ea
			public const int rescheduleCancelButton = 2131559403; // 0x7f0d03eb
			public const int rescheduleDatesSubTitle = 2131559404; // 0x7f0d03ec
			public const int rescheduleNoDatesTextView = 2131559405; // 0x7f0d03ed
			public const int rescheduleOtherInputParent = 2131559406; // 0x7f0d03ee
			public const int rescheduleSubmitButton = 2131559407; // 0x7f0d03ef
			public const int rescheduleTitleDivider = 2131559408; // 0x7f0d03f0
			public const int rescheduleTitleLayout = 2131559409; // 0x7f0d03f1
			public const int rescheduleTitleSubTitle = 2131559410; // 0x7f0d03f2
			public const int rl_activity_receipts_content = 2131559411; // 0x7f0d03f3
			public const int robotImage = 2131559412; // 0x7f0d03f4
			public const int rootLayout = 2131559413; // 0x7f0d03f5
			public const int ScrollView_Form = 2131559414; // 0x7f0d03f6
			public const int secInput = 2131559415; // 0x7f0d03f7
			public const int secretInput = 2131559416; // 0x7f0d03f8
			public const int secretLayout = 2131559417; // 0x7f0d03f9
			public const int selectDates = 2131559418; // 0x7f0d03fa
			public const int selectionBorder = 2131559419; // 0x7f0d03fb
			public const int seperatorLine = 2131559420; // 0x7f0d03fc
			public const int seperatorLine2 = 2131559421; // 0x7f0d03fd
			public const int seperatorView2 = 2131559422; // 0x7f0d03fe
			public const int signature_input_cancel = 2131559423; // 0x7f0d03ff
			public const int signature_input_done = 2131559424; // 0x7f0d0400
			public const int signature_label = 2131559425; // 0x7f0d0401
			public const int signUpText = 2131559426; // 0x7f0d0402
			public const int spanishLanguage = 2131559427; // 0x7f0d0403
			public const int spinnerGroupSpinner = 2131559428; // 0x7f0d0404
			public const int spv_answer_dropdown = 2131559429; // 0x7f0d0405
			public const int spv_us_height_feets = 2131559430; // 0x7f0d0406
			public const int spv_us_height_inches = 2131559431; // 0x7f0d0407
			public const int standard_accept_identity = 2131559432; // 0x7f0d0408
			public const int standard_autocomplete_Root = 2131559433; // 0x7f0d0409
			public const int standard_camera_title = 2131559434; // 0x7f0d040a
			public const int submitCancelButton = 2131559435; // 0x7f0d040b
			public const int successCheckmarkClick = 2131559436; // 0x7f0d040c
			public const int successTextView = 2131559437; // 0x7f0d040d
			public const int support_spinner_closed_text = 2131559438; // 0x7f0d040e
			public const int support_spinner_text = 2131559439; // 0x7f0d040f
			public const int supportFrom = 2131559440; // 0x7f0d0410
			public const int supportMain = 2131559441; // 0x7f0d0411
			public const int supportSend = 2131559442; // 0x7f0d0412
			public const int supportSpinner = 2131559443; // 0x7f0d0413
			public const int supportSubjectLabel = 2131559444; // 0x7f0d0414
			public const int tab_layout = 2131559445; // 0x7f0d0415
			public const int tabs = 2131559446; // 0x7f0d0416
			public const int tbtitle = 2131559447; // 0x7f0d0417
			public const int teleView = 2131559448; // 0x7f0d0418
			public const int textDescription = 2131559449; // 0x7f0d0419
			public const int textField1 = 2131559450; // 0x7f0d041a
			public const int textview = 2131559451; // 0x7f0d041b
			public const int textview_country = 2131559452; // 0x7f0d041c
			public const int textview_dropdown = 2131559453; // 0x7f0d041d
			public const int textview_message = 2131559454; // 0x7f0d041e
			public const int textview_question = 2131559455; // 0x7f0d041f
			public const int textview_question_hint = 2131559456; // 0x7f0d0420
			public const int textview_question_number = 2131559457; // 0x7f0d0421
			public const int textview_title = 2131559458; // 0x7f0d0422
			public const int timeMinuteEditText = 2131559459; // 0x7f0d0423
			public const int timeSecondEditText = 2131559460; // 0x7f0d0424
			public const int timeTextView = 2131559461; // 0x7f0d0425
			public const int titleLabel = 2131559462; // 0x7f0d0426
			public const int tn_image_view = 2131559463; // 0x7f0d0427
			public const int tn_pbar = 2131559464; // 0x7f0d0428
			public const int tn_upload_camera_comments_label = 2131559465; // 0x7f0d0429
			public const int tn_upload_cancel_button = 2131559466; // 0x7f0d042a
			public const int tn_upload_cancel_gal_button = 2131559467; // 0x7f0d042b
			public const int tn_upload_delete_button = 2131559468; // 0x7f0d042c
			public const int tn_upload_help_text = 2131559469; // 0x7f0d042d
			public const int tn_upload_image = 2131559470; // 0x7f0d042e
			public const int tn_upload_success_comments = 2131559471; // 0x7f0d042f
			public const int tn_upload_upload_button = 2131559472; // 0x7f0d0430
			public const int tv_item_summary_section_header_badge = 2131559474; // 0x7f0d0432
			public const int tv_item_summary_section_header_title = 2131559475; // 0x7f0d0433
			public const int tv_line_receipt_message = 2131559476; // 0x7f0d0434
			public const int tv_picture_description_header = 2131559477; // 0x7f0d0435
			public const int tv_picture_description_text = 2131559478; // 0x7f0d0436
			public const int tvUserInfo = 2131559479; // 0x7f0d0437
			public const int txtSpinnerItem = 2131559480; // 0x7f0d0438
			public const int unitText = 2131559481; // 0x7f0d0439
			public const int unlinkedImagesTabText = 2131559482; // 0x7f0d043a
			public const int user_name = 2131559483; // 0x7f0d043b
			public const int user_profile_activity_add_area_button = 2131559484; // 0x7f0d043c
			public const int user_profile_activity_address1_clickable = 2131559485; // 0x7f0d043d
			public const int user_profile_activity_address2_clickable = 2131559486; // 0x7f0d043e
			public const int user_profile_activity_address_head_title = 2131559487; // 0x7f0d043f
			public const int user_profile_activity_area_edit_progress_bar = 2131559488; // 0x7f0d0440
			public const int user_profile_activity_country_clickable = 2131559489; // 0x7f0d0441
			public const int user_profile_activity_county_clickable = 2131559490; // 0x7f0d0442
			public const int user_profile_activity_edit_area_layout = 2131559491; // 0x7f0d0443
			public const int user_profile_activity_email_clickable = 2131559492; // 0x7f0d0444
			public const int user_profile_activity_email_clickable_second = 2131559493; // 0x7f0d0445
			public const int user_profile_activity_fullname_clickable = 2131559494; // 0x7f0d0446
			public const int user_profile_activity_loading_spinner = 2131559495; // 0x7f0d0447
			public const int user_profile_activity_main_scrollview = 2131559496; // 0x7f0d0448
			public const int user_profile_activity_my_areas_head_title = 2131559497; // 0x7f0d0449
			public const int user_profile_activity_my_areas_layout = 2131559498; // 0x7f0d044a
			public const int user_profile_activity_noemail_clickable_field = 2131559499; // 0x7f0d044b
			public const int user_profile_activity_noemail_clickable_field_checkbox = 2131559500; // 0x7f0d044c
			public const int user_profile_activity_postcode_clickable = 2131559501; // 0x7f0d044d
			public const int user_profile_activity_submit_button = 2131559502; // 0x7f0d044e
			public const int user_profile_activity_telephone_clickable = 2131559503; // 0x7f0d044f
			public const int user_profile_activity_town_clickable_field = 2131559504; // 0x7f0d0450
			public const int user_profile_activity_user_id_clickable_field = 2131559505; // 0x7f0d0451
			public const int user_profile_activity_warning_text = 2131559506; // 0x7f0d0452
			public const int usernameInput = 2131559507; // 0x7f0d0453
			public const int usernameSeparator = 2131559508; // 0x7f0d0454
			public const int usImageToggleButtonID = 2131559509; // 0x7f0d0455
			public const int val = 2131559510; // 0x7f0d0456
			public const int valText = 2131559511; // 0x7f0d0457
			public const int value = 2131559512; // 0x7f0d0458
			public const int value_more = 2131559513; // 0x7f0d0459
			public const int versionText = 2131559514; // 0x7f0d045a
			public const int view_line_receipt_camera = 2131559515; // 0x7f0d045b
			public const int waveGroupHeaderText = 2131559516; // 0x7f0d045c
			public const int web_view = 2131559517; // 0x7f0d045d
			public const int webview = 2131559518; // 0x7f0d045e
			public const int year_edittext = 2131559519; // 0x7f0d045f
			public const int yesRadio = 2131559520; // 0x7f0d0460
			public const int active_jobs_listview = 2131559521; // 0x7f0d0461
			public const int active_jobs_title = 2131559522; // 0x7f0d0462
			public const int audit_waves_listview = 2131559523; // 0x7f0d0463
			public const int available_jobs_listview = 2131559524; // 0x7f0d0464
			public const int available_jobs_title = 2131559525; // 0x7f0d0465
			public const int job_list_refresh = 2131559526; // 0x7f0d0466
			public const int no_active_jobs_text = 2131559527; // 0x7f0d0467
		}

		public partial class Layout {
			public const int activity_language = 2130903239; // 0x7f0300c7
			public const int activity_main = 2130903240; // 0x7f0300c8
			public const int activity_media = 2130903241; // 0x7f0300c9
			public const int activity_receipts = 2130903242; // 0x7f0300ca
			public const int activity_webview = 2130903243; // 0x7f0300cb
			public const int ActivityForgotPassword = 2130903244; // 0x7f0300cc
			public const int ActivityRegister = 2130903245; // 0x7f0300cd
			public const int Adapter_AuditGroupHeader = 2130903246; // 0x7f0300ce
			public const int Adapter_NewAudit = 2130903247; // 0x7f0300cf
			public const int Adapter_NewAuditTextOnlyMessage = 2130903248; // 0x7f0300d0
			public const int Adapter_SelectedDateWithSeperator = 2130903249; // 0x7f0300d1
			public const int Adapter_UploadedAudit = 2130903250; // 0x7f0300d2
			public const int Adapter_WaveGroupHeader = 2130903251; // 0x7f0300d3
			public const int answer_dropdown = 2130903252; // 0x7f0300d4
			public const int answer_height = 2130903253; // 0x7f0300d5
			public const int answer_time = 2130903254; // 0x7f0300d6
			public const int app_information_show_more_item = 2130903255; // 0x7f0300d7
			public const int app_information_system_item = 2130903256; // 0x7f0300d8
			public const int AppBarHeaderUserProfileLayout = 2130903257; // 0x7f0300d9
			public const int AuditListCategory = 2130903258; // 0x7f0300da
			public const int AuditListQuestion = 2130903259; // 0x7f0300db
			public const int AuditListQuestionCheckBoxGroupCheckBox = 2130903260; // 0x7f0300dc
			public const int AuditListQuestionGridRadioGroup = 2130903261; // 0x7f0300dd
			public const int AuditListQuestionGridRadioGroupText = 2130903262; // 0x7f0300de
			public const int AuditListQuestionNPSSeekBarGroup = 2130903263; // 0x7f0300df
			public const int AuditListQuestionNumberText = 2130903264; // 0x7f0300e0
			public const int AuditListQuestionRadioGroup = 2130903265; // 0x7f0300e1
			public const int AuditListQuestionRadioGroupRadioButton = 2130903266; // 0x7f0300e2
			public const int AuditListQuestionRangedNumber = 2130903267; // 0x7f0300e3
			public const int AuditListQuestionSpinnerGroup = 2130903268; // 0x7f0300e4
			public const int AuditListQuestionTemperature = 2130903269; // 0x7f0300e5
			public const int AuditListQuestionTimeMinuteSeconds = 2130903270; // 0x7f0300e6
			public const int AuditQuestionImageRadioGroup = 2130903271; // 0x7f0300e7
			public const int AuditTimeAMPM = 2130903272; // 0x7f0300e8
			public const int AuditTimeTwentyFour = 2130903273; // 0x7f0300e9
			public const int CommentTextView = 2130903274; // 0x7f0300ea
			public const int component_checkbox = 2130903275; // 0x7f0300eb
			public const int component_comment = 2130903276; // 0x7f0300ec
			public const int component_currency = 2130903277; // 0x7f0300ed
			public const int component_date = 2130903278; // 0x7f0300ee
			public const int component_hour_min = 2130903279; // 0x7f0300ef
			public const int component_min_sec = 2130903280; // 0x7f0300f0
			public const int component_number = 2130903281; // 0x7f0300f1
			public const int component_precise_time = 2130903282; // 0x7f0300f2
			public const int component_radio = 2130903283; // 0x7f0300f3
			public const int CPISubmit = 2130903284; // 0x7f0300f4
			public const int default_spinner_dropdown_item_customer = 2130903285; // 0x7f0300f5
			public const int EditGuestsPage = 2130903286; // 0x7f0300f6
			public const int FileExpenseGenericField = 2130903287; // 0x7f0300f7
			public const int FileExpenses = 2130903288; // 0x7f0300f8
			public const int FileExpenseUploadPictureSection = 2130903289; // 0x7f0300f9
			public const int Fragment_Gallery = 2130903290; // 0x7f0300fa
			public const int Fragment_Reschedule = 2130903291; // 0x7f0300fb
			public const int gallery_image = 2130903292; // 0x7f0300fc
			public const int gallery_image_small = 2130903293; // 0x7f0300fd
			public const int GuestsTabLayout = 2130903294; // 0x7f0300fe
			public const int image_radio_element = 2130903295; // 0x7f0300ff
			public const int InlineSuggestionItem = 2130903296; // 0x7f030100
			public const int item_summary_section = 2130903297; // 0x7f030101
			public const int line_receipts = 2130903298; // 0x7f030102
			public const int list_row_accreditation_question = 2130903299; // 0x7f030103
			public const int list_row_datepicker = 2130903300; // 0x7f030104
			public const int login_layout = 2130903301; // 0x7f030105
			public const int MyAreaItemWithBinLayout = 2130903302; // 0x7f030106
			public const int page_register_first = 2130903303; // 0x7f030107
			public const int page_register_second = 2130903304; // 0x7f030108
			public const int Recycler_RescheduleRow = 2130903305; // 0x7f030109
			public const int RegisterActivityAssessmentQuestionRadioButton = 2130903306; // 0x7f03010a
			public const int RegisterActivityAssessmentQuestionRadioButtonGroup = 2130903307; // 0x7f03010b
			public const int RegisterAssessmentQuestions = 2130903308; // 0x7f03010c
			public const int RegisterFinish = 2130903309; // 0x7f03010d
			public const int RegisterListView = 2130903310; // 0x7f03010e
			public const int RegisterQuestionHeaderWarningText = 2130903311; // 0x7f03010f
			public const int requests_create = 2130903312; // 0x7f030110
			public const int SignatureInput = 2130903313; // 0x7f030111
			public const int simple_spinner_item = 2130903314; // 0x7f030112
			public const int SpinnerItemDropdown = 2130903315; // 0x7f030113
			public const int SpinnerItemSelection = 2130903316; // 0x7f030114
			public const int StandardAutofill = 2130903317; // 0x7f030115
			public const int StandardCancel = 2130903318; // 0x7f030116
			public const int StandardRadioButton = 2130903319; // 0x7f030117
			public const int SubmitButton = 2130903320; // 0x7f030118
			public const int support_spinner = 2130903321; // 0x7f030119
			public const int support_spinner_spinner_closed = 2130903322; // 0x7f03011a
			public const int SupportPage = 2130903323; // 0x7f03011b
			public const int us_checkbox = 2130903324; // 0x7f03011c
			public const int us_question = 2130903325; // 0x7f03011d
			public const int us_radio_button = 2130903326; // 0x7f03011e
			public const int us_radio_group = 2130903327; // 0x7f03011f
			public const int uscomponent = 2130903328; // 0x7f030120
			public const int USImagesLayout = 2130903329; // 0x7f030121
			public const int usquestion = 2130903330; // 0x7f030122
			public const int activity_audit_job_detail = 2130903331; // 0x7f030123
			public const int activity_job_list = 2130903332; // 0x7f030124
			public const int job_list_row = 2130903333; // 0x7f030125
		}

		public partial class Menu {
			public const int actionbar_menu = 2131689483; // 0x7f0f000b
			public const int image_chooser_menu = 2131689484; // 0x7f0f000c
			public const int localepopup = 2131689485; // 0x7f0f000d
			public const int nut_id_issue_options = 2131689486; // 0x7f0f000e
			public const int photo_menu = 2131689487; // 0x7f0f000f
			public const int PopupMenu = 2131689488; // 0x7f0f0010
			public const int USImageToggleMenu = 2131689489; // 0x7f0f0011
			public const int job_list_menu = 2131689490; // 0x7f0f0012
		}

		public partial class String {
			public const int lbl_drawer_closed = 2131230822; // 0x7f080066
			public const int lbl_drawer_opened = 2131230823; // 0x7f080067
		}

		public partial class Styleable {
			public static int[] ActionBar;
			public static int[] ActionBarLayout;
			public static int[] ActionMenuItemView;
			public static int[] ActionMode;
			public static int[] ActivityChooserView;
			public static int[] AlertDialog;
			public static int[] AppBarLayout;
			public static int[] AppBarLayoutStates;
			public static int[] AppBarLayout_Layout;
			public static int[] AppCompatImageView;
			public static int[] AppCompatSeekBar;
			public static int[] AppCompatTextHelper;
			public static int[] AppCompatTextView;
			public static int[] AppCompatTheme;
			public static int[] BottomNavigationView;
			public static int[] BottomSheetBehavior_Layout;
			public static int[] ButtonBarLayout;
			public static int[] CardView;
			public static int[] CollapsingToolbarLayout;
			public static int[] CollapsingToolbarLayout_Layout;
			public static int[] ColorStateListItem;
			public static int[] CompoundButton;
			public static int[] CoordinatorLayout;
			public static int[] CoordinatorLayout_Layout;
			public static int[] DesignTheme;
			public static int[] DrawerArrowToggle;
			public static int[] ExpandableTextView;
			public static int[] FloatingActionButton;
			public static int[] FloatingActionButton_Behavior_Layout;
			public static int[] FontFamily;
			public static int[] FontFamilyFont;
			public static int[] ForegroundLinearLayout;
			public static int[] LinearLayoutCompat;
			public static int[] LinearLayoutCompat_Layout;
			public static int[] ListPopupWindow;
			public static int[] LoadingImageView;
			public static int[] MapAttrs;
			public static int[] MenuGroup;
			public static int[] MenuItem;
			public static int[] MenuView;
			public static int[] NavigationView;
			public static int[] PopupWindow;
			public static int[] PopupWindowBackgroundState;
			public static int[] RecycleListView;
			public static int[] RecyclerView;
			public static int[] RobotoTextView;
			public static int[] ScrimInsetsFrameLayout;
			public static int[] ScrollingViewBehavior_Layout;
			public static int[] SearchView;
			public static int[] SignInButton;
			public static int[] SnackbarLayout;
			public static int[] Spinner;
			public static int[] SwitchCompat;
			public static int[] TabItem;
			public static int[] TabLayout;
			public static int[] TextAppearance;
			public static int[] TextInputLayout;
			public static int[] Toolbar;
			public static int[] View;
			public static int[] ViewBackgroundHelper;
			public static int[] ViewStubCompat;
			public static int[] com_facebook_like_view;
			public static int[] com_facebook_login_view;
			public static int[] com_facebook_profile_picture_view;
			public const int RobotoTextView_typeface = 0;
		}
	}
}
#pragma warning restore 1591
