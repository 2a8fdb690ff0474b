/*
 * Fills and refreshes the cafe and love-room rows of the main scene. SetCafeRoom sends the three
 * visible rows of the current FloorStance page through CafeFloorSet. CafeFloorSet binds each
 * floor's two seated cats, follow counters and countdown widgets, and stores each seat's CatSlot
 * in the kCafeCatslot_01 to _06 fields. Update_cafe_info reads those fields to redraw the time
 * labels and bars, skipping any row left null. InitLoveUI caches the love-room widgets and
 * attaches click handlers, which turn a screen row plus FloorStance into a room or event index
 * before starting the fusion, quest or tutorial flow.
 */
using UnityEngine;

public partial class _SceneMain : MonoBehaviour {

	/// <summary>
	/// Shows the three cafe floors of the current page on the same three row objects: FloorStance 1
	/// covers floors 1-3, 2 covers 4-6 and 3 covers 7-9. Each CafeFloorSet call returns 1 for an
	/// open floor and 0 for one above Floor_Max, so with Floor_Max 5 on page 2 the total is
	/// 1+1+0=2. Any other FloorStance sets no row and passes 0.
	/// </summary>
	public void SetCafeRoom(){

	print("SetCafeRoom");

		// Reset here because the field is built up with += below and would otherwise carry over
		// the previous page's count.
		iActivate_number = 0;


		if(FloorStance == 1){

			iActivate_number += CafeFloorSet(1,cafe_floor_01);
			iActivate_number += CafeFloorSet(2,cafe_floor_02);
			iActivate_number += CafeFloorSet(3,cafe_floor_03);

		}
		else if(FloorStance == 2){

			iActivate_number += CafeFloorSet(4,cafe_floor_01);
			iActivate_number += CafeFloorSet(5,cafe_floor_02);
			iActivate_number += CafeFloorSet(6,cafe_floor_03);

		}
		else if(FloorStance == 3){
			
			iActivate_number += CafeFloorSet(7,cafe_floor_01);
			iActivate_number += CafeFloorSet(8,cafe_floor_02);
			iActivate_number += CafeFloorSet(9,cafe_floor_03);

		}


		// This passes the number of open floors on the page, not the number of seated cats.
		SetCafeRoomEntry(iActivate_number);

		// Switches the face list to scroll mode 2 and rebuilds it with the current sort settings.
		iScrollMode = 2;
		SetFaceGrid(iScrollMode,iSortMode,iSortMode2);

	}

	/// <summary>
	/// Shows one randomly chosen food child under kGo. All three are hidden first so the previous
	/// pick does not stay visible. Random.Range with int arguments excludes the upper bound, so
	/// iRand is 1, 2 or 3 and exactly one child ends up active.
	/// </summary>
	private void RandCafeFx(GameObject kGo){

		GameObject FoodFx_01 = kGo.transform.FindChild("food_01").gameObject;
		GameObject FoodFx_02 = kGo.transform.FindChild("food_02").gameObject;
		GameObject FoodFx_03 = kGo.transform.FindChild("food_03").gameObject;
		

		FoodFx_01.SetActive(false);
		FoodFx_02.SetActive(false);
		FoodFx_03.SetActive(false);

		int iRand = Random.Range(1,4);

		if(iRand == 1)FoodFx_01.SetActive(true);
		if(iRand == 2)FoodFx_02.SetActive(true);
		if(iRand == 3)FoodFx_03.SetActive(true);

	}

