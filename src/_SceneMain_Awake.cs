/*
 * Wires up the main scene when it loads. It takes the shared game manager and its definitions,
 * then finds each camera, room, NGUI panel, popup, label, sprite, progress bar and button by
 * walking named children of the scene hierarchy, and stores each in a field of this partial class.
 * Every button is bound to its click or press handler. Once all references exist, it runs the cat
 * and per-area UI initialisers, hides four area UIs, registers this instance with the manager and
 * touch manager, picks the starting view, and applies any shop purchases the manager has flagged.
 * Later code depends on these fields already being filled, so none of it may run before Awake.
 */
using UnityEngine;

public partial class _SceneMain : MonoBehaviour {
	
	/// <summary>
	/// Unity calls Awake once, when the object loads and before any Start. Lookups use exact child
	/// names, so renaming or moving a node in the scene or prefab changes which object a field
	/// gets. Transform.FindChild returns null for a missing child, and the `.gameObject` or
	/// GetComponent that follows on the same line then throws. Awake stops at that point and every
	/// later field stays unset.
	/// </summary>
	void Awake() {
				
		// The manager singleton must already exist when this scene wakes, because kDef and all
		// later calls through CGame read from it.
		CGame = CGameManager.Instance;
		kDef = CGame.kDef;
		
		// GameObject.Find looks only at active objects by name, so Camera_Parent must be active in
		// the scene at load time. The three cameras are taken from it further down.
		Camera_Parent = GameObject.Find("Camera_Parent").transform;
		
		// Five room fields are filled from the manager's room lookup, using the index passed in
		// each call. The field names are used as they stand.
		FishRoom = CGame.Find_RoomArray(2);
		TempleRoom = CGame.Find_RoomArray(3);
		DinnerRoom = CGame.Find_RoomArray(4);
		EstinateRoom = CGame.Find_RoomArray(5);
		EventRoom = CGame.Find_RoomArray(6);
		
		// nGui_Root is read here but never assigned in this method, so it has to be set before
		// Awake runs. The three panels below are the roots for nearly all later lookups.
		panel_01 = nGui_Root.FindChild("panel_1");
		out_cat = panel_01.FindChild("out_cat").gameObject;
		out_cat_bar = out_cat.transform.FindChild("bar").GetComponent<UIProgressBar>();
		panel_02 = nGui_Root.FindChild("panel_2");
		panel_03 = nGui_Root.FindChild("panel_3");
		// The tutorial component comes from panel_2's "npc" child, not from panel_1.
		kTuto = panel_02.FindChild("npc").GetComponent<Tutorial>();
		
		// The manager is given the NGUI camera that sits under the UI root. Later input handling
		// through the manager uses that camera.
		CGame.SetUICamera(nGui_Root.FindChild("Camera_2").GetComponent<UICamera>());
		kWait_lobby = panel_01.FindChild("wait").gameObject;
		kTop = panel_01.FindChild("pos_top").FindChild("top").gameObject;
		kZoom = panel_01.FindChild("zoom").gameObject;
		kZoom_play = kZoom.transform.FindChild("play").gameObject;
		kZoom_custom = kZoom.transform.FindChild("custom").gameObject;

		text_zoom_play_time = kZoom_play.transform.FindChild("text_time").GetComponent<UILabel>();
		bar_zoom_play = kZoom_play.transform.FindChild("bar_play").GetComponent<UIProgressBar>();
		btn_play_touch = kZoom_play.transform.FindChild("btn_play").gameObject;
		// Removing a handler that is not attached does nothing in C#. Removing before adding
		// therefore leaves exactly one copy of the handler, even if this listener already had it,
		// so one click never fires it twice. Every binding in this method follows the same
		// pattern.
		UIEventListener.Get(btn_play_touch).onClick -= Invoke_btn_play_touch;
		UIEventListener.Get(btn_play_touch).onClick += Invoke_btn_play_touch;

		
		kZoom_main = kZoom.transform.FindChild("main").gameObject;
		// The exit button, the resource labels and the plus button all sit under kZoom_custom's
		// pos_top/top. They are not under panel_1's pos_top, which is where kTop came from.
		btn_zoom_exit = kZoom_custom.transform.FindChild("pos_top").FindChild("top").FindChild("btn_x").gameObject;
		UIEventListener.Get(btn_zoom_exit).onClick -= Invoke_btn_zoom_exit;
		UIEventListener.Get(btn_zoom_exit).onClick += Invoke_btn_zoom_exit;
		
		// Both labels come from the same "resource" node. The field text_zoom_honor is bound to
		// the child named "text_meal".
		text_zoom_cash = kZoom_custom.transform.FindChild("pos_top").FindChild("top").FindChild("resource").FindChild("text_cash").GetComponent<UILabel>();
		text_zoom_honor = kZoom_custom.transform.FindChild("pos_top").FindChild("top").FindChild("resource").FindChild("text_meal").GetComponent<UILabel>();

		btn_zoom_shop = kZoom_custom.transform.FindChild("pos_top").FindChild("top").FindChild("resource").FindChild("btn_plus").gameObject;
		UIEventListener.Get(btn_zoom_shop).onClick -= Invoke_btn_plus;
		UIEventListener.Get(btn_zoom_shop).onClick += Invoke_btn_plus;
		
		btn_zoom_play = kZoom_main.transform.FindChild("btn_play").gameObject;
		UIEventListener.Get(btn_zoom_play).onClick -= Invoke_btn_zoom_play;
		UIEventListener.Get(btn_zoom_play).onClick += Invoke_btn_zoom_play;
		
		btn_zoom_custom = kZoom_main.transform.FindChild("btn_custom").gameObject;
		UIEventListener.Get(btn_zoom_custom).onClick -= Invoke_btn_zoom_custom;
		UIEventListener.Get(btn_zoom_custom).onClick += Invoke_btn_zoom_custom;
		
		// The name and level labels are read from the zoom "main" node. The cost labels below are
		// read from the "custom" node, so the two views keep separate labels.
		text_name_zoom_main = kZoom_main.transform.FindChild("bg_name").FindChild("text_name").GetComponent<UILabel>();
		text_lv_zoom_main = kZoom_main.transform.FindChild("bg_lv").FindChild("text_lv").GetComponent<UILabel>();
		
		text_cost_cash_zoom = kZoom_custom.transform.FindChild("cost").FindChild("cash").FindChild("text_count").GetComponent<UILabel>();
		text_cost_honor_zoom = kZoom_custom.transform.FindChild("cost").FindChild("medal").FindChild("text_count").GetComponent<UILabel>();
		
		img_legend_zoom = kZoom_custom.transform.FindChild("name").FindChild("img_legend").gameObject;
		
		// These four info labels must match the child names exactly as written, including
		// "text_rank_coint", or the lookup fails.
		text_zoom_skill = kZoom_custom.transform.FindChild("cat_info").FindChild("text_skill").GetComponent<UILabel>();
		text_zoom_fruit = kZoom_custom.transform.FindChild("cat_info").FindChild("text_rank_fruit").GetComponent<UILabel>();
		text_zoom_coin = kZoom_custom.transform.FindChild("cat_info").FindChild("text_rank_coint").GetComponent<UILabel>();
		text_zoom_play = kZoom_custom.transform.FindChild("cat_info").FindChild("text_rank_play").GetComponent<UILabel>();
		
		// Camera_2 is not taken here, because the UI camera was already found under the UI root
		// above.
		Camera_0 = Camera_Parent.FindChild("Camera_0").gameObject;
		Camera_1 = Camera_Parent.FindChild("Camera_1").gameObject;
		Camera_3 = Camera_Parent.FindChild("Camera_3").gameObject;
		
		zoom_text_name = kZoom_custom.transform.FindChild("name").FindChild("text_name").GetComponent<UILabel>();
		
		// Each customisation slot stores its button plus the img_item sprite inside that button,
		// so code that changes the item shown only needs the sprite field. The hair colour button
		// sits inside the hair button.
		btn_custom_body = kZoom_custom.transform.FindChild("btn_body").gameObject;
		img_custom_body = btn_custom_body.transform.FindChild("img_item").GetComponent<UISprite>();
		
		btn_custom_hair = kZoom_custom.transform.FindChild("btn_hair").gameObject;
		img_custom_hair = btn_custom_hair.transform.FindChild("img_item").GetComponent<UISprite>();
		
		btn_custom_hair_color = btn_custom_hair.transform.FindChild("btn_color").gameObject;
		img_custom_hair_color = btn_custom_hair_color.transform.FindChild("img_color").GetComponent<UISprite>();
		
		UIEventListener.Get(btn_custom_hair_color).onClick -= Invoke_btn_custom_hair_color;
		UIEventListener.Get(btn_custom_hair_color).onClick += Invoke_btn_custom_hair_color;
		
		btn_custom_back = kZoom_custom.transform.FindChild("btn_back").gameObject;
		img_custom_back = btn_custom_back.transform.FindChild("img_item").GetComponent<UISprite>();
		
		btn_custom_acce = kZoom_custom.transform.FindChild("btn_tail").gameObject;
		img_custom_acce = btn_custom_acce.transform.FindChild("img_item").GetComponent<UISprite>();
		
		btn_custom_apply = kZoom_custom.transform.FindChild("btn_apply").gameObject;
		btn_custom_origin = kZoom_custom.transform.FindChild("btn_delete").gameObject;
		
		// The body slot button is bound to Invoke_btn_custom_color. The list tab for body, further
		// down, is bound to Invoke_btn_custom_list_color.
		UIEventListener.Get(btn_custom_body).onClick -= Invoke_btn_custom_color;
		UIEventListener.Get(btn_custom_body).onClick += Invoke_btn_custom_color;
		
		UIEventListener.Get(btn_custom_hair).onClick -= Invoke_btn_custom_hair;
		UIEventListener.Get(btn_custom_hair).onClick += Invoke_btn_custom_hair;
		
		UIEventListener.Get(btn_custom_back).onClick -= Invoke_btn_custom_back;
		UIEventListener.Get(btn_custom_back).onClick += Invoke_btn_custom_back;
		
		UIEventListener.Get(btn_custom_acce).onClick -= Invoke_btn_custom_tail;
		UIEventListener.Get(btn_custom_acce).onClick += Invoke_btn_custom_tail;
		
		UIEventListener.Get(btn_custom_apply).onClick -= Invoke_btn_custom_apply;
		UIEventListener.Get(btn_custom_apply).onClick += Invoke_btn_custom_apply;

		// This binding uses onPress rather than onClick. In NGUI the handler is called when the
		// press starts and again when it ends, with a bool telling which.
		UIEventListener.Get(btn_custom_origin).onPress -= Invoke_btn_custom_origin;
		UIEventListener.Get(btn_custom_origin).onPress += Invoke_btn_custom_origin;
		// The origin button is hidden right after it is bound. The handler stays attached, so
		// showing the button later needs no rebinding.
		btn_custom_origin.SetActive(false);

		// The scroll view, its grid and the loose face_item object all come from the same
		// item/pos_list/list node. face_item is kept as a GameObject and not taken from inside the
		// grid.
		kCustom_Scroll = kZoom_custom.transform.FindChild("item").FindChild("pos_list").FindChild("list").FindChild("scroll").GetComponent<UIScrollView>();
		kCustom_Grid = kCustom_Scroll.transform.FindChild("grid").GetComponent<UIGrid>();
		kCustom_Scroll_item = kZoom_custom.transform.FindChild("item").FindChild("pos_list").FindChild("list").FindChild("face_item").gameObject;
		
		btn_custom_list_body = kZoom_custom.transform.FindChild("item").FindChild("pos_list").FindChild("list").FindChild("btn_tap_body").gameObject;
		UIEventListener.Get(btn_custom_list_body).onClick -= Invoke_btn_custom_list_color;
		UIEventListener.Get(btn_custom_list_body).onClick += Invoke_btn_custom_list_color;
		
		btn_custom_list_hair = kZoom_custom.transform.FindChild("item").FindChild("pos_list").FindChild("list").FindChild("btn_tap_head").gameObject;
		UIEventListener.Get(btn_custom_list_hair).onClick -= Invoke_btn_custom_list_hair;
		UIEventListener.Get(btn_custom_list_hair).onClick += Invoke_btn_custom_list_hair;
		
		btn_custom_list_back = kZoom_custom.transform.FindChild("item").FindChild("pos_list").FindChild("list").FindChild("btn_tap_back").gameObject;
		UIEventListener.Get(btn_custom_list_back).onClick -= Invoke_btn_custom_list_back;
		UIEventListener.Get(btn_custom_list_back).onClick += Invoke_btn_custom_list_back;
		
		btn_custom_list_acce = kZoom_custom.transform.FindChild("item").FindChild("pos_list").FindChild("list").FindChild("btn_tap_tail").gameObject;
		UIEventListener.Get(btn_custom_list_acce).onClick -= Invoke_btn_custom_list_tail;
		UIEventListener.Get(btn_custom_list_acce).onClick += Invoke_btn_custom_list_tail;
		
		// This label shares the list node with the four tab buttons above it.
		text_count_custom_unlock = kZoom_custom.transform.FindChild("item").FindChild("pos_list").FindChild("list").FindChild("text_count").GetComponent<UILabel>();
		
		//popup
		popup_parent = panel_02.FindChild("popup");
		// The popup root's Animation is stored separately from popup_grp's Animation. Code that
		// plays popup effects picks one of the two.
		ani_popup = popup_parent.GetComponent<Animation>();
		
		// The quest button is a direct child of top. The board, option and goal buttons sit one
		// level deeper, under "lobby".
		btn_quest = kTop.transform.FindChild("btn_quest").gameObject;
		UIEventListener.Get(btn_quest).onClick -= Invoke_btn_quest;
		UIEventListener.Get(btn_quest).onClick += Invoke_btn_quest;
		
		btn_board = kTop.transform.FindChild("lobby").FindChild("btn_board").gameObject;
		UIEventListener.Get(btn_board).onClick -= Invoke_btn_board;
		UIEventListener.Get(btn_board).onClick += Invoke_btn_board;
		
		btn_option = kTop.transform.FindChild("lobby").FindChild("btn_option").gameObject;
		UIEventListener.Get(btn_option).onClick -= Invoke_btn_option;
		UIEventListener.Get(btn_option).onClick += Invoke_btn_option;

		btn_goal = kTop.transform.FindChild("lobby").FindChild("btn_goal").gameObject;
		UIEventListener.Get(btn_goal).onClick -= Invoke_btn_goal;
		UIEventListener.Get(btn_goal).onClick += Invoke_btn_goal;

		
		popup_grp = popup_parent.FindChild("popup_grp");
		ani_popup_grp = popup_grp.GetComponent<Animation>();
		
		// popup_bg, popup_black and every popup_NN lookup below start again from popup_parent,
		// going through popup_grp each time, instead of reusing the stored popup_grp transform.
		// Both paths reach the same node.
		popup_bg = popup_parent.FindChild("popup_grp").FindChild("popup_bg").gameObject;
		popup_black = popup_parent.FindChild("bg_black").gameObject;
		popup_bg_01 = popup_bg.transform.FindChild("bg_01").gameObject;
		popup_bg_02 = popup_bg.transform.FindChild("bg_02").gameObject;
		
		
		
		// Each confirmation popup follows one shape: find the popup node, then its text_question
		// label, any count and cost widgets, and a yes/no pair bound to handlers named after the
		// popup.
		popup_cat_kick = popup_parent.FindChild("popup_grp").FindChild("popup_01").gameObject;
		
		text_cat_kick = popup_cat_kick.transform.FindChild("text_question").GetComponent<UILabel>();
		img_cat_kick = popup_cat_kick.transform.FindChild("pos_face").FindChild("face_cat").FindChild("bg").FindChild("img_face").GetComponent<UISprite>();
		
		btn_cat_kick_yes = popup_cat_kick.transform.FindChild("btn_yes").gameObject;
		btn_cat_kick_no = popup_cat_kick.transform.FindChild("btn_no").gameObject;
		
		UIEventListener.Get(btn_cat_kick_yes).onClick -= Invoke_btn_cat_kick_yes;
		UIEventListener.Get(btn_cat_kick_yes).onClick += Invoke_btn_cat_kick_yes;
		
		UIEventListener.Get(btn_cat_kick_no).onClick -= Invoke_btn_cat_kick_no;
		UIEventListener.Get(btn_cat_kick_no).onClick += Invoke_btn_cat_kick_no;
		
		popup_increase_storage = popup_parent.FindChild("popup_grp").FindChild("popup_02").gameObject;
		
		text_question_storage = popup_increase_storage.transform.FindChild("text_question").GetComponent<UILabel>();
		text_increase_count_01 = popup_increase_storage.transform.FindChild("text_count_01").GetComponent<UILabel>();
		text_increase_count_02 = popup_increase_storage.transform.FindChild("text_count_02").GetComponent<UILabel>();
		
		text_increase_need = popup_increase_storage.transform.FindChild("cost").FindChild("text_cost").GetComponent<UILabel>();
		// This popup's cost icon is stored as a sprite, so one popup can show different currencies
		// by changing the sprite.
		sprite_increase_need = popup_increase_storage.transform.FindChild("cost").FindChild("img_icon").GetComponent<UISprite>();
		
		btn_increase_yes = popup_increase_storage.transform.FindChild("btn_yes").gameObject;
		btn_increase_no = popup_increase_storage.transform.FindChild("btn_no").gameObject;
		
		UIEventListener.Get(btn_increase_yes).onClick -= Invoke_btn_increase_yes;
		UIEventListener.Get(btn_increase_yes).onClick += Invoke_btn_increase_yes;
		
		UIEventListener.Get(btn_increase_no).onClick -= Invoke_btn_increase_no;
		UIEventListener.Get(btn_increase_no).onClick += Invoke_btn_increase_no;
		
		
		popup_expand_room = popup_parent.FindChild("popup_grp").FindChild("popup_03").gameObject;
		
		text_expand_question = popup_expand_room.transform.FindChild("text_question").GetComponent<UILabel>();
		text_expand_count_01 = popup_expand_room.transform.FindChild("text_count_01").GetComponent<UILabel>();
		text_expand_count_02 = popup_expand_room.transform.FindChild("text_count_02").GetComponent<UILabel>();
		
		// This popup has two separate cost lines, money and material, each with its own icon and
		// count label.
		img_expand_money = popup_expand_room.transform.FindChild("cost").FindChild("img_icon_01").GetComponent<UISprite>();
		text_expand_money = popup_expand_room.transform.FindChild("cost").FindChild("text_count_03").GetComponent<UILabel>();
		
		img_expand_material = popup_expand_room.transform.FindChild("cost").FindChild("img_icon_02").GetComponent<UISprite>();
		text_expand_material = popup_expand_room.transform.FindChild("cost").FindChild("text_count_04").GetComponent<UILabel>();
		
		btn_expand_yes = popup_expand_room.transform.FindChild("btn_yes").gameObject;
		btn_expand_no = popup_expand_room.transform.FindChild("btn_no").gameObject;
		
		UIEventListener.Get(btn_expand_yes).onClick -= Invoke_btn_expand_yes;
		UIEventListener.Get(btn_expand_yes).onClick += Invoke_btn_expand_yes;
		
		UIEventListener.Get(btn_expand_no).onClick -= Invoke_btn_expand_no;
		UIEventListener.Get(btn_expand_no).onClick += Invoke_btn_expand_no;
		
		popup_cat_info = popup_parent.FindChild("popup_grp").FindChild("popup_cat").gameObject;
		
		// The cat info popup is read-only apart from its close and share buttons. Everything else
		// stored here is a label, sprite, bar or the "legend" object, all filled when the popup is
		// shown.
		img_cat_info_attr = popup_cat_info.transform.FindChild("exp").FindChild("img_icon_attr").GetComponent<UISprite>();
		img_cat_info_item = popup_cat_info.transform.FindChild("bg_icon_item").FindChild("img_icon_item").GetComponent<UISprite>();
		
		text_cat_info_grade = popup_cat_info.transform.FindChild("bg_lv").FindChild("text_lv").GetComponent<UILabel>();
		text_cat_info_level = popup_cat_info.transform.FindChild("exp").FindChild("text_lv").GetComponent<UILabel>();
		text_cat_info_name = popup_cat_info.transform.FindChild("bg_name").FindChild("text_name").GetComponent<UILabel>();
		
		text_cat_info_skill_name_01 = popup_cat_info.transform.FindChild("skill").FindChild("bg_skill_01").FindChild("text_skill").GetComponent<UILabel>();
		text_cat_info_skill_name_02 = popup_cat_info.transform.FindChild("skill").FindChild("bg_skill_02").FindChild("text_skill").GetComponent<UILabel>();
		
		text_cat_info_skill_desc_01 = popup_cat_info.transform.FindChild("skill").FindChild("bg_skill_01").FindChild("text").GetComponent<UILabel>();
		text_cat_info_skill_desc_02 = popup_cat_info.transform.FindChild("skill").FindChild("bg_skill_02").FindChild("text").GetComponent<UILabel>();
		
		text_cat_info_desc = popup_cat_info.transform.FindChild("bg_story").FindChild("scroll").FindChild("text_story").GetComponent<UILabel>();
		
		// The three grade labels share the child name "text_grade" and differ only in their parent
		// icon node.
		text_cat_info_grade_food = popup_cat_info.transform.FindChild("state").FindChild("img_icon_grove").FindChild("text_grade").GetComponent<UILabel>();
		text_cat_info_grade_coin = popup_cat_info.transform.FindChild("state").FindChild("img_icon_under").FindChild("text_grade").GetComponent<UILabel>();
		text_cat_info_grade_play = popup_cat_info.transform.FindChild("state").FindChild("img_icon_play").FindChild("text_grade").GetComponent<UILabel>();
		
		img_cat_icon_star = popup_cat_info.transform.FindChild("legend").gameObject;
		
		bar_cat_info_exp = popup_cat_info.transform.FindChild("exp").FindChild("bar_exp").GetComponent<UIProgressBar>();
		
		btn_cat_info_x = popup_cat_info.transform.FindChild("btn_x").gameObject;
		UIEventListener.Get(btn_cat_info_x).onClick -= Invoke_btn_cat_info_x;
		UIEventListener.Get(btn_cat_info_x).onClick += Invoke_btn_cat_info_x;
		
		// The share button's child is named "m_btn_share", unlike the other "btn_" children.
		btn_share = popup_cat_info.transform.FindChild("m_btn_share").gameObject;
		UIEventListener.Get(btn_share).onClick -= Invoke_btn_cat_info_share;
		UIEventListener.Get(btn_share).onClick += Invoke_btn_cat_info_share;
		
		// The slot expansion popup has a single money label and no cost icon field, unlike the
		// storage popup above.
		popup_expand_slot = popup_parent.FindChild("popup_grp").FindChild("popup_05").gameObject;
		
		text_expand_question_slot = popup_expand_slot.transform.FindChild("text_question").GetComponent<UILabel>();
		text_expandslot_count_01 = popup_expand_slot.transform.FindChild("text_count_01").GetComponent<UILabel>();
		text_expandslot_count_02 = popup_expand_slot.transform.FindChild("text_count_02").GetComponent<UILabel>();
		text_expandslot_money = popup_expand_slot.transform.FindChild("cost").FindChild("text_cost").GetComponent<UILabel>();
		
		btn_expandslot_yes = popup_expand_slot.transform.FindChild("btn_yes").gameObject;	
		UIEventListener.Get(btn_expandslot_yes).onClick -= Invoke_btn_expandslot_yes;
		UIEventListener.Get(btn_expandslot_yes).onClick += Invoke_btn_expandslot_yes;
		
		btn_expandslot_no = popup_expand_slot.transform.FindChild("btn_no").gameObject;
		UIEventListener.Get(btn_expandslot_no).onClick -= Invoke_btn_expandslot_no;
		UIEventListener.Get(btn_expandslot_no).onClick += Invoke_btn_expandslot_no;
		
		// The full-storage popup stores a cost label and an icon sprite but no count labels.
		popup_full_storage = popup_parent.FindChild("popup_grp").FindChild("popup_08").gameObject;
		
		text_full_question =  popup_full_storage.transform.FindChild("text_question").GetComponent<UILabel>();
		text_full_cost = popup_full_storage.transform.FindChild("cost").FindChild("text_cost").GetComponent<UILabel>();
		img_full_cost = popup_full_storage.transform.FindChild("cost").FindChild("img_icon").GetComponent<UISprite>();
		
		btn_full_yes = popup_full_storage.transform.FindChild("btn_yes").gameObject;
		btn_full_no = popup_full_storage.transform.FindChild("btn_no").gameObject;
		
		UIEventListener.Get(btn_full_yes).onClick -= Invoke_btn_full_yes;
		UIEventListener.Get(btn_full_yes).onClick += Invoke_btn_full_yes;
		
		UIEventListener.Get(btn_full_no).onClick -= Invoke_btn_full_no;
		UIEventListener.Get(btn_full_no).onClick += Invoke_btn_full_no;
		
		// The same named object is found twice. Its Animation and its "cat_big" child both come
		// from that one parent, which must be active for GameObject.Find to see it.
		ani_Catbig_parent = GameObject.Find("cat_big_parent").GetComponent<Animation>();
		kCat_big = GameObject.Find("cat_big_parent").transform.FindChild("cat_big").gameObject;
		popup_cat_scout = popup_parent.FindChild("popup_grp").FindChild("popup_new").gameObject;
		
		// The scout popup has three buttons and three handlers: btn_yes runs
		// Invoke_btn_scout_watch, btn_no runs Invoke_btn_scout_yes, and btn_x runs
		// Invoke_btn_scout_no.
		text_scout_question = popup_cat_scout.transform.FindChild("text").GetComponent<UILabel>();
		text_scout_time = popup_cat_scout.transform.FindChild("text_time").GetComponent<UILabel>();
		btn_scout_yes = popup_cat_scout.transform.FindChild("btn_yes").gameObject;
		UIEventListener.Get(btn_scout_yes).onClick -= Invoke_btn_scout_watch;
		UIEventListener.Get(btn_scout_yes).onClick += Invoke_btn_scout_watch;
		
		btn_scout_no = popup_cat_scout.transform.FindChild("btn_no").gameObject;
		UIEventListener.Get(btn_scout_no).onClick -= Invoke_btn_scout_yes;
		UIEventListener.Get(btn_scout_no).onClick += Invoke_btn_scout_yes;
		
		btn_scout_x = popup_cat_scout.transform.FindChild("btn_x").gameObject;
		UIEventListener.Get(btn_scout_x).onClick -= Invoke_btn_scout_no;
		UIEventListener.Get(btn_scout_x).onClick += Invoke_btn_scout_no;
		
		// The watch and cash cost nodes are stored as whole GameObjects, so either cost line can
		// be shown or hidden. Only the cash line gets a count label.
		scout_cost_watch = popup_cat_scout.transform.FindChild("cost").FindChild("watch").gameObject;
		scout_cost_cash = popup_cat_scout.transform.FindChild("cost").FindChild("cash").gameObject;
		text_scout_cash = scout_cost_cash.transform.FindChild("text_count").GetComponent<UILabel>();
		
		
		popup_cash_to_fusion = popup_parent.FindChild("popup_grp").FindChild("popup_07").gameObject;
		
		text_cash_question = popup_cash_to_fusion.transform.FindChild("text_question").GetComponent<UILabel>();
		btn_cash_fusion_yes = popup_cash_to_fusion.transform.FindChild("btn_yes").gameObject;
		btn_cash_fusion_no = popup_cash_to_fusion.transform.FindChild("btn_no").gameObject;
		
		UIEventListener.Get(btn_cash_fusion_yes).onClick -= Invoke_btn_fusion_cost_yes;
		UIEventListener.Get(btn_cash_fusion_yes).onClick += Invoke_btn_fusion_cost_yes;
		
		UIEventListener.Get(btn_cash_fusion_no).onClick -= Invoke_btn_fusion_cost_no;
		UIEventListener.Get(btn_cash_fusion_no).onClick += Invoke_btn_fusion_cost_no;
		
		
		// These two labels are looked up after the yes/no bindings, but they belong to the same
		// popup_07 node.
		text_cash_fusion = popup_cash_to_fusion.transform.FindChild("cost").FindChild("text_cost").GetComponent<UILabel>();
		text_cash_fusion_time = popup_cash_to_fusion.transform.FindChild("text_time").GetComponent<UILabel>();
		
		popup_refresh_cat = popup_parent.FindChild("popup_grp").FindChild("popup_04").gameObject;
		
		text_refresh_question = popup_refresh_cat.transform.FindChild("text_question").GetComponent<UILabel>();
		text_time_refresh = popup_refresh_cat.transform.FindChild("text_time").GetComponent<UILabel>();

		btn_refresh_yes = popup_refresh_cat.transform.FindChild("btn_yes").gameObject;
		btn_refresh_no = popup_refresh_cat.transform.FindChild("btn_no").gameObject;

		UIEventListener.Get(btn_refresh_yes).onClick -= Invoke_btn_refresh_yes;
		UIEventListener.Get(btn_refresh_yes).onClick += Invoke_btn_refresh_yes;
		UIEventListener.Get(btn_refresh_no).onClick -= Invoke_btn_refresh_no;
		UIEventListener.Get(btn_refresh_no).onClick += Invoke_btn_refresh_no;


		// The refresh popup keeps a CatFaceObject component, not a plain sprite as the kick popup
		// does, so the face is drawn through that component.
		refresh_cat_face = popup_refresh_cat.transform.FindChild("pos_face").FindChild("face_cat").GetComponent<CatFaceObject>();

		// kCover is read here but not assigned in this method, so it must already be set. The
		// animation is taken from kCover's parent and the renderer from kCover itself.
		kCover_Ani = kCover.transform.parent.GetComponent<Animation>();
		kCover_Render = kCover.GetComponent<Renderer>();
		// Another GameObject.Find by name, so "feels" has to be active at load time.
		Feels = GameObject.Find("feels").transform;
		
		popup_heros = popup_parent.FindChild("popup_grp").FindChild("popup_heroes").gameObject;
		btn_x_heros = popup_heros.transform.FindChild("btn_x").gameObject;
		// The heroes popup's close button is bound to Close_popup_hero, not to an Invoke_ handler.
		UIEventListener.Get(btn_x_heros).onClick -= Close_popup_hero;
		UIEventListener.Get(btn_x_heros).onClick += Close_popup_hero;
		
		btn_next_heros = popup_heros.transform.FindChild("page").FindChild("btn_next").gameObject;
		btn_prev_heros = popup_heros.transform.FindChild("page").FindChild("btn_previous").gameObject;
		
		UIEventListener.Get(btn_next_heros).onClick -= Invoke_btn_heros_next;
		UIEventListener.Get(btn_next_heros).onClick += Invoke_btn_heros_next;
		
		UIEventListener.Get(btn_prev_heros).onClick -= Invoke_btn_heros_prev;
		UIEventListener.Get(btn_prev_heros).onClick += Invoke_btn_heros_prev;
		
		text_page_heros = popup_heros.transform.FindChild("page").FindChild("text_page").GetComponent<UILabel>();
		// list_parent_heros is kept as a Transform, so hero entries can be placed under it. The
		// page label and the next/prev buttons share the "page" node.
		list_parent_heros = popup_heros.transform.FindChild("list");
		
		kResource_get = panel_01.FindChild("resource_get");
		// The six follow counters are separate ResourceGet_NGUI components under panel_1's
		// resource_get node, numbered 01 to 06.
		count_cat_follow_01 = kResource_get.FindChild("count_cat_01").GetComponent<ResourceGet_NGUI>();
		count_cat_follow_02 = kResource_get.FindChild("count_cat_02").GetComponent<ResourceGet_NGUI>();
		count_cat_follow_03 = kResource_get.FindChild("count_cat_03").GetComponent<ResourceGet_NGUI>();
		count_cat_follow_04 = kResource_get.FindChild("count_cat_04").GetComponent<ResourceGet_NGUI>();
		count_cat_follow_05 = kResource_get.FindChild("count_cat_05").GetComponent<ResourceGet_NGUI>();
		count_cat_follow_06 = kResource_get.FindChild("count_cat_06").GetComponent<ResourceGet_NGUI>();
		
		// kAttrObj comes straight from the UI root. The six numbered attribute objects come from
		// "attr_grp" beside it.
		kAttrObj = nGui_Root.FindChild("attr_cat").gameObject;
		Attr_01 = nGui_Root.FindChild("attr_grp").FindChild("attr_cat_01").gameObject;
		Attr_02 = nGui_Root.FindChild("attr_grp").FindChild("attr_cat_02").gameObject;
		Attr_03 = nGui_Root.FindChild("attr_grp").FindChild("attr_cat_03").gameObject;
		Attr_04 = nGui_Root.FindChild("attr_grp").FindChild("attr_cat_04").gameObject;
		Attr_05 = nGui_Root.FindChild("attr_grp").FindChild("attr_cat_05").gameObject;
		Attr_06 = nGui_Root.FindChild("attr_grp").FindChild("attr_cat_06").gameObject;
		
		// popup_info is the one popup taken from panel_3. The others all come from panel_2's popup
		// group.
		popup_info = panel_03.FindChild("popup_info").gameObject;
		
		// The touch handler gets kAttrObj and Camera_0 before CatInit and the UI initialisers run.
		// Both were found above, so this call has to stay after those lookups.
		CGame.kCatTouch.SetAttrObj(kAttrObj, Camera_0);
		// The initialisers run only after every field above has been filled. Their order is cats
		// first, then lobby, produce, under, cafe and love UI.
		CatInit();
		InitLobbyUI();
		InitProduceUI();
		InitUnderUI();
		InitCafeUI();
		InitLoveUI();

		// All four area UIs start hidden after their initialisers have run.
		UI_love.gameObject.SetActive(false);
		UI_grove.gameObject.SetActive(false);
		UI_cafe.gameObject.SetActive(false);
		UI_under.gameObject.SetActive(false);
		
		// This instance is registered with the game manager and the touch manager before the view
		// is chosen and shop items are applied, so those steps run with this scene already
		// registered.
		CGame.SetMainCS(this);
		kTouchManager.SetMain(this);
		
		// With event slot 0, only the lobby view is set. With any other value, the lobby view is
		// set first and then replaced by the estimate view, so the lobby step runs in both cases.
		if(CGame.iCurrentEventSlot == 0) {
			SetCurrentView(iView_Lobby);
		}else {
			SetCurrentView(iView_Lobby);
			SetCurrentView(iView_Estimate);
		}

		// Three independent checks, each applying the shop item of the same name when the
		// manager's flag is set. Any combination of flags can apply, and each item is bought at
		// most once in this method.
		if(CGame.neko_01) {
			BuyShopItem("neko_01");
		}
		if(CGame.neko_02) {
			BuyShopItem("neko_02");
		}
		if(CGame.neko_03) {
			BuyShopItem("neko_03");
		}

	}

}
