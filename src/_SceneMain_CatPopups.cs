/*
 * Drives the main scene's cat popups and the zoomed-in cat customization panel in one partial
 * class. The attribute, resource-count and feeling displays toggle or refresh fixed sets of six UI
 * objects. The kick, refresh, slot-expansion and wait-room popups all follow one pattern: open the
 * shared popup backgrounds, store the target cat in kKickCat or kRefreshCat, register a
 * back-button callback, and on close play a close animation, schedule bPopupDelay and clear the
 * callback. Customization keeps pending slot ids in the iSaveCustomID fields, mirrors them into
 * ZoomCatController for preview, and prices changed locked items before ApplyCustom writes them to
 * the CatSlot and charges.
 */
using UnityEngine;
using System;


public partial class _SceneMain : MonoBehaviour {

	/// <summary>
	/// Shows each of the six shared Attr objects only when its matching cat object is active. Any
	/// FloorStance other than 1 or 2 leaves them as they were.
	/// </summary>
	public void AttrViewOn() {
		// Floor 1 maps Cat_01..Cat_06 onto Attr_01..Attr_06 one to one.
		if(FloorStance == 1) {
			// show
			if(Cat_01.activeSelf == true) Attr_01.SetActive(true);
			else Attr_01.SetActive(false);
			
			if(Cat_02.activeSelf == true) Attr_02.SetActive(true);
			else Attr_02.SetActive(false);
			
			if(Cat_03.activeSelf == true) Attr_03.SetActive(true);
			else Attr_03.SetActive(false);
			
			if(Cat_04.activeSelf == true) Attr_04.SetActive(true);
			else Attr_04.SetActive(false);
			
			if(Cat_05.activeSelf == true) Attr_05.SetActive(true);
			else Attr_05.SetActive(false);
			
			if(Cat_06.activeSelf == true) Attr_06.SetActive(true);
			else Attr_06.SetActive(false);
		}
		else if(FloorStance == 2) {
			
			// Floor 2 reuses the same six Attr objects for Cat_07..Cat_12, so Cat_07 drives
			// Attr_01 and so on.
			if(Cat_07.activeSelf == true) Attr_01.SetActive(true);
			else Attr_01.SetActive(false);
			
			if(Cat_08.activeSelf == true) Attr_02.SetActive(true);
			else Attr_02.SetActive(false);
			
			if(Cat_09.activeSelf == true) Attr_03.SetActive(true);
			else Attr_03.SetActive(false);
			
			if(Cat_10.activeSelf == true) Attr_04.SetActive(true);
			else Attr_04.SetActive(false);
			
			if(Cat_11.activeSelf == true) Attr_05.SetActive(true);
			else Attr_05.SetActive(false);
			
			if(Cat_12.activeSelf == true) Attr_06.SetActive(true);
			else Attr_06.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hides all six Attr objects whatever the floor, undoing AttrViewOn.
	/// </summary>
	public void AttrViewOff() {
		Attr_01.SetActive(false);
		Attr_02.SetActive(false);
		Attr_03.SetActive(false);
		Attr_04.SetActive(false);
		Attr_05.SetActive(false);
		Attr_06.SetActive(false);
	}
	
	// 고양이 구매량 Resource count
	public void DisplayGetResource() {
		// Skipped while the zoomed cat view is open, so the six follow counters are not drawn over
		// it.
		if(bZoom == true) return;
		count_cat_follow_01.DisplayGet();
		count_cat_follow_02.DisplayGet();
		count_cat_follow_03.DisplayGet();
		count_cat_follow_04.DisplayGet();
		count_cat_follow_05.DisplayGet();
		count_cat_follow_06.DisplayGet();
	}
	
	public void DisPlayGetResourceRefresh() {
		// Uses the same zoom guard as DisplayGetResource, but asks each counter to refresh its
		// value rather than display it.
		if(bZoom == true) return;
		count_cat_follow_01.RefreshResourceGet();
		count_cat_follow_02.RefreshResourceGet();
		count_cat_follow_03.RefreshResourceGet();
		count_cat_follow_04.RefreshResourceGet();
		count_cat_follow_05.RefreshResourceGet();
		count_cat_follow_06.RefreshResourceGet();
	}
	
	public void DisplayRoomEventView() {
		
		// Each of the six Feel objects redraws itself unconditionally, before the current view is
		// checked.
		Feel_01.DisplayGet();
		Feel_02.DisplayGet();
		Feel_03.DisplayGet();
		Feel_04.DisplayGet();
		Feel_05.DisplayGet();
		Feel_06.DisplayGet();
		
		switch(GetCurrentView()) {
		case iView_Fish: // 낚시터
			break;
		case iView_Temple: // 사원
			break;
		case iView_Dinner: // 요양소
			break;
		case iView_Estimate: // 선물 이벤트
			break;
			
		default:
			break;
		}
	}
	
	#region POPUP_Kick_Refresh
	// 강퇴/새로고침 팝업
	public void SetCatKickPopup(CatSlot kCat)
	{
		// Registers CancelKick so the device back button closes this popup the same way the No
		// button does.
		BackButtonManager.Instance.kVoidCallbackFunction = CancelKick;

		// The chosen cat is kept in kKickCat until Yes, No or back clears it.
		kKickCat = kCat;

		popup_cat_kick.SetActive(true);
		popup_bg.SetActive(true);
		popup_bg_01.SetActive(true);
		popup_black.SetActive(true);		
		
		// Finds the face object by child path pos_face/face_cat, so renaming either child in the
		// prefab breaks this lookup.
		CatFaceObject kCatFace = popup_cat_kick.transform.FindChild("pos_face").FindChild("face_cat").GetComponent<CatFaceObject>();
		kCatFace.SetCatFace(kCat);
		
		bPopup = true;
		ani_popup.Play("popup_on");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

        // The second background layer is hidden last, after the others are turned on.
        popup_bg_02.SetActive(false);
	}
	
	/// <summary>
	/// Confirms the kick. The back callback is cleared first, so it is removed even when a repeated
	/// tap is rejected.
	/// </summary>
	void Invoke_btn_cat_kick_yes(GameObject kGo) {

		BackButtonManager.Instance.kVoidCallbackFunction = null;
		
		// bDoubleTouch is set on the first tap, so further taps are ignored until something clears
		// it.
		if(bDoubleTouch == true) return;
		bDoubleTouch = true;

		// Hands the stored cat to kDef for removal while kKickCat still points to it; the field is
		// nulled only afterwards.
		kDef.KickCat(kKickCat);
		
		ani_popup.Play("popup_off");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		CGame.kSndManager.PlaySound(20104);
		// Uses a 0.7 s delay, longer than the 0.1 s used by every other close path in this file.
		Invoke("bPopupDelay",0.7f);
		
		kKickCat = null;
		ani_popup_grp.Play("popup_off_active_01");
		
		// Refreshes the room view after the kick, so the removed cat disappears from it.
		InserRoomRefresh();
	}
	
	/// <summary>
	/// Cancels the kick: it closes the popup and drops the stored cat without calling kDef.
	/// </summary>
	void Invoke_btn_cat_kick_no(GameObject kGo) {

		if(bDoubleTouch == true) return;
		bDoubleTouch = true;

		ani_popup.Play("popup_off");
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		Invoke("bPopupDelay",0.1f);
		
		kKickCat = null;
		ani_popup_grp.Play("popup_off_active_01");
		
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	/// <summary>
	/// Back-button version of the kick No button, with the same guard, sounds, delay and cleanup.
	/// </summary>
	private void CancelKick() {
		if(bDoubleTouch == true) return;
		bDoubleTouch = true;
		
		ani_popup.Play("popup_off");
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		Invoke("bPopupDelay",0.1f);
		
		kKickCat = null;
		ani_popup_grp.Play("popup_off_active_01");
		
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	
	/// <summary>
	/// Opens the refresh popup for a cat. The first time it runs, while iTuto_CatStop is 0, it only
	/// starts tutorial 120001.
	/// </summary>
	public void SetRefreshPopup(CatSlot kCat)
	{
		if(kDef.iTuto_CatStop == 0) {

			// The flag is set to 1 before the tutorial starts, so the next call skips this branch
			// and opens the popup.
			kDef.iTuto_CatStop = 1;
			Tutorial_start();
			kTuto.SetTutorial(120001, Tutorial_end);
			return;
		}

		// kRefreshCat is also read later by Invoke_btn_full_yes, so it must hold the cat until one
		// of the closing handlers runs.
		kRefreshCat = kCat;

		popup_refresh_cat.SetActive(true);
		string sFormat = "HH:mm:ss";

		refresh_cat_face.SetCatFace(kCat);
		text_refresh_question.text = CGame.GetText(400079);
		
		popup_bg.SetActive(true);
		popup_bg_01.SetActive(true);
		popup_black.SetActive(true);
		
		bPopup = true;
		ani_popup.Play("popup_on");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
        popup_bg_02.SetActive(false);
        // The back callback is registered after the popup is fully set up, unlike the kick popup,
        // which registers it first.
        BackButtonManager.Instance.kVoidCallbackFunction = CancelRefresh;
    }

    /// <summary>
    /// Plays a rewarded ad; scouting only happens in Callback_Refresh_scout, the ad helper's
    /// completion callback.
    /// </summary>
    void Invoke_btn_refresh_scout(GameObject kGo)
    {
		// ads
		CGame.kAdshelper.ShowRewardedAd(Callback_Refresh_scout);
    }
    
    void Callback_Refresh_scout()
    {
		// After a new cat is scouted, the face grid is rebuilt 0.1 s later through Unity's
		// string-based Invoke.
		CGame.Scout_New_Cat();
		Invoke("DealyFaceGrid",0.1f);
    }
    
    void DealyFaceGrid()
    {
		// Rebuilds with the current scroll mode and both sort modes, so the user's list settings
		// stay as they were.
		SetFaceGrid(iScrollMode,iSortMode,iSortMode2);
    }

	/// <summary>
	/// Tries to put the refresh cat into DinnerRoom. The popup closes whether or not the room has
	/// space.
	/// </summary>
	void Invoke_btn_refresh_yes(GameObject kGo) {

		BackButtonManager.Instance.kVoidCallbackFunction = null;

		if(bDoubleTouch == true) return;
		bDoubleTouch = true;
		
		// Capacity comes from the room table row for DinnerRoom's id. For example, with
		// iEntryCapacity 4 and 4 cats already inside, the full-room message is shown instead.
		TableInfo_room kRoomT = CGame.kTable.GetTableInfo_room(DinnerRoom.iRoomID);
		
		if(kRoomT.iEntryCapacity <= DinnerRoom.iCurrentCatCnt) {
			// 이미 점유중인 수가 초과됨
			CGame.DisplaySystemPop(CGame.GetText(100013));
		}
		else {
			// The value 4 is passed through to CGame.InsertRoom unchanged, and InserRoomRefresh is
			// handed over as its callback.
			CGame.InsertRoom(kRefreshCat,4, InserRoomRefresh);
		}
		CGame.kSndManager.PlaySound(20104);
		
		ani_popup.Play("popup_off");
		
		Invoke("bPopupDelay",0.1f);
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		ani_popup_grp.Play("popup_off_active_04");
	}
	
	/// <summary>
	/// Cancels the refresh popup and drops the stored cat. Nothing about the cat changes.
	/// </summary>
	void Invoke_btn_refresh_no(GameObject kGo) {

		if(bDoubleTouch == true) return;
		bDoubleTouch = true;
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		ani_popup.Play("popup_off");
		
		Invoke("bPopupDelay",0.1f);
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		ani_popup_grp.Play("popup_off_active_04");
		kRefreshCat = null;
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	
	/// <summary>
	/// Back-button twin of Invoke_btn_refresh_no, with the same order of sound, animation, delay
	/// and cleanup.
	/// </summary>
	private void CancelRefresh() {
		if(bDoubleTouch == true) return;
		bDoubleTouch = true;
		
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		ani_popup.Play("popup_off");
		
		Invoke("bPopupDelay",0.1f);
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		ani_popup_grp.Play("popup_off_active_04");
		kRefreshCat = null;
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	/// <summary>
	/// Resets the refresh cat in place: it sets status 2, empties its stop cooldown string, zeroes
	/// its stop count and restores full HP. It then releases the reference.
	/// </summary>
	void Callback_Refresh_AD() {
		
		kRefreshCat.iCatStatus = 2;
		kRefreshCat.sStopCoolTime = string.Empty;
		kRefreshCat.iStopCount = 0;
		kRefreshCat.iHp_Cur = kRefreshCat.iMax_Hp;
		
		kRefreshCat = null;
	}
	#endregion POPUP_Kick_Refresh
	#region POPUP_CUSTOM
	/// <summary>
	/// Picks the customization slot from the last four digits of the item's model id. For example,
	/// 23512 % 10000 = 3512 goes to slot 01; 4xxx goes to slot 04, 5xxx to slot 03 and 6xxx to slot
	/// 02.
	/// </summary>
	void Invoke_btn_custom_item(GameObject kGo) {

		// Every customization button checks bCustomLock first.
		if(bCustomLock() == true) return;

		customizeItem kParent = kGo.GetComponent<customizeItem>();
		// Ids whose remainder is 7000 or more match no branch, so no slot changes but the preview
		// and price still refresh.
		if(kParent.ItemData % 10000 < 4000) {
			ZoomCatController.SetiCustomID_01(kParent.ItemData);
			iSaveCustomID_01 = kParent.ItemData;
		}
		else if(kParent.ItemData % 10000 < 5000) {
			ZoomCatController.SetiCustomID_04(kParent.ItemData);
			iSaveCustomID_04 = kParent.ItemData;

		}
		else if(kParent.ItemData % 10000 < 6000) {
			ZoomCatController.SetiCustomID_03(kParent.ItemData);
			iSaveCustomID_03 = kParent.ItemData;

		}
		else if(kParent.ItemData % 10000 < 7000) {
			// The 6000 range is hair, stored in slot 02.
			ZoomCatController.SetiCustomID_02(kParent.ItemData);
			iSaveCustomID_02 = kParent.ItemData;

			TableInfo_model kModelT = CGame.kTable.GetTableInfo_model(iSaveCustomID_02);
			// A hair model with a non-zero iColor resets the hair color id to 12001, the start of
			// the range that NextHairColor cycles through.
			if(kModelT.iColor != 0) {
				iSaveCustomID_05 = 12001; //init
				ZoomCatController.SetiCustomID_05(iSaveCustomID_05);
			}
		}

		// The preview must be redrawn before SetEquipCustomItem, which reads the controller's ids
		// to price the change.
		ZoomCatController.SetDisPlayCatCustomPreview();

		SetEquipCustomItem();
	}
	
	bool bCustomLock() {
		CatSlot kCat = ZoomCatController.GetCatSlot();
		TableInfo_cat kCatT = CGame.kTable.GetTableInfo_cat(kCat.iCatID);
		
		return false;
	}
	// 선택한 커스텀 아이템 부착
	void SetEquipCustomItem() {

		// Updates the equipped-slot icons from the saved ids and shows the pending cost. An id
		// with no model row shows an empty sprite.
		TableInfo_model kModelT_1 = CGame.kTable.GetTableInfo_model(iSaveCustomID_01);
		TableInfo_model kModelT_2 = CGame.kTable.GetTableInfo_model(iSaveCustomID_02);
		TableInfo_model kModelT_3 = CGame.kTable.GetTableInfo_model(iSaveCustomID_03);
		TableInfo_model kModelT_4 = CGame.kTable.GetTableInfo_model(iSaveCustomID_04);
		
		if(kModelT_1 != null) img_custom_body.spriteName = kModelT_1.sResourceName; 
		else img_custom_body.spriteName = string.Empty;
		
		if(kModelT_2 != null) {
			img_custom_hair.spriteName = kModelT_2.sResourceName;
			// The hair color button appears only for hair models with a non-zero iColor. Its tint
			// comes from the color model's resource name, read as a hex color.
			if(kModelT_2.iColor == 0) {
				btn_custom_hair_color.SetActive(false);
			}
			else {

				TableInfo_model kModelT_hair = CGame.kTable.GetTableInfo_model(iSaveCustomID_05);
				btn_custom_hair_color.SetActive(true);
				img_custom_hair_color.color = CGame.HexToColor(kModelT_hair.sResourceName,1f);
				
			}
		}
		else {
			img_custom_hair.spriteName = string.Empty;
			btn_custom_hair_color.SetActive(false);
		}
			
		if(kModelT_3 != null) img_custom_back.spriteName = kModelT_3.sResourceName; 
		else img_custom_back.spriteName = string.Empty;
		
		if(kModelT_4 != null) img_custom_acce.spriteName = kModelT_4.sResourceName; 
		else img_custom_acce.spriteName = string.Empty;
		
		
		// Pricing reads the ids from ZoomCatController, not from the iSaveCustomID fields. The two
		// differ while the original-look toggle is on.
		int iCustomID_01 = ZoomCatController.GetiCustomID_01();
		int iCustomID_02 = ZoomCatController.GetiCustomID_02();
		int iCustomID_03 = ZoomCatController.GetiCustomID_03();
		int iCustomID_04 = ZoomCatController.GetiCustomID_04();

		int iPriceCash = 0;
		int iPriceHonor = 0;

		TableInfo_customize kCustomT = null;

		CatSlot kCat = ZoomCatController.GetCatSlot();
		// An item is charged only when it differs from what the cat already wears and kDef still
		// reports it as locked. Slot 01 tests != 0 while the others test > 0.
		if(iCustomID_01 != 0 && iCustomID_01 != kCat.iCustom_01) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_01) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_01);
				// Price type 1 adds to the cash total; any other type adds to the honor total.
				// Both use the iPriceGem field.
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_02 > 0 && iCustomID_02 != kCat.iCustom_02) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_02) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_02);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_03 > 0 && iCustomID_03 != kCat.iCustom_03) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_03) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_03);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_04 > 0 && iCustomID_04 != kCat.iCustom_04) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_04) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_04);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		
		// 총 지불비용문제 판단
		
		string sCash = string.Empty;
		string sHonor = string.Empty;
		// Positive totals get a leading minus; zero is shown unsigned. For example, cash 30 and
		// honor 0 show "-30" and "0".
		if(iPriceCash > 0) sCash = "-"+CGame.ConvertToString(iPriceCash);
		else sCash = CGame.ConvertToString(iPriceCash);
		if(iPriceHonor > 0) sHonor = "-"+CGame.ConvertToString(iPriceHonor);
		else sHonor = CGame.ConvertToString(iPriceHonor);
		
		text_cost_cash_zoom.text = sCash;
		text_cost_honor_zoom.text = sHonor;
		
		// A total turns red when kDef reports the player can't cover it, so the user sees the
		// shortfall before pressing apply.
		if(kDef.IsCash(iPriceCash) == true) text_cost_cash_zoom.color = Color.white;
		else text_cost_cash_zoom.color = Color.red;
		
		if(kDef.IsHonor((ulong)iPriceHonor) == true) text_cost_honor_zoom.color = Color.white;
		else text_cost_honor_zoom.color = Color.red;
	}
	
	/// <summary>
	/// Steps the hair color id through 12001..12010 and wraps from 12010 back to 12001. For
	/// example, 12005 becomes 12006.
	/// </summary>
	void NextHairColor() {
		if(iSaveCustomID_05 == 12010) iSaveCustomID_05 = 12001;
		else iSaveCustomID_05++;
	}
	
	/// <summary>
	/// Unlike the other custom buttons, this one does not check bCustomLock. It only advances the
	/// color, then updates the preview and cost.
	/// </summary>
	void Invoke_btn_custom_hair_color(GameObject kGo) {
		NextHairColor();
		ZoomCatController.SetiCustomID_05(iSaveCustomID_05);
		ZoomCatController.SetDisPlayCatCustomPreview();

		SetEquipCustomItem();
	}
	
	/// <summary>
	/// Clears slot 01 back to 0 and does nothing if the slot is already empty. The hair, back and
	/// tail handlers below do the same for slots 02, 03 and 04.
	/// </summary>
	void Invoke_btn_custom_color(GameObject kGo) {
		
		if(bCustomLock() == true) 	return;

		if(iSaveCustomID_01 == 0) return;
		print(kGo);
		iSaveCustomID_01 = 0;
		ZoomCatController.SetiCustomID_01(0);
		ZoomCatController.SetDisPlayCatCustomPreview();

		SetEquipCustomItem();
	}
	
	void Invoke_btn_custom_hair(GameObject kGo) {
		if(bCustomLock() == true)	return;
		
		if(iSaveCustomID_02 == 0) return;
		print(kGo);
		iSaveCustomID_02 = 0;
		ZoomCatController.SetiCustomID_02(0);
		ZoomCatController.SetDisPlayCatCustomPreview();

		SetEquipCustomItem();
	}
	
	void Invoke_btn_custom_back(GameObject kGo) {
		if(bCustomLock() == true)	return;
		
		if(iSaveCustomID_03 == 0) return;
		print(kGo);
		iSaveCustomID_03 = 0;
		ZoomCatController.SetiCustomID_03(0);
		ZoomCatController.SetDisPlayCatCustomPreview();

		SetEquipCustomItem();
	}
	
	void Invoke_btn_custom_tail(GameObject kGo) {
		if(bCustomLock() == true)	return;
		
		if(iSaveCustomID_04 == 0) return;
		print(kGo);
		// tail
		iSaveCustomID_04 = 0;
		ZoomCatController.SetiCustomID_04(0);
		ZoomCatController.SetDisPlayCatCustomPreview();

		SetEquipCustomItem();
	}

	/// <summary>
	/// Prices the pending change again. A paid change goes through a yes/no popup to ApplyCustom; a
	/// free change is written to the cat at once.
	/// </summary>
	void Invoke_btn_custom_apply(GameObject kGo) {

		int iCustomID_01 = ZoomCatController.GetiCustomID_01();
		int iCustomID_02 = ZoomCatController.GetiCustomID_02();
		int iCustomID_03 = ZoomCatController.GetiCustomID_03();
		int iCustomID_04 = ZoomCatController.GetiCustomID_04();
		
		CatSlot kCat = ZoomCatController.GetCatSlot();
		TableInfo_customize kCustomT = null;
		
		int iPriceCash = 0;
		int iPriceHonor = 0;
		
		if(iCustomID_01 != 0 && iCustomID_01 != kCat.iCustom_01) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_01) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_01);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_02 > 0 && iCustomID_02 != kCat.iCustom_02) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_02) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_02);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_03 > 0 && iCustomID_03 != kCat.iCustom_03) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_03) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_03);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_04 > 0 && iCustomID_04 != kCat.iCustom_04) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_04) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_04);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		
		// Both totals must be affordable. If either fails, one of the two else branches below
		// reports it.
		if(kDef.IsCash(iPriceCash) == true && kDef.IsHonor((ulong)iPriceHonor) == true) {
			if(iPriceCash > 0 || iPriceHonor > 0) {
				// Text 400064 is the confirmation prompt; ApplyCustom repeats the whole pricing
				// when Yes is pressed, because the totals are not kept.
				SetPopup_YesNo(null,CGame.GetText(400064),ApplyCustom);
			}
			else {
				// 유료결제는 없으므로 팝업은 생략한다
				// 모델링 변경으로 고양이가 한 일이 아닌경우 안내팝업 생략
				bool bExcute = false;
				if(kCat.iCustom_01 != iCustomID_01) bExcute = true;
				if(kCat.iCustom_02 != iCustomID_02) bExcute = true;
				if(kCat.iCustom_03 != iCustomID_03) bExcute = true;
				if(kCat.iCustom_04 != iCustomID_04) bExcute = true;
				
				kCat.iCustom_01 = iCustomID_01;
				kCat.iCustom_02 = iCustomID_02;
				kCat.iCustom_03 = iCustomID_03;
				kCat.iCustom_04 = iCustomID_04;
				
				// A hair color id of 0, as set by the original-look toggle, never overwrites the
				// cat's saved color.
				if(iSaveCustomID_05 != 0) kCat.iModelID_07 = iSaveCustomID_05;
				// 아이템을 사용하면 획득(unlock)처리하는 구간
				if(kDef.bNeedUnlockCustomItem(iCustomID_01) == true) kDef.AddUnlockItem(iCustomID_01);
				if(kDef.bNeedUnlockCustomItem(iCustomID_02) == true) kDef.AddUnlockItem(iCustomID_02);
				if(kDef.bNeedUnlockCustomItem(iCustomID_03) == true) kDef.AddUnlockItem(iCustomID_03);
				if(kDef.bNeedUnlockCustomItem(iCustomID_04) == true) kDef.AddUnlockItem(iCustomID_04);
				
				// Rebuilds the current category list so newly unlocked items show their new state.
				SetCustomScroll(iSavedCustomCategory);
				
				if(bExcute == true) {
					ZoomCatController.AnimationPlayNoDummy("zoom_good");
					CGame.DisplaySystemPop(CGame.GetText(400052));
					CGameManager.Instance.kSndManager.PlaySound(20110); // 완료
				}
			}
		}
		// 돈이 문제인경우
		else if(kDef.IsMoney((ulong)iPriceCash,2) == false) {
			ZoomCatController.AnimationPlayNoDummy("zoom_bad");
		}
		else if(kDef.IsHonor((ulong)iPriceHonor) == false) {
			ZoomCatController.AnimationPlayNoDummy("zoom_bad");
			CGame.DisplaySystemPop(CGame.GetText(100014));
		}
	}
	
	/// <summary>
	/// Confirmed path for a paid change. It repeats the pricing, writes the four slots and the hair
	/// color to the CatSlot, unlocks the items, then charges both totals.
	/// </summary>
	void ApplyCustom() {
		int iCustomID_01 = ZoomCatController.GetiCustomID_01();
		int iCustomID_02 = ZoomCatController.GetiCustomID_02();
		int iCustomID_03 = ZoomCatController.GetiCustomID_03();
		int iCustomID_04 = ZoomCatController.GetiCustomID_04();

		CatSlot kCat = ZoomCatController.GetCatSlot();
		TableInfo_customize kCustomT = null;
		
		int iPriceCash = 0;
		int iPriceHonor = 0;

		if(iCustomID_01 != 0 && iCustomID_01 != kCat.iCustom_01) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_01) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_01);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_02 > 0 && iCustomID_02 != kCat.iCustom_02) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_02) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_02);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_03 > 0 && iCustomID_03 != kCat.iCustom_03) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_03) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_03);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		if(iCustomID_04 > 0 && iCustomID_04 != kCat.iCustom_04) {
			if(kDef.bNeedUnlockCustomItem(iCustomID_04) == true) {
				kCustomT = CGame.kTable.GetTableInfo_customize_ToModelID(iCustomID_04);
				if(kCustomT.iPriceType == 1) iPriceCash += kCustomT.iPriceGem;
				else iPriceHonor += kCustomT.iPriceGem;
			}
		}
		
		
		// Affordability is checked again here, so a balance that changed while the popup was open
		// is caught before anything is written.
		if(kDef.IsCash(iPriceCash) == true && kDef.IsHonor((ulong)iPriceHonor) == true) {

			// 결제 확인후 돈 소비 & 커스텀 메이트에 반영을 한다
			// 모델링 변경으로 고양이가 한 일이 아닌경우 안내팝업 생략
			bool bExcute = false;
			if(kCat.iCustom_01 != iCustomID_01) bExcute = true;
			if(kCat.iCustom_02 != iCustomID_02) bExcute = true;
			if(kCat.iCustom_03 != iCustomID_03) bExcute = true;
			if(kCat.iCustom_04 != iCustomID_04) bExcute = true;
			
			
			// 고양이 적용되는 시점
			kCat.iCustom_01 = iCustomID_01;
			kCat.iCustom_02 = iCustomID_02;
			kCat.iCustom_03 = iCustomID_03;
			kCat.iCustom_04 = iCustomID_04;
			
			if(iSaveCustomID_05 != 0) kCat.iModelID_07 = iSaveCustomID_05;
			
			// 아이템을 사용하면 획득(unlock)처리하는 구간
			if(kDef.bNeedUnlockCustomItem(iCustomID_01) == true) kDef.AddUnlockItem(iCustomID_01);
			if(kDef.bNeedUnlockCustomItem(iCustomID_02) == true) kDef.AddUnlockItem(iCustomID_02);
			if(kDef.bNeedUnlockCustomItem(iCustomID_03) == true) kDef.AddUnlockItem(iCustomID_03);
			if(kDef.bNeedUnlockCustomItem(iCustomID_04) == true) kDef.AddUnlockItem(iCustomID_04);
			
			// Cash is charged as money type 2 and honor as type 7, matching the types used by the
			// earlier affordability checks.
			CGame.MoneyExpand((ulong)iPriceCash,2);
			CGame.MoneyExpand((ulong)iPriceHonor,7);
			
			SetCustomScroll(iSavedCustomCategory);
			
			if(bExcute == true) {
				ZoomCatController.AnimationPlayNoDummy("zoom_good");
				CGame.DisplaySystemPop(CGame.GetText(400052));
				CGameManager.Instance.kSndManager.PlaySound(20110); // 완료
			}
		}
		// 돈이 문제인경우
		else if(kDef.IsMoney((ulong)iPriceCash,2) == false) {
			ZoomCatController.AnimationPlayNoDummy("zoom_bad");
		}
		else if(kDef.IsHonor((ulong)iPriceHonor) == false) {
			ZoomCatController.AnimationPlayNoDummy("zoom_bad");
			CGame.DisplaySystemPop(CGame.GetText(100014));
		}
	}
	
	/// <summary>
	/// Toggles the original look. On, all five preview ids are set to 0; off, the iSaveCustomID
	/// values are restored. The saved selections are never changed here.
	/// </summary>
	void Invoke_btn_custom_origin(GameObject kGo, bool state) {
		if(state == true) {
			// 상태가 켜졌다 
			ZoomCatController.SetiCustomID_01(0);
			ZoomCatController.SetiCustomID_02(0);
			ZoomCatController.SetiCustomID_03(0);
			ZoomCatController.SetiCustomID_04(0);
			ZoomCatController.SetiCustomID_05(0);
		}
		else {
			// 상태가 꺼졌다
			ZoomCatController.SetiCustomID_01(iSaveCustomID_01);
			ZoomCatController.SetiCustomID_02(iSaveCustomID_02);
			ZoomCatController.SetiCustomID_03(iSaveCustomID_03);
			ZoomCatController.SetiCustomID_04(iSaveCustomID_04);
			ZoomCatController.SetiCustomID_05(iSaveCustomID_05);
		}
		ZoomCatController.SetDisPlayCatCustomPreview();
	}
	
	void Invoke_btn_custom_list_color(GameObject kGo) {
		// Categories 1 and 2 turn the preview cat to face forward.
		iSavedCustomCategory = 1;
		SetCustomScroll(iSavedCustomCategory);
		ZoomCatController.TurnFoward();
	}
	void Invoke_btn_custom_list_hair(GameObject kGo) {
		iSavedCustomCategory = 2;
		SetCustomScroll(iSavedCustomCategory);
		ZoomCatController.TurnFoward();
	}
	void Invoke_btn_custom_list_back(GameObject kGo) {
		// Categories 3 and 4 turn the cat around, presumably so back and tail items can be seen.
		iSavedCustomCategory = 3;
		SetCustomScroll(iSavedCustomCategory);
		ZoomCatController.TurnBack();
	}
	void Invoke_btn_custom_list_tail(GameObject kGo) {
		iSavedCustomCategory = 4;
		SetCustomScroll(iSavedCustomCategory);
		ZoomCatController.TurnBack();
	}
	
	// 보관함 리스트 불러오기
	void SetCustomScroll(int _category) {
		// 제거
		for(int i=0; i<kCustom_Grid.GetChildList().Count ; i++)
			Destroy(kCustom_Grid.GetChild(i).gameObject);
		
		// 커스텀 아이템 불러오기
		TableInfo_customize[] kLTS = CGame.kTable.GetTableInfo_Custome_Cagegory(_category);
		
		TableInfo_model kTableModel = null;
		
		// The label shows how many of the category's items SetCost returned false for, out of the
		// total. For example, 3 such items out of 12 show "3/12".
		int iCustomMax = kLTS.Length;
		int iCustomUnlock = 0;

		for(int i=0; i<kLTS.Length ; i++) {
			GameObject kObj = Instantiate(kCustom_Scroll_item);
			customizeItem kParent = kObj.GetComponent<customizeItem>();
			kParent.ItemData = kLTS[i].iModelID;
			kTableModel = CGame.kTable.GetTableInfo_model(kLTS[i].iModelID);
			kParent.SetImgFace(kTableModel.sResourceName);
			
			bool bUnlock = kParent.SetCost();
			if(bUnlock == false) iCustomUnlock++;

			// 부모 지정하고
			kObj.transform.parent = kCustom_Grid.transform;
			// Setting transform.parent keeps the world transform, so local scale is reset to one
			// to keep each item at grid size.
			kObj.transform.localScale = Vector3.one;
			
			// Removing the listener before adding it means a reused object never ends up with two
			// click handlers.
			UIEventListener.Get(kObj).onClick -= Invoke_btn_custom_item;
			UIEventListener.Get(kObj).onClick += Invoke_btn_custom_item;
		}

		// The grid component is enabled again after all items are added.
		kCustom_Grid.enabled = true;
		
		text_count_custom_unlock.text = iCustomUnlock +"/" + iCustomMax;
	}
	
	/// <summary>
	/// Turns the custom grid component back on, the same step SetCustomScroll ends with.
	/// </summary>
	void EnableCustomGrid() {
		kCustom_Grid.enabled = true;
	}
	#endregion POPUP
	#region 슬롯확장
	// 슬롯 확장
	void Invoke_btn_expandslot_yes(GameObject kGo) {

		// Only a successful purchase sets bDoubleTouch, so the player can retry after a failed
		// cash check.
		if(bDoubleTouch == true) return;

		// Once the cat cap reaches 100, the purchase is refused with text 400074 before any sound
		// plays.
		if(kDef.GetCatMaxCount() >= 100) {
			CGame.DisplaySystemPop(CGame.GetText(400074));
			return;
		}
		
		CGame.kSndManager.PlaySound(20104);
		
		// Each purchase adds 5 slots at the system-table price iAddCostGem, paid as money type 2.
		// The popup closes only on success.
		if(kDef.IsCash(CGame.kSysT.iAddCostGem) == true) {
			// 슬롯개수를 늘려주고 페이백먼트
			kDef.iSlotExpansionCnt += 5;
			CGame.MoneyExpand((ulong)CGame.kSysT.iAddCostGem,2);
			ani_popup.Play("popup_off");
			
			Invoke("bPopupDelay",0.1f);
			
			CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
			ani_popup_grp.Play("popup_off_active_05");

			bDoubleTouch = true;
		}
		else {
			CGame.DisplaySystemPop(CGameManager.Instance.GetText(100004));
		}
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	
	/// <summary>
	/// Closes the slot-expansion popup without buying anything.
	/// </summary>
	void Invoke_btn_expandslot_no(GameObject kGo) {

		if(bDoubleTouch == true) return;
		bDoubleTouch = true;

		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		ani_popup.Play("popup_off");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		Invoke("bPopupDelay",0.1f);
		ani_popup_grp.Play("popup_off_active_05");
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	
	/// <summary>
	/// Back-button version of Invoke_btn_expandslot_no.
	/// </summary>
	private void CancelExpandSlot() {

		if(bDoubleTouch == true) return;
		bDoubleTouch = true;

		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		ani_popup.Play("popup_off");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		Invoke("bPopupDelay",0.1f);
		ani_popup_grp.Play("popup_off_active_05");
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	#endregion 슬롯확장
	#region WAITROOM_FIX
	/// <summary>
	/// Handles the full-room popup's Yes for whichever view is open. Fish and temple rooms are
	/// passed to CGame.RoomFullCapacity; the dinner room uses a paid reset of the refresh cat.
	/// </summary>
	void Invoke_btn_full_yes(GameObject kGo) {

		if(bDoubleTouch == true) return;
		bDoubleTouch = true;

		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		if(GetCurrentView() == iView_Fish) {
			// 낚시터 고치기
			CGame.RoomFullCapacity(FishRoom);
		}
		else if(GetCurrentView() == iView_Temple) {
			// 사원 고치기
			CGame.RoomFullCapacity(TempleRoom);
			
		}
		else if(GetCurrentView() == iView_Dinner) {
			// 회복실 고치기
			
			// StopCount를 이용해서 대기시간을 소진해야된다.
			TableInfo_cat _TableCat = CGame.kTable.GetTableInfo_cat(kRefreshCat.iCatID);
			TableInfo_growth _TableInfo = CGame.kTable.GetTableInfo_growth(_TableCat.iGrowthID,kRefreshCat.iLevel);
			
			float fDelta = 0;
			ulong iCashPrice = 0;
			// The price scales with the stop count as a fraction of the cooldown. For example,
			// stop count 300 against a 10-minute cooldown gives 300/600 = 0.5, and with
			// iNeedCostFood 80 the price is truncated to 40.
			fDelta = kRefreshCat.iStopCount / (CGame.kSysT.fAccidentCoolTimeMin * 60f);
			iCashPrice = (ulong)System.Math.Truncate(_TableInfo.iNeedCostFood * fDelta);
			
			// If the type-3 money is short, nothing changes for the cat, but the popup still
			// closes below.
			if(kDef.IsMoney(iCashPrice,3) == true) {
				// Money is deducted first; the cat's stop state is then reset and it is sent to
				// the wait room, and the database is saved last.
				CGame.MoneyExpand(iCashPrice,3); // 먼저  돈을 감소시킨후
				kRefreshCat.iStopCount = 0;
				kRefreshCat.sStopCoolTime = string.Empty;
				kRefreshCat.iHp_Cur = kRefreshCat.iMax_Hp;
				
				CGame.InsertWaitRoom(kRefreshCat,InserRoomRefresh);
				
				kDef.SaveDatabase();
			}
		}

		ani_popup.Play("popup_off");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		Invoke("bPopupDelay",0.1f);
	
		ani_popup_grp.Play("popup_off_active_08");
		
		// kRefreshCat is cleared only after the dinner branch has used it.
		kRefreshCat = null;
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	/// <summary>
	/// Closes the full-room popup and drops the stored cat without any charge.
	/// </summary>
	void Invoke_btn_full_no(GameObject kGo) {

		if(bDoubleTouch == true) return;
		bDoubleTouch = true;

		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		ani_popup.Play("popup_off");
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		Invoke("bPopupDelay",0.1f);
	
		ani_popup_grp.Play("popup_off_active_08");
		
		kRefreshCat = null;
		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}
	#endregion WAITROOM_FIX
}