	/// <summary>
	/// Fills one cafe row object kGo with absolute floor _Floor (1-9) and returns 1 if the floor is
	/// open, or 0 if it lies above Floor_Max. It sets the row's label, seat cats, food effects,
	/// follow counters and timers. It also stores the seat CatSlots in the kCafeCatslot fields that
	/// Update_cafe_info reads on each refresh.
	/// </summary>
	private int CafeFloorSet(int _Floor,GameObject kGo){


	

		// The row object keeps the absolute floor number it currently shows.
		CFloorObject CFloor_Object = kGo.GetComponent<CFloorObject>();

		CFloor_Object.SetFloor(_Floor);


	
		GameObject couple_fx = kGo.transform.FindChild("img_couple").gameObject;


		GameObject fx_make_01 = kGo.transform.FindChild("fx_make_01").gameObject;
		GameObject fx_make_02 = kGo.transform.FindChild("fx_make_02").gameObject;

		// Table is the index of the floor's first seat in DinnerRoom.iUserCatID, Floor is the
		// screen row 1-3, and catFloorCheck counts the occupied seats.
		int Table = 0;
		int Floor = 0;
		int catFloorCheck = 0;
	

		GameObject kObj_0 = null;
		GameObject kObj_1 = null;

		CatSlot kCatSlot = null;
		CatSlot kCatSlot2 = null;

	

		cCatController kCatController = null;	
		cCatController kCatController2 = null;	

		

		Transform time_grp_0 = null;
		Transform time_grp_1 = null;



		// Maps the absolute floor to its screen row 1-3. For example, floors 1-3 give 1-3, and
		// floors 4-6 and 7-9 give (4-1)%3+1=1 through (9-1)%3+1=3.
		if (_Floor / 4 == 0) {
			Floor = _Floor % 4;
		}
		else {
			Floor = (_Floor - 1) % 3 + 1;
		}


		

		// A floor above Floor_Max switches off its row's follow counters and timer widgets, clears
		// the label and hides the effects. It returns before any seat is read.
		if (_Floor > Floor_Max) {
		
			if(Floor == 1){


				count_cat_follow_01.bActive = false;
				count_cat_follow_02.bActive = false;

				time_01.SetActive(false);
				time_02.SetActive(false);



			}
			else if(Floor  == 2){

				count_cat_follow_03.bActive = false;
				count_cat_follow_04.bActive = false;
				
				time_03.SetActive(false);
				time_04.SetActive(false);
			}
			else if(Floor  == 3){

				count_cat_follow_05.bActive = false;
				count_cat_follow_06.bActive = false;
				
				time_05.SetActive(false);
				time_06.SetActive(false);
			}



			couple_fx.SetActive(false);
			
			CFloor_Object.text_floor.text = string.Empty;


			fx_make_01.SetActive(false);
			fx_make_02.SetActive(false);
			
			return 0;

		}

		CFloor_Object.text_floor.text = _Floor.ToString();







		// Each floor has two seats, at indices 2*_Floor-2 and 2*_Floor-1. Floor 1 uses 0 and 1,
		// floor 5 uses 8 and 9, and floor 9 uses 16 and 17, so iUserCatID needs at least 18
		// entries for floors up to 9. A value of 0 marks an empty seat.
		Table = (_Floor *2)-2;

		// Floors 1-3 take the time bars and cat objects of rows 1-3 directly. The time bar's x
		// coordinate is where the seated cat is placed.
		if(Table == 0){
			
			time_grp_0 = time_bar_01.transform;
			time_grp_1 = time_bar_02.transform;
			
			kObj_0 = Cat_01;
			kObj_1 = Cat_02;
		}

		if(Table == 2){
			
			time_grp_0 = time_bar_03.transform;
			time_grp_1 = time_bar_04.transform;
			
			kObj_0 = Cat_03;
			kObj_1 = Cat_04;
		}		

		if(Table == 4){
			
			time_grp_0 = time_bar_05.transform;
			time_grp_1 = time_bar_06.transform;
			
			kObj_0 = Cat_05;
			kObj_1 = Cat_06;
		}	

		// Floors 4-6 reuse the time bars of rows 1-3, because only three floors are on screen at
		// once. The cat objects stay separate for floors 1-6, and floors 7-9 reuse those of 4-6.
		if(Table == 6 || Table == 12){
			
			time_grp_0 = time_bar_01.transform;
			time_grp_1 = time_bar_02.transform;

			kObj_0 = Cat_07;
			kObj_1 = Cat_08;
		}

		if(Table == 8 || Table == 14){
			
			time_grp_0 = time_bar_03.transform;
			time_grp_1 = time_bar_04.transform;
			
			kObj_0 = Cat_09;
			kObj_1 = Cat_10;
		}	
		
		if(Table == 10 || Table == 16){
			
			time_grp_0 = time_bar_05.transform;
			time_grp_1 = time_bar_06.transform;
			
			kObj_0 = Cat_11;
			kObj_1 = Cat_12;
		}	
		





		// For the first seat, a nonzero cat ID loads its CatSlot and hands it to both the cat's
		// CCatObject and its cCatController. The controller then shows the cat and starts its work
		// animation.
		if (DinnerRoom.iUserCatID[Table] != 0) {
	
			if(kObj_0 == null){

				print("kCat_01 == null");

			}

			kObj_0.SetActive(true);
			
		
			CCatObject CCat_Object = kObj_0.GetComponent<CCatObject>();

			// kCatSlot is read back from CCatObject instead of being kept from FindCatSlot, so the
			// controller gets exactly the slot the object holds.
			CCat_Object.SetCatSlot(kDef.FindCatSlot(DinnerRoom.iUserCatID[Table]));
			kCatSlot = CCat_Object.GetCatSlot();




			kCatController = kObj_0.GetComponent<cCatController>();

			kCatController.SetCatSlot(kCatSlot);
			kCatController.SetDisPlayCat();
			kCatController.AutoPlayWork();


			// The cat is moved only when its height differs from the row's pos_cat marker. It then
			// takes the time bar's x, the marker's y and a z of -0.2 (the second seat uses -0.4,
			// so the two cats sit at different depths), and is turned to LookFoward.
			if (kGo.transform.FindChild ("pos_cat").position.y != kObj_0.transform.position.y) {

				kObj_0.transform.position = new Vector3 (time_grp_0.position.x, kGo.transform.FindChild ("pos_cat").position.y, -0.2F);
				kObj_0.transform.localRotation = LookFoward;

			}

			// Counted so that the row can hide its shared effects below when both seats are empty.
			catFloorCheck++;

		

			fx_make_01.SetActive(true);

			RandCafeFx(fx_make_01);
		}
		else {

			// For an empty seat, the cat object and its food effect are hidden and kCatController
			// stays null, which the widget binding below uses to detect the empty seat.
			kObj_0.SetActive(false);

			fx_make_01.SetActive(false);
		}
		





		// The second seat takes the same steps as the first, using index Table+1, kObj_1,
		// time_grp_1 and fx_make_02.
		if (DinnerRoom.iUserCatID[Table+1] != 0) {
			
			if(kObj_1 == null){

				print("kCat_02 == null");
			}

			kObj_1.SetActive(true);


			CCatObject CCat_Object = kObj_1.GetComponent<CCatObject>();

			CCat_Object.SetCatSlot(kDef.FindCatSlot(DinnerRoom.iUserCatID[Table+1]));
			kCatSlot2 = CCat_Object.GetCatSlot();

			kCatController2 = kObj_1.GetComponent<cCatController>();

			kCatController2.SetCatSlot(kCatSlot2);
			kCatController2.SetDisPlayCat();
			kCatController2.AutoPlayWork();

			if (kGo.transform.FindChild ("pos_cat").position.y != kObj_1.transform.position.y) {

				kObj_1.transform.position = new Vector3(time_grp_1.position.x, kGo.transform.FindChild("pos_cat").position.y, -0.4F);
				kObj_1.transform.localRotation = LookFoward;
			}

			catFloorCheck++;

			fx_make_02.SetActive(true);

			RandCafeFx(fx_make_02);
		}
		else {
			
			kObj_1.SetActive(false);

			fx_make_02.SetActive(false);

		}
		


		


	
		// Binds the row's pair of follow counters and timers to the seated cats. The pair is
		// chosen by screen row, not absolute floor, so floor 5 uses the widgets numbered 03 and
		// 04. For an empty seat (null controller), the counter and timer are switched off and the
		// kCafeCatslot field is set to null so that Update_cafe_info skips it.
		if (Floor == 1) {



			if(kCatController != null){

				count_cat_follow_01.SetResourceGet(kCatSlot);
				
				count_cat_follow_01.SetParent(kCatController.transform);
				count_cat_follow_01.SetWorldCam(Camera_0);
				
				time_01.SetActive(true);

				kCafeCatslot_01 = kCatSlot;

				// The countdown starts from the slot's current iStopCount.
				kTimeUnit_01.CreateTime(kCatSlot.iStopCount);
			}
			else{ count_cat_follow_01.bActive = false;time_01.SetActive(false);kCafeCatslot_01 = null;}
	


			if(kCatController2 != null){


				count_cat_follow_02.SetResourceGet(kCatSlot2);
				
				count_cat_follow_02.SetParent(kCatController2.transform);
				count_cat_follow_02.SetWorldCam(Camera_0);
				
				time_02.SetActive(true);
				kCafeCatslot_02 = kCatSlot2;
				kTimeUnit_02.CreateTime(kCatSlot2.iStopCount);
			}else{ count_cat_follow_02.bActive = false;time_02.SetActive(false);kCafeCatslot_02 = null;}







		}else if(Floor == 2){

			
			if(kCatController != null){



				count_cat_follow_03.SetResourceGet(kCatSlot);
				
				count_cat_follow_03.SetParent(kCatController.transform);
				count_cat_follow_03.SetWorldCam(Camera_0);
				

				time_03.SetActive(true);
				kCafeCatslot_03 = kCatSlot;
				kTimeUnit_03.CreateTime(kCatSlot.iStopCount);

			}else{ count_cat_follow_03.bActive = false;time_03.SetActive(false);kCafeCatslot_03 = null;}
			
		
			
			if(kCatController2 != null){
				
			
				
				count_cat_follow_04.SetResourceGet(kCatSlot2);
				
				count_cat_follow_04.SetParent(kCatController2.transform);
				count_cat_follow_04.SetWorldCam(Camera_0);
				
				time_04.SetActive(true);
				kCafeCatslot_04 = kCatSlot2;
				kTimeUnit_04.CreateTime(kCatSlot2.iStopCount);
			}else{count_cat_follow_04.bActive = false;time_04.SetActive(false);kCafeCatslot_04 = null;}

		
			
			
			
		}else if(Floor == 3){
			

			
			if(kCatController != null){

			
				count_cat_follow_05.SetResourceGet(kCatSlot);
				
				count_cat_follow_05.SetParent(kCatController.transform);
				count_cat_follow_05.SetWorldCam(Camera_0);
				
				time_05.SetActive(true);
				kCafeCatslot_05 = kCatSlot;
				kTimeUnit_05.CreateTime(kCatSlot.iStopCount);
			}else{count_cat_follow_05.bActive = false;time_05.SetActive(false);kCafeCatslot_05 = null;}
			
		

			
			if(kCatController2 != null){

				
				
				count_cat_follow_06.SetResourceGet(kCatSlot2);
				
				count_cat_follow_06.SetParent(kCatController2.transform);
				count_cat_follow_06.SetWorldCam(Camera_0);
				
				time_06.SetActive(true);
				kCafeCatslot_06 = kCatSlot2;
				kTimeUnit_06.CreateTime(kCatSlot2.iStopCount);

			}else{count_cat_follow_06.bActive = false;time_06.SetActive(false);kCafeCatslot_06 = null;}

			
		
			
			
			
		}




		// With no cat on either seat, the couple image and both food effects are hidden.
		if(catFloorCheck == 0){

			couple_fx.SetActive(false);
			fx_make_01.SetActive(false);
			fx_make_02.SetActive(false);

		}

		






		// Reached only for an open floor, whether or not any cat sits there.
		return 1;
	
	}


