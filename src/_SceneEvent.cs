/*
 * Runs a timed cat mini-game scene as a state machine: SetEventMode switches iEventMode and runs a
 * one-time setup step, and Update runs the matching per-frame step through UpdateEventMode. A
 * quest is chosen per event slot. Three cats are seated left, right and center, either
 * automatically or by dragging faces from a sorted waiting list. The play coroutines then let the
 * center cat throw fruit or coins, paid from stock that the side cats produce each second. Correct
 * throws raise iEventScore and step iConTestID through contest rows, and the level reached decides
 * the continue offer, the result popup and the reward saved through kDef.
 */
using System.Collections;
using UnityEngine;

using System;
using System.Collections.Generic;

					/// <summary>
					/// Sort record that pairs a cat slot with a primary key and a tie-break key,
					/// for keys held as ulong such as the hourly production fields.
					/// </summary>
					public	class	AutoSortunitClass_ulong
					{
						public	ulong		m_value		{ get; set; }
						public	ulong		m_value2	{ get; set; }
						public	CatSlot		m_Catslot	{ get; set; }
					}

					/// <summary>
					/// Orders AutoSortunitClass_ulong records from highest to lowest. It compares y
					/// to x, so a larger m_value comes first and m_value2 breaks ties the same way.
					/// For example, (500,2) sorts before (500,1), which sorts before (300,9).
					/// </summary>
					public	class	AutoSortunitClassCompare_ulong : IComparer
					{
						/// <summary>
						/// Non-generic entry point used by ArrayList.Sort. The cast throws
						/// InvalidCastException if the list holds any other record type, so a list
						/// sorted with this comparer must contain only this type.
						/// </summary>
						public int Compare(object x, object y) 
						{
							return Compare((AutoSortunitClass_ulong)x, (AutoSortunitClass_ulong)y);
						}

						public	int Compare(AutoSortunitClass_ulong	x, AutoSortunitClass_ulong y)
						{
							int iResult = y.m_value.CompareTo(x.m_value);
							
							if(iResult == 0)
								iResult = y.m_value2.CompareTo(x.m_value2);
							
							return iResult;
						}
					}

					/// <summary>
					/// Same record as AutoSortunitClass_ulong but with int keys, used for level,
					/// grade and UID sorting.
					/// </summary>
					public	class	AutoSortunitClass
					{
						public	int			m_value		{ get; set; }
						public	int			m_value2	{ get; set; }
						public	CatSlot		m_Catslot	{ get; set; }
					}
					
					/// <summary>
					/// Descending order for AutoSortunitClass, using the same scheme as the ulong
					/// comparer: level 7 sorts before level 3, and equal primary keys fall back to
					/// m_value2, larger first.
					/// </summary>
					public	class	AutoSortunitClassCompare : IComparer
					{
						public int Compare(object x, object y) 
						{
							return Compare((AutoSortunitClass)x, (AutoSortunitClass)y);
						}
						
						public	int Compare(AutoSortunitClass x, AutoSortunitClass y)
						{
							int iResult = y.m_value.CompareTo(x.m_value);
							
							if(iResult == 0)
								iResult = y.m_value2.CompareTo(x.m_value2);
							
							return iResult;
						}
					}

					/// <summary>
					/// Ascending counterpart: x is compared to y, so level 3 comes before level 7
					/// and ties go to the smaller m_value2. GetAllWaitCatArray uses it when the
					/// direction toggle is not 1.
					/// </summary>
					public	class	AutoSortunitClassCompare2 : IComparer
					{
						public int Compare(object x, object y) 
						{
							return Compare((AutoSortunitClass)x, (AutoSortunitClass)y);
						}
						
						public	int Compare(AutoSortunitClass x, AutoSortunitClass y)
						{
							int iResult = x.m_value.CompareTo(y.m_value);
							
							if(iResult == 0)
								iResult = x.m_value2.CompareTo(y.m_value2);
							
							return iResult;
						}
					}

public class _SceneEvent : MonoBehaviour
{
# region	public


	/// <summary>
	/// Mode ids for SetEventMode and UpdateEventMode. The normal flow is Quest, Init, Ready, Play,
	/// End, then either Result or, after a continue ad, Bonus followed by Result. The value 0 means
	/// no mode has been set yet.
	/// </summary>
	private const int iEventMode_Quest		= 1;
	private const int iEventMode_Init		= 2;
	private const int iEventMode_Ready		= 3;
	private const int iEventMode_Play		= 4;
	private const int iEventMode_End		= 5;
	private const int iEventMode_Bonus		= 6;
	private const int iEventMode_Result		= 7;

    //GameObject
    //-------------------------------------------------------
	public TapjoyCallbackFunction	kTapjoyCallbackFunction;

	public GameObject				Camera_00;
	public GameObject				Camera_01;
	public GameObject				Camera_02;
	public GameObject				Camera_03;

	/// <summary>
	/// Camera of Camera_00, used by DoRayCast to turn screen positions into world rays while a cat
	/// face is dragged.
	/// </summary>
	Camera							TouchCamera;

	public Transform				nGui_Root;

	Ray								ray;
	RaycastHit						hit;
	Touch							touch;

	public GameObject				CatBig_Parent;
	public Transform				CatGrp;
	cCatController					kCatBig;

	Animation						kAniCatBig;

					//UIControl
					//-------------------------------------------------------
					
					int iSortMode = 1;
					/// <summary>
					/// iSortMode picks the waiting-list key (the button cycles 1, 2, 3) and
					/// iSortMode2 picks the direction, 1 for descending and 0 for ascending. Both
					/// start at 1.
					/// </summary>
					int	iSortMode2 = 1;

					//UIMain
					//-------------------------------------------------------
					GameObject	UI_Main;

					UISprite			img_fruit;
					UISprite			img_coin;
					UISprite			img_pupkin;
					UIProgressBar		bar_event_time;
					UILabel				text_time_turn;
					UISprite			img_water;
					UISprite			img_potion;
					UILabel				text_level;
					UIProgressBar		bar_potion;
					UILabel				text_score;
					UILabel				text_best_score;

					GameObject			btn_event_left;
					GameObject			btn_event_right;

					Transform			fruit_grp_transform;
					Transform			coin_grp_transform;

					//UISelect
					//-------------------------------------------------------
					GameObject	UI_Select;

					Transform					popup_parent;
					Animation					kpopup_parent_ani;

					GameObject					popup_grp;
					GameObject					popup_bg;
					GameObject					popup_bg_01;
					GameObject					popup_bg_02;

					Animation					kpopup_ani;

					Transform					panel_02;
					Transform					panel_01;

					GameObject					btn_quit;

					GameObject					slot_main;
					GameObject					slot_left;
					GameObject					slot_right;

					GameObject					btn_start;


					//UIPopup
					//-------------------------------------------------------
					UIScrollView				kEventScroll;
					UIGrid						kEventGrid;
					GameObject					btn_tap_cat;
					GameObject					btn_sort_01;

						GameObject					sort_01_img_01;
						GameObject					sort_01_img_02;
						GameObject					sort_01_img_03;

					GameObject					btn_sort_02;

						GameObject					sort_02_img_01;
						GameObject					sort_02_img_02;

					GameObject					pot_obj;
					GameObject					score_obj;
					GameObject					damage_obj;

					GameObject					kWait_obj; 

					GameObject					WaitFaceCatClone;

					Animation					ListAni;
					
					CGameManager				CGame;
					
					CGameDef					kDef;

					/// <summary>
					/// Tracks whether the waiting list is open, so the tap button alternates
					/// between the close and open animations.
					/// </summary>
					bool						bWaitListUp = true;
					
					/// <summary>
					/// Cat models standing in the three seats; each shows whichever CatSlot is in
					/// the matching kCat field below.
					/// </summary>
					cCatController				kCatObj_Left;
					cCatController				kCatObj_Right;
					cCatController				kCatObj_Center;

					/// <summary>
					/// Seated cats: during play the left cat supplies fruit and the right cat
					/// coins, while the center cat throws and sets the per-throw value. null means
					/// the seat is empty. A cat should sit in at most one seat; the list builder
					/// and auto-pick keep this by skipping seated cats.
					/// </summary>
					CatSlot						kCatLeft;
					CatSlot						kCatRight;
					CatSlot						kCatCenter;
					/// <summary>
					/// Cat whose face is currently held in the waiting list; cleared on release.
					/// </summary>
					CatSlot						kTouch_Cat;

					GameObject					btn_auto;

					//-------------------------------------------------------
					WaitForSeconds				kWait = new WaitForSeconds(0.05f);
					/// <summary>
					/// Cached waits reused by every coroutine so a yield does not allocate a new
					/// object: kWait is the 0.05 s play tick, kWait_one is 1 s and kWait_6 is 0.6
					/// s.
					/// </summary>
					WaitForSeconds				kWait_one = new WaitForSeconds(1.0f);
					WaitForSeconds				kWait_6 = new WaitForSeconds(0.6f);
					/// <summary>
					/// Current mode id. SetEventMode writes it before dispatching, so after nested
					/// calls it holds the last mode set.
					/// </summary>
					int							iEventMode = 0;

					/// <summary>
					/// bPlayMode is true while a play or bonus coroutine runs. bTouch is a pending
					/// throw request set by the side buttons and consumed by the play loop, with
					/// bTouch_Fruit choosing fruit (true) or coin (false).
					/// </summary>
					bool						bPlayMode = false;
					bool						bTouch = false;
					bool						bTouch_Fruit = false;

					/// <summary>
					/// Length in seconds of the normal round; the bonus round uses its own 10 s.
					/// </summary>
					float						fEvent_Time_Max = 30.0f;
					float						fEvent_Time_Cur = 0.0f;
					/// <summary>
					/// Seconds left in the current fruit or coin turn; bEvent_Turn_Fruit is true
					/// during a fruit turn.
					/// </summary>
					float						fEvent_Time_Turn = 0.0f;
					bool						bEvent_Turn_Fruit = false;

					/// <summary>
					/// Contest-table row id for the current score level. It starts at the quest id
					/// plus one and moves up or down one row per level change.
					/// </summary>
					int							iConTestID = 0;

					/// <summary>
					/// iEventScore is the running score. iEventScorePrev is the iRequireScore of
					/// the row below iConTestID (0 at the starting row), and iEventSocreMax is the
					/// iRequireScore of iConTestID. The potion bar shows progress between the two.
					/// </summary>
					ulong						iEventScore = 0;
					ulong						iEventScorePrev = 0;
					ulong						iEventSocreMax = 0;

					float						fPotion_max = 0;
					float						fPotion_cur = 0;

					/// <summary>
					/// Fruit and coin stock gathered by the side cats during play; each throw
					/// spends iUseFoodValue from one of them.
					/// </summary>
					ulong						iProduct_Food = 0;
					ulong						iProduct_Coin = 0;
					
					/// <summary>
					/// Points added or removed by one fruit or coin throw, copied from the center
					/// cat's production at Ready.
					/// </summary>
					ulong						iThrow_Product_Value_Food = 0;
					ulong						iThrow_Product_Value_Coin = 0;

					/// <summary>
					/// Cost of one throw, taken from either stock. It stays 0 until the first
					/// Ready.
					/// </summary>
					ulong						iUseFoodValue = 0;

					/// <summary>
					/// Pool of fruit throw effects built from the children of fruit_grp.
					/// bFruit_Active marks entries in use, and the label, fever-light and particle
					/// arrays share the same indices.
					/// </summary>
					GameObject[]				fruit_grp;
					UILabel[]					fruit_label_grp;
					bool[]						bFruit_Active;
					GameObject[]				fruit_grp_fever;
					ParticleSystem[]			fruit_in_grp;

					int							iFruit_max = 0;
					int							iFruit_cur = 0;

					/// <summary>
					/// Coin pool, laid out the same way as the fruit pool above.
					/// </summary>
					GameObject[]				coin_grp;
					UILabel[]					coin_label_grp;
					bool[]						bCoin_Active;
					GameObject[]				coin_grp_fever;
					ParticleSystem[]			coin_in_grp;

					int							iCoin_max = 0;
					int							iCoin_cur = 0;

					/// <summary>
					/// True while Coroutine_Fever runs. Throws are then free and always score, and
					/// the play clock and turn timer stop.
					/// </summary>
					bool						bFever = false;

					/// <summary>
					/// True while a waiting-list face is held; UpdateEventMode_Init polls drag
					/// input only then.
					/// </summary>
					bool						bPress_Touch_Cat;
					
					/// <summary>
					/// Seat anchors: 01 is left and 02 is right. 03 is the center seat and also the
					/// fruit throw spot, and 04 is the coin throw spot.
					/// </summary>
					Transform					pos_cat_01;
					Transform					pos_cat_02;
					Transform					pos_cat_03;
					Transform					pos_cat_04;

					UILabel						text_tap_damage_fruit;
					UILabel						text_tap_damage_coin;

					UILabel						text_product_storage_fruit;
					UILabel						text_product_storage_coin;

					/// <summary>
					/// Contest row for iConTestID, whose iScoreLevel is compared with the three
					/// mission thresholds of kQuestT, the quest being played.
					/// </summary>
					TableInfo_contest			kContestT;
					TableInfo_quest				kQuestT;

					GameObject					start_obj;

					UISprite					img_goal_sprite;
					UISprite					img_bg_item;
					UISprite					img_reward_item;

					
					//-------------------------------------------------------
					GameObject					popup_quest;

					UILabel						text_name_quest;
					UILabel						text_desc_quest;

					UISprite					bg_item_quest;
					UILabel						text_itemname_quest;
					UISprite					img_item_quest;
					UISprite					img_grade_quest;
					UILabel						text_count_item;

					GameObject					btn_reset_quest;
					GameObject					btn_start_quest;

					Transform					quest_skill_list_01;
					Transform					quest_skill_list_02;
					Transform					quest_skill_list_03;

					//-------------------------------------------------------
					GameObject					popup_finish;
					
