/*
 * Builds the main lobby's NGUI wiring and handles a first group of its clicks. InitLobbyUI walks
 * fixed child-name paths under nGui_Root, kTop, kWait_lobby, popup_grp, panel_01 and panel_02,
 * caches the widgets in fields of this partial class, and subscribes click handlers. The handlers
 * below share one pending-callback field, kVoidCallbackFunction: SetPopup_YesNo stores it and the
 * yes button runs it. That is how the cloud save and cloud load confirmations work. Other handlers
 * close popups through the same 0.9 s delayed bPopupDelay call, reset all saved data and quit, or
 * toggle and persist the music volume.
 */
using UnityEngine;

// 主場景的核心功能

public partial class _SceneMain : MonoBehaviour
{
	/// <summary>
	/// Each chained FindChild needs the named child to exist, because a missing name returns null
	/// and the next call on it throws. So nGui_Root, kTop, kWait_lobby, popup_grp, panel_01,
	/// panel_02 and kDef must all be assigned before this runs. Several lookups also depend on
	/// earlier ones in this method, so reordering steps can break it.
	/// </summary>
	private void InitLobbyUI() // ---- 初始化按鈕邏輯 ----
	{
		// 尋找 UI Lobby
		UI_Main = nGui_Root.FindChild("UI_main");
		
		// 尋找主桌布
		bg_main_02 = UI_Main.FindChild("bg").FindChild("bg_02");
		
		// 主畫面 按鈕
		btn_main_produce = UI_Main.FindChild("btn_produce").gameObject;
		// Every main button keeps its counter label at progress/ani/text_count. The enhance,
		// promote and explorer lookups follow the same path.
		text_produce_count = btn_main_produce.transform.FindChild("progress").FindChild("ani").FindChild("text_count").GetComponent<UILabel>();
		
		btn_main_enhance = UI_Main.FindChild("btn_enhance").gameObject;
		text_enhance_count = btn_main_enhance.transform.FindChild("progress").FindChild("ani").FindChild("text_count").GetComponent<UILabel>();
		
		btn_main_promote = UI_Main.FindChild("btn_promote").gameObject;
		text_promote_count = btn_main_promote.transform.FindChild("progress").FindChild("ani").FindChild("text_count").GetComponent<UILabel>();
		
		btn_main_explorer = UI_Main.FindChild("btn_explorer").gameObject;
				
		btn_ramp = UI_Main.FindChild("effect").FindChild("btn_ramp").gameObject;
		// Removing the handler before adding it leaves exactly one subscription even if
		// InitLobbyUI runs again, since removing an absent delegate does nothing in C#. Every pair
		// of -= and += below follows this rule.
		UIEventListener.Get(btn_ramp).onClick -= Invoke_event_btn;
		UIEventListener.Get(btn_ramp).onClick += Invoke_event_btn;

		// The bars come from progress/ani/bar_progress under the main buttons: love from promote,
		// cafe from enhance, under from explorer and grove from produce. They can only be read
		// here because all four buttons were resolved above.
		lobby_bar_love = btn_main_promote.transform.FindChild("progress").FindChild("ani").FindChild("bar_progress").GetComponent<UIProgressBar>();
		lobby_bar_cafe = btn_main_enhance.transform.FindChild("progress").FindChild("ani").FindChild("bar_progress").GetComponent<UIProgressBar>();
		lobby_bar_under = btn_main_explorer.transform.FindChild("progress").FindChild("ani").FindChild("bar_progress").GetComponent<UIProgressBar>();
		lobby_bar_grove = btn_main_produce.transform.FindChild("progress").FindChild("ani").FindChild("bar_progress").GetComponent<UIProgressBar>();
		
		text_explorer_count = btn_main_explorer.transform.FindChild("progress").FindChild("ani").FindChild("text_count").GetComponent<UILabel>();
		
		btn_reset = UI_Main.FindChild("btn_reset").gameObject;
		UIEventListener.Get(btn_reset).onClick -= Invoke_btn_reset;
		UIEventListener.Get(btn_reset).onClick += Invoke_btn_reset;

		// The resource and item labels live under kTop, not UI_Main, so kTop must already hold the
		// top bar object.
		text_food = kTop.transform.FindChild("resource").FindChild("text_fruit").GetComponent<UILabel>();
		text_coin = kTop.transform.FindChild("resource").FindChild("text_coin").GetComponent<UILabel>();
		text_cash = kTop.transform.FindChild("resource").FindChild("text_cash").GetComponent<UILabel>();
	
		// 設定一下字
		text_item_01 = kTop.transform.FindChild("item").FindChild("text_item_01").GetComponent<UILabel>();
		text_item_02 = kTop.transform.FindChild("item").FindChild("text_item_02").GetComponent<UILabel>();
		text_item_03 = kTop.transform.FindChild("item").FindChild("text_item_03").GetComponent<UILabel>();

		// 設定一下最上面的按鈕
		btn_exit = kTop.transform.FindChild("btn_x").gameObject;
		btn_help = kTop.transform.FindChild("btn_help").gameObject;		

		// 留下的貓貓清單的 超大 插件
		WaitFaceCatClone = kWait_lobby.transform.FindChild("pos_list").FindChild("list").FindChild("face_cat").gameObject;
		WaitScroll_lobby = kWait_lobby.transform.FindChild("pos_list").FindChild ("list").FindChild ("scroll").GetComponent<UIScrollView>();
		// The grid is taken from the scroll view's own transform, so it must be a direct child
		// named grid.
		Wait_Grid_lobby = WaitScroll_lobby.transform.FindChild("grid").GetComponent<UIGrid>();

		// 業羅畫面內的按鈕
		lobby_btn_grp = kTop.transform.FindChild("lobby").gameObject;
		btn_lobby_option = lobby_btn_grp.transform.FindChild("btn_option").gameObject;
		btn_lobby_board = lobby_btn_grp.transform.FindChild("btn_board").gameObject;
		
		btn_lobby_goal = lobby_btn_grp.transform.FindChild("btn_goal").gameObject;
		
		// The comic button is a child of lobby_btn_grp. Its handler and the option, board and goal
		// handlers are only subscribed after all four objects have been resolved.
		btn_comic = lobby_btn_grp.transform.FindChild("m_btn_comic").gameObject;
		UIEventListener.Get(btn_comic).onClick -= Invoke_btn_comic;
		UIEventListener.Get(btn_comic).onClick += Invoke_btn_comic;
		
		UIEventListener.Get(btn_lobby_option).onClick -= Invoke_btn_option;
		UIEventListener.Get(btn_lobby_option).onClick += Invoke_btn_option;
		
		UIEventListener.Get(btn_lobby_board).onClick -= Invoke_btn_board;
		UIEventListener.Get(btn_lobby_board).onClick += Invoke_btn_board;
		
		UIEventListener.Get(btn_lobby_goal).onClick -= Invoke_btn_goal;
		UIEventListener.Get(btn_lobby_goal).onClick += Invoke_btn_goal;
		
		// 刷新試試能不能投胎?
		btn_scout_refresh = UI_Main.FindChild("btn_refresh").gameObject; // 刷新試試能不能投胎?
		UIEventListener.Get(btn_scout_refresh).onClick -= Invoke_btn_refresh_scout;
		UIEventListener.Get(btn_scout_refresh).onClick += Invoke_btn_refresh_scout;

		// 三個新的喵貓貓按鈕
		btn_new_01 = 		UI_Main.FindChild("btn_new_01").FindChild("img_box").gameObject;
		btn_new_02 = 		UI_Main.FindChild("btn_new_02").FindChild("img_box").gameObject;
		btn_new_03 = 		UI_Main.FindChild("btn_new_03").FindChild("img_box").gameObject;
		btn_new_shadow_01 = UI_Main.FindChild("btn_new_01").FindChild("img_shadow").gameObject;
		btn_new_shadow_02 = UI_Main.FindChild("btn_new_02").FindChild("img_shadow").gameObject;
		btn_new_shadow_03 = UI_Main.FindChild("btn_new_03").FindChild("img_shadow").gameObject;
		
		btn_new_01_texture = btn_new_01.GetComponent<UISprite>();
		btn_new_02_texture = btn_new_02.GetComponent<UISprite>();
		btn_new_03_texture = btn_new_03.GetComponent<UISprite>();
		
		UIEventListener.Get(btn_new_01).onClick -= Invoke_btn_new_01;
		UIEventListener.Get(btn_new_01).onClick += Invoke_btn_new_01;
		UIEventListener.Get(btn_new_02).onClick -= Invoke_btn_new_02;
		UIEventListener.Get(btn_new_02).onClick += Invoke_btn_new_02;
		UIEventListener.Get(btn_new_03).onClick -= Invoke_btn_new_03;
		UIEventListener.Get(btn_new_03).onClick += Invoke_btn_new_03;
		
		// 斗內按鈕
		btn_plus = kTop.transform.FindChild("resource").FindChild("btn_plus").gameObject;
		UIEventListener.Get(btn_plus).onClick -= Invoke_btn_plus;
		UIEventListener.Get(btn_plus).onClick += Invoke_btn_plus;
		
		// 黑熊貓的Add 列表
		btn_add = WaitFaceCatClone.transform.parent.FindChild("btn_slot").gameObject;
		text_add = btn_add.transform.FindChild("text_count").GetComponent<UILabel>();

		UIEventListener.Get(btn_add).onClick -= Invoke_btn_add;
		UIEventListener.Get(btn_add).onClick += Invoke_btn_add;

		//auto add
		btn_auto = WaitFaceCatClone.transform.parent.FindChild ("btn_auto").gameObject;
		UIEventListener.Get (btn_auto).onClick -= Invoke_btn_auto;
		UIEventListener.Get (btn_auto).onClick += Invoke_btn_auto;
		
		//自動補貨
		img_btn_auto_lock = btn_auto.transform.FindChild("img_lock").gameObject;

		// 貓列排序按鈕
		btn_list_lobby_up = kWait_lobby.transform.FindChild("pos_list").FindChild("list").FindChild("btn_tap_cat").gameObject;
		// sort_01 keeps three child objects (star icon, level text, new text), and sort_02 keeps
		// the down and up images. They are cached as GameObjects so they can be switched on and
		// off without another lookup.
		btn_list_lobby_sort_01 = kWait_lobby.transform.FindChild("pos_list").FindChild("list").FindChild("btn_sort_01").gameObject;
		sort_01_img_01 = btn_list_lobby_sort_01.transform.FindChild("img_icon_star").gameObject;
		sort_01_img_02 = btn_list_lobby_sort_01.transform.FindChild("text_lv").gameObject;
		sort_01_img_03 = btn_list_lobby_sort_01.transform.FindChild("text_new").gameObject;
		
		btn_list_lobby_sort_02 = kWait_lobby.transform.FindChild("pos_list").FindChild("list").FindChild("btn_sort_02").gameObject;
		sort_02_img_01 = btn_list_lobby_sort_02.transform.FindChild("img_dwon").gameObject; // 下
		sort_02_img_02 = btn_list_lobby_sort_02.transform.FindChild("img_up").gameObject; // 上
		
		UIEventListener.Get(btn_list_lobby_up).onClick -= Invoke_btn_list_lobby_up;
		UIEventListener.Get(btn_list_lobby_up).onClick += Invoke_btn_list_lobby_up;
		
		UIEventListener.Get(btn_list_lobby_sort_01).onClick -= Invoke_btn_list_lobby_sort_01;
		UIEventListener.Get(btn_list_lobby_sort_01).onClick += Invoke_btn_list_lobby_sort_01;
		
		UIEventListener.Get(btn_list_lobby_sort_02).onClick -= Invoke_btn_list_lobby_sort_02;
		UIEventListener.Get(btn_list_lobby_sort_02).onClick += Invoke_btn_list_lobby_sort_02;

		// 上方貓列的切換按
		building_grp = kTop.transform.FindChild("building").gameObject;
		building_text_hr = building_grp.transform.FindChild("text_name").GetComponent<UILabel>();

		building_btn_next = building_grp.transform.FindChild("btn_next").gameObject;
		building_btn_perv = building_grp.transform.FindChild("btn_previous").gameObject;
				
		// The current-room icon sits under the name label's transform, while the previous and next
		// icons sit under their buttons.
		img_icon_room = building_text_hr.transform.FindChild("img_icon").GetComponent<UISprite>();
		img_icon_prev_room = building_btn_perv.transform.FindChild("img_icon").GetComponent<UISprite>();
		img_icon_next_room = building_btn_next.transform.FindChild("img_icon").GetComponent<UISprite>();
		
		UIEventListener.Get(building_btn_next).onClick -= Invoke_btn_building_next;
		UIEventListener.Get(building_btn_next).onClick += Invoke_btn_building_next;
		
		UIEventListener.Get(building_btn_perv).onClick -= Invoke_btn_building_prev;
		UIEventListener.Get(building_btn_perv).onClick += Invoke_btn_building_prev;

		// The two floor arrows are plain images under kTop, but they get click handlers like
		// buttons.
		img_arrow_up = kTop.transform.FindChild("img_arrow_up").gameObject;
		UIEventListener.Get(img_arrow_up).onClick -= Invoke_btn_img_Arrow_up;
		UIEventListener.Get(img_arrow_up).onClick += Invoke_btn_img_Arrow_up;
		
		img_arrow_down = kTop.transform.FindChild("img_arrow_down").gameObject;
		UIEventListener.Get(img_arrow_down).onClick -= Invoke_btn_img_Arrow_down;
		UIEventListener.Get(img_arrow_down).onClick += Invoke_btn_img_Arrow_down;
		
		UIEventListener.Get(btn_main_produce).onClick -= Invoke_btn_main_produce;
		UIEventListener.Get(btn_main_produce).onClick += Invoke_btn_main_produce;
		UIEventListener.Get(btn_main_promote).onClick -= Invoke_btn_main_promote;
		UIEventListener.Get(btn_main_promote).onClick += Invoke_btn_main_promote;
		UIEventListener.Get(btn_main_enhance).onClick -= Invoke_btn_main_enhance;
		UIEventListener.Get(btn_main_enhance).onClick += Invoke_btn_main_enhance;
		UIEventListener.Get(btn_main_explorer).onClick -= Invoke_btn_main_explorer;
		UIEventListener.Get(btn_main_explorer).onClick += Invoke_btn_main_explorer;
		
		UIEventListener.Get(btn_exit).onClick -= Invoke_btn_exit;
		UIEventListener.Get(btn_exit).onClick += Invoke_btn_exit;
		
		UIEventListener.Get(btn_help).onClick -= Invoke_btn_help;
		UIEventListener.Get(btn_help).onClick += Invoke_btn_help;

		// ==============================================
		//          設定 超美麗的 Popup 彈跳清單
		// ==============================================

		popup_gift = popup_grp.FindChild("popup_gift").gameObject;
		// Each yes/no popup is resolved the same way: the popup root from popup_grp, then its
		// text_question label and its btn_yes and btn_no children.
		text_popup_gift_question = popup_gift.transform.FindChild("text_question").GetComponent<UILabel>();
		
		btn_popup_gift_yes = popup_gift.transform.FindChild("btn_yes").gameObject;
		UIEventListener.Get(btn_popup_gift_yes).onClick -= Invoke_btn_gift_yes;
		UIEventListener.Get(btn_popup_gift_yes).onClick += Invoke_btn_gift_yes;
		
		btn_popup_gift_no = popup_gift.transform.FindChild("btn_no").gameObject;
		UIEventListener.Get(btn_popup_gift_no).onClick -= Invoke_btn_gift_no;
		UIEventListener.Get(btn_popup_gift_no).onClick += Invoke_btn_gift_no;

		m_popup_levelup = popup_grp.FindChild("m_popup_levelup").gameObject;
		text_popup_levelup_question = m_popup_levelup.transform.FindChild("text_question").GetComponent<UILabel>();
				
		btn_popup_levelup_yes = m_popup_levelup.transform.FindChild("btn_yes").gameObject;
		UIEventListener.Get(btn_popup_levelup_yes).onClick -= Invoke_btn_levelup_yes;
		UIEventListener.Get(btn_popup_levelup_yes).onClick += Invoke_btn_levelup_yes;
		
		btn_popup_levelup_no = m_popup_levelup.transform.FindChild("btn_no").gameObject;
		UIEventListener.Get(btn_popup_levelup_no).onClick -= Invoke_btn_levelup_no;
		UIEventListener.Get(btn_popup_levelup_no).onClick += Invoke_btn_levelup_no;

		m_popup_review = popup_grp.FindChild("m_popup_review").gameObject;

		text_popup_review_question = m_popup_review.transform.FindChild("text_question").GetComponent<UILabel>();
				
		btn_popup_review_yes = m_popup_review.transform.FindChild("btn_yes").gameObject;
		UIEventListener.Get(btn_popup_review_yes).onClick -= Invoke_btn_review_yes;
		UIEventListener.Get(btn_popup_review_yes).onClick += Invoke_btn_review_yes;
		
		btn_popup_review_no = m_popup_review.transform.FindChild("btn_no").gameObject;
		UIEventListener.Get(btn_popup_review_no).onClick -= Invoke_btn_review_no;
		UIEventListener.Get(btn_popup_review_no).onClick += Invoke_btn_review_no;
		
		// 伸縮金額的 popup_shop :

		popup_shop = popup_grp.FindChild("popup_shop").gameObject;
		
		// The shop popup only gets a close handler here. Its list transform is cached for filling
		// in elsewhere.
		btn_popup_shop_x = popup_shop.transform.FindChild("btn_x").gameObject;
		UIEventListener.Get(btn_popup_shop_x).onClick -= Invoke_shop_close;
		UIEventListener.Get(btn_popup_shop_x).onClick += Invoke_shop_close;
		
		list_popup_shop = popup_shop.transform.FindChild("list");

		// 超美麗的 gift 系統:
		btn_gift_ani = panel_01.transform.FindChild("pos_top").transform.FindChild("gift").FindChild("ani").GetComponent<Animation>();
		// The gift button is a child of the Animation object on gift/ani, so btn_gift_ani has to
		// be resolved first.
		btn_gift = btn_gift_ani.transform.FindChild("btn_gift").gameObject;
		UIEventListener.Get(btn_gift).onClick -= Invoke_btn_gift;
		UIEventListener.Get(btn_gift).onClick += Invoke_btn_gift;
		
		kHelpBook = panel_02.FindChild("help").GetComponent<HelpBook>();
		
		kComicBook = panel_02.FindChild ("m_comic").GetComponent<m_ComicBook> ();

		// The wait list starts with bWaitListUp set to true. ListAni is the Animation on the
		// scroll view's parent, so WaitScroll_lobby must already be set.
		bWaitListUp = true;
		ListAni = WaitScroll_lobby.transform.parent.GetComponent<Animation>();
		
		popup_option = popup_grp.FindChild ("popup_option").gameObject;
		
		text_code_option = popup_option.transform.FindChild ("coupon").FindChild ("bg_coupon").FindChild ("text_code").GetComponent<UILabel> ();
		
		option_btn_x = popup_option.transform.FindChild ("btn_x").gameObject;
		UIEventListener.Get (option_btn_x).onClick -= Invoke_option_btn_x;
		UIEventListener.Get (option_btn_x).onClick += Invoke_option_btn_x;
		
		// The language, sound and BGM buttons are kept as UISprite rather than GameObject so their
		// spriteName can be changed, as Invoke_btn_bgm_option does for the sound buttons. Their
		// click handlers are attached to the sprite's gameObject.
		btn_kor_option = popup_option.transform.FindChild ("language").FindChild ("btn_kor").GetComponent<UISprite>();
		UIEventListener.Get (btn_kor_option.gameObject).onClick -= Invoke_btn_language_kor;
		UIEventListener.Get (btn_kor_option.gameObject).onClick += Invoke_btn_language_kor;

		btn_eng_option = popup_option.transform.FindChild ("language").FindChild ("btn_eng").GetComponent<UISprite>();
		UIEventListener.Get (btn_eng_option.gameObject).onClick -= Invoke_btn_language_eng;
		UIEventListener.Get (btn_eng_option.gameObject).onClick += Invoke_btn_language_eng;

		btn_jpn_option = popup_option.transform.FindChild ("language").FindChild ("btn_jp").GetComponent<UISprite>();
		UIEventListener.Get (btn_jpn_option.gameObject).onClick -= Invoke_btn_language_jpn;
		UIEventListener.Get (btn_jpn_option.gameObject).onClick += Invoke_btn_language_jpn;

		btn_reset_option = popup_option.transform.FindChild ("btn_reset").gameObject;
		UIEventListener.Get (btn_reset_option).onClick -= Invoke_btn_reset_option;
		UIEventListener.Get (btn_reset_option).onClick += Invoke_btn_reset_option;
		
		btn_code_option = popup_option.transform.FindChild ("coupon").FindChild ("btn_ok").gameObject;
		UIEventListener.Get (btn_code_option).onClick -= Invoke_btn_code_option;
		UIEventListener.Get (btn_code_option).onClick += Invoke_btn_code_option;
		
		btn_sound_option = popup_option.transform.FindChild ("sound").FindChild ("btn_sound").GetComponent<UISprite>();
		UIEventListener.Get (btn_sound_option.gameObject).onClick -= Invoke_btn_sound_option;
		UIEventListener.Get (btn_sound_option.gameObject).onClick += Invoke_btn_sound_option;
		
		btn_bgm_option = popup_option.transform.FindChild ("sound").FindChild ("btn_bgm").GetComponent<UISprite>();
		UIEventListener.Get (btn_bgm_option.gameObject).onClick -= Invoke_btn_bgm_option;
		UIEventListener.Get (btn_bgm_option.gameObject).onClick += Invoke_btn_bgm_option;
		
		btn_cloud_save = popup_option.transform.FindChild ("cloud").FindChild ("btn_save").gameObject;

		UIEventListener.Get (btn_cloud_save).onClick -= Invoke_btn_cloud_save;
		UIEventListener.Get (btn_cloud_save).onClick += Invoke_btn_cloud_save;
		
		btn_cloud_load = popup_option.transform.FindChild ("cloud").FindChild ("btn_load").gameObject;
		
		UIEventListener.Get (btn_cloud_load).onClick -= Invoke_btn_cloud_load;
		UIEventListener.Get (btn_cloud_load).onClick += Invoke_btn_cloud_load;
		
		btn_popup_option_test = popup_option.transform.FindChild ("cloud").FindChild ("m_btn_test").gameObject;

		// This button is bound straight to a method on kDef, not to a handler of this class, so
		// kDef must be non-null when this line runs.
		UIEventListener.Get (btn_popup_option_test).onClick -= kDef.TestLoadData;
		UIEventListener.Get (btn_popup_option_test).onClick += kDef.TestLoadData;

		// The reset confirmation popup is the object named popup_06. Its closing clip in
		// Invoke_btn_init_no is popup_off_active_06.
		popup_init = popup_grp.FindChild ("popup_06").gameObject;
		
		btn_yes_init = popup_init.transform.FindChild ("btn_yes").gameObject;
		UIEventListener.Get (btn_yes_init).onClick -= Invoke_btn_init_yes;
		UIEventListener.Get (btn_yes_init).onClick += Invoke_btn_init_yes;
		
		btn_no_init = popup_init.transform.FindChild ("btn_no").gameObject;
		UIEventListener.Get (btn_no_init).onClick -= Invoke_btn_init_no;
		UIEventListener.Get (btn_no_init).onClick += Invoke_btn_init_no;

		popup_yesno = popup_grp.FindChild ("popup_yesno").gameObject;
		
		// popup_yesno is the one shared confirmation dialog. Its yes and no handlers act on
		// whatever callback SetPopup_YesNo last stored.
		btn_yes_yesno = popup_yesno.transform.FindChild ("btn_yes").gameObject;
		UIEventListener.Get (btn_yes_yesno).onClick -= Invoke_btn_yes_yesno;
		UIEventListener.Get (btn_yes_yesno).onClick += Invoke_btn_yes_yesno;
		
		btn_no_yesno = popup_yesno.transform.FindChild ("btn_no").gameObject;
		UIEventListener.Get (btn_no_yesno).onClick -= Invoke_btn_no_yesno;
		UIEventListener.Get (btn_no_yesno).onClick += Invoke_btn_no_yesno;
		
		text_question_yesno = popup_yesno.transform.FindChild ("text_question").GetComponent <UILabel> ();

		// Quest popup setup runs last, after popup_grp and every other popup has been resolved.
		InitQuestPopup();
	}
	