	/// <summary>
	/// Redraws the six cafe timers from the stored CatSlots. A row whose slot is null keeps its
	/// last display.
	/// </summary>
	private void Update_cafe_info(){

		// fMaxTime, the length of a full bar, is fAccidentCoolTimeMin times 60.
		float fMaxTime = CGame.kSysT.fAccidentCoolTimeMin*60.0F;

		if(kCafeCatslot_01 != null){

			text_time_01.text = kTimeUnit_01.GetString_remain_time();

			// iStopCount is divided by a float, so this is float division. With fMaxTime 600 and
			// iStopCount 150 the bar is 1-0.25=0.75, and it reaches 1 as the count falls to 0.
			time_bar_01.value = 1.0F - kCafeCatslot_01.iStopCount/fMaxTime;

			// A count at or below zero turns the row's max-time effect on, and any positive count
			// turns it off again.
			if(kCafeCatslot_01.iStopCount <= 0)fx_time_max_01.SetActive(true);
			else fx_time_max_01.SetActive(false);

		}


		if(kCafeCatslot_02 != null){
			
			text_time_02.text = kTimeUnit_02.GetString_remain_time();

			time_bar_02.value = 1.0F - kCafeCatslot_02.iStopCount/fMaxTime;
			
			if(kCafeCatslot_02.iStopCount <= 0)fx_time_max_02.SetActive(true);
			else fx_time_max_02.SetActive(false);
		}



		if(kCafeCatslot_03 != null){
			
			text_time_03.text = kTimeUnit_03.GetString_remain_time();

			time_bar_03.value = 1.0F - kCafeCatslot_03.iStopCount/fMaxTime;
			
			if(kCafeCatslot_03.iStopCount <= 0)fx_time_max_03.SetActive(true);
			else fx_time_max_03.SetActive(false);

		}	
		
		
		if(kCafeCatslot_04 != null){
			
			text_time_04.text = kTimeUnit_04.GetString_remain_time();

			time_bar_04.value = 1.0F - kCafeCatslot_04.iStopCount/fMaxTime;
			
			if(kCafeCatslot_04.iStopCount <= 0)fx_time_max_04.SetActive(true);
			else fx_time_max_04.SetActive(false);
		}
		
		
		if(kCafeCatslot_05 != null){
			
			text_time_05.text = kTimeUnit_05.GetString_remain_time();

			time_bar_05.value = 1.0F - kCafeCatslot_05.iStopCount/fMaxTime;
			
			if(kCafeCatslot_05.iStopCount <= 0)fx_time_max_05.SetActive(true);
			else fx_time_max_05.SetActive(false);
		}
		
		

		if(kCafeCatslot_06 != null){
			
			text_time_06.text = kTimeUnit_06.GetString_remain_time();

			time_bar_06.value = 1.0F - kCafeCatslot_06.iStopCount/fMaxTime;

			if(kCafeCatslot_06.iStopCount <= 0)fx_time_max_06.SetActive(true);
			else fx_time_max_06.SetActive(false);
		}

	}