					UILabel						text_rewarditem;
					UISprite					img_item_finish;
					UILabel						text_count_item_finish;
					UISprite					img_rank_finish;
					UILabel						text_count_score_finish;
					UILabel						text_best_score_finish;
					UISprite					img_result_finish;
					GameObject					img_best_finish;

					GameObject					btn_finsih_x;

					GameObject					kGuide_fruit;
					GameObject					kGuide_coin;

					//-------------------------------------------------------
					GameObject					popup_continue;
					
					GameObject					btn_continue_yes;
					GameObject					btn_continue_no;

					UISprite					img_goal_continue;
					GameObject					img_quest_Item;

					UILabel						text_continue_question;

					//-------------------------------------------------------
					private enum StatInput
					{
						Down,
						Move,
						Up,
					}
					
					/// <summary>
					/// Set once the player accepts the continue offer or the result shows, so the 3
					/// s continue timer does not enter Result again.
					/// </summary>
					bool						bContinue;
					
					/// <summary>
					/// Set after the quest has been re-rolled once through the ad, which blocks
					/// further re-rolls in this scene.
					/// </summary>
					bool						bRefreesh;
				#endregion
				
				Tutorial					kTuto;
				
				GameObject					kFever_fx;

				/// <summary>
				/// Fever seconds shown to the player, counted down from 3 by Coroutine_Fever.
				/// </summary>
				float						fLeftFeverTime;

				/// <summary>
				/// Whole seconds left in the round; blanked when a round ends.
				/// </summary>
				UILabel						m_text_time_game;

    public delegate void TapjoyCallbackFunction();







    /// <summary>
    /// Looks up every UI and cat object by child name under nGui_Root, CatGrp and CatBig_Parent.
    /// Renaming or moving one of those children makes its FindChild return null, and the following
    /// GetComponent or gameObject access then throws. After the lookups it wires the button
    /// handlers and either runs the one-time tutorial or opens the quest popup.
    /// </summary>
    void Awake()
    {
        CGame = CGameManager.Instance;
        kDef = CGame.kDef;

		kAniCatBig 				= CatBig_Parent.GetComponent<Animation>();
		kCatBig 				= CatBig_Parent.transform.FindChild("cat").GetComponent<cCatController>();

		panel_02				= nGui_Root.FindChild("panel_2");
		panel_01				= nGui_Root.FindChild("panel_1");

		kTuto 					= panel_01.FindChild("npc").GetComponent<Tutorial>();

		//Main
		UI_Main					= nGui_Root.FindChild("UI_main").gameObject;
		pot_obj 				= UI_Main.transform.FindChild("pot").gameObject;
		score_obj				= UI_Main.transform.FindChild("score").gameObject;
		damage_obj				= UI_Main.transform.FindChild("damage").gameObject;

		img_fruit 				= UI_Main.transform.FindChild("img_basket_fruit").GetComponent<UISprite>();
		img_coin 				= UI_Main.transform.FindChild("img_basket_coin").GetComponent<UISprite>();
		img_pupkin				= UI_Main.transform.FindChild("img_pupkin").GetComponent<UISprite>();
		bar_event_time 			= UI_Main.transform.FindChild("bar_time").GetComponent<UIProgressBar>();
		text_time_turn			= UI_Main.transform.FindChild("pot").FindChild("text_time_turn").GetComponent<UILabel>();

		img_water 				= pot_obj.transform.FindChild("img_water").GetComponent<UISprite>();
		text_level 				= pot_obj.transform.FindChild("text_lv").GetComponent<UILabel>();
		bar_potion 				= pot_obj.transform.FindChild("bar_posion").GetComponent<UIProgressBar>();
		text_score 				= score_obj.transform.FindChild("text_score").GetComponent<UILabel>();
		text_best_score 		= score_obj.transform.FindChild("text_score_best").GetComponent<UILabel>();

		start_obj				= UI_Main.transform.FindChild("start").gameObject;
		
		btn_event_left 			= UI_Main.transform.FindChild("btn_left").gameObject;
		// Each handler is removed before it is added, so running this setup twice on the same
		// object still leaves one subscription and one call per click. Every listener below
		// follows the same pattern.
		UIEventListener.Get(btn_event_left).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_event_left);
		UIEventListener.Get(btn_event_left).onClick += new UIEventListener.VoidDelegate(Invoke_btn_event_left);

