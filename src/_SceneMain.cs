/*
 * Holds the state of a Unity MonoBehaviour that runs one scene: a singleton accessor that finds
 * its instance when first needed, six view identifiers, and many references to NGUI widgets,
 * GameObjects, Animations and game data, grouped by screen area such as zoom, lobby, popups,
 * options, produce, cafe, love, quest and under. Apart from the Instance getter, the code shown
 * only declares fields. Most of them start as null, false or 0. Indentation under a field marks
 * the widgets that belong to its UI group, but the compiler does not enforce that grouping.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SocialPlatforms;


public partial class _SceneMain : MonoBehaviour
{
	/// <summary>
	/// Cached singleton reference. It stays null until Instance is first read, so nothing else
	/// should read this field directly.
	/// </summary>
	static _SceneMain s_instance = null;
	/// <summary>
	/// Lazy accessor that returns the cached component and searches the scene only when the cache
	/// is empty.
	/// </summary>
	public static _SceneMain Instance
	{
		get
		{
			// For UnityEngine.Object, == is overloaded, so a destroyed component also compares
			// equal to null. A destroyed instance is therefore searched for again instead of being
			// returned.
			if ( s_instance == null )
			{
				// FindObjectOfType returns an active loaded object of this type, or null if there
				// is none. If the scene has no _SceneMain, Instance returns null, and every later
				// read repeats the whole-scene search.
				s_instance = FindObjectOfType( typeof( _SceneMain ) ) as _SceneMain;
			}

			return s_instance;
		}
	}

	/// <summary>
	/// Empty on purpose. Unity creates MonoBehaviours itself, and component setup belongs in
	/// Unity's lifecycle callbacks rather than in a constructor.
	/// </summary>
	public _SceneMain ()
	{
	}

	/// <summary>
	/// View identifiers run from 1 to 6, and each one is distinct. Because none of them is 0, the
	/// default value of iLastView and iView_Current matches no view until one is assigned.
	/// </summary>
	const int iView_Lobby  = 1;
	const int iView_Fish   = 2;
	const int iView_Temple = 3;
	const int iView_Dinner = 4;
	const int iView_Estimate = 5;
	const int iView_Event = 6;

	/// <summary>
	/// Both start at 0. Judging by their names, they are compared against the iView_ constants
	/// above.
	/// </summary>
	private int iLastView;
	private int iView_Current;

	/// <summary>
	/// The game manager and definition references are not initialized here, so they are null until
	/// assigned.
	/// </summary>
	CGameManager CGame;
	CGameDef kDef;

	/// <summary>
	/// Public, so Unity serializes it and it can be wired up in the Inspector.
	/// </summary>
	public TouchManager kTouchManager;

	int Floor_Max;
	/// <summary>
	/// FloorStance is public and serialized, while its related limits are private. Floor_Max and
	/// FloorStance_Max start at 0, and only System_FloorStancMax has an initial value, which is 2.
	/// </summary>
	public int FloorStance;
	int FloorStance_Max;
	int System_FloorStancMax = 2;

	/// <summary>
	/// Three panel transforms, all null until looked up.
	/// </summary>
	Transform panel_01;
	Transform panel_02;
	Transform panel_03;

	GameObject kWait_lobby;	
		

	//Common
	GameObject kTop;

	/// <summary>
	/// Non-generic ArrayLists start empty and store object, so every element read from them must be
	/// cast back to its real type.
	/// </summary>
	ArrayList kLocalText_Array = new ArrayList();
	ArrayList kZoomOffArray = new ArrayList();
	Quaternion LookFoward = new Quaternion(0f, 90f, 0f, 0f);

	//Zoom
	GameObject kZoom;
	
		/// <summary>
		/// The zoom group has three sub-panels (play, main and custom). The fields indented beneath
		/// each one are its labels, bars and buttons.
		/// </summary>
		GameObject kZoom_play;//Cat Play
			UILabel text_zoom_play_time;
			UIProgressBar bar_zoom_play;
			GameObject btn_play_touch;

		GameObject kZoom_main;
			GameObject btn_zoom_exit;
			UILabel    text_zoom_cash;
			UILabel    text_zoom_honor;
			GameObject btn_zoom_shop;

			/// <summary>
			/// Play and customize buttons on the main zoom panel.
			/// </summary>
			GameObject btn_zoom_play;
			GameObject btn_zoom_custom;

			UILabel text_name_zoom_main;
			UILabel text_lv_zoom_main;

		/// <summary>
		/// Fields for the customize sub-panel of the zoom view, including cost labels and a legend
		/// image.
		/// </summary>
		GameObject kZoom_custom;

			GameObject btn_zoom_custom_exit;
			UILabel text_food;
			UILabel text_coin;
			UILabel text_cash;
			UILabel text_item_01;
			UILabel text_item_02;
			UILabel text_item_03;
			UILabel text_cost_cash_zoom;
			UILabel text_cost_honor_zoom;
			GameObject img_legend_zoom;
			UILabel text_zoom_skill;
			UILabel text_zoom_fruit;
			UILabel text_zoom_coin;
			UILabel text_zoom_play;


	
	/// <summary>
	/// Common top-bar buttons.
	/// </summary>
	GameObject btn_board;
	GameObject btn_option;
	GameObject btn_goal;
	GameObject btn_exit;
	GameObject btn_help;

	/// <summary>
	/// Public root of the NGUI hierarchy, serialized so it can be set in the Inspector.
	/// </summary>
	public Transform nGui_Root;

	Transform UI_Main;
		Transform bg_main_02;

	/// <summary>
	/// Each main action button is followed by the UILabel that shows its count. Scout has no count
	/// label.
	/// </summary>
	GameObject btn_main_produce;	
		UILabel text_produce_count;
	GameObject btn_main_enhance;	
		UILabel text_enhance_count;
	GameObject btn_main_promote;	
		
		UILabel text_promote_count;
	GameObject btn_main_explorer;	
		UILabel text_explorer_count;
	GameObject   btn_main_scout;


	/// <summary>
	/// Lobby button group and building navigation. building_btn_perv is spelled as declared.
	/// </summary>
	GameObject lobby_btn_grp; 	
		GameObject btn_lobby_option;
		GameObject btn_lobby_board;
		GameObject btn_lobby_goal;
		GameObject btn_plus;
	GameObject building_grp;
		UILabel building_text_hr;
		GameObject building_btn_next;
		GameObject building_btn_perv;
	
	/// <summary>
	/// Sprites for the current, previous and next room icons.
	/// </summary>
	UISprite img_icon_room;
	UISprite img_icon_prev_room;
	UISprite img_icon_next_room;

	//Lobby
	UIProgressBar lobby_bar_grove;
	/// <summary>
	/// Lobby progress bars, one for each room type.
	/// </summary>
	UIProgressBar lobby_bar_under;
	UIProgressBar lobby_bar_cafe;
	UIProgressBar lobby_bar_love;
	GameObject btn_add;
		UILabel text_add;
	GameObject btn_auto;
		GameObject img_btn_auto_lock;
	/// <summary>
	/// Sort buttons for the lobby and room lists. Each sort button has its own set of indicator
	/// images (three for the first, two for the second).
	/// </summary>
	GameObject btn_list_lobby_up;
	GameObject btn_list_lobby_sort_01;
	GameObject btn_list_lobby_sort_02;
		GameObject sort_01_img_01;
		GameObject sort_01_img_02;
		GameObject sort_01_img_03;
		GameObject sort_02_img_01;
		GameObject sort_02_img_02;
	GameObject btn_list_room_up;
	GameObject btn_list_room_sort_01;
	GameObject btn_list_room_sort_02;
	GameObject img_arrow_up;
	GameObject img_arrow_down;
	/// <summary>
	/// Three "new" buttons, each with a matching shadow object and texture sprite at the same
	/// number.
	/// </summary>
	GameObject btn_new_01;
	GameObject btn_new_02;
	GameObject btn_new_03;
	GameObject btn_new_shadow_01;
	GameObject btn_new_shadow_02;
	GameObject btn_new_shadow_03;
	UISprite btn_new_01_texture;
	UISprite btn_new_02_texture;
	UISprite btn_new_03_texture;

	Transform UI_grove;
		

	Transform UI_under;


	Transform UI_love;
	Transform UI_cafe;
	
		/// <summary>
		/// Public, so Unity serializes it. The length saved in the scene can replace the 9 given
		/// here, and the elements stay null until assigned.
		/// </summary>
		public LoveRoom[] kLoveRoomArray = new LoveRoom[9];

		/// <summary>
		/// Starts at 0, the first valid index into kLoveRoomArray. Any value outside 0 to 8 would
		/// throw if used to index a 9-element array.
		/// </summary>
		int Current_Active_LoveRoom = 0;
	/// <summary>
	/// Per-room data objects, all null until created or assigned.
	/// </summary>
	RoomData FishRoom;
	RoomData TempleRoom;
	RoomData DinnerRoom;
	RoomData EstinateRoom;
	RoomData EventRoom;
	

	
	UILabel zoom_text_name;
	//Custom
	GameObject btn_scout_refresh;
	/// <summary>
	/// Customization category buttons and their preview sprites. Hair colour has its own button and
	/// sprite.
	/// </summary>
	GameObject btn_custom_body;
		GameObject btn_custom_hair;
		GameObject btn_custom_back;
		GameObject btn_custom_acce;
		UISprite img_custom_body;
		UISprite img_custom_hair;
		UISprite img_custom_back;
		UISprite img_custom_acce;
		GameObject btn_custom_hair_color;
		UISprite img_custom_hair_color;
		GameObject btn_custom_apply;
		GameObject btn_custom_origin;

		/// <summary>
		/// Scroll view and grid for the customization item list. kCustom_Scroll_item holds a single
		/// item object.
		/// </summary>
		UIScrollView kCustom_Scroll;
		UIGrid       kCustom_Grid;

		GameObject kCustom_Scroll_item;

		/// <summary>
		/// Buttons that switch the customization list between categories.
		/// </summary>
		GameObject   btn_custom_list_body;
		GameObject   btn_custom_list_hair;
		GameObject   btn_custom_list_back;
		GameObject   btn_custom_list_acce;

		UILabel      text_count_custom_unlock;
	
	//Wait
	UIScrollView WaitScroll_lobby;
	/// <summary>
	/// Scroll view and grid for the lobby wait list.
	/// </summary>
	UIGrid       Wait_Grid_lobby;
	
	GameObject WaitFaceCatClone;
	/// <summary>
	/// Public parent transform for cat objects, serialized for the Inspector.
	/// </summary>
	public Transform CatGrp;

	/// <summary>
	/// Each popup parent is paired with the Animation that plays on it.
	/// </summary>
	Transform popup_parent;
	Animation ani_popup;

	Transform popup_grp;
	Animation ani_popup_grp;
	
	/// <summary>
	/// Twelve separate cat object slots, numbered 01 to 12.
	/// </summary>
	GameObject Cat_01;
	GameObject Cat_02;
	GameObject Cat_03;
	GameObject Cat_04;
	GameObject Cat_05;
	GameObject Cat_06;
	GameObject Cat_07;
	GameObject Cat_08;
	GameObject Cat_09;
	GameObject Cat_10;
	GameObject Cat_11;
	GameObject Cat_12;


	/// <summary>
	/// Shared popup backgrounds: a general background, a black overlay and two variants.
	/// </summary>
	GameObject popup_bg;
	GameObject popup_black;
	GameObject popup_bg_01;
	GameObject popup_bg_02;

	#region  Main
	/// <summary>
	/// Each popup GameObject below is followed by its indented labels, sprites and yes/no buttons.
	/// They are null until looked up.
	/// </summary>
	GameObject popup_increase_storage;
		UILabel   text_question_storage;
		UILabel   text_increase_count_01;
		UILabel   text_increase_count_02;
		UILabel   text_increase_need;
		UISprite  sprite_increase_need;
		GameObject btn_increase_yes;
		GameObject btn_increase_no;

	GameObject popup_expand_room;
		UILabel   text_expand_question;
		UILabel   text_expand_count_01;
		UILabel   text_expand_count_02;
		UISprite  img_expand_money;
		UILabel   text_expand_money;
		UISprite  img_expand_material;
		UILabel   text_expand_material;
		GameObject btn_expand_yes;
		GameObject btn_expand_no;

	/// <summary>
	/// Fields for the cat information popup: three skill name and description label pairs, grade
	/// labels, an experience bar and a close button.
	/// </summary>
	GameObject popup_cat_info;
		UISprite   img_cat_info_attr;
		UISprite   img_cat_info_item;
		UILabel    text_cat_info_grade;
		UILabel    text_cat_info_level;
		UILabel    text_cat_info_name;
		UILabel    text_cat_info_skill_name_01;
		UILabel    text_cat_info_skill_name_02;
		UILabel    text_cat_info_skill_name_03;
		UILabel    text_cat_info_skill_desc_01;
		UILabel    text_cat_info_skill_desc_02;
		UILabel    text_cat_info_skill_desc_03;
		UILabel    text_cat_info_desc;
		UILabel    text_cat_info_grade_food;
		UILabel    text_cat_info_grade_coin;
		UILabel    text_cat_info_grade_play;
		GameObject img_cat_icon_star;
		UIProgressBar bar_cat_info_exp;
		GameObject  btn_cat_info_x;

	GameObject popup_expand_slot;
		UILabel   text_expand_question_slot;
		UILabel   text_expandslot_count_01;
		UILabel   text_expandslot_count_02;
		UILabel   text_expandslot_money;
		GameObject btn_expandslot_yes;
		GameObject btn_expandslot_no;

	GameObject popup_full_storage;
		UILabel   text_full_question;
		UILabel   text_full_cost;
		UISprite  img_full_cost;
		GameObject btn_full_yes;
		GameObject btn_full_no;

	GameObject popup_cash_to_fusion;
		UILabel   text_cash_question;
		GameObject btn_cash_fusion_yes;
		GameObject btn_cash_fusion_no;
		UILabel   text_cash_fusion;
		UILabel   text_cash_fusion_time;

	GameObject popup_cat_kick;
		UILabel   text_cat_kick;		
		UISprite  img_cat_kick;		
		GameObject btn_cat_kick_yes;
		GameObject btn_cat_kick_no;
		
	GameObject popup_refresh_cat;
		UILabel   text_refresh_question;
		UILabel   text_time_refresh;
		GameObject btn_refresh_yes;
		GameObject btn_refresh_no;
		/// <summary>
		/// CatFaceObject shown inside the refresh popup.
		/// </summary>
		CatFaceObject refresh_cat_face;

	/// <summary>
	/// Scout popup with two cost displays, one for watching and one for cash.
	/// </summary>
	GameObject popup_cat_scout;
		UILabel   text_scout_question;
		UILabel   text_scout_time;
		GameObject btn_scout_yes;
		GameObject btn_watch;
		GameObject btn_scout_no;
		GameObject btn_scout_x;
		GameObject scout_cost_watch;
		GameObject scout_cost_cash;
		UILabel   text_scout_cash;

	Animation ani_Catbig_parent;
	/// <summary>
	/// Heroes popup with page navigation. The current page number is kept in iHerosPage.
	/// </summary>
	GameObject popup_heros;
		GameObject btn_x_heros;
		GameObject btn_next_heros;
		GameObject btn_prev_heros;
		UILabel    text_page_heros;

	Transform list_parent_heros;
	#endregion
	
	GameObject kCat_big;

	GameObject ZoomObject;
	cCatController ZoomCatController;

	Transform Camera_Parent;
	GameObject Camera_0;	
	GameObject Camera_1;	
	GameObject Camera_3;
	
	/// <summary>
	/// Defaults to false, so play mode is off until set.
	/// </summary>
	bool bPlayMode= false;

	int iScoutSlot;
	
	/// <summary>
	/// Touch and popup flags, both starting false.
	/// </summary>
	bool bTouch = false;
	bool bPopup = false;

	/// <summary>
	/// The wait list starts lowered (false). ListAni and iScrollMode are unset until assigned.
	/// </summary>
	bool bWaitListUp = false;
	Animation ListAni;
	int iScrollMode;
	
	GameObject btn_gift;
	Animation btn_gift_ani;

	GameObject popup_gift;
		UILabel text_popup_gift_question;
		GameObject btn_popup_gift_yes;
		GameObject btn_popup_gift_no;

	GameObject popup_shop;
		GameObject btn_popup_shop_x;
		Transform list_popup_shop;
		

	GameObject btn_event;
		UILabel text_event_count;

	/// <summary>
	/// Public state for the ad event: a flag, an index starting at 0, and a serialized cover
	/// object. The cover's Renderer and Animation are cached in the two fields that follow.
	/// </summary>
	public bool bADEvent = false;
	public int iADEvent_Index = 0;
	public GameObject kCover;
	Renderer kCover_Render;
	Animation kCover_Ani;
	/// <summary>
	/// Cooldown flag. It starts false, so there is no cooldown until it is set.
	/// </summary>
	bool bADEvent_CoolTime = false;

	//Option
	int reset_count;
	/// <summary>
	/// Help book and comic book references. m_ComicBook is used as its type name stands.
	/// </summary>
	HelpBook kHelpBook;
	m_ComicBook kComicBook;

	/// <summary>
	/// Option popup. The three language buttons, sound and BGM are UISprites, so their sprite can
	/// show state. Cloud save and load are plain buttons.
	/// </summary>
	GameObject popup_option;
		GameObject option_btn_x;
		UILabel    text_code_option;
		UISprite   btn_kor_option;
		UISprite   btn_eng_option;
		UISprite   btn_jpn_option;
		GameObject btn_reset_option;
		GameObject btn_code_option;
		UISprite   btn_sound_option;
		UISprite   btn_bgm_option;
		GameObject btn_cloud_save;
		GameObject btn_cloud_load;

	GameObject popup_init;
		GameObject btn_yes_init;
		GameObject btn_no_init;

	/// <summary>
	/// Generic yes/no popup with a single question label.
	/// </summary>
	GameObject popup_yesno;
		UILabel    text_question_yesno;
		GameObject btn_yes_yesno;
		GameObject btn_no_yesno;

	GameObject m_popup_levelup;
		UILabel    text_popup_levelup_question;
		GameObject btn_popup_levelup_yes;
		GameObject btn_popup_levelup_no;

	GameObject m_popup_review;
		UILabel    text_popup_review_question;
		GameObject btn_popup_review_yes;
		GameObject btn_popup_review_no;

	GameObject btn_popup_option_test;
	GameObject btn_comic;
	GameObject btn_ramp;
	/// <summary>
	/// Counter that starts at 0.
	/// </summary>
	int event_touch;

	Transform Feels;
	/// <summary>
	/// Six public FeelUI slots, serialized for the Inspector, under the Feels transform.
	/// </summary>
	public FeelUI Feel_01;
	public FeelUI Feel_02;
	public FeelUI Feel_03;
	public FeelUI Feel_04;
	public FeelUI Feel_05;
	public FeelUI Feel_06;
	
	/// <summary>
	/// Saved customization category plus five separate ID fields. All of them start at 0.
	/// </summary>
	int iSavedCustomCategory;
	int iSaveCustomID_01;
	int iSaveCustomID_02;
	int iSaveCustomID_03;
	int iSaveCustomID_04;
	int iSaveCustomID_05;
	

	/// <summary>
	/// Cat slots chosen for refresh and for kick. Both are null until a slot is picked.
	/// </summary>
	CatSlot kRefreshCat;
	CatSlot kKickCat;
	
	/// <summary>
	/// Attribute container with six child objects numbered 01 to 06.
	/// </summary>
	GameObject kAttrObj;
		GameObject Attr_01;
		GameObject Attr_02;
		GameObject Attr_03;
		GameObject Attr_04;
		GameObject Attr_05;
		GameObject Attr_06;


	Transform kResource_get;
	/// <summary>
	/// Six public resource counters that follow cats, plus shared material and level-up objects.
	/// All are serialized for the Inspector.
	/// </summary>
	public ResourceGet_NGUI count_cat_follow_01;
	public ResourceGet_NGUI count_cat_follow_02;
	public ResourceGet_NGUI count_cat_follow_03;
	public ResourceGet_NGUI count_cat_follow_04;
	public ResourceGet_NGUI count_cat_follow_05;
	public ResourceGet_NGUI count_cat_follow_06;

	public GameObject count_cat_material;
	
	public GameObject levelup_obj;

	GameObject btn_quest;
	GameObject btn_reset;

	/// <summary>
	/// Null by default. Invoking it without a null check throws NullReferenceException. The field
	/// can be declared before its delegate type because C# member order does not matter.
	/// </summary>
	public _SceneMain.VoidCallbackFunction kVoidCallbackFunction = null;
	public delegate void VoidCallbackFunction();


	/// <summary>
	/// Same null default. This callback receives a placement string.
	/// </summary>
	public _SceneMain.TapjoyCallbackFunction kTapjoyCallbackFunction = null;
	public delegate void TapjoyCallbackFunction( string sPlacement );

	/// <summary>
	/// Tutorial reference, null until assigned.
	/// </summary>
	Tutorial kTuto;

	int iHerosPage;

	public GameObject out_cat;
	public UIProgressBar out_cat_bar;

	/// <summary>
	/// Public zoom flag. The double-touch flag beside it also starts false.
	/// </summary>
	public bool bZoom = false;
	bool bDoubleTouch = false;

	/// <summary>
	/// Explicitly null. It holds whichever info popup is current.
	/// </summary>
	GameObject popup_info = null;

	/// <summary>
	/// Index and count fields, both starting at 0.
	/// </summary>
	int BuyHerosIndex = 0;

	int ADViewCount= 0;

	GameObject btn_share;

	/// <summary>
	/// Back/cancel timer and quit-popup flag, starting at 0 and false.
	/// </summary>
	float cancelTimer  = 0;

	bool isQuitPop = false;

	//Produce
	Transform produce_ui_grp;

	/// <summary>
	/// Produce view fields: one object per floor, each with a matching expansion animation and
	/// expansion background at the same number.
	/// </summary>
	GameObject produce_floor_01;
	GameObject produce_floor_02;
	GameObject produce_floor_03;

	Animation expansion_ani_floor_01;
	Animation expansion_ani_floor_02;
	Animation expansion_ani_floor_03;

	/// <summary>
	/// Storage, full, capacity-upgrade and expansion buttons, followed by the storage bar and its
	/// count label.
	/// </summary>
	GameObject produce_btn_storage;
	GameObject produce_btn_full;
	GameObject produce_btn_upgrade_capacity;
	GameObject produce_btn_expansion;

	UIProgressBar produce_bar_storage;
	UILabel text_produce_thumb_count;

	GameObject bg_floor_expansion_01;
	GameObject bg_floor_expansion_02;
	GameObject bg_floor_expansion_03;

	UILabel text_produce_max;

	GameObject bg_groove_01;
	GameObject bg_groove_02;

	/// <summary>
	/// Effect object shown when a produced resource is collected, with its count label.
	/// </summary>
	GameObject fx_get_produce;
	UILabel count_fx_get_produce;


	/// <summary>
	/// Resource-get and gather-display flags start false. iActivate_number starts at 0.
	/// </summary>
	bool bResourceGet;

	bool bGaterDisplay;
	int  iActivate_number = 0;

	//Cafe
	Transform cafe_ui_grp;

	/// <summary>
	/// The cafe fields repeat the produce floor layout with their own animations and expansion
	/// backgrounds.
	/// </summary>
	GameObject cafe_floor_01;
	GameObject cafe_floor_02;
	GameObject cafe_floor_03;

	Animation expansion_ani_floor_01_cafe;
	Animation expansion_ani_floor_02_cafe;
	Animation expansion_ani_floor_03_cafe;

	GameObject cafe_bg_floor_expansion_01;
	GameObject cafe_bg_floor_expansion_02;
	GameObject cafe_bg_floor_expansion_03;

	/// <summary>
	/// Six parallel sets numbered 01 to 06: make effects, timer objects, time bars, time labels,
	/// max effects and cafe cat slots. A change to one set usually needs the matching change in the
	/// other five.
	/// </summary>
	GameObject fx_make_01;
	GameObject fx_make_02;
	GameObject fx_make_03;
	GameObject fx_make_04;
	GameObject fx_make_05;
	GameObject fx_make_06;

	GameObject time_01;
	GameObject time_02;
	GameObject time_03;
	GameObject time_04;
	GameObject time_05;
	GameObject time_06;

	UIProgressBar time_bar_01;
	UIProgressBar time_bar_02;
	UIProgressBar time_bar_03;
	UIProgressBar time_bar_04;
	UIProgressBar time_bar_05;
	UIProgressBar time_bar_06;

	UILabel text_time_01;
	UILabel text_time_02;
	UILabel text_time_03;
	UILabel text_time_04;
	UILabel text_time_05;
	UILabel text_time_06;

	GameObject fx_time_max_01;
	GameObject fx_time_max_02;
	GameObject fx_time_max_03;
	GameObject fx_time_max_04;
	GameObject fx_time_max_05;
	GameObject fx_time_max_06;

	CatSlot kCafeCatslot_01;
	CatSlot kCafeCatslot_02;
	CatSlot kCafeCatslot_03;
	CatSlot kCafeCatslot_04;
	CatSlot kCafeCatslot_05;
	CatSlot kCafeCatslot_06;

	//Love
	Transform love_ui_grp;

	/// <summary>
	/// Each love floor groups a time label, a cost label and an Animation. The complete, up, ing,
	/// curtain and quest objects that follow are numbered to match the three floors.
	/// </summary>
	GameObject love_floor_01;
		UILabel love_ing_text_time_01;
		UILabel love_ing_text_cost_01;
		Animation kAniLoveFloor_01;
	GameObject love_floor_02;
		UILabel love_ing_text_time_02;
		UILabel love_ing_text_cost_02;
		Animation kAniLoveFloor_02;
	GameObject love_floor_03;
		UILabel love_ing_text_time_03;
		UILabel love_ing_text_cost_03;
		Animation kAniLoveFloor_03;

	GameObject complete_floor_01;
	GameObject complete_floor_02;
	GameObject complete_floor_03;

	Animation love_up_01;
	Animation love_up_02;
	Animation love_up_03;

	GameObject ing_floor_01;
	GameObject ing_floor_02;
	GameObject ing_floor_03;

	GameObject crutain_01;
	GameObject crutain_02;
	GameObject crutain_03;

	GameObject btn_quest_01;
	GameObject btn_quest_02;
	GameObject btn_quest_03;

	Animation expansion_ani_floor_01_love;
	Animation expansion_ani_floor_02_love;
	Animation expansion_ani_floor_03_love;

	GameObject love_bg_floor_expansion_01;
	GameObject love_bg_floor_expansion_02;
	GameObject love_bg_floor_expansion_03;

	/// <summary>
	/// Love popup with a legend grid and a face item object.
	/// </summary>
	GameObject popup_love;
		UILabel text_question_love;
		UIGrid grid_legend;
		GameObject face_item_love;

	/// <summary>
	/// Quest confirmation popup with success and fail labels.
	/// </summary>
	GameObject popup_quest_ask;
		UILabel text_question_quest;
		UILabel text_success_quest;
		UILabel text_fail_quest;
		GameObject btn_yes_quest;
		GameObject btn_no_quest;

	//Quest
	public GameObject popup_quest;

	/// <summary>
	/// Quest popup contents: close button, NPC texture and name, episode progress, cash and honor
	/// counts, and action buttons.
	/// </summary>
	GameObject quest_btn_x;
	UITexture  quest_img_npc;
	UILabel    text_next_epi;
	UIProgressBar  bar_next_epi;
	UILabel    text_npc_name;

	UILabel    text_count_cash_quest;
	UILabel    text_count_honor_quest;


	GameObject btn_quest_complete_now;
	GameObject btn_quest_complete;
	GameObject btn_quest_change;

	GameObject btn_arrow_next;
	GameObject btn_arrow_prev;


	/// <summary>
	/// Parent transforms that the quest scroll, list, count, story and board content are placed
	/// under.
	/// </summary>
	Transform kTr_Quest_Reward;

	UIScrollView quest_scroll;
	UIGrid quest_grid;
	Transform list_parent;
	Transform count_parent;
	Transform story_parent;
	Transform board_parent;


	/// <summary>
	/// Quest refresh limit, starting at 3.
	/// </summary>
	int iQuestRefresh_Max = 3;

	UILabel text_bonus_time;
	UISprite img_bonus_quick;
	/// <summary>
	/// Quest popup flags start false. QuestPage starts at 0.
	/// </summary>
	bool bQuestPopup   = false;
	bool bFirstQuestPopup = false;
	int QuestPage;
	bool bLoveEnd_InfoPopup = false;

	/// <summary>
	/// Completion marker objects for quests.
	/// </summary>
	GameObject quest_complete;
	GameObject img_epci_stamp;
	UISprite img_quest_icon;

	//Rank
	int iSortMode = 1;
	/// <summary>
	/// Sort mode fields start at 1, not 0.
	/// </summary>
	int iSortMode2 = 1;

	/// <summary>
	/// Leaderboard state. ILeaderboard comes from UnityEngine.SocialPlatforms, and kLeader stays
	/// null until a board is created. bLoadBoard starts false.
	/// </summary>
	bool bLoadBoard = false;
	ILeaderboard kLeader = null;
	UILabel m_text_exp;

	//Under
	Transform under_ui_grp;
	
	/// <summary>
	/// The under view repeats the produce layout: floors, expansion animations, storage buttons, a
	/// bar with its count, expansion backgrounds, max label and get effect.
	/// </summary>
	GameObject under_floor_01;
	GameObject under_floor_02;
	GameObject under_floor_03;

	Animation expansion_ani_floor_01_under;
	Animation expansion_ani_floor_02_under;
	Animation expansion_ani_floor_03_under;
	
	GameObject under_btn_storage;
	GameObject under_btn_full;
	GameObject under_btn_upgrade_capacity;
	GameObject under_btn_expansion;
    
    UIProgressBar under_bar_storage;
    UILabel under_bar_text_count;
    
    GameObject under_bg_floor_expansion_01;
	GameObject under_bg_floor_expansion_02;
	GameObject under_bg_floor_expansion_03;
	
	UILabel under_text_max;
	GameObject bg_under_01;
	GameObject bg_under_02;
	GameObject fx_get_under;
	UILabel count_fx_get_under;

	//Update
	WaitForSeconds kWait_05sec = new WaitForSeconds(0.5f);
	/// <summary>
	/// Six CTimeUnit instances are allocated when the component is constructed, so none of these
	/// fields is null. Each one is independent, and nothing here ties them to a particular slot.
	/// </summary>
	private CTimeUnit kTimeUnit_01 = new CTimeUnit();
	private CTimeUnit kTimeUnit_02 = new CTimeUnit();
	private CTimeUnit kTimeUnit_03 = new CTimeUnit();
	private CTimeUnit kTimeUnit_04 = new CTimeUnit();
	private CTimeUnit kTimeUnit_05 = new CTimeUnit();
	private CTimeUnit kTimeUnit_06 = new CTimeUnit();
}