	/// <summary>
	/// Looks up the love-room widgets under nGui_Root, popup_parent and popup_grp, caches them in
	/// fields and attaches the click handlers. Every FindChild path must exist, because a missing
	/// child returns null and the following .gameObject or GetComponent call then throws a
	/// NullReferenceException.
	/// </summary>
	private void InitLoveUI(){

		UI_love = nGui_Root.FindChild ("UI_love");

		love_ui_grp = UI_love.FindChild ("UI_grp");

		love_floor_01 = love_ui_grp.FindChild("floor_01").gameObject;
		love_ing_text_time_01 = love_floor_01.transform.FindChild("ing").FindChild("text_time").GetComponent<UILabel>();
		love_ing_text_cost_01 = love_floor_01.transform.FindChild("ing").FindChild("cost").FindChild("text_cost").GetComponent<UILabel>();
		kAniLoveFloor_01 = love_floor_01.GetComponent<Animation>();

		love_floor_02 = love_ui_grp.FindChild("floor_02").gameObject;
		love_ing_text_time_02 = love_floor_02.transform.FindChild("ing").FindChild("text_time").GetComponent<UILabel>();
		love_ing_text_cost_02 = love_floor_02.transform.FindChild("ing").FindChild("cost").FindChild("text_cost").GetComponent<UILabel>();
		kAniLoveFloor_02 = love_floor_02.GetComponent<Animation>();

		love_floor_03 = love_ui_grp.FindChild("floor_03").gameObject;
		love_ing_text_time_03 = love_floor_03.transform.FindChild("ing").FindChild("text_time").GetComponent<UILabel>();
		love_ing_text_cost_03 = love_floor_03.transform.FindChild("ing").FindChild("cost").FindChild("text_cost").GetComponent<UILabel>();
		kAniLoveFloor_03 = love_floor_03.GetComponent<Animation>();

	

		expansion_ani_floor_01_love = love_floor_01.transform.FindChild("expansion").GetComponent<Animation> ();
		expansion_ani_floor_02_love = love_floor_02.transform.FindChild("expansion").GetComponent<Animation> ();
		expansion_ani_floor_03_love = love_floor_03.transform.FindChild("expansion").GetComponent<Animation> ();

		complete_floor_01 = love_floor_01.transform.FindChild ("complete").gameObject;
		complete_floor_02 = love_floor_02.transform.FindChild ("complete").gameObject;
		complete_floor_03 = love_floor_03.transform.FindChild ("complete").gameObject;

		love_up_01 = love_floor_01.transform.FindChild ("skill").FindChild ("ani").GetComponent<Animation>();
		love_up_02 = love_floor_02.transform.FindChild ("skill").FindChild ("ani").GetComponent<Animation>();
		love_up_03 = love_floor_03.transform.FindChild ("skill").FindChild ("ani").GetComponent<Animation>();

		// Each handler is removed before it is added, so calling InitLoveUI again leaves one
		// subscription instead of firing the handler twice. Removing a delegate that is not
		// attached does nothing.
		UIEventListener.Get(complete_floor_01).onClick -= Invoke_btn_complete_01;
		UIEventListener.Get(complete_floor_01).onClick += Invoke_btn_complete_01;
		
		UIEventListener.Get(complete_floor_02).onClick -= Invoke_btn_complete_02;
		UIEventListener.Get(complete_floor_02).onClick += Invoke_btn_complete_02;
		
		UIEventListener.Get(complete_floor_03).onClick -= Invoke_btn_complete_03;
		UIEventListener.Get(complete_floor_03).onClick += Invoke_btn_complete_03;

		ing_floor_01 = love_floor_01.transform.FindChild ("ing").gameObject;
		ing_floor_02 = love_floor_02.transform.FindChild ("ing").gameObject;
		ing_floor_03 = love_floor_03.transform.FindChild ("ing").gameObject;
		UIEventListener.Get(ing_floor_01).onClick -= Invoke_btn_ing_01;
		UIEventListener.Get(ing_floor_01).onClick += Invoke_btn_ing_01;

		UIEventListener.Get(ing_floor_02).onClick -= Invoke_btn_ing_02;
		UIEventListener.Get(ing_floor_02).onClick += Invoke_btn_ing_02;

		UIEventListener.Get(ing_floor_03).onClick -= Invoke_btn_ing_03;
		UIEventListener.Get(ing_floor_03).onClick += Invoke_btn_ing_03;

		crutain_01 = love_floor_01.transform.FindChild ("crutain").gameObject;
		crutain_02 = love_floor_02.transform.FindChild ("crutain").gameObject;
		crutain_03 = love_floor_03.transform.FindChild ("crutain").gameObject;

		btn_quest_01 = complete_floor_01.transform.FindChild ("quest").FindChild ("btn_quest").gameObject;
		btn_quest_02 = complete_floor_02.transform.FindChild ("quest").FindChild ("btn_quest").gameObject;
		btn_quest_03 = complete_floor_03.transform.FindChild ("quest").FindChild ("btn_quest").gameObject;

		UIEventListener.Get(btn_quest_01).onClick -= Invoke_btn_quest_01;
		UIEventListener.Get(btn_quest_01).onClick += Invoke_btn_quest_01;
		
		UIEventListener.Get(btn_quest_02).onClick -= Invoke_btn_quest_02;
		UIEventListener.Get(btn_quest_02).onClick += Invoke_btn_quest_02;
		
		UIEventListener.Get(btn_quest_03).onClick -= Invoke_btn_quest_03;
		UIEventListener.Get(btn_quest_03).onClick += Invoke_btn_quest_03;


		love_bg_floor_expansion_01 = UI_love.FindChild ("bg").FindChild ("bg_expansion_01").gameObject;
		love_bg_floor_expansion_02 = UI_love.FindChild ("bg").FindChild ("bg_expansion_02").gameObject;
		love_bg_floor_expansion_03 = UI_love.FindChild ("bg").FindChild ("bg_expansion_03").gameObject;




		popup_love = popup_parent.FindChild ("popup_grp").FindChild ("popup_love").gameObject;
		GameObject btn_love_x = popup_love.transform.FindChild("btn_x").gameObject;
		GameObject btn_love_power_up = popup_love.transform.FindChild("btn_power up").gameObject;
		GameObject btn_love_fusion = popup_love.transform.FindChild("btn_fusion").gameObject;
		
		
		
		grid_legend = popup_love.transform.FindChild ("list").FindChild ("scroll").FindChild ("grid").GetComponent<UIGrid> ();
		face_item_love = popup_love.transform.FindChild ("list").FindChild ("face_cat").gameObject;
		
		
		UIEventListener.Get (btn_love_x).onClick -= Invoke_btn_love_x;
		UIEventListener.Get (btn_love_x).onClick += Invoke_btn_love_x;
		
		UIEventListener.Get (btn_love_power_up).onClick -= Invoke_btn_love_power_up;
		UIEventListener.Get (btn_love_power_up).onClick += Invoke_btn_love_power_up;
		
		UIEventListener.Get (btn_love_fusion).onClick -= Invoke_btn_love_fusioin;
		UIEventListener.Get (btn_love_fusion).onClick += Invoke_btn_love_fusioin;


		// The finish and quest parts of each complete panel start hidden.
		complete_floor_01.transform.FindChild ("finish").gameObject.SetActive (false);
		complete_floor_01.transform.FindChild ("quest").gameObject.SetActive (false);
		
		complete_floor_02.transform.FindChild ("finish").gameObject.SetActive (false);
		complete_floor_02.transform.FindChild ("quest").gameObject.SetActive (false);
		
		complete_floor_03.transform.FindChild ("finish").gameObject.SetActive (false);
		complete_floor_03.transform.FindChild ("quest").gameObject.SetActive (false);

		popup_quest_ask = popup_grp.FindChild("popup_09").gameObject;
		text_question_quest = popup_quest_ask.transform.FindChild ("text_question").GetComponent<UILabel> ();
		btn_yes_quest = popup_quest_ask.transform.FindChild ("btn_yes").gameObject;
		btn_no_quest = popup_quest_ask.transform.FindChild ("btn_no").gameObject;

		UIEventListener.Get(btn_yes_quest).onClick -= Invoke_btn_yes_quest;
		UIEventListener.Get(btn_yes_quest).onClick += Invoke_btn_yes_quest;
		
		UIEventListener.Get(btn_no_quest).onClick -= Invoke_btn_no_quest;
		UIEventListener.Get(btn_no_quest).onClick += Invoke_btn_no_quest;

		text_success_quest = popup_quest_ask.transform.FindChild("success").FindChild("text_info").GetComponent<UILabel>();
		text_fail_quest = popup_quest_ask.transform.FindChild("fail").FindChild("text_info").GetComponent<UILabel>();



		// Called last, after every field above has been assigned.
		AwakeLoveRoom ();

	}