		btn_event_right			= UI_Main.transform.FindChild("btn_right").gameObject;
		UIEventListener.Get(btn_event_right).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_event_right);
		UIEventListener.Get(btn_event_right).onClick += new UIEventListener.VoidDelegate(Invoke_btn_event_right);

		fruit_grp_transform		= UI_Main.transform.FindChild("shoot").FindChild("fruit_grp");
		coin_grp_transform 		= UI_Main.transform.FindChild("shoot").FindChild("coin_grp");


		//Select
		UI_Select 				= nGui_Root.FindChild("UI_select").gameObject;

		popup_parent		 	= panel_01.FindChild("popup");
		kpopup_parent_ani	 	= popup_parent.GetComponent<Animation>();

		popup_grp 				= popup_parent.FindChild("popup_grp").gameObject;

		popup_bg 				= popup_parent.FindChild("bg_black").gameObject;
		popup_bg_01				= popup_grp.transform.FindChild("popup_bg").FindChild("bg_01").gameObject;
		popup_bg_02				= popup_grp.transform.FindChild("popup_bg").FindChild("bg_02").gameObject;

		kpopup_ani 				= popup_grp.GetComponent<Animation>();


		kFever_fx				= UI_Main.transform.FindChild("fever").gameObject;

		//-------------------------------------------------------
		kWait_obj				= panel_02.transform.FindChild("wait").gameObject;

		WaitFaceCatClone		= kWait_obj.transform.FindChild("pos_list").FindChild("list").FindChild("face_cat").gameObject;


		kEventScroll			= kWait_obj.transform.FindChild("pos_list").FindChild("list").FindChild("scroll").GetComponent<UIScrollView>();
		kEventGrid				= kWait_obj.transform.FindChild("pos_list").FindChild("list").FindChild("scroll").FindChild("grid").GetComponent<UIGrid>();

		slot_main				= UI_Select.transform.FindChild("slot_main").gameObject;
		// Slots are drop targets. onDrop passes the dragged object as the second argument, which
		// the Invoke_Slot_ handlers use to tell a seat-to-seat swap from a face dragged out of the
		// list.
		UIEventListener.Get(slot_main).onDrop -= new UIEventListener.ObjectDelegate(Invoke_Slot_Main);
		UIEventListener.Get(slot_main).onDrop += new UIEventListener.ObjectDelegate(Invoke_Slot_Main);

		slot_left				= UI_Select.transform.FindChild("slot_left").gameObject;
		UIEventListener.Get(slot_left).onDrop -= new UIEventListener.ObjectDelegate(Invoke_Slot_Left);
		UIEventListener.Get(slot_left).onDrop += new UIEventListener.ObjectDelegate(Invoke_Slot_Left);
			
		slot_right				= UI_Select.transform.FindChild("slot_right").gameObject;
		UIEventListener.Get(slot_right).onDrop -= new UIEventListener.ObjectDelegate(Invoke_Slot_Right);
		UIEventListener.Get(slot_right).onDrop += new UIEventListener.ObjectDelegate(Invoke_Slot_Right);

		btn_start				= UI_Select.transform.FindChild("btn_start").gameObject;
		UIEventListener.Get(btn_start).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_start);
		UIEventListener.Get(btn_start).onClick += new UIEventListener.VoidDelegate(Invoke_btn_start);


		btn_tap_cat				= kWait_obj.transform.FindChild("pos_list").FindChild("list").FindChild("btn_tap_cat").gameObject;
		btn_sort_01				= kWait_obj.transform.FindChild("pos_list").FindChild("list").FindChild("btn_sort_01").gameObject;
		sort_01_img_01			= btn_sort_01.transform.FindChild("img_icon_star").gameObject;
		sort_01_img_02			= btn_sort_01.transform.FindChild("img_icon_lv").gameObject;
		sort_01_img_03			= btn_sort_01.transform.FindChild("img_icon_time").gameObject;

		btn_sort_02				= kWait_obj.transform.FindChild("pos_list").FindChild("list").FindChild("btn_sort_02").gameObject;
		sort_02_img_01			= btn_sort_02.transform.FindChild("img_dwon").gameObject;
		sort_02_img_02			= btn_sort_02.transform.FindChild("img_up").gameObject;

		UIEventListener.Get(btn_tap_cat).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_list_lobby_up);
		UIEventListener.Get(btn_tap_cat).onClick += new UIEventListener.VoidDelegate(Invoke_btn_list_lobby_up);

		UIEventListener.Get(btn_sort_01).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_list_lobby_sort_01);
		UIEventListener.Get(btn_sort_01).onClick += new UIEventListener.VoidDelegate(Invoke_btn_list_lobby_sort_01);

		UIEventListener.Get(btn_sort_02).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_list_lobby_sort_02);
		UIEventListener.Get(btn_sort_02).onClick += new UIEventListener.VoidDelegate(Invoke_btn_list_lobby_sort_02);

		btn_quit				= UI_Select.transform.FindChild("btn_x").gameObject;
		UIEventListener.Get(btn_quit).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_Quit);
		UIEventListener.Get(btn_quit).onClick += new UIEventListener.VoidDelegate(Invoke_btn_Quit);


		btn_auto				= kWait_obj.transform.FindChild("pos_list").FindChild("list").FindChild("btn_auto").gameObject;
		UIEventListener.Get(btn_auto).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_auto);
		UIEventListener.Get(btn_auto).onClick += new UIEventListener.VoidDelegate(Invoke_btn_auto);

		pos_cat_01				= nGui_Root.FindChild("pos_cat_01");
		pos_cat_02				= nGui_Root.FindChild("pos_cat_02");
		pos_cat_03				= nGui_Root.FindChild("pos_cat_03");
		pos_cat_04				= nGui_Root.FindChild("pos_cat_04");

		text_tap_damage_fruit 	= UI_Main.transform.FindChild("damage").FindChild("pos_damage").FindChild("text_damage_fruit").GetComponent<UILabel>();
		text_tap_damage_coin 	= UI_Main.transform.FindChild("damage").FindChild("pos_damage").FindChild("text_damage_coin").GetComponent<UILabel>();

		text_product_storage_fruit = img_fruit.transform.FindChild("text_count").GetComponent<UILabel>();
		text_product_storage_coin  = img_coin.transform.FindChild("text_count").GetComponent<UILabel>();

		img_goal_sprite			= pot_obj.transform.FindChild("img_goal").GetComponent<UISprite>();

		img_reward_item 		= score_obj.transform.FindChild("img_item").GetComponent<UISprite>();
		//-------------------------------------------------------
		ListAni					= kEventScroll.transform.parent.GetComponent<Animation>();
		
		kCatObj_Left			= CatGrp.FindChild("cat_01").GetComponent<cCatController>();
		kCatObj_Right			= CatGrp.FindChild("cat_02").GetComponent<cCatController>();
		kCatObj_Center			= CatGrp.FindChild("cat_03").GetComponent<cCatController>();

		//====================================================================================

		TouchCamera				= Camera_00.GetComponent<Camera>();

						//Qust Popup
						popup_quest					= popup_grp.transform.FindChild("popup_quest").gameObject;
						text_name_quest				= popup_quest.transform.FindChild("bg_title").FindChild("text_title").GetComponent<UILabel>();
						text_desc_quest				= popup_quest.transform.FindChild("quest").FindChild("bg_info").FindChild("text_info").GetComponent<UILabel>();
						text_itemname_quest			= popup_quest.transform.FindChild("quest").FindChild("bg_info").FindChild("text_name").GetComponent<UILabel>();

						btn_reset_quest				= popup_quest.transform.FindChild("btn_reset").gameObject;
						img_quest_Item				= popup_quest.transform.FindChild("quest").FindChild("img_quest").gameObject;;
						
						img_item_quest				= popup_quest.transform.FindChild("quest").FindChild("img_item").GetComponent<UISprite>();
						img_grade_quest				= popup_quest.transform.FindChild("quest").FindChild("img_grade").GetComponent<UISprite>();
						text_count_item				= popup_quest.transform.FindChild("quest").FindChild("text_count").GetComponent<UILabel>();

						UIEventListener.Get(btn_reset_quest).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_request);
						UIEventListener.Get(btn_reset_quest).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_request);

						btn_start_quest				= popup_quest.transform.FindChild("btn_start").gameObject;
						UIEventListener.Get(btn_start_quest).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_start);
						UIEventListener.Get(btn_start_quest).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_start);

						quest_skill_list_01			= popup_quest.transform.FindChild("quest").FindChild("list_01");
						quest_skill_list_02			= popup_quest.transform.FindChild("quest").FindChild("list_02");
						quest_skill_list_03			= popup_quest.transform.FindChild("quest").FindChild("list_03");

						popup_finish				= popup_grp.transform.FindChild("popup_finish").gameObject;

						img_item_finish				= popup_finish.transform.FindChild("list_02").FindChild("img_item").GetComponent<UISprite>();
						text_count_item_finish		= popup_finish.transform.FindChild("list_02").FindChild("text_count").GetComponent<UILabel>();

						img_rank_finish				= popup_finish.transform.FindChild("list_01").FindChild("img_goal").GetComponent<UISprite>();

						text_rewarditem				= popup_finish.transform.FindChild("list_02").FindChild("text_name").GetComponent<UILabel>();
						text_count_score_finish		= popup_finish.transform.FindChild("list_01").FindChild("text_score").GetComponent<UILabel>();
						text_best_score_finish		= popup_finish.transform.FindChild("quest").FindChild("text_best").GetComponent<UILabel>();

						img_result_finish			= popup_finish.transform.FindChild("img_result").GetComponent<UISprite>();

	
						img_best_finish				= popup_finish.transform.FindChild("list_01").FindChild("img_best").gameObject;

						btn_finsih_x				= popup_finish.transform.FindChild("btn_x").gameObject;
						UIEventListener.Get(btn_finsih_x).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_finish_x);
						UIEventListener.Get(btn_finsih_x).onClick += new UIEventListener.VoidDelegate(Invoke_btn_finish_x);
						
						popup_continue				= popup_grp.transform.FindChild("popup_continue").gameObject;
	
						btn_continue_yes			= popup_continue.transform.FindChild("btn_yes").gameObject;				
						btn_continue_no				= popup_continue.transform.FindChild("btn_no").gameObject;
						
						img_goal_continue			= popup_continue.transform.FindChild("img_goal").GetComponent<UISprite>();

						UIEventListener.Get(btn_continue_yes).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_continue_yes);	
						UIEventListener.Get(btn_continue_yes).onClick += new UIEventListener.VoidDelegate(Invoke_btn_continue_yes);

						UIEventListener.Get(btn_continue_no).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_continue_no);	
						UIEventListener.Get(btn_continue_no).onClick += new UIEventListener.VoidDelegate(Invoke_btn_continue_no);

						text_continue_question		= popup_continue.transform.FindChild("text_question").GetComponent<UILabel>();

						kGuide_fruit				= UI_Main.transform.FindChild("guide").FindChild("fruit").gameObject;

						kGuide_coin					= UI_Main.transform.FindChild("guide").FindChild("coin").gameObject;

		//====================================================================================

					SetFxGrpInit();

		//====================================================================================
					m_text_time_game			= UI_Main.transform.FindChild("m_text_time_game").GetComponent<UILabel>();
					
					m_text_time_game.text		= string.Empty;
					//====================================================================================
					
					if(kDef.iTuto_Event == 0)
					{
						// First visit only: the pot, score and damage panels and the time-bar
						// thumb stay hidden while the tutorial plays.
						pot_obj.SetActive(false);
						score_obj.SetActive(false);
						damage_obj.SetActive(false);

						bar_event_time.thumb.gameObject.SetActive(false);

						// The flag is saved before the tutorial starts, so leaving the scene
						// mid-tutorial still counts it as seen.
						kDef.iTuto_Event = 1;
						kDef.SaveDatabase();
						
						Tutorial_start();
						
						// Tutorial_end is the callback, so the quest popup opens only after the
						// tutorial finishes.
						kTuto.SetTutorial(60001, Tutorial_end);
					}
					else
					{	
						// Later visits go straight to quest selection.
						SetEventMode(iEventMode_Quest);
					}
    }
		void Tutorial_start()
		{

		}
		
		void Tutorial_end(int _index)
		{
			SetEventMode(iEventMode_Quest);
		}

		void Invoke_btn_WatchAD_Bonus(GameObject kGo)
		{
			CGame.kAdshelper.ShowRewardedAd(Callback_Bonus);
		}

		/// <summary>
		/// Rewarded-ad callback that starts the bonus round.
		/// </summary>
		void Callback_Bonus()
		{
			SetEventMode(iEventMode_Bonus);
		}
		//-------------------------------------------------------
		void Invoke_btn_finish_x(GameObject kGo)
		{
			// Closing the result popup records the outcome for the current event slot 1 to 6. The
			// tier reached writes 4, 3, 2 or 1 into that slot's iSucess_Quest field, and clearing
			// its iLoveQuestIndex makes SetEventMode_Quest pick a new quest next time. Tiers are
			// checked from the top: with thresholds 3, 5 and 8, level 6 fails the first test and
			// passes the second, giving 3 and iTwoStarReward items.
			if(kQuestT.iMissionQuality_03 <= kContestT.iScoreLevel)
			{
				if(CGame.iCurrentEventSlot == 1)
				{
					kDef.iLoveQuestIndex_01 = 0;
					kDef.iSucess_Quest_01 = 4;
				}
				else if(CGame.iCurrentEventSlot == 2)
				{
					kDef.iLoveQuestIndex_02 = 0;
					kDef.iSucess_Quest_02 = 4;
				}
				else if(CGame.iCurrentEventSlot == 3)
				{
					kDef.iLoveQuestIndex_03 = 0;
					kDef.iSucess_Quest_03 = 4;
				}
				else if(CGame.iCurrentEventSlot == 4)
				{
					kDef.iLoveQuestIndex_04 = 0;
					kDef.iSucess_Quest_04 = 4;
				}
				else if(CGame.iCurrentEventSlot == 5)
				{
					kDef.iLoveQuestIndex_05 = 0;
					kDef.iSucess_Quest_05 = 4;
				}
				else if(CGame.iCurrentEventSlot == 6)
				{
					kDef.iLoveQuestIndex_06 = 0;
					kDef.iSucess_Quest_06 = 4;
				}

				// The reward count matches the tier; a level below the first threshold adds
				// nothing.
				kDef.AddProduct(kQuestT.iItemID, kQuestT.iThreeStarReward);
			}
			else if(kQuestT.iMissionQuality_02 <= kContestT.iScoreLevel)
			{
				if(CGame.iCurrentEventSlot == 1)
				{
					kDef.iLoveQuestIndex_01 = 0;
					kDef.iSucess_Quest_01 = 3;
				}
				else if(CGame.iCurrentEventSlot == 2)
				{
					kDef.iLoveQuestIndex_02 = 0;
					kDef.iSucess_Quest_02 = 3;
				}
				else if(CGame.iCurrentEventSlot == 3)
				{
					kDef.iLoveQuestIndex_03 = 0;
					kDef.iSucess_Quest_03 = 3;
				}
				else if(CGame.iCurrentEventSlot == 4)
				{
					kDef.iLoveQuestIndex_04 = 0;
					kDef.iSucess_Quest_04 = 3;
				}
				else if(CGame.iCurrentEventSlot == 5)
				{
					kDef.iLoveQuestIndex_05 = 0;
					kDef.iSucess_Quest_05 = 3;
				}
				else if(CGame.iCurrentEventSlot == 6)
				{
					kDef.iLoveQuestIndex_06 = 0;
					kDef.iSucess_Quest_06 = 3;
				}

				kDef.AddProduct(kQuestT.iItemID, kQuestT.iTwoStarReward);
			}
			else if(kQuestT.iMissionQuality_01 <= kContestT.iScoreLevel)
			{
				if(CGame.iCurrentEventSlot == 1)
				{
					kDef.iLoveQuestIndex_01 = 0;
					kDef.iSucess_Quest_01 = 2;
				}
				else if(CGame.iCurrentEventSlot == 2)
				{
					kDef.iLoveQuestIndex_02 = 0;
					kDef.iSucess_Quest_02 = 2;
				}
				else if(CGame.iCurrentEventSlot == 3)
				{
					kDef.iLoveQuestIndex_03 = 0;
					kDef.iSucess_Quest_03 = 2;
				}
				else if(CGame.iCurrentEventSlot == 4)
				{
					kDef.iLoveQuestIndex_04 = 0;
					kDef.iSucess_Quest_04 = 2;
				}
				else if(CGame.iCurrentEventSlot == 5)
				{
					kDef.iLoveQuestIndex_05 = 0;
					kDef.iSucess_Quest_05 = 2;
				}
				else if(CGame.iCurrentEventSlot == 6)
				{
					kDef.iLoveQuestIndex_06 = 0;
					kDef.iSucess_Quest_06 = 2;
				}

				kDef.AddProduct(kQuestT.iItemID, kQuestT.iOneStarReward);
			}
			else
			{	
				// Below every threshold the quest is still cleared and marked 1.
				if(CGame.iCurrentEventSlot == 1)
				{
					kDef.iLoveQuestIndex_01 = 0;
					kDef.iSucess_Quest_01 = 1;
				}
				else if(CGame.iCurrentEventSlot == 2)
				{
					kDef.iLoveQuestIndex_02 = 0;
					kDef.iSucess_Quest_02 = 1;
				}
				else if(CGame.iCurrentEventSlot == 3)
				{
					kDef.iLoveQuestIndex_03 = 0;
					kDef.iSucess_Quest_03 = 1;
				}
				else if(CGame.iCurrentEventSlot == 4)
				{
					kDef.iLoveQuestIndex_04 = 0;
					kDef.iSucess_Quest_04 = 1;
				}
				else if(CGame.iCurrentEventSlot == 5)
				{
					kDef.iLoveQuestIndex_05 = 0;
					kDef.iSucess_Quest_05 = 1;
				}
				else if(CGame.iCurrentEventSlot == 6)
				{
					kDef.iLoveQuestIndex_06 = 0;
					kDef.iSucess_Quest_06 = 1;
				}
			}

			// Saved before loading scene index 2, because the scene change discards this object.
			kDef.SaveDatabase();
			
			Application.LoadLevel(2);
		}

		IEnumerator Coroutine_finish_x()
		{
			kpopup_parent_ani.Play("popup_off");
			
			SetEventMode(iEventMode_Init);	
			
			yield return kWait_6;
		}

		/// <summary>
		/// Fills the seats. The center always gets the cat stored for this event slot in room 5, at
		/// iUserCatID index 0, 2, 4, 6, 8 or 10 for slots 1 to 6. Left and right are filled only if
		/// empty, with the top producers not already seated. The center is set first so
		/// GetAutoEvent skips it, and left is set before right so the right pick skips the left
		/// cat. kGo is not read, which lets SetEventMode_Init call this with null.
		/// </summary>
		void Invoke_btn_auto(GameObject kGo)
		{
			CatSlot _kCatSlot = null;
			
			switch(CGame.iCurrentEventSlot)
			{
			case	1:	
				_kCatSlot = kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[0]);
				break;
			case	2:	
				_kCatSlot = kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[2]);
				break;
			case	3:	
				_kCatSlot = kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[4]);
				break;
			case	4:	
				_kCatSlot = kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[6]);
				break;
			case	5:	
				_kCatSlot = kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[8]);
				break;
			case	6:	
				_kCatSlot = kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[10]);
				break;
			}
			
			kCatCenter = _kCatSlot;
			
			if(kCatLeft == null)
			{
				// Mode 1 ranks by food production, the stock that fruit throws spend.
				kCatLeft = GetAutoEvent(1);
			}
			
			if(kCatRight == null)
			{
				// Mode 2 ranks by coin production, for the coin stock.
				kCatRight = GetAutoEvent(2);
			}
			
			// The seats are refreshed first, then the list is rebuilt so the newly seated cats
			// drop out of it.
			SetInitDisplay();
			
			SetEventGrid(0, iSortMode, iSortMode2);
		}

		/// <summary>
		/// Leaves the event scene by loading scene index 2 without saving.
		/// </summary>
		void Invoke_btn_Quit(GameObject kGo)
		{
			Application.LoadLevel(2);	
		}
		/// <summary>
		/// Builds the fruit and coin effect pools from the children of fruit_grp and coin_grp, one
		/// entry per child. Each child needs an ani object holding text_score, fx_light_fever and
		/// fx_in. The pool sizes set iFruit_max and iCoin_max, and every active flag starts false.
		/// </summary>
		void SetFxGrpInit()
    {
				fruit_grp				= new GameObject[fruit_grp_transform.childCount];
				fruit_label_grp			= new UILabel[fruit_grp_transform.childCount];
				fruit_grp_fever			= new GameObject[fruit_grp_transform.childCount];
				fruit_in_grp			= new ParticleSystem[fruit_grp_transform.childCount];

				for(int i = 0; i < fruit_grp.Length; i++)
				{
						fruit_grp[i]			= fruit_grp_transform.GetChild(i).gameObject;
						fruit_label_grp[i]		= fruit_grp[i].transform.FindChild("ani").FindChild("text_score").GetComponent<UILabel>();
						fruit_grp_fever[i]		= fruit_grp[i].transform.FindChild("ani").FindChild("fx_light_fever").gameObject;
						fruit_in_grp[i]			= fruit_grp[i].transform.FindChild("ani").FindChild("fx_in").GetComponent<ParticleSystem>();
				}


				iFruit_max				= fruit_grp.Length;
				bFruit_Active			= new bool[iFruit_max];
				
	
				coin_grp				= new GameObject[coin_grp_transform.childCount];
				coin_label_grp			= new UILabel[coin_grp_transform.childCount];
				coin_grp_fever			= new GameObject[coin_grp_transform.childCount];
				coin_in_grp				= new ParticleSystem[coin_grp_transform.childCount];

				for(int i = 0; i < coin_grp.Length; i++)
				{
						coin_grp[i]				= coin_grp_transform.GetChild(i).gameObject;
						coin_label_grp[i]		= coin_grp[i].transform.FindChild("ani").FindChild("text_score").GetComponent<UILabel>();
						coin_grp_fever[i]		= coin_grp[i].transform.FindChild("ani").FindChild("fx_light_fever").gameObject;
						coin_in_grp[i]			= coin_grp[i].transform.FindChild("ani").FindChild("fx_in").GetComponent<ParticleSystem>();
				}

				iCoin_max				= coin_grp.Length;
				bCoin_Active			= new bool[iCoin_max];
    }
		
		/// <summary>
		/// Writes the current per-throw values onto every pooled fruit and coin label.
		/// </summary>
		void SetFxScore()
		{
				for(int i = 0; i < fruit_grp.Length; i++)
				{
						fruit_grp[i].transform.FindChild("ani").FindChild("text_score").GetComponent<UILabel>().text	= CGame.ConvertToString(iThrow_Product_Value_Food);
				}
				
				for(int i = 0; i < coin_grp.Length; i++)
				{
						coin_grp[i].transform.FindChild("ani").FindChild("text_score").GetComponent<UILabel>().text	= CGame.ConvertToString(iThrow_Product_Value_Coin);
				}
		}
		#region			TouchEvent
		/// <summary>
		/// Syncs the three seat models with kCatLeft, kCatRight and kCatCenter. An empty seat hides
		/// its model and shows its drop slot. A filled seat places the model on its anchor shifted
		/// one unit along Vector3.back, binds the cat and plays the idle loop. The start button
		/// appears only when all three seats are filled, which also hides all three slots;
		/// otherwise the slots of filled seats keep their previous visibility.
		/// </summary>
		void SetInitDisplay()
		{
				if(kCatLeft == null)
				{
						kCatObj_Left.gameObject.SetActive(false);
						slot_left.SetActive(true);
				}
				else
				{
						kCatObj_Left.gameObject.SetActive(true);
						kCatObj_Left.transform.transform.position 	= pos_cat_01.position + Vector3.back;
						kCatObj_Left.SetCatSlot(kCatLeft);
						kCatObj_Left.SetDisPlayCat();
						kCatObj_Left.kAnimator.Play("event_idle");
						kCatObj_Left.kTail_Animator.Play("event_idle");
				}
			
				if(kCatRight == null)
				{
						kCatObj_Right.gameObject.SetActive(false);
						slot_right.SetActive(true);
				}
				else
				{
						kCatObj_Right.gameObject.SetActive(true);
						kCatObj_Right.transform.transform.position 	= pos_cat_02.position + Vector3.back;
						kCatObj_Right.SetCatSlot(kCatRight);
						kCatObj_Right.SetDisPlayCat();
						kCatObj_Right.kAnimator.Play("event_idle");
						kCatObj_Right.kTail_Animator.Play("event_idle");
				}
			
				if(kCatCenter == null)
				{
						kCatObj_Center.gameObject.SetActive(false);
						slot_main.SetActive(true);
				}
				else
				{
						kCatObj_Center.gameObject.SetActive(true);
						kCatObj_Center.transform.transform.position = pos_cat_03.position + Vector3.back;
						kCatObj_Center.SetCatSlot(kCatCenter);
						kCatObj_Center.SetDisPlayCat();
						kCatObj_Center.kAnimator.Play("event_idle");
						kCatObj_Center.kTail_Animator.Play("event_idle");
				}
			
				if(kCatLeft != null
				&& kCatRight != null
				&& kCatCenter != null)
				{
						btn_start.SetActive(true);
						slot_left.SetActive(false);
						slot_right.SetActive(false);
						slot_main.SetActive(false);
				}
				else
				{
						btn_start.SetActive(false);
				}
		}
    
		/// <summary>
		/// Fruit throw request. It is ignored outside play, or while an earlier request still waits
		/// for the play loop, which handles at most one throw per 0.05 s tick. The center cat moves
		/// to the fruit spot and plays its shoot animation; the score change happens later in
		/// Coroutine_Touch_Fruit.
		/// </summary>
		void Invoke_btn_event_left(GameObject kGo)
    {
				if(bPlayMode == true)
				{
						if(bTouch == false)
						{
								bTouch = true;
								bTouch_Fruit = true;

								kCatObj_Center.kAnimator.Play("event_shoot");
								kCatObj_Center.kTail_Animator.Play("event_shoot");

								kCatObj_Center.transform.position	= pos_cat_03.position + Vector3.back;
						}
				}
    }

		/// <summary>
		/// Coin counterpart: same gating, with the coin flag and the coin throw spot pos_cat_04.
		/// </summary>
		void Invoke_btn_event_right(GameObject kGo)
    {
				if(bPlayMode == true)
				{
						if(bTouch == false)
						{
								bTouch = true;
								bTouch_Fruit = false;

								kCatObj_Center.kAnimator.Play("event_shoot");
								kCatObj_Center.kTail_Animator.Play("event_shoot");

								kCatObj_Center.transform.position		= pos_cat_04.position + Vector3.back;
						}
				}
    }
		
		/// <summary>
		/// Handles a drop on the center slot. Dropping the left or right slot swaps that seat with
		/// the center; the source seat must be filled, and an empty center is allowed and leaves
		/// the source seat empty. Any other dropped object must carry a CCatObject with a cat. That
		/// cat takes the center, and the previous center cat returns to the list on the rebuild
		/// below.
		/// </summary>
		void Invoke_Slot_Main(GameObject kGo, GameObject kCatObject)
		{
			CatSlot _slot = null;

			if(kCatObject == slot_left)
			{
				if(kCatLeft == null)
					return;

				_slot = kCatLeft;

				kCatLeft = kCatCenter;
				kCatCenter = _slot;
			}
			else if(kCatObject == slot_right)
			{
				if(kCatRight == null)
					return;

				_slot = kCatRight;

				kCatRight = kCatCenter;
				kCatCenter = _slot;
			}
			else
			{
				CCatObject _catObj;

				_catObj = kCatObject.GetComponent<CCatObject>();

				if(_catObj == null)
					return;

				if(_catObj.GetCatSlot() == null)
					return;

				kCatCenter = _catObj.GetCatSlot();
			}
			
			SetInitDisplay();
			SetEventGrid(0, iSortMode, iSortMode2);
		}

		/// <summary>
		/// Same rules for the left seat: it swaps with the center or right seat, or seats a cat
		/// dragged from the list.
		/// </summary>
		void Invoke_Slot_Left(GameObject kGo, GameObject kCatObject)
		{
			CatSlot _slot = null;

			if(kCatObject == slot_main)
			{
				if(kCatCenter == null)
					return;

				_slot = kCatCenter;

				kCatCenter = kCatLeft;
				kCatLeft = _slot;
			}
			else if(kCatObject == slot_right)
			{
				if(kCatRight == null)
					return;

				_slot = kCatRight;

				kCatRight = kCatLeft;
				kCatLeft = _slot;
			}
			else
			{
				CCatObject _catObj;

				_catObj = kCatObject.GetComponent<CCatObject>();

				if(_catObj == null)
					return;

				if(_catObj.GetCatSlot() == null)
					return;

				kCatLeft = _catObj.GetCatSlot();
			}
			
			SetInitDisplay();
			SetEventGrid(0, iSortMode, iSortMode2);
		}

		/// <summary>
		/// Same rules for the right seat: it swaps with the center or left seat, or seats a cat
		/// dragged from the list.
		/// </summary>
		void Invoke_Slot_Right(GameObject kGo, GameObject kCatObject)
		{
			CatSlot _slot = null;

			if(kCatObject == slot_main)
			{
				if(kCatCenter == null)
					return;

				_slot = kCatCenter;

				kCatCenter = kCatRight;
				kCatRight = _slot;
			}
			else if(kCatObject == slot_left)
			{
				if(kCatLeft == null)
					return;

				_slot = kCatLeft;

				kCatLeft = kCatRight;
				kCatRight = _slot;
			}
			else
			{
				CCatObject _catObj;

				_catObj = kCatObject.GetComponent<CCatObject>();

				if(_catObj == null)
					return;

				if(_catObj.GetCatSlot() == null)
					return;

				kCatRight = _catObj.GetCatSlot();
			}
			
			SetInitDisplay();
			SetEventGrid(0, iSortMode, iSortMode2);
		}
		
		void Invoke_btn_start(GameObject kGo)
		{
			if(kDef.iCurrentContestCount >= CGame.kSysT.iDailyEventCnt)
			{
			}
			
			// Starting works only in Init mode with all three seats filled. SetEventMode_Init
			// calls this right after auto-filling, so a complete auto-fill starts the round
			// without a click.
			if(iEventMode == iEventMode_Init)
			{
				if(kCatLeft == null)
					return;
				
				if(kCatRight == null)
					return;
				
				if(kCatCenter == null)
					return;
				
				SetEventMode(iEventMode_Ready);
			}
		}
		
		void Invoke_btn_list_lobby_up(GameObject kGo)
		{
				// Toggles the waiting list open or closed with the matching animation.
				if(bWaitListUp == true)
				{
						ListAni.Play("list_close");
						bWaitListUp = false;
				}
				else
				{
						ListAni.Play("list_open");
						bWaitListUp = true;
				}
		}
		/// <summary>
		/// Cycles the list key 1, 2, 3, 1 and rebuilds the list. Modes 4 to 6 of GetAllWaitCatArray
		/// are not reachable from this button.
		/// </summary>
		void Invoke_btn_list_lobby_sort_01(GameObject kGo)
		{
			if(iSortMode == 1)
				iSortMode	= 2;
			else if(iSortMode == 2)
				iSortMode	= 3;
			else if(iSortMode == 3)
				iSortMode	= 1;
			
			SetSortBtn();
			
				SetEventGrid(0, iSortMode, iSortMode2);
		}
		
		void Invoke_btn_list_lobby_sort_02(GameObject kGo)
		{
			// Flips the sort direction between 1 (descending) and 0 (ascending).
			if(iSortMode2 == 1)
				iSortMode2	= 0;
			else
				iSortMode2	= 1;
			
			SetSortBtn();
			
				SetEventGrid(0, iSortMode, iSortMode2);
		}

		/// <summary>
		/// Shows the one icon per button that matches the current mode: the star, lv or time icon
		/// for iSortMode 1, 2 or 3, and the down icon for descending or the up icon otherwise.
		/// </summary>
		void SetSortBtn()
		{
			if(iSortMode == 1)
			{
				sort_01_img_01.SetActive(true);
				sort_01_img_02.SetActive(false);
				sort_01_img_03.SetActive(false);
			}
			else if(iSortMode == 2)
			{
				sort_01_img_01.SetActive(false);
				sort_01_img_02.SetActive(true);
				sort_01_img_03.SetActive(false);
			}
			else if(iSortMode == 3)
			{
				sort_01_img_01.SetActive(false);
				sort_01_img_02.SetActive(false);
				sort_01_img_03.SetActive(true);
			}
			
			
			
			if(iSortMode2 == 1)
			{
				sort_02_img_01.SetActive(true);
				sort_02_img_02.SetActive(false);
			}
			else
			{
				sort_02_img_01.SetActive(false);
				sort_02_img_02.SetActive(true);
			}
		}
		
		/// <summary>
		/// Rebuilds the waiting list. It clears the grid, then adds one face per owned cat in the
		/// chosen sort order, skipping the three seated cats. Each face is named by its index in
		/// the sorted list, so seated cats leave gaps: the names are 0, 1, 3 when the cat at index
		/// 2 is seated.
		/// </summary>
		void SetEventGrid(int ScrollMode, int Sortmode_1, int Sortmode_2)
		{
				// Destroy only takes effect at the end of the frame, so the child count stays
				// fixed during this loop and every old face is removed.
				for(int i = 0;i < kEventGrid.GetChildList().Count;i++)
				{
						Destroy(kEventGrid.GetChild(i).gameObject);
				}

				ArrayList	kArry		= null;
				CatSlot		kCatSlot	= null;

				kArry		= GetAllWaitCatArray(Sortmode_1, Sortmode_2);

				for(int i = 0;i < kArry.Count;i++)
				{
					if(kCatLeft != null)
					{
						if(kCatLeft == (CatSlot)kArry[i])
						{
							continue;
						}
					}

					if(kCatRight != null)
					{
						if(kCatRight == (CatSlot)kArry[i])
						{
							continue;
						}
					}

					if(kCatCenter != null)
					{
						if(kCatCenter == (CatSlot)kArry[i])
						{
							continue;
						}
					}

					kCatSlot	= (CatSlot)kArry[i];
					
					// New faces are copies of the face_cat template, parented with local position
					// zero and unit scale.
					GameObject kGo = Instantiate(WaitFaceCatClone) as GameObject;
					kGo.name = i.ToString();
					
					SetWaitCatFace(kGo, kCatSlot, 6);
					
					kGo.transform.parent = kEventGrid.transform;
					kGo.transform.localPosition = Vector3.zero;
					kGo.transform.localScale = Vector3.one;
				}

				kEventGrid.enabled = true;
		}
		
		/// <summary>
		/// Binds a list face to its cat for display and drops, and hooks the press handler. The
		/// handler is removed first so a face never gets it twice.
		/// </summary>
		void SetWaitCatFace(GameObject kGo, CatSlot kCat, int _mode)
		{
				kGo.GetComponent<CCatObject>().SetCatSlot(kCat);
				kGo.GetComponent<CatFaceObject>().SetCatFace(kCat);
				
				UIEventListener.Get(kGo).onPress -= Invoke_CatFace;
				UIEventListener.Get(kGo).onPress += Invoke_CatFace;
		}

		/// <summary>
		/// A press starts a drag: the manager shows the picked cat, and UpdateEventMode_Init begins
		/// polling pointer input. A release clears the pick and lets the manager drop it, while the
		/// slot onDrop handlers decide which seat receives the cat.
		/// </summary>
		void Invoke_CatFace(GameObject kGo, bool bPress)
		{
				bPress_Touch_Cat 	= bPress;
				kTouch_Cat			= kGo.GetComponent<CCatObject>().GetCatSlot();
				
				if(!bPress_Touch_Cat)
				{
						kTouch_Cat 		= null;
						CGameManager.Instance.CatDrop();
				}
						
				else
				{
						CGameManager.Instance.SetCatDisplay(kTouch_Cat);
						CGameManager.Instance.kSndManager.PlaySound(20110);
				}
		}
		
		CatSlot GetAutoEvent(int _mode)							// 자동으로 능력치 순위대로 뽑음 
		{
				// Returns the best-ranked owned cat that is not already seated, or null. _mode 1
				// ranks by food production, 2 by coin production and 3 by grade then level; the
				// production modes break ties by grade. Candidates are collected up to
				// GetCatCount, but only the first is returned.
				ArrayList		kArrayList	= new ArrayList();
				
				ArrayList		kArrayList_Sort	= new ArrayList();

				int				iGetCatCount;
				
				iGetCatCount	= kDef.GetCatCount();
				
				for(int i = 0; i < kDef.kCatArray.Length; i++)
				{
						// An iUID above 0 marks an owned cat; other array entries are skipped.
						if(kDef.kCatArray[i].iUID > 0)
						{
								switch(_mode)
								{
								case	1:
										kArrayList_Sort.Add(new AutoSortunitClass_ulong() { m_value = kDef.kCatArray[i].iProduceFoodHour_Cur, m_value2 = (ulong)kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
										break;
								case	2:
										kArrayList_Sort.Add(new AutoSortunitClass_ulong() { m_value = kDef.kCatArray[i].iProduceCoinHour_Cur, m_value2 = (ulong)kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
										break;
								case	3:
										kArrayList_Sort.Add(new AutoSortunitClass_ulong() { m_value = (ulong)kDef.kCatArray[i].iGrade, m_value2 = (ulong)kDef.kCatArray[i].iLevel, m_Catslot = kDef.kCatArray[i]});
										break;
								}
						}
				}
				
				// No owned cats at all, so there is nothing to rank.
				if(kArrayList_Sort.Count <= 0)
						return null;
				
				kArrayList_Sort.Sort(new AutoSortunitClassCompare_ulong());
				
				int iCount = 0;
				
				foreach(AutoSortunitClass_ulong node in kArrayList_Sort)
				{
						if(kCatLeft != null)
						{
							if(kCatLeft == node.m_Catslot)
							{
								continue;
							}
						}

						if(kCatRight != null)
						{
							if(kCatRight == node.m_Catslot)
							{
								continue;
							}
						}

						if(kCatCenter != null)
						{
							if(kCatCenter == node.m_Catslot)
							{
								continue;
							}
						}

						kArrayList.Add(node.m_Catslot);
						iCount ++;
						
						if(iCount >= iGetCatCount)
								break;
				}
				
				// Every cat already seated leaves the seat empty.
				if(kArrayList.Count <= 0)
						return null;
				
				return (CatSlot)kArrayList[0];
		}
		
		/// <summary>
		/// Returns owned cats sorted for the waiting list, at most GetCatCount of them. Modes 1 to
		/// 3 and 6 build int records (1 is level then grade, 2 and 6 are grade then level, 3 is UID
		/// then grade) ordered by _SortMode2: 1 gives descending, anything else ascending. Modes 4
		/// and 5 rank by food or coin production and are always descending. A mode outside 1 to 6
		/// adds nothing and returns an empty list.
		/// </summary>
		ArrayList GetAllWaitCatArray(int _SortMode, int _SortMode2)
		{
				ArrayList			kArrayList			= new ArrayList();
				ArrayList			kArrayList_Sort		= new ArrayList();
				
				int					iGetCatCount;
				
				iGetCatCount	= kDef.GetCatCount();

				for(int i = 0; i < kDef.kCatArray.Length; i++)
				{
						if(kDef.kCatArray[i].iUID > 0)
						{
								switch(_SortMode)
								{
								case	1:
										kArrayList_Sort.Add(new AutoSortunitClass() { m_value = kDef.kCatArray[i].iLevel, m_value2 = kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
										break;
								case	2:
										kArrayList_Sort.Add(new AutoSortunitClass() { m_value = kDef.kCatArray[i].iGrade, m_value2 = kDef.kCatArray[i].iLevel, m_Catslot = kDef.kCatArray[i]});
										break;
								case	3:
										kArrayList_Sort.Add(new AutoSortunitClass() { m_value = kDef.kCatArray[i].iUID, m_value2 = kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
										break;
								case	4:
										kArrayList_Sort.Add(new AutoSortunitClass_ulong() { m_value = kDef.kCatArray[i].iProduceFoodHour_Cur, m_value2 = (ulong)kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
										break;
								case	5:
										kArrayList_Sort.Add(new AutoSortunitClass_ulong() { m_value = kDef.kCatArray[i].iProduceCoinHour_Cur, m_value2 = (ulong)kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
										break;
								case	6:
										kArrayList_Sort.Add(new AutoSortunitClass() { m_value = kDef.kCatArray[i].iGrade, m_value2 = kDef.kCatArray[i].iLevel, m_Catslot = kDef.kCatArray[i]});
										break;
								}
						}
				}
				
				// Modes 4 and 5 hold only ulong records, which the int comparers cannot cast, so
				// they need the ulong comparer.
				if(_SortMode == 4
				|| _SortMode == 5)
				{
					if(kArrayList_Sort.Count > 0)
					{
							kArrayList_Sort.Sort(new AutoSortunitClassCompare_ulong());
							
							int iCount = 0;
							
							foreach(AutoSortunitClass_ulong node in kArrayList_Sort)
							{
											kArrayList.Add(node.m_Catslot);
									iCount ++;
									
									// Stops once GetCatCount cats are taken; a count of 5 keeps
									// the first five even if more owned entries exist.
									if(iCount >= iGetCatCount)
											break;
							}
					}
				}
				else
				{
					if(_SortMode2 == 1)
					{
						if(kArrayList_Sort.Count > 0)
						{
								kArrayList_Sort.Sort(new AutoSortunitClassCompare());
								
								int iCount = 0;
								
								foreach(AutoSortunitClass node in kArrayList_Sort)
								{
												kArrayList.Add(node.m_Catslot);
										iCount ++;
										
										if(iCount >= iGetCatCount)
												break;
								}
						}
					}
					else
					{
						if(kArrayList_Sort.Count > 0)
						{
								kArrayList_Sort.Sort(new AutoSortunitClassCompare2());
								
								int iCount = 0;
								
								foreach(AutoSortunitClass node in kArrayList_Sort)
								{
										kArrayList.Add(node.m_Catslot);
										iCount ++;
										
										if(iCount >= iGetCatCount)
												break;
								}
						}
					}
				}
				
				return kArrayList;
		}
		#endregion

		/// <summary>
		/// Runs after Awake, so the seats and sort modes are already set when the first list is
		/// built.
		/// </summary>
		void Start()
    {
				CGame.kSndManager.PlayBGM(10511);
				
				SetEventGrid(0, iSortMode, iSortMode2);
    }
		

		#region			Event

		/// <summary>
		/// Stores the new mode and runs its one-time setup. Setup steps may call this again (Ready
		/// calls it with Play), so after a nested call iEventMode holds the innermost mode.
		/// </summary>
		void SetEventMode(int _mode)
	  {
	  	iEventMode = _mode;
	  		                    
	      switch(iEventMode)		//씬마다 처음에 설정해야되는 것들
	      {
	      case	iEventMode_Quest:
	      		SetEventMode_Quest();        	
	          break;
	                                     
	      case	iEventMode_Init:
	                SetEventMode_Init();              
	                break;
	                    
	      case	iEventMode_Ready:
	                SetEventMode_Ready();    
	                break;
	                    
	      case	iEventMode_Play:
	                SetEventMode_Play();                            
	          break;
	      
	      case	iEventMode_End:
	                SetEventMode_End();                                            
	          break;

	      case	iEventMode_Bonus:
	                SetEventMode_Bonus();                                            
	          break;

	      case	iEventMode_Result:
	                SetEventMode_Result();         
	          break;
	      }
	  }
	  
	  //-------------------------------------------------------
	  void UpdateEventMode()
	  {
	      switch(iEventMode)			//Update와 같이 계속되는 것 설정
	      {
	           
	      	case	iEventMode_Quest:
	                UpdateEventMode_Quest();
	          break;

	      	case	iEventMode_Init:
	                UpdateEventMode_Init();
	          break;

	      	case	iEventMode_Ready:
	                UpdateEventMode_Ready();
	          break;
	          
	      	case	iEventMode_Play:
	                UpdateEventMode_Play();      
	          break;
	      
	      	case	iEventMode_End:
	                UpdateEventMode_End();      
	          break;

	      	case	iEventMode_Bonus:
	                UpdateEventMode_Bonus();      
	          break;

	      	case	iEventMode_Result:
	                UpdateEventMode_Result();                                     
	          break;
	      }
	  }
		
		//---------------------------------------------------
		void SetEventMode_Quest()
		{
			// Hides the play panels and takes the stored quest for the current slot, or picks and
			// stores a new one when the stored id is 0. It then loads the quest row and fills the
			// popup; SetQuestPopup saves, so the pick survives leaving the scene.
			pot_obj.SetActive(false);
			score_obj.SetActive(false);
			damage_obj.SetActive(false);

			int iQuestIndex = 0;

			switch(CGame.iCurrentEventSlot)
			{
				case 1:
					if(kDef.iLoveQuestIndex_01 == 0)
					{
						kDef.iLoveQuestIndex_01 = QuestIDPick();
					}

					iQuestIndex = kDef.iLoveQuestIndex_01;
					break;
					
				case 2:
					if(kDef.iLoveQuestIndex_02 == 0)
					{
						kDef.iLoveQuestIndex_02 = QuestIDPick();
					}

					iQuestIndex = kDef.iLoveQuestIndex_02;
					break;
					
				case 3:
					if(kDef.iLoveQuestIndex_03 == 0)
					{
						kDef.iLoveQuestIndex_03 = QuestIDPick();
					}

					iQuestIndex = kDef.iLoveQuestIndex_03;
					break;
					
				case 4:
					if(kDef.iLoveQuestIndex_04 == 0)
					{
						kDef.iLoveQuestIndex_04 = QuestIDPick();
					}

					iQuestIndex = kDef.iLoveQuestIndex_04;
					break;
					
				case 5:
					if(kDef.iLoveQuestIndex_05 == 0)
					{
						kDef.iLoveQuestIndex_05 = QuestIDPick();
					}

					iQuestIndex = kDef.iLoveQuestIndex_05;
					break;
					
				case 6:
					if(kDef.iLoveQuestIndex_06 == 0)
					{
						kDef.iLoveQuestIndex_06 = QuestIDPick();
					}

					iQuestIndex = kDef.iLoveQuestIndex_06;
					break;
					
			}

			// A slot outside 1 to 6 leaves the id at 0 for this lookup.
			kQuestT = CGame.kTable.GetTableInfo_quest(iQuestIndex);

			SetQuestPopup();

		}
		/// <summary>
		/// Fills the quest popup from kQuestT and its reward item row. The reward name follows
		/// iLanguage 1, 2 or 3; any other value shows an empty name. The three tier lines replace
		/// {0} with the score level needed and {1} with the reward count. The grade sprite name is
		/// built from iMissionRarity, so 2 gives img_quest_grade_02.
		/// </summary>
		void SetQuestPopup()
		{
			popup_quest.SetActive(true);
			
			popup_bg_01.SetActive(false);
			popup_bg_02.SetActive(true);
			popup_bg.SetActive(true);

			bar_event_time.thumb.gameObject.SetActive(false);

			string _sName		= string.Empty;
			string _sDesc		= string.Empty;

			TableInfo_questitem kReward = CGame.kTable.GetTableInfo_questitem(kQuestT.iItemID);
			
			_sName				= CGame.GetText(400038);
			_sDesc				= CGame.GetText_QuestDesc(kQuestT.iID);
			
			text_name_quest.text	= _sName;
			text_desc_quest.text	= _sDesc;
			
			text_count_item.text	= CGame.GetText(400035) + kDef.GetCountProduct(kQuestT.iItemID).ToString();
			
			string _sReware				= string.Empty;
			
			if(kDef.iLanguage == 1)
			{
				_sReware 		= kReward.sNameKor;
			}
			else if(kDef.iLanguage == 2)
			{
				_sReware 		= kReward.sNameEng;
			}
			else if(kDef.iLanguage == 3)
			{
				_sReware 		= kReward.sNameJpn;
			}

			text_itemname_quest.text	= _sReware;
			
			img_grade_quest.spriteName	= "img_quest_grade_0" + kQuestT.iMissionRarity;
			img_grade_quest.MakePixelPerfect();

			quest_skill_list_01.FindChild("text_info").GetComponent<UILabel>().text = CGame.GetText(400042).Replace("{0}", kQuestT.iMissionQuality_01.ToString()).Replace("{1}", kQuestT.iOneStarReward.ToString());
			quest_skill_list_02.FindChild("text_info").GetComponent<UILabel>().text = CGame.GetText(400042).Replace("{0}", kQuestT.iMissionQuality_02.ToString()).Replace("{1}", kQuestT.iTwoStarReward.ToString());
			quest_skill_list_03.FindChild("text_info").GetComponent<UILabel>().text = CGame.GetText(400042).Replace("{0}", kQuestT.iMissionQuality_03.ToString()).Replace("{1}", kQuestT.iThreeStarReward.ToString());

			// Marks the reward when it is one of the three current quest-list items.
			if(ISQuestItem())
				img_quest_Item.SetActive(true);
			else
				img_quest_Item.SetActive(false);

			img_reward_item.spriteName		= kReward.sResource;

			img_item_quest.spriteName		= kReward.sResource;
			img_item_quest.spriteName		= kReward.sResource;
			img_item_quest.spriteName		= kReward.sResource;


			// Persists the quest id that SetEventMode_Quest stored.
			kDef.SaveDatabase();
		}


		/// <summary>
		/// True when the quest reward matches any of the three items in CGame.kQuestListT.
		/// </summary>
		bool ISQuestItem()
		{
			bool _bQuest = false;

			if(CGame.kQuestListT.iQuestItem_01 == kQuestT.iItemID)
			{
				_bQuest = true;
			}
			else if(CGame.kQuestListT.iQuestItem_02 == kQuestT.iItemID)
			{
				_bQuest = true;
			}
			else if(CGame.kQuestListT.iQuestItem_03 == kQuestT.iItemID)
			{
				_bQuest = true;
			}

			return _bQuest;
		}

		/// <summary>
		/// Hides the quest popup and its backgrounds when round setup begins.
		/// </summary>
		void QuestPopup_Close()
		{
			popup_quest.SetActive(false);		
			popup_bg_01.SetActive(false);
			popup_bg_02.SetActive(false);
			popup_bg.SetActive(false);
		}
		
		void Invoke_btn_quest_start(GameObject kGo)
		{
			SetEventMode(iEventMode_Init);
		}

		void Invoke_btn_quest_request(GameObject kGo)
		{
			// A re-roll is allowed once per scene; the ad callback does the actual work.
			if(bRefreesh)
				return;

			CGame.kAdshelper.ShowRewardedAd(Callback_AD_Quest_refresh);
		}

		/// <summary>
		/// Clears this slot's stored quest and reruns the quest setup directly. kQuestT still holds
		/// the quest on screen, so QuestIDPick avoids picking it again, and iEventMode stays Quest.
		/// </summary>
		void Callback_AD_Quest_refresh()
		{
			btn_reset_quest.SetActive(false);
			bRefreesh = true;
			
			switch(CGame.iCurrentEventSlot)
			{
			case 1:
				kDef.iLoveQuestIndex_01 = 0;
				break;
			case 2:
				kDef.iLoveQuestIndex_02 = 0;
				break;
			case 3:
				kDef.iLoveQuestIndex_03 = 0;
				break;
			case 4:
				kDef.iLoveQuestIndex_04 = 0;
				break;
			case 5:
				kDef.iLoveQuestIndex_05 = 0;
				break;
			case 6:
				kDef.iLoveQuestIndex_06 = 0;
				break;
			}

			SetEventMode_Quest();
		}

		/// <summary>
		/// Picks a quest id for the slot's cat. The grade is divided by 4 with integer division to
		/// choose a table band: grade 5 gives band 1 and the array for 100000. A roll of 0 to 100
		/// is matched against running totals of fSelectPer times 100. Weights 0.5, 0.3 and 0.2 give
		/// totals 50, 80 and 100, so a roll of 65 picks the second quest. If the totals never reach
		/// the roll, the id stays 0.
		/// </summary>
		int QuestIDPick()
		{
			CatSlot kCat	= null;

			switch(CGame.iCurrentEventSlot)
			{
			case 1:
				kCat		= kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[0]);
				break;
			case 2:
				kCat		= kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[2]);
				break;
			case 3:
				kCat		= kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[4]);
				break;
			case 4:
				kCat		= kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[6]);
				break;
			case 5:
				kCat		= kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[8]);
				break;
			case 6:
				kCat		= kDef.FindCatSlot(CGame.Find_RoomArray(5).iUserCatID[10]);
				break;
			}
			
			// The slot's room seat must hold a cat, because kCat is dereferenced here.
			int	iRare = (kCat.iGrade / 4);
			
			int iQuestIndex = 0;
			
			TableInfo_quest[]		kQuestArray		= CGame.kTable.GetTableInfo_quest_array(iRare * 100000);
			int iRand			= UnityEngine.Random.Range(0, 101);
			
			float fFollowPer	= 0.0f;
			
			for(int i = 0; i < kQuestArray.Length; i++)
			{
				fFollowPer	= fFollowPer + (kQuestArray[i].fSelectPer * 100);
				
				if(iRand <= fFollowPer)
				{
					iQuestIndex	= kQuestArray[i].iID;
					break;
				}
			}

			// kQuestT is already set only when a quest is being re-rolled. Picking again until the
			// id differs keeps a refresh from returning the quest already shown; a band of one
			// quest has no other to pick.
			if(kQuestT != null && kQuestArray.Length > 1)
			{
				int iRand_2 = 0;

				if(kQuestT.iID == iQuestIndex)
				{
					while(true)
					{
						iRand_2 = QuestIDPick();
						
						if(iRand_2 != kQuestT.iID)
						{
							iQuestIndex = iRand_2;
							break;
						}
					}
				}
			}


			return iQuestIndex;
		}

		//---------------------------------------------------
		void SetEventMode_Init()
    {
						// Prepares a fresh round. It opens the seat and list UI, empties all
						// seats, clears stock and score, and points the contest row at the quest
						// id plus one with iEventScorePrev at 0. It then auto-fills the seats and
						// tries to start. When all three seats fill, Ready and Play follow within
						// this same call; otherwise the player finishes seating by dragging.
						kWait_obj.SetActive(true);
						UI_Main.SetActive(true);
						UI_Select.SetActive(true);

						kCatLeft		= null;
						kCatRight		= null;
						kCatCenter		= null;

						SetInitDisplay();

						img_pupkin.spriteName	= "img_event_pumpkin_01";

						iProduct_Coin = 0;
						iProduct_Food = 0;
						iEventScore = 0;
						iConTestID	= kQuestT.iID + 1;
						kContestT		= CGame.kTable.GetTableInfo_contest(iConTestID);
						iEventScorePrev = 0;
						
						// The best label shows the saved best score level, which
						// SetEventMode_Result updates.
						text_best_score.text = "BEST : " + CGame.ConvertToString(kDef.MaxContestScore);

						// The large result cat stays hidden until SetEventMode_Result.
						kCatBig.gameObject.SetActive(false);
            
						SetProductDisplay();

						QuestPopup_Close();

						// Ready reloads the row and sets this again, so both agree on the first
						// threshold.
						iEventSocreMax = kContestT.iRequireScore;
						
						Invoke_btn_auto(null);
						Invoke_btn_start(null);
    }

		/// <summary>
		/// Side cats produce while play runs. Each second, the left cat's iProduceFoodHour_Cur is
		/// added to fruit and the right cat's iProduceCoinHour_Cur to coins, with both rates read
		/// once at the start. Rates of 40 and 25 give 400 fruit and 250 coins after ten ticks. The
		/// loop checks bPlayMode only after paying, so the tick in which play ends still pays out.
		/// Both side seats must be filled.
		/// </summary>
		IEnumerator Coroutine_CatWork()
		{
				ulong fruit_output_per_sec = kCatLeft.iProduceFoodHour_Cur;
				ulong coin_output_per_sec = kCatRight.iProduceCoinHour_Cur;
				
				while(true)
				{
						kCatObj_Left.kAnimator.Play("event_carry");
						kCatObj_Left.kTail_Animator.Play("event_carry");
						
						kCatObj_Right.kAnimator.Play("event_carry");
						kCatObj_Right.kTail_Animator.Play("event_carry");
						
						yield return kWait_one;
						
						CGame.kSndManager.PlaySound(20506);
						
						iProduct_Coin += coin_output_per_sec;
						iProduct_Food += fruit_output_per_sec;

						SetProductDisplay();

						if(bPlayMode == false)
							break;
				}
		}

		/// <summary>
		/// Chooses basket sprites by stock measured in throw costs: below one cost the basket is
		/// empty, below 7 costs it is level 1, below 14 level 2, and otherwise level 3. With a cost
		/// of 66 and 500 coins, 500 passes 462 but not 924, giving coin level 2. While
		/// iUseFoodValue is still 0, no "below" test holds, so both baskets show level 3.
		/// </summary>
		void SetProductDisplay()
		{
				if(iProduct_Coin < iUseFoodValue)
				{
						img_coin.spriteName		= "img_event_basket_0";
				}
				else if(iProduct_Coin < iUseFoodValue * 7)
				{
						img_coin.spriteName		= "img_event_basket_coin_1";
				}
				else if(iProduct_Coin < iUseFoodValue * 14)
				{
						img_coin.spriteName		= "img_event_basket_coin_2";
				}
				else
				{
						img_coin.spriteName		= "img_event_basket_coin_3";
				}
				
				text_product_storage_fruit.text = CGame.ConvertToString(iProduct_Food);
				text_product_storage_coin.text	= CGame.ConvertToString(iProduct_Coin);
				
				if(iProduct_Food < iUseFoodValue)
				{
						img_fruit.spriteName		= "img_event_basket_0";
				}
				else if(iProduct_Food < iUseFoodValue * 7)
				{
						img_fruit.spriteName		= "img_event_basket_fruit_1";
				}
				else if(iProduct_Food < iUseFoodValue * 14)
				{
						img_fruit.spriteName		= "img_event_basket_fruit_2";
				}
				else
				{
						img_fruit.spriteName		= "img_event_basket_fruit_3";
				}
		}
		/// <summary>
		/// Runs the 30 s round after a 3 s lead-in that overlaps the start banner. Each 0.05 s tick
		/// it flips the fruit or coin turn when the turn timer runs out, updates the water sprite
		/// and guides, launches at most one pending throw, then advances the clocks and bars. Fever
		/// freezes the round and turn clocks, so a fever lengthens the round by its duration. When
		/// time runs out it waits 3 s, clears bPlayMode (which also ends Coroutine_CatWork) and
		/// enters End.
		/// </summary>
		IEnumerator Coroutine_CatPlay()
		{
				// Set before the first yield, so it is already true when SetEventMode_Play starts
				// Coroutine_CatWork right after this.
				bPlayMode = true;
				
				bool	bPlayBreak = false;
				
				WaitForSeconds kWait_sec = new WaitForSeconds(1.0f);
				WaitForSeconds kWait_Fail = new WaitForSeconds(CGame.kSysT.fTouchFailCoolTimeSec);
				
				float fMax_Time = fEvent_Time_Max;
				float fCure_Time = 0.0f;
				float fCure_Time_2 = fEvent_Time_Max;

				ulong iMax_Score = 0;
				ulong iCur_Score = 0;
				int iTurn_time = 0;
				fEvent_Time_Turn = 0;
				
				int iRand_turnTime = 0;

					yield return kWait_sec;
					yield return kWait_sec;
					yield return kWait_sec;

					bar_event_time.thumb.gameObject.SetActive(true);
					pot_obj.SetActive(true);
					score_obj.SetActive(true);
					damage_obj.SetActive(true);

				while(true)
				{
						if(fMax_Time > fCure_Time)
						{
								// The last 10 s of the round switch the pumpkin sprite.
								if((fMax_Time - fCure_Time) <= 10)
								{
										img_pupkin.spriteName	= "img_event_pumpkin_02";
								}
					
								// fCure_Time grows in 0.05 steps, so the 0.025 window normally
								// matches one tick near 27 s and plays the sound once.
								if(Mathf.Abs(fCure_Time - 27) < 0.025f)
								{
										CGame.kSndManager.PlaySound(20503);
								}

								// When the turn timer has expired outside fever, a whole-second
								// length between the system min and max change times is picked and
								// the turn flips. fEvent_Time_Turn starts at 0 and
								// bEvent_Turn_Fruit at false, so the first turn in a scene is
								// fruit; the bonus round keeps flipping from wherever the last
								// round left off.
								if(fEvent_Time_Turn <= 0 && bFever == false)
								{
										iRand_turnTime = Mathf.RoundToInt(UnityEngine.Random.Range(CGame.kSysT.fMinChangeTime,CGame.kSysT.fMaxChangeTime));
										
										fEvent_Time_Turn = iRand_turnTime;
										
										CGame.kSndManager.PlaySound(20504);
										
										if(bEvent_Turn_Fruit)
										{
												bEvent_Turn_Fruit = false;
										}
										else
										{
												bEvent_Turn_Fruit = true;
										}
								}
								
								if(bFever == true)
								{
									img_water.spriteName = "img_event_water_03";

									kGuide_fruit.SetActive(true);
									kGuide_coin.SetActive(true);									
								}
								else if(bEvent_Turn_Fruit == true)
								{
									img_water.spriteName = "img_event_water_01";

									kGuide_fruit.SetActive(true);
									kGuide_coin.SetActive(false);
								}
								else
								{
									img_water.spriteName = "img_event_water_02";

									kGuide_fruit.SetActive(false);
									kGuide_coin.SetActive(true);
								}
								

								// Consumes the request from the side buttons; the throw coroutine
								// then runs alongside this loop.
								if(bTouch)
								{
										if(bTouch_Fruit)
										{
												StartCoroutine(Coroutine_Touch_Fruit());
												bTouch = false;
										}
										else
										{
												StartCoroutine(Coroutine_Touch_Coin());
												bTouch = false;
										}
								}
								
								yield return kWait;
																
								// During fever the round and turn clocks hold, and the turn label
								// shows the fever seconds with one decimal, such as 1.7.
								if(bFever)
								{
										fEvent_Time_Turn = 0;
										text_time_turn.text	= fLeftFeverTime.ToString("0.0");                                             
								}
								else
								{										
									fCure_Time				+= 0.05f;
									fCure_Time_2			-= 0.05f;
									fEvent_Time_Turn			-= 0.05f;
									text_time_turn.text			= Mathf.RoundToInt(fEvent_Time_Turn).ToString();
								}
								// Whole seconds left, truncated: 12.96 shows 12.
								m_text_time_game.text		= ((int)fCure_Time_2).ToString();
								bar_event_time.value		= 1.0f - (fCure_Time / fEvent_Time_Max);
								// Progress inside the current level: a floor of 100, a target of
								// 300 and a score of 150 give 0.25.
								bar_potion.value			= (float)(iEventScore - iEventScorePrev) / (float)(iEventSocreMax - iEventScorePrev);
						}
						else
						{													
								m_text_time_game.text	= string.Empty;
								break;
						}
				}
				yield return kWait_sec;
	      
	      img_pupkin.spriteName = "img_event_pumpkin_03";
	      yield return kWait_sec;
	      yield return kWait_sec;
	      bPlayMode = false;
	      
	      // Falls through to End, which decides between Result and the continue offer.
	      SetEventMode(iEventMode_End); 
	}

		/// <summary>
		/// Updates the goal icon in the pot after a level change. It is hidden below the first
		/// mission threshold, shows goal 01 from the first threshold up to the second, goal 02 up
		/// to the third, and goal 03 at or above the third.
		/// </summary>
		void DisplayPotion()
		{
				if(kContestT.iScoreLevel < kQuestT.iMissionQuality_01)
				{
					img_goal_sprite.gameObject.SetActive(false);
				}
				else if(kContestT.iScoreLevel >= kQuestT.iMissionQuality_01
				&& kContestT.iScoreLevel < kQuestT.iMissionQuality_02)
				{
					img_goal_sprite.gameObject.SetActive(true);
					img_goal_sprite.spriteName = "img_icon_goal_01";
				}
				else if(kContestT.iScoreLevel < kQuestT.iMissionQuality_03)
				{
						img_goal_sprite.spriteName = "img_icon_goal_02";
				}
				else if(kContestT.iScoreLevel >= kQuestT.iMissionQuality_03)
				{
						img_goal_sprite.spriteName = "img_icon_goal_03";
				}
		}

		/// <summary>
		/// Resolves one fruit throw. In fever it costs nothing and always scores. Otherwise it
		/// needs iUseFoodValue fruit, paid at launch, and plays a fail sound when stock is short.
		/// The outcome is decided after the 1 s flight, so the turn at landing counts, not the turn
		/// at launch. Each throw moves the level at most one row, even when the score passes
		/// several thresholds. The pooled effect is released 0.6 s later.
		/// </summary>
		IEnumerator Coroutine_Touch_Fruit()
		{
			if(bFever == true)
			{
					int iNum = FindActiveFalse_Fruit();
					
					fruit_grp[iNum].SetActive(true);
					
					yield return kWait_one;
					
					fruit_in_grp[iNum].startColor = CGame.HexToColor("CCFFFFF", 1.0f);
					
					fruit_label_grp[iNum].text = iThrow_Product_Value_Food.ToString();
					
					iEventScore = iEventScore + iThrow_Product_Value_Food;
					
					// Level up: the old target becomes the floor and the next contest row supplies
					// the new target, which keeps iEventScorePrev and iEventSocreMax on rows
					// iConTestID minus one and iConTestID.
					if(iEventScore >= iEventSocreMax)
					{
							iEventScorePrev = iEventSocreMax;
							iConTestID ++;
							kContestT = CGame.kTable.GetTableInfo_contest(iConTestID);							
							iEventSocreMax = kContestT.iRequireScore;

							CGame.kSndManager.PlaySound(20505);

							DisplayPotion();
					}

					CGame.kSndManager.PlaySound(20501);
					
					yield return kWait_6;
					
					bFruit_Active[iNum] = false;
					fruit_grp[iNum].SetActive(false);
			}
			else
			{
					if(iUseFoodValue <= iProduct_Food)
					{
							iProduct_Food = iProduct_Food - iUseFoodValue;
							
							SetProductDisplay();
							
							int iNum = FindActiveFalse_Fruit();
							fruit_grp[iNum].SetActive(true);
							
							yield return kWait_one;
							
							// Fruit scores on a fruit turn. The particle tint follows the turn
							// rather than the outcome: red on fruit turns and yellow on coin
							// turns, for both fruit and coins.
							if(bEvent_Turn_Fruit == true)
							{
									fruit_in_grp[iNum].startColor = Color.red;
									
									fruit_label_grp[iNum].text = iThrow_Product_Value_Food.ToString();
									
									iEventScore += iThrow_Product_Value_Food;
									
									if(iEventScore >= iEventSocreMax)
									{
											iEventScorePrev = iEventSocreMax;
											iConTestID ++;
											
											// Random.Range with ints excludes 100, so the roll is
											// 0 to 99. With fFeverPer at 0.25 the test passes for
											// rolls 0 to 25, which is 26 rolls in 100. A fever is
											// rolled only on level-ups outside fever.
											int RandFever = UnityEngine.Random.Range(0,100);
											if(CGame.kSysT.fFeverPer*100 >= RandFever)
											{
												StartCoroutine(Coroutine_Fever());
											}

											
											kContestT = CGame.kTable.GetTableInfo_contest(iConTestID);
											
											iEventSocreMax = kContestT.iRequireScore;

											CGame.kSndManager.PlaySound(20505);
										
											DisplayPotion();
									}
									
									CGame.kSndManager.PlaySound(20501);
							}
							else
							{
									fruit_in_grp[iNum].startColor = Color.yellow;
									
									// A wrong-turn throw scores 0 and takes its value off the score.
									fruit_label_grp[iNum].text = "0";
									
									// A ulong cannot go negative, so a throw worth more than the
									// score sets it to 0 instead of subtracting.
									if(iEventScore < iThrow_Product_Value_Food)
									{
										iEventScore = 0;
									}
									else
									{
										iEventScore -= iThrow_Product_Value_Food;
										
										// When the score drops below the floor, the level steps
										// back one row: the old floor becomes the target,
										// iConTestID decreases, and the new floor is read from the
										// row below that, or set to 0 when no such row exists.
										// Take rows 11, 12 and 13 requiring 100, 250 and 400: at
										// row 13 with a score of 260, a throw of 30 leaves 230, so
										// the target becomes 250, the row becomes 12 and the floor
										// becomes 100.
										if(iEventScore < iEventScorePrev)
										{
											iEventSocreMax = iEventScorePrev;
											iConTestID --;
											kContestT = CGame.kTable.GetTableInfo_contest(iConTestID - 1);
											
											if(kContestT == null)
											{
												iEventScorePrev = 0;
											}
											else
											{
												iEventScorePrev = kContestT.iRequireScore;
											}
											
											// Reloads the current row after the lookup above
											// borrowed kContestT.
											kContestT = CGame.kTable.GetTableInfo_contest(iConTestID);
											
											DisplayPotion();
										}
									}
									CGame.kSndManager.PlaySound(20502);
							}
							
							yield return kWait_6;
							
							// Frees the pool entry for the next throw.
							bFruit_Active[iNum] = false;
							fruit_grp[iNum].SetActive(false);
					}
					else
					{
							// Not enough fruit: no throw is made, only the fail sound plays.
							CGame.kSndManager.PlaySound(20512);
					}
			}
		}
		
		/// <summary>
		/// Returns the first free fruit pool index and marks it used. When every entry is busy it
		/// logs and returns 0, so the new throw shares entry 0 with the throw already using it.
		/// </summary>
		int FindActiveFalse_Fruit()
		{
			for(int i = 0; i < iFruit_max; i++)
			{
					if(bFruit_Active[i] == false)
					{
							bFruit_Active[i] = true;
							return i;
					}
			}
			
			print("NeedMoreFruit");
			return 0;
		}
		
		/// <summary>
		/// Coin pool version of the search above, with the same fallback to entry 0.
		/// </summary>
		int FindActiveFalse_Coin()
		{
			for(int i = 0; i < iCoin_max; i++)
			{
					if(bCoin_Active[i] == false)
					{
							bCoin_Active[i] = true;
							return i;
					}
			}
			
			print("NeedMoreCoin");
			return 0;
		}
		
		
		/// <summary>
		/// Coin mirror of Coroutine_Touch_Fruit. Coins are paid from the coin stock at the same
		/// iUseFoodValue cost, and they score on coin turns and lose points on fruit turns, with
		/// the same level stepping and fever roll.
		/// </summary>
		IEnumerator Coroutine_Touch_Coin()
		{
			if(bFever == true)
			{
					int iNum = FindActiveFalse_Coin();
					
					coin_grp[iNum].SetActive(true);
					
					yield return kWait_one;
					
					coin_in_grp[iNum].startColor = CGame.HexToColor("CCFFFFF", 1.0f);
					
					iEventScore = iEventScore + iThrow_Product_Value_Coin;
					
					coin_label_grp[iNum].text = iThrow_Product_Value_Coin.ToString();
					
					if(iEventScore >= iEventSocreMax)
					{
							iEventScorePrev = iEventSocreMax;
							iConTestID ++;
							kContestT = CGame.kTable.GetTableInfo_contest(iConTestID);
							
							iEventSocreMax = kContestT.iRequireScore;

							CGame.kSndManager.PlaySound(20505);
						
							DisplayPotion();
					}

					CGame.kSndManager.PlaySound(20501);
					
					yield return kWait_6;
					
					bCoin_Active[iNum] = false;
					coin_grp[iNum].SetActive(false);
			}
			else
			{
					if(iUseFoodValue <= iProduct_Coin)
					{
							iProduct_Coin = iProduct_Coin - iUseFoodValue;
							
							SetProductDisplay();
							
							int iNum = FindActiveFalse_Coin();
							coin_grp[iNum].SetActive(true);
							
							yield return kWait_one;
							
							if(bEvent_Turn_Fruit == true)
							{
									coin_in_grp[iNum].startColor = Color.red;
									coin_label_grp[iNum].text = "0";
									
									if(iEventScore < iThrow_Product_Value_Coin)
									{
										iEventScore = 0;
									}
									else
									{
										iEventScore -= iThrow_Product_Value_Coin;
										
										if(iEventScore < iEventScorePrev)
										{
											iEventSocreMax = iEventScorePrev;
											iConTestID --;
											kContestT = CGame.kTable.GetTableInfo_contest(iConTestID - 1);
											if(kContestT == null)
											{
												iEventScorePrev = 0;
											}
											else
											{
												iEventScorePrev = kContestT.iRequireScore;
											}
											
											kContestT = CGame.kTable.GetTableInfo_contest(iConTestID);
											
											DisplayPotion();
										}
									}
									
									CGame.kSndManager.PlaySound(20502);
							}
							else
							{
									coin_in_grp[iNum].startColor = Color.yellow;
									
									coin_label_grp[iNum].text = iThrow_Product_Value_Coin.ToString();
									
									iEventScore += iThrow_Product_Value_Coin;
									
									if(iEventScore >= iEventSocreMax)
									{
											iEventScorePrev = iEventSocreMax;
											iConTestID ++;
											
											int RandFever = UnityEngine.Random.Range(0,100);
											if(CGame.kSysT.fFeverPer*100 >= RandFever)
											{
												StartCoroutine(Coroutine_Fever());
											}


											kContestT = CGame.kTable.GetTableInfo_contest(iConTestID);
											
											iEventSocreMax = kContestT.iRequireScore;

											CGame.kSndManager.PlaySound(20505);
											
											DisplayPotion();
									}
									
									CGame.kSndManager.PlaySound(20501);
							}
							
							yield return kWait_6;
							
							bCoin_Active[iNum] = false;
							coin_grp[iNum].SetActive(false);
					}
					else
					{
							CGame.kSndManager.PlaySound(20512);
					}
			}
		}
		
		
		/// <summary>
		/// Sets the fever light on every fruit and coin pool entry. The loop runs to iFruit_max for
		/// both arrays, so the coin pool needs at least as many entries as the fruit pool.
		/// </summary>
		void FeverShootFxControl(bool bControl)
		{
				for(int i = 0; i < iFruit_max; i++)
				{
						fruit_grp_fever[i].SetActive(bControl);
						coin_grp_fever[i].SetActive(bControl);
				}
		}

		/// <summary>
		/// Runs one fever. It stops the BGM, shows the fever effects and counts in 0.1 s ticks
		/// until fFeverTime is reached, then resumes the BGM. The shown countdown starts at 3 and
		/// stops at 0 whatever fFeverTime is, so with fFeverTime 5 it reads 0.0 for the last 2 s.
		/// After the lights go off it waits one tick and leaves kFever_fx on if a new fever has
		/// begun meanwhile.
		/// </summary>
		IEnumerator Coroutine_Fever()
		{
				WaitForSeconds kWait_fever				= new WaitForSeconds(0.1f);
				
				float time								= 0.0f;
				
				bFever									= true;
				
				CGame.kSndManager.StopBGM();
				
				CGame.kSndManager.PlaySound(20507);
				
				kFever_fx.SetActive(true);
				
				FeverShootFxControl(true);
				
				fLeftFeverTime = 3.0f;
				
				while(true)
				{
						yield return kWait_fever;
						time += 0.1f;
						
						if(time >= CGame.kSysT.fFeverTime)
						{
								bFever = false;
								CGame.kSndManager.PlayBGM(10511);
								break;
						}
						
						if((3.0f - time) < 0.0f)
						{
								fLeftFeverTime = 0.0f;
						}
						else
						{
								fLeftFeverTime = 3.0f - time;
						}
				}
				
				FeverShootFxControl(false);
				
				yield return kWait_fever;
				
				if(bFever == true)
						yield break;
				
				kFever_fx.SetActive(false);
		}

		/// <summary>
		/// Fixes the round's numbers from the center cat. A fruit throw is worth its hourly food
		/// production and a coin throw its coin production. A throw costs 66% of the growth row's
		/// iTouchCostFood at the cat's level, truncated: 100 gives 66 and 10 gives 6. It then
		/// resets the level window to the row at iConTestID, starts the banner and moves straight
		/// on to Play.
		/// </summary>
		void SetEventMode_Ready()
    {
						UI_Select.SetActive(false);
						UI_Main.SetActive(true);

						iThrow_Product_Value_Coin = kCatCenter.iProduceCoinHour_Cur;
						iThrow_Product_Value_Food = kCatCenter.iProduceFoodHour_Cur;
						
						TableInfo_cat kCatInfo = CGame.kTable.GetTableInfo_cat(kCatCenter.iCatID);
						TableInfo_growth kGrowth = CGame.kTable.GetTableInfo_growth(kCatInfo.iGrowthID, kCatCenter.iLevel);
						
						iUseFoodValue = (ulong)System.Math.Truncate((double)((float)kGrowth.iTouchCostFood *0.66f));

						kContestT		= CGame.kTable.GetTableInfo_contest(iConTestID);
						iEventScorePrev 	= 0;
						iEventSocreMax  	= kContestT.iRequireScore;
						
						text_tap_damage_coin.text = CGame.ConvertToString(iThrow_Product_Value_Coin);
						text_tap_damage_fruit.text = CGame.ConvertToString(iThrow_Product_Value_Food);
						
						// The banner runs on its own while Play starts now; Play's 3 s lead-in
						// covers most of the 4 s banner.
						StartCoroutine(Coroutine_Ready());
						
						SetEventMode(iEventMode_Play);
    }

		/// <summary>
		/// Shows the start banner for 4 s.
		/// </summary>
		IEnumerator Coroutine_Ready()
		{
				start_obj.SetActive(true);
				yield return kWait_one;
				yield return kWait_one;
				yield return kWait_one;
				yield return kWait_one;
				start_obj.SetActive(false);
		}

		/// <summary>
		/// Starts a round only when none is running, so a second Play request during play is
		/// ignored. The waiting list is hidden during play.
		/// </summary>
		void SetEventMode_Play()
		{
				if(bPlayMode == false)
				{
						kWait_obj.SetActive(false);
						StartCoroutine(Coroutine_CatPlay());
						StartCoroutine(Coroutine_CatWork());
				}
		}
		
		/// <summary>
		/// Saves, hides the timer and pot, and skips the continue offer when the top threshold is
		/// already reached.
		/// </summary>
		void SetEventMode_End()
		{
			kDef.SaveDatabase();

			bar_event_time.thumb.gameObject.SetActive(false);
			pot_obj.SetActive(false);
			
			if(kQuestT.iMissionQuality_03 <= kContestT.iScoreLevel)
			{
				SetEventMode(iEventMode_Result);
			}
			else
			{
				SetContinuePopup();
			}
		}
		
	#region StagePopUp
		/// <summary>
		/// Accepting hides the popup and sets bContinue so the pending 3 s timer does not fire
		/// Result. The bonus round starts from the ad callback.
		/// </summary>
		void Invoke_btn_continue_yes(GameObject kGo)
		{
			bContinue = true;

			popup_continue.SetActive(false);
			popup_bg.SetActive(false);
			
			popup_bg_02.SetActive(false);
			popup_bg_01.SetActive(false);

			CGame.kAdshelper.ShowRewardedAd(CallbackAD_Continue);
		}

		void CallbackAD_Continue()
		{
			SetEventMode(iEventMode_Bonus);
		}

		/// <summary>
		/// Declining goes straight to Result, where setting bContinue also stops the timer.
		/// </summary>
		void Invoke_btn_continue_no(GameObject kGo)
		{
			SetEventMode(iEventMode_Result);

			popup_continue.SetActive(false);
			popup_bg.SetActive(false);
		}

		/// <summary>
		/// Shows the continue offer with the tier reached so far; a level between the first and
		/// second thresholds shows goal 01. The offer closes itself into Result after 3 s unless
		/// accepted. Only End opens it, and the bonus round ends in Result, so it appears at most
		/// once per round.
		/// </summary>
		void SetContinuePopup()
		{
			popup_continue.SetActive(true);
			popup_grp.SetActive(true);

			popup_bg.SetActive(true);
			popup_bg_02.SetActive(false);
			popup_bg_01.SetActive(true);
			
			if(kContestT.iScoreLevel < kQuestT.iMissionQuality_01)
			{
				img_goal_continue.spriteName	= "img_icon_goal_fail";
			}
			else if(kContestT.iScoreLevel < kQuestT.iMissionQuality_02)
			{
				img_goal_continue.spriteName	= "img_icon_goal_01";
			}
			else if(kContestT.iScoreLevel < kQuestT.iMissionQuality_03)
			{
				img_goal_continue.spriteName	= "img_icon_goal_02";
			}

			StartCoroutine(Coroutine_continue_timer());
		}

		IEnumerator Coroutine_continue_timer()
		{
			yield return new WaitForSeconds(3);

			if(bContinue)
				yield break;

			SetEventMode(iEventMode_Result);
		}


	#endregion
  
  	//-------------------------------------------------------
      void SetEventMode_Bonus()  
      {
				// Bonus round after the continue ad: the banner, a 10 s play loop and the side
				// cats' production run together. Stock, score and level carry over from the
				// finished round.
				StartCoroutine(Coroutine_Ready());
				
				StartCoroutine(Coroutine_Bonus_CatPlay());
				StartCoroutine(Coroutine_CatWork());
      }
      
      /// <summary>
      /// Same tick loop as Coroutine_CatPlay, but with a 10 s clock and no 27 s sound. Because the
      /// remaining time is never more than 10, the pumpkin shows its late sprite from the first
      /// tick. It ends in Result instead of End.
      /// </summary>
      IEnumerator Coroutine_Bonus_CatPlay()
		{
				bPlayMode = true;
				
				bool bPlayBreak = false;
				
				WaitForSeconds kWait_sec = new WaitForSeconds(1.0f);
				WaitForSeconds kWait_Fail = new WaitForSeconds(CGame.kSysT.fTouchFailCoolTimeSec);
				
				float fMax_Time		= 10.0f;
				float fCure_Time	= 0.0f;
				float fCure_Time_2 	= 10.0f;

				ulong iMax_Score = 0;
				ulong iCur_Score = 0;
				int iTurn_time = 0;
				fEvent_Time_Turn = 0;
				
				int iRand_turnTime = 0;
				
				yield return kWait_sec;
				yield return kWait_sec;
				yield return kWait_sec;
				
				bar_event_time.thumb.gameObject.SetActive(true);
				pot_obj.SetActive(true);
				score_obj.SetActive(true);
				damage_obj.SetActive(true);
				

				while(true)
				{
						if(fMax_Time > fCure_Time)
						{
								if((fMax_Time - fCure_Time) <= 10)
								{
										img_pupkin.spriteName	= "img_event_pumpkin_02";
								}
					
								if(fEvent_Time_Turn <= 0 && bFever == false)
								{
										iRand_turnTime = Mathf.RoundToInt(UnityEngine.Random.Range(CGame.kSysT.fMinChangeTime,CGame.kSysT.fMaxChangeTime));
										
										fEvent_Time_Turn = iRand_turnTime;
										
										CGame.kSndManager.PlaySound(20504);
										
										if(bEvent_Turn_Fruit)
										{
												bEvent_Turn_Fruit = false;
										}
										else
										{
												bEvent_Turn_Fruit = true;
										}
								}
								
								if(bFever == true)
								{
									img_water.spriteName = "img_event_water_03";

									kGuide_fruit.SetActive(true);
									kGuide_coin.SetActive(true);
								}
								else if(bEvent_Turn_Fruit == true)
								{
									img_water.spriteName = "img_event_water_01";

									kGuide_fruit.SetActive(true);
									kGuide_coin.SetActive(false);
								}
								else
								{
									img_water.spriteName = "img_event_water_02";

									kGuide_fruit.SetActive(false);
									kGuide_coin.SetActive(true);
								}
								

								if(bTouch)
								{
										if(bTouch_Fruit)
										{
												StartCoroutine(Coroutine_Touch_Fruit());
												bTouch = false;
										}
										else
										{
												StartCoroutine(Coroutine_Touch_Coin());
												bTouch = false;
										}
								}
								
								yield return kWait;
																
								if(bFever)
								{
										fEvent_Time_Turn = 0;
										text_time_turn.text	= fLeftFeverTime.ToString("0.0");                                             
								}
								else
								{										
										fCure_Time				+= 0.05f;
										fEvent_Time_Turn			-= 0.05f;
										fCure_Time_2			-= 0.05f;
										text_time_turn.text			= Mathf.RoundToInt(fEvent_Time_Turn).ToString();
								}
								
								m_text_time_game.text		= ((int)fCure_Time_2).ToString();
								bar_event_time.value		= 1.0f - (fCure_Time / fMax_Time);
								bar_potion.value			= (float)(iEventScore - iEventScorePrev) / (float)(iEventSocreMax - iEventScorePrev);
						}
						else
						{														
								m_text_time_game.text	= string.Empty;
								break;
						}
				}
				yield return kWait_sec;
	      
	      img_pupkin.spriteName			= "img_event_pumpkin_03";
	      yield return kWait_sec;
	      yield return kWait_sec;
	      bPlayMode = false;
	      
	      SetEventMode(iEventMode_Result);
		}
      
    
		/// <summary>
		/// Shows the result popup. The best record is the highest score level reached, not
		/// iEventScore, and the best badge appears only for a new record. The large cat plays
		/// success from the first threshold up, and the texts and icons follow the tier. The item
		/// count shown is 0 or the matching star reward; the reward itself is granted later in
		/// Invoke_btn_finish_x.
		/// </summary>
		void SetEventMode_Result()
		{

		// Also stops a pending continue timer from calling Result again.
		bContinue			= true;


			if(kContestT.iScoreLevel > kDef.MaxContestScore)
			{
				kDef.MaxContestScore = kContestT.iScoreLevel;
				img_best_finish.SetActive(true);
			}	
			else
			{
				img_best_finish.SetActive(false);
			}


			popup_continue.SetActive(false);

			bar_event_time.thumb.gameObject.SetActive(false);
			pot_obj.SetActive(false);
			
			kpopup_parent_ani.Play("popup_on");

			kAniCatBig.Play("cat_big_on");

			kCatBig.SetCatSlot(kCatCenter);
			kCatBig.gameObject.SetActive(true);
			kCatBig.SetDisPlayCat_Big();

			popup_grp.SetActive(true);
			popup_finish.SetActive(true);
			popup_bg.SetActive(true);

			popup_bg_02.SetActive(true);
			popup_bg_01.SetActive(false);

			string	sRewardname = string.Empty;
			
			string	sResultname = string.Empty;
			string	sResult1 = string.Empty;
			string	sResult2 = string.Empty;
			
			TableInfo_questitem kReward = CGame.kTable.GetTableInfo_questitem(kQuestT.iItemID);
			TableInfo_cat kCatInfo = CGame.kTable.GetTableInfo_cat(kCatCenter.iCatID);
			
			img_item_finish.spriteName = kReward.sResource;

			if(kQuestT.iMissionQuality_01 <= kContestT.iScoreLevel)
			{
						kCatBig.AnimationPlayNoDummy("event_success");
			}
			else
			{
				kCatBig.AnimationPlayNoDummy("event_fail");
			}
			
			if(kDef.iLanguage == 1)
			{
				text_rewarditem.text		= kReward.sNameKor;
			}
			else if(kDef.iLanguage == 2)
			{
				text_rewarditem.text		= kReward.sNameEng;
			}
			else if(kDef.iLanguage == 3)
			{
				text_rewarditem.text		= kReward.sNameJpn;
			}
			
			text_best_score_finish.text = CGame.GetText(400049).Replace("{0}", kDef.MaxContestScore.ToString());

			if(kContestT.iScoreLevel < kQuestT.iMissionQuality_01)
			{
					CGame.kSndManager.PlaySound(20510);
					
					img_result_finish.spriteName		= "img_event_text_fail";
					img_result_finish.MakePixelPerfect();

					text_count_item_finish.text = "0";

					img_rank_finish.spriteName			= "img_icon_goal_fail";
					text_count_score_finish.text		= kContestT.iScoreLevel.ToString();
			}
			else if(kContestT.iScoreLevel < kQuestT.iMissionQuality_02)
			{
					CGame.kSndManager.PlaySound(20110);
					
					img_result_finish.spriteName		= "img_event_text_success";
					img_result_finish.MakePixelPerfect();

					text_count_item_finish.text = "x" + kQuestT.iOneStarReward.ToString();

					img_rank_finish.spriteName			= "img_icon_goal_01";
					text_count_score_finish.text		= kContestT.iScoreLevel.ToString();
			}
			else if(kContestT.iScoreLevel < kQuestT.iMissionQuality_03)
			{
					CGame.kSndManager.PlaySound(20110);
					
					img_result_finish.spriteName		= "img_event_text_success";
					img_result_finish.MakePixelPerfect();

					text_count_item_finish.text = "x" + kQuestT.iTwoStarReward.ToString();

					img_rank_finish.spriteName			= "img_icon_goal_02";
					text_count_score_finish.text		= kContestT.iScoreLevel.ToString();
			}
			else if(kContestT.iScoreLevel >= kQuestT.iMissionQuality_03)
			{
					CGame.kSndManager.PlaySound(20110);
					
					img_result_finish.spriteName		= "img_event_text_success";
					img_result_finish.MakePixelPerfect();

					text_count_item_finish.text = "x" + kQuestT.iThreeStarReward.ToString();

					img_rank_finish.spriteName			= "img_icon_goal_03";
					text_count_score_finish.text		= kContestT.iScoreLevel.ToString();
			}

			kDef.SaveDatabase();
		}
    #endregion
    #region			Input
    
    /// <summary>
    /// Feeds each touch to DoRayCast by phase: began maps to Down, moved to Move, and ended or
    /// canceled to Up.
    /// </summary>
    void InputTouch()
    {
        int count = Input.touchCount;
        
        for (int i = 0; i < count; i++)
        {
            touch = Input.GetTouch(i);
            
            if(touch.phase == TouchPhase.Began)
	          {
	                DoRayCast(touch.position, StatInput.Down);
	          }
	
	          if (touch.phase == TouchPhase.Moved)
	          {
	                DoRayCast (Input.mousePosition, StatInput.Move);
	          }
	
	          if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
	          {
	                DoRayCast (Input.mousePosition, StatInput.Up);
	          }
        }
    }
    /// <summary>
    /// Mouse version: button 0 pressed, held (every frame) and released map to Down, Move and Up,
    /// so a single frame can send both Down and Move.
    /// </summary>
    void InpuMouse()
    {
        if(Input.GetMouseButtonDown(0))
        {
            DoRayCast(Input.mousePosition, StatInput.Down);
        }

        if (Input.GetMouseButton(0))
        {
            DoRayCast (Input.mousePosition, StatInput.Move);
        }

        if (Input.GetMouseButtonUp(0))
        {
            DoRayCast (Input.mousePosition, StatInput.Up);
        }
    }

    /// <summary>
    /// Casts a ray from TouchCamera. On a hit, only Move acts, passing the hit point to CatDrag so
    /// the held cat follows the pointer; Down and Up do nothing here. Nothing happens when the ray
    /// hits no collider.
    /// </summary>
    void DoRayCast(Vector3 position, StatInput statInput)
    {
				if(Camera_00 == null)
					return;

				ray = TouchCamera.ScreenPointToRay(position);
				
				if (Physics.Raycast(ray, out hit))
				{
						switch (statInput)
						{
						case StatInput.Down:
								break;
								
						case StatInput.Move:
								CGameManager.Instance.CatDrag(hit.point);
								break;

						case StatInput.Up:
								break;
						}
				}
    }

    #endregion
		
		void UpdateEventMode_Quest()
		{
		}
	  void UpdateEventMode_Init()
    {
				// Drag input is polled only while a list face is held, using touch on iPhone and
				// Android players and the mouse elsewhere.
				if(bPress_Touch_Cat)
        {
						if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
						{
	              InputTouch();
						}
						else
						{
				                InpuMouse();
						}
        }
    }
      
      void UpdateEventMode_Ready() 
      {
      }
            
      void UpdateEventMode_Play() 
      {
				// Refreshes the level and score labels every frame during play.
				text_level.text 	= kContestT.iScoreLevel.ToString();
				text_score.text 	= CGame.ConvertToString(iEventScore);

				if(kDef.MaxContestScore < kContestT.iScoreLevel)
				{
				}
      }
      
      void UpdateEventMode_End() 
      {
      }

      void UpdateEventMode_Bonus() 
      {
				// Same refresh during the bonus round.
				text_level.text 	= kContestT.iScoreLevel.ToString();
				text_score.text 	= CGame.ConvertToString(iEventScore);

				if(kDef.MaxContestScore < kContestT.iScoreLevel)
				{
				}
      }
      
      void UpdateEventMode_Result()
      {
      }
      
    void Update()
    {
          // Drives the per-frame step of the current mode.
          UpdateEventMode();
    }
}
