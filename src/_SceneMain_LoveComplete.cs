/*
 * Shows the result of a finished love room and runs the love and quest popups. LoveStepFour and
 * Coroutine_LoveStep4 pick a floor's panel and read that room's quest result from kDef. A result
 * of 0 shows the quest child, 1 shows the finish child with fail text and 2 or more shows it with
 * success text, each with a fusion or power-up badge chosen by the room's iPromoteMode.
 * Invoke_btn_love sets Current_Active_LoveRoom, which SetLegendGrid reads when it rebuilds the
 * legend grid inside the love popup. CompleteLoveRoomToCat moves rooms to step 4 and starts the
 * completion coroutine at most once per room, guarded by bComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class _SceneMain : MonoBehaviour
{
	/// <summary>
	/// floor is 1-based here (1 to 6), unlike Coroutine_LoveStep4, which takes a 0-based index. The
	/// kGo panel must have children named "finish" and "quest", or reading .gameObject from the
	/// missing Transform throws.
	/// </summary>
	void LoveStepFour( GameObject kGo, LoveRoom _room, int floor  )
	{
		kGo.SetActive( true );

		// Only floors 1 to 3 have a background expansion, so floors 4 to 6 turn none on.
		if( floor == 1 ){
			love_bg_floor_expansion_01.SetActive( true );
		}else if( floor == 2 ){
			love_bg_floor_expansion_02.SetActive( true );
		}else if( floor == 3 ){
			love_bg_floor_expansion_03.SetActive( true );
		}

		GameObject finish = null;
		GameObject quest = null;

		finish = kGo.transform.FindChild("finish").gameObject;
		quest = kGo.transform.FindChild("quest").gameObject;

		int _sucess = 0;

		// A floor outside 1 to 6 leaves _sucess at 0, which shows the quest view.
		switch( floor )
		{
		case 1:
			_sucess = this.kDef.iSucess_Quest_01;
			break;
		case 2:
			_sucess = this.kDef.iSucess_Quest_02;
			break;
		case 3:
			_sucess = this.kDef.iSucess_Quest_03;
			break;
		case 4:
			_sucess = this.kDef.iSucess_Quest_04;
			break;
		case 5:
			_sucess = this.kDef.iSucess_Quest_05;
			break;
		case 6:
			_sucess = this.kDef.iSucess_Quest_06;
			break;
		}

		// Negative values match no branch, so neither child is switched.
		if( _sucess == 0 )
		{
			finish.SetActive( false );
			quest.SetActive( true );

		}else if( _sucess == 1 ){

			finish.SetActive( true );
			quest.SetActive( false );

			finish.transform.FindChild("img_text_success").gameObject.SetActive( false );
			finish.transform.FindChild("img_text_fail").gameObject.SetActive( true );

			// Any iPromoteMode other than 1 or 2 leaves both badges in their current state.
			if( _room.iPromoteMode == 1 )
			{
				finish.transform.FindChild("img_fusion").gameObject.SetActive( false );
				finish.transform.FindChild("img_powerup").gameObject.SetActive( true );

			}else if( _room.iPromoteMode == 2 ){

				finish.transform.FindChild("img_fusion").gameObject.SetActive( true );
				finish.transform.FindChild("img_powerup").gameObject.SetActive( false );
			}

		}else if( _sucess >= 2 ){

			finish.SetActive( true );
			quest.SetActive( false );

			finish.transform.FindChild("img_text_success").gameObject.SetActive( true );
			finish.transform.FindChild("img_text_fail").gameObject.SetActive( false );

			if( _room.iPromoteMode == 1 )
			{
				finish.transform.FindChild("img_fusion").gameObject.SetActive( false );
				finish.transform.FindChild("img_powerup").gameObject.SetActive( true );

			}else if( _room.iPromoteMode == 2 ){

				finish.transform.FindChild("img_fusion").gameObject.SetActive( true );
				finish.transform.FindChild("img_powerup").gameObject.SetActive( false );
			}
		}
	}

	void Invoke_btn_love(GameObject kGo)
	{
		// The floor comes from the CFloorObject three parents above the button and is 1-based, so
		// floor 4 gives room index 3.
		int iFloor = kGo.transform.parent.parent.parent.GetComponent<CFloorObject>().GetFloor();
		this.Current_Active_LoveRoom = iFloor - 1;

		// At step 1 the food cost is charged and the step finished. Any other step opens the love
		// popup instead.
		if( this.kLoveRoomArray[Current_Active_LoveRoom].iStep == 1 )
		{
			TableInfo_cat catinfo = CGame.kTable.GetTableInfo_cat( this.kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID );
			// The cost is read from the cat's growth row at level 5.
			TableInfo_growth growthinfo = CGame.kTable.GetTableInfo_growth( catinfo.iGrowthID, 5 );
			CGame.MoneyExpand( growthinfo.iNeedCostFood, 3 );

			// Index modulo 3 maps six rooms onto three panels; for example, index 4 gives 1 and so
			// complete_floor_02.
			if( Current_Active_LoveRoom % 3 == 0 )
			{
				Finish_Fusion_powerup_step_2();
				kGo = this.complete_floor_01;
			}
			else if( Current_Active_LoveRoom % 3 == 1 )
			{
				Finish_Fusion_powerup_step_2();
				kGo = this.complete_floor_02;
			}
			else if( Current_Active_LoveRoom % 3 == 2 )
			{
				Finish_Fusion_powerup_step_2();
				kGo = this.complete_floor_03;
			}
		}else{

			SetLovePopUp();
		}
	}
	
	/// <summary>
	/// Hides the yes/no popup, shows the love popup and sets bPopup. It then rebuilds the legend
	/// grid for Current_Active_LoveRoom.
	/// </summary>
	void SetLovePopUp( )
	{
		this.popup_yesno.SetActive( false );
		this.popup_love.SetActive( true );
		this.bPopup = true;
		this.popup_bg.SetActive( true );
		this.popup_bg_01.SetActive( true );
		this.popup_bg_02.SetActive( false );
		popup_black.SetActive( true );
		this.ani_popup.Play("popup_on");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
		
		SetLegendGrid();
	}
	
	void SetLegendGrid()
	{
		// Destroy is deferred to the end of the frame, so childCount does not shrink during this
		// loop and every old child is removed.
		for( int i = 0; i < grid_legend.transform.childCount; i++ )
		{
			GameObject.Destroy( this.grid_legend.GetChild( i ).gameObject );
		}

		int start_num = 0;
		// Example: grade 2 gives 3 * 1000 + 100 + 1 = 3101, so rows 3101, 3102 and 3103 are
		// queried in turn by the post-increments below.
		start_num = (kLoveRoomArray[ Current_Active_LoveRoom ].kPromoteCat.iGrade + 1) * 1000 + 100 + 1;
		
		// The ArrayList boxes the parameter IDs, which are unboxed with the (int) cast when cats
		// are looked up.
		ArrayList arrayList = new ArrayList( );

		TableInfo_cast_param[] _param_array;
		_param_array = CGame.kTable.GetTableInfo_cast_param_array( start_num++ );
		for(int i = 0; i < _param_array.Length; i++)
		{
			arrayList.Add( _param_array[ i ].iParamID );
		}

		_param_array = CGame.kTable.GetTableInfo_cast_param_array( start_num++ );
		for(int i = 0; i < _param_array.Length; i++)
		{
			arrayList.Add( _param_array[ i ].iParamID );
		}

		_param_array = CGame.kTable.GetTableInfo_cast_param_array( start_num++ );
		for(int i = 0; i < _param_array.Length; i++)
		{
			arrayList.Add( _param_array[ i ].iParamID );
		}

		TableInfo_cat[] kCatArray = new TableInfo_cat[arrayList.Count];
		for(int i = 0; i < arrayList.Count; i++)
		{
			kCatArray[i] = CGame.kTable.GetTableInfo_cat( (int)arrayList[ i ] );
		}
		
		TableInfo_cat _info = null;
		for(int i = 0; i < kCatArray.Length; i++)
		{
			CatFaceObject _item = GameObject.Instantiate(face_item_love).GetComponent<CatFaceObject>();

			// Looks up the same row again by its own iID; the slot built from it feeds the face
			// item.
			_info = CGame.kTable.GetTableInfo_cat( kCatArray[i].iID );
			CatSlot _slot = kDef.CreateCat(_info.iID);
			
			_item.SetCatFace( _slot );
			
			// Setting the parent keeps the world scale, so the local scale is reset to one to fit
			// the grid.
			_item.transform.parent = grid_legend.transform;
			_item.transform.localScale = Vector3.one;
		}

		// The grid is re-enabled and re-centred 0.1 s later, once the destroyed children are gone.
		this.Invoke("GridLegendTimer", 0.1f );
	}
	
	void GridLegendTimer()
	{
		this.grid_legend.enabled = true;
		this.grid_legend.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Matches rooms by reference to the cat slot. Every matching room gets step 4, but the
	/// animation starts only in the estimate view and when the cat's floor is on the shown side:
	/// floor 3 or below with FloorStance 1, above 3 with FloorStance 2.
	/// </summary>
	public void CompleteLoveRoomToCat( CatSlot _kCat  )
	{
		for(int i = 0; i < kLoveRoomArray.Length; i++)
		{
			if( kLoveRoomArray[ i ].kPromoteCat == _kCat )
			{
				kLoveRoomArray[ i ].iStep = 4;

				if( GetCurrentView() == iView_Estimate )
				{
					if( this.CGame.FindFloor_Cat( _kCat ) <= 3 && FloorStance == 1 )
					{
						// bComplete is set right after the start so repeat calls for the same room
						// play the animation only once.
						if( !kLoveRoomArray[i].bComplete ){
							StartCoroutine( Coroutine_LoveStep4( i ) );
							kLoveRoomArray[ i ].bComplete = true;
						}
						
					}else if( CGame.FindFloor_Cat( _kCat ) > 3 && FloorStance == 2 ){

						if( !kLoveRoomArray[i].bComplete ){
							StartCoroutine( Coroutine_LoveStep4( i ) );
							kLoveRoomArray[ i ].bComplete = true;
						}
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// array_num is the 0-based room index. Index modulo 3 picks the panel and animator, while the
	/// index itself (0 to 5) picks the quest result.
	/// </summary>
	IEnumerator Coroutine_LoveStep4( int array_num )
	{
		GameObject kGo = null;
		LoveRoom _room = this.kLoveRoomArray[ array_num ];
		int _sucess = 0;

		GameObject complete_finish = null;
		GameObject complete_quest = null;

		if( array_num % 3 == 0 )
		{
			kAniLoveFloor_01.Play("love_complete");
			kGo = this.complete_floor_01;

			complete_finish = kGo.transform.FindChild("finish").gameObject;
			complete_quest = kGo.transform.FindChild("quest").gameObject;
		}
		else if( array_num % 3 == 1 )
		{
			kAniLoveFloor_02.Play("love_complete");
			kGo = this.complete_floor_02;

			complete_finish = kGo.transform.FindChild("finish").gameObject;
			complete_quest = kGo.transform.FindChild("quest").gameObject;
		}
		else if( array_num % 3 == 2 )
		{
			kAniLoveFloor_03.Play("love_complete");
			kGo = this.complete_floor_03;

			complete_finish = kGo.transform.FindChild("finish").gameObject;
			complete_quest = kGo.transform.FindChild("quest").gameObject;
		}

		// An index of 6 or more leaves _sucess at 0, so the quest view is shown.
		switch( array_num )
		{
		case 0:
			_sucess = this.kDef.iSucess_Quest_01;
			break;
		case 1:
			_sucess = this.kDef.iSucess_Quest_02;
			break;
		case 2:
			_sucess = this.kDef.iSucess_Quest_03;
			break;
		case 3:
			_sucess = this.kDef.iSucess_Quest_04;
			break;
		case 4:
			_sucess = this.kDef.iSucess_Quest_05;
			break;
		case 5:
			_sucess = this.kDef.iSucess_Quest_06;
			break;
		}

		if( _sucess == 0 )
		{
			complete_finish.SetActive( false );
			complete_quest.SetActive( true );
			
		}else if( _sucess == 1 ){
			
			complete_finish.SetActive( true );
			complete_quest.SetActive( false );
			
			complete_finish.transform.FindChild("img_text_success").gameObject.SetActive( false );
			complete_finish.transform.FindChild("img_text_fail").gameObject.SetActive( true );
			
			if( _room.iPromoteMode == 1 )
			{
				complete_finish.transform.FindChild("img_fusion").gameObject.SetActive( false );
				complete_finish.transform.FindChild("img_powerup").gameObject.SetActive( true );
				
			}else if( _room.iPromoteMode == 2 ){
				
				complete_finish.transform.FindChild("img_fusion").gameObject.SetActive( true );
				complete_finish.transform.FindChild("img_powerup").gameObject.SetActive( false );
			}
			
		}else if( _sucess >= 2 ){

			complete_finish.SetActive( true );
			complete_quest.SetActive( false );

			complete_finish.transform.FindChild("img_text_success").gameObject.SetActive( true );
			complete_finish.transform.FindChild("img_text_fail").gameObject.SetActive( false );
			
			if( _room.iPromoteMode == 1 )
			{
				complete_finish.transform.FindChild("img_fusion").gameObject.SetActive( false );
				complete_finish.transform.FindChild("img_powerup").gameObject.SetActive( true );
				
			}else if( _room.iPromoteMode == 2 ){
				
				complete_finish.transform.FindChild("img_fusion").gameObject.SetActive( true );
				complete_finish.transform.FindChild("img_powerup").gameObject.SetActive( false );
			}
		}

		// All panel changes happen before this only yield, on the frame the coroutine starts.
		yield return kWait_05sec;
	}
	
	/// <summary>
	/// Opens the quest prompt with the same background, sound and popup_on animation as the love
	/// popup.
	/// </summary>
	void SetQuestAskPopup()
	{
		this.popup_quest_ask.SetActive( true );
		this.popup_bg.SetActive( true );
		this.popup_bg_01.SetActive( true );
		popup_black.SetActive( true );
		this.bPopup = true;
		this.ani_popup.Play("popup_on");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
		this.popup_bg_02.SetActive( false );
	}
	
	void Invoke_btn_yes_quest(GameObject kGo)
	{
		// With fewer than three cats, a system message (text 400051) is shown and the popup stays
		// open. Otherwise scene 3 is loaded and the popup is closed through the no handler.
		if( this.kDef.GetCatCount() < 3 )
		{
			CGame.DisplaySystemPop( CGame.GetText(400051) );

		}else{
			Application.LoadLevel(3);
			Invoke_btn_no_quest( kGo );
		}
	}

	/// <summary>
	/// Hides the prompt and plays the close animations; bPopupDelay runs 0.9 s later.
	/// </summary>
	void Invoke_btn_no_quest(GameObject kGo)
	{
		CGame.kSndManager.PlaySound( eSoundID.ePopup_03 );
		this.popup_quest_ask.SetActive( false );
		this.popup_bg.SetActive( false );
		this.Invoke("bPopupDelay", 0.9f );
		this.ani_popup.Play("popup_off");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		this.ani_popup_grp.Play("popup_off_active_09");
	}
}