	/// <summary>
	/// The row 1 quest button picks the event slot from the page: FloorStance 1 gives slot 1 and 2
	/// gives slot 4. On page 3, iCurrentEventSlot keeps whatever value it had before.
	/// </summary>
	void Invoke_btn_quest_01(GameObject kGo){
	
		if (FloorStance == 1) {
			
			CGame.iCurrentEventSlot = 1;
			
		} else if (FloorStance == 2) {
			
			CGame.iCurrentEventSlot = 4;
			
		}

		SendEventScene ();

	}

	/// <summary>
	/// Works like the row 1 button, giving slot 2 on page 1 or slot 5 on page 2.
	/// </summary>
	void Invoke_btn_quest_02(GameObject kGo){

		if (FloorStance == 1) {
			
			CGame.iCurrentEventSlot = 2;
			
		} else if (FloorStance == 2) {
			
			CGame.iCurrentEventSlot = 5;
			
		}

		SendEventScene ();


	}

	/// <summary>
	/// Works like the row 1 button, giving slot 3 on page 1 or slot 6 on page 2.
	/// </summary>
	void Invoke_btn_quest_03(GameObject kGo){

		if (FloorStance == 1) {
			
			CGame.iCurrentEventSlot = 3;
			
		} else if (FloorStance == 2) {
			
			CGame.iCurrentEventSlot = 6;
			
		}

		SendEventScene ();

	}