	/// <summary>
	/// The clicked object is ignored, and each arrow just steps the floor view by one call.
	/// </summary>
	private void Invoke_btn_img_Arrow_up(GameObject kGo)
	{
		FloorStanceUp();
	}
	
	private void Invoke_btn_img_Arrow_down(GameObject kGo)
	{
		FloorStanceDown();
	}
	
	/// <summary>
	/// Opens the shared yes/no dialog. It clears the back-button callback, hides the caller's popup
	/// (for example popup_option) when one is passed, and plays popup_on. It then shows the dialog
	/// with popup_bg_02 hidden, stores _func and sets the question text. Only one callback is kept,
	/// so a second call before an answer replaces the first one.
	/// </summary>
	private void SetPopup_YesNo (GameObject kGo, string text, VoidCallbackFunction _func)
	{
		BackButtonManager.Instance.kVoidCallbackFunction = null;
		CGame.kSndManager.PlaySound (eSoundID.ePopup_01);
		if (kGo != null)
		{
			kGo.SetActive (false);
		}
		
		ani_popup.Play ("popup_on");
		
		popup_yesno.SetActive (true);
		popup_bg_02.SetActive (false);
		popup_bg.SetActive (true);
		popup_bg_01.SetActive (true);
		popup_black.SetActive (true);
		// This is the class field kVoidCallbackFunction, not the one on
		// BackButtonManager.Instance, which was cleared above.
		kVoidCallbackFunction = _func;
		text_question_yesno.text = text;
	}
	