	/// <summary>
	/// The first call, made while iTuto_Play is 0, runs tutorial 50001 instead of the quest ask
	/// popup. Later calls go straight to SetQuestAskPopup.
	/// </summary>
	private void SendEventScene(){
		
		if(kDef.iTuto_Play == 0){
			
			// The flag is set and saved before the tutorial starts, so the stored data already
			// records it and later calls take the popup branch.
			kDef.iTuto_Play = 1;
			
			
			
			kDef.SaveDatabase();
			
			
			
			Tutorial_start();
			
			// Tutorial_end is handed to the tutorial as its callback.
			kTuto.SetTutorial(50001 , new Tutorial.IntCallbackFunction(Tutorial_end));
			
		}else{


			SetQuestAskPopup();

		}


		
	}












	/// <summary>
	/// Closes the love popup with its off animations and sound, and clears the bDoubleTouch and
	/// bPopup flags.
	/// </summary>
	void Invoke_btn_love_x(GameObject kGo){

		ani_popup.Play ("popup_off");
		
		CGame.kSndManager.PlaySound (eSoundID.ePopup_03);

		bDoubleTouch = false;

		ani_popup_grp.Play ("popup_off_active_love");
		bPopup = false;
		

		
	}


	/// <summary>
	/// Each complete button passes its screen row 1-3, and Finish_Fusion_floor adds the page.
	/// </summary>
	void Invoke_btn_complete_01(GameObject kGo){

		Finish_Fusion_floor (1);

	}

	void Invoke_btn_complete_02(GameObject kGo){

		Finish_Fusion_floor (2);
	}

	void Invoke_btn_complete_03(GameObject kGo){

		Finish_Fusion_floor (3);

	}

	/// <summary>
	/// Sets Current_Active_LoveRoom for this row before SetFusionCostPop opens the cost popup.
	/// </summary>
	void Invoke_btn_ing_01(GameObject kGo){

		SetCurrentActive (1);
		SetFusionCostPop ();

	}
	void Invoke_btn_ing_02(GameObject kGo){

		SetCurrentActive (2);
		SetFusionCostPop ();

	}
	void Invoke_btn_ing_03(GameObject kGo){

		SetCurrentActive (3);
		SetFusionCostPop ();

	}


	/// <summary>
	/// Converts a screen row to an index into the nine love rooms: (FloorStance-1)*3 + (_floor-1).
	/// For example, page 2 row 3 gives 3+2=5. A page or row outside 1-3 leaves
	/// Current_Active_LoveRoom unchanged.
	/// </summary>
	void SetCurrentActive(int _floor){

		if (FloorStance == 1) {
						
			if (_floor == 1) {
				
				Current_Active_LoveRoom = 0;

			} else if (_floor == 2) {
				
				Current_Active_LoveRoom = 1;
				
			} else if (_floor == 3) {
				
				Current_Active_LoveRoom = 2;
				
			}
			
		} else if (FloorStance == 2) {
			
			if (_floor == 1) {
				
				Current_Active_LoveRoom = 3;
				
			} else if (_floor == 2) {
				
				Current_Active_LoveRoom = 4;
				
			} else if (_floor == 3) {
				
				Current_Active_LoveRoom = 5;
				
			}
			
		} else if (FloorStance == 3) {
			
			if (_floor == 1) {
				
				Current_Active_LoveRoom = 6;
				
			} else if (_floor == 2) {
				
				Current_Active_LoveRoom = 7;
				
			} else if (_floor == 3) {
				
				Current_Active_LoveRoom = 8;
				
			}
			
		}

	}