	/// <summary>
	/// Runs the stored callback and then closes the dialog through the no handler, passing null
	/// because that handler ignores its argument. The field is not cleared afterwards, so the
	/// callback stays stored until the next SetPopup_YesNo. When no callback is stored, this
	/// handler closes nothing and only clears the back-button callback.
	/// </summary>
	private void Invoke_btn_yes_yesno (GameObject kGo)
	{
		CGame.kSndManager.PlaySound (eSoundID.ePopup_01);
		if (kVoidCallbackFunction != null)
		{
			kVoidCallbackFunction ();
			Invoke_btn_no_yesno (null);
		}
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	
	/// <summary>
	/// Closes the shared dialog by playing popup_off on both animations. bPopupDelay is run by name
	/// through MonoBehaviour.Invoke 0.9 s later, so the method name string must match exactly.
	/// </summary>
	private void Invoke_btn_no_yesno (GameObject kGo)
	{
		CGame.kSndManager.PlaySound (eSoundID.ePopup_03);
		ani_popup.Play ("popup_off");
		Invoke ("bPopupDelay", 0.9f);
		ani_popup_grp.Play ("popup_off_active_yesno");
		BackButtonManager.Instance.kVoidCallbackFunction = null;
		CGame.kSndManager.PlaySound (eSoundID.ePopup_05);
	}
	
	/// <summary>
	/// Uses the same closing sequence as the no button, but also resets bQuestPopup, bZoom and
	/// bPopup to false, which Invoke_btn_no_yesno leaves unchanged.
	/// </summary>
	private void NoCancelPopup()
	{
		CGame.kSndManager.PlaySound (eSoundID.ePopup_03);
		ani_popup.Play ("popup_off");
		Invoke ("bPopupDelay", 0.9f);
		ani_popup_grp.Play ("popup_off_active_yesno");
		CGame.kSndManager.PlaySound (eSoundID.ePopup_05);
		BackButtonManager.Instance.kVoidCallbackFunction = null;
		bQuestPopup = false;
		bZoom = false;
		bPopup = false;
	}
	
	/// <summary>
	/// Swaps the option popup for the reset popup with no animation or sound, unlike
	/// SetPopup_YesNo. The backgrounds are set the same way, with popup_bg_02 hidden.
	/// </summary>
	private void SetPopupInit()
	{
		popup_option.SetActive (false);
		popup_bg_02.SetActive (false);
		popup_init.SetActive (true);
		popup_bg.SetActive (true);
		popup_bg_01.SetActive (true);
		popup_black.SetActive (true);
	}
	
	/// <summary>
	/// Full reset: removes the EventCheckPrefs PlayerPrefs key if it is present, reinitialises the
	/// database through kDef, saves that fresh state and quits. The popup is never closed because
	/// the application exits. In the Unity editor, Application.Quit has no effect.
	/// </summary>
	private void Invoke_btn_init_yes (GameObject kGo)
	{
		if (PlayerPrefs.HasKey("EventCheckPrefs"))
		{
			PlayerPrefs.DeleteKey("EventCheckPrefs");
		}

		kDef.InitDatabase ();
		kDef.SaveDatabase ();		
		Application.Quit();
	}
	
	/// <summary>
	/// Closes the reset popup with its own clip, popup_off_active_06, and the same 0.9 s delayed
	/// bPopupDelay call.
	/// </summary>
	private void Invoke_btn_init_no (GameObject kGo)
	{
		CGame.kSndManager.PlaySound (eSoundID.ePopup_03);
		ani_popup.Play ("popup_off");
		Invoke ("bPopupDelay", 0.9f);
		ani_popup_grp.Play ("popup_off_active_06");
		CGame.kSndManager.PlaySound (eSoundID.ePopup_05);
	}
	
	/// <summary>
	/// The local save and the cloud conversion run at once, before the dialog opens, so they happen
	/// even if the player then answers no. Only SaveToCloud waits for the yes button.
	/// </summary>
	private void Invoke_btn_cloud_save (GameObject kGo)
	{	
				kDef.SaveDatabase ();
				kDef.ConvertSaveCloudData ();
				SetPopup_YesNo (popup_option, CGame.GetText (400061), CGame.kCloudSave.SaveToCloud);
	}
	
	/// <summary>
	/// Nothing runs until confirmation: LoadToCloud is stored as the callback and only runs when
	/// yes is pressed.
	/// </summary>
	private void Invoke_btn_cloud_load (GameObject kGo)
	{
		SetPopup_YesNo (popup_option, CGame.GetText (400062), CGame.kCloudSave.LoadToCloud);
	}
	
	/// <summary>
	/// Toggles the music between 0 and 0.4. Any nonzero volume becomes 0, and 0 becomes 0.4, so 0.4
	/// goes to 0 and back to 0.4 on the next click. The new volume is applied immediately.
	/// </summary>
	private void Invoke_btn_bgm_option (GameObject kGo)
	{
		if (CGame.kSndManager.fVolume_bgm == 0f) {
				CGame.kSndManager.fVolume_bgm = 0.4f;
		} else {
				CGame.kSndManager.fVolume_bgm = 0f;
		}
		CGame.kSndManager.SetVolume_bgm();

		// Both icons are refreshed from the live volumes, showing the hungry sprite when muted and
		// the full sprite otherwise. The effects icon is redrawn even though only the music volume
		// changed.
		if(CGame.kSndManager.fVolume_bgm==0f)btn_bgm_option.spriteName = "img_icon_hungry";
		else btn_bgm_option.spriteName = "img_icon_full";

		if(CGame.kSndManager.fVolume_fx==0f)btn_sound_option.spriteName = "img_icon_hungry";
		else btn_sound_option.spriteName = "img_icon_full";
				
		// Both volumes are copied into kDef and saved at once, so the toggle persists without
		// waiting for a later save.
		kDef.fVolum_BGM = CGame.kSndManager.fVolume_bgm;
		kDef.fVolum_Sound = CGame.kSndManager.fVolume_fx;
		kDef.SaveDatabase ();
		
	}
}