	/// <summary>
	/// Sets Current_Active_LoveRoom with the same index as SetCurrentActive, then runs
	/// Finish_Fusion_powerup when that room's iPromoteMode is 1 and Finish_Fusion_rankup otherwise.
	/// Only pages 1 and 2 are handled; on page 3 the method only prints the row number.
	/// </summary>
	void Finish_Fusion_floor(int _floor){

		print (_floor);

		if (FloorStance == 1) {
						switch (_floor) {
						case 1:
								if (kLoveRoomArray [0].iPromoteMode == 1) {
				Current_Active_LoveRoom = 0;
										Finish_Fusion_powerup ();
								} else {
					Current_Active_LoveRoom = 0;
										Finish_Fusion_rankup ();
								}
								break;
						case 2:
								if (kLoveRoomArray [1].iPromoteMode == 1) {
					Current_Active_LoveRoom = 1;
										Finish_Fusion_powerup ();
								} else {
					Current_Active_LoveRoom = 1;
										Finish_Fusion_rankup ();
								}
								break;
						case 3:
								if (kLoveRoomArray [2].iPromoteMode == 1) {
					Current_Active_LoveRoom = 2;
										Finish_Fusion_powerup ();
								} else {
					Current_Active_LoveRoom = 2;
										Finish_Fusion_rankup ();
								}
								break;
						}
				} else if (FloorStance == 2) {
						switch (_floor) {
						case 1:
								if (kLoveRoomArray [3].iPromoteMode == 1) {
					Current_Active_LoveRoom = 3;
										Finish_Fusion_powerup ();
								} else {
					Current_Active_LoveRoom = 3;
										Finish_Fusion_rankup ();
								}
								break;
						case 2:
								if (kLoveRoomArray [4].iPromoteMode == 1) {
					Current_Active_LoveRoom = 4;
										Finish_Fusion_powerup ();
								} else {
					Current_Active_LoveRoom = 4;
										Finish_Fusion_rankup ();
								}
								break;
						case 3:
								if (kLoveRoomArray [5].iPromoteMode == 1) {
					Current_Active_LoveRoom = 5;
										Finish_Fusion_powerup ();
								} else {
					Current_Active_LoveRoom = 5;
										Finish_Fusion_rankup ();
								}
								break;
						}
				}



	}

	/// <summary>
	/// Fills the skill panel kGo. text_skill gets the Korean, English or Japanese skill name for
	/// kDef.iLanguage 1, 2 or 3, and any other language leaves it empty. iSuccess 1 selects the
	/// fail sprite and 2-4 select the three goal sprites; other values keep the current sprite.
	/// </summary>
	void LoveSkillDisplay(GameObject kGo,TableInfo_skill kSkillT,int iSuccess){
		
		string sSkillName = string.Empty;
		
		if(kDef.iLanguage == 1){
			
			sSkillName = kSkillT.sSkillNameKor;
			
		}else if(kDef.iLanguage == 2){
			
			sSkillName = kSkillT.sSkillNameEng;
			
		}else if(kDef.iLanguage == 3){
			
			sSkillName = kSkillT.sSkillNameJpn;
			
		}
		
		
		if(iSuccess == 1){

			kGo.transform.FindChild("ani").FindChild("img_goal").GetComponent<UISprite>().spriteName = "img_quest_fail";

		}else if(iSuccess == 2){
			
			kGo.transform.FindChild("ani").FindChild("img_goal").GetComponent<UISprite>().spriteName = "img_quest_01";
			
		}else if(iSuccess == 3){
			
			kGo.transform.FindChild("ani").FindChild("img_goal").GetComponent<UISprite>().spriteName = "img_quest_02";
			
		}else if(iSuccess == 4){
			
			kGo.transform.FindChild("ani").FindChild("img_goal").GetComponent<UISprite>().spriteName = "img_quest_03";
			
		}
		
		
		kGo.transform.FindChild("ani").FindChild("text_skill").GetComponent<UILabel>().text = sSkillName;
	}
}
