/*
 * Drives the main scene's popups and the zoom-view play mini-game. It covers a cost prompt for
 * full storage or a stopped cat, slot expansion, a paged shop of collection cats, paying cash to
 * finish a fusion early, and the scout confirm popup. Two flags are shared: bPopup marks a popup
 * as open, and bDoubleTouch blocks repeated close or confirm taps. bPopupDelay clears both, always
 * started by name through Invoke after 0.1 or 0.7 seconds. Opening a popup usually binds
 * BackButtonManager's callback to the matching cancel method, and closing sets it to null.
 * Purchases check funds on kDef, deduct them with CGame.MoneyExpand, add the cat to kDef and the
 * wait room, and rebuild the face grid.
 */
using UnityEngine;
using System;
using System.Collections;
using EnumDef;

public partial class _SceneMain : MonoBehaviour 
{
	/// <summary>
	/// Closes the full-storage popup. A call that arrives while bDoubleTouch is still set returns
	/// at once, so only the first close plays sounds and animations until bPopupDelay runs.
	/// </summary>
	private void CancelFullStorage()
	{
		if(bDoubleTouch)
			return;

		bDoubleTouch = true;


		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);

		ani_popup.Play("popup_off");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);

		// Invoke finds the method by its name string, so this text must stay equal to the
		// bPopupDelay method name.
		Invoke("bPopupDelay", 0.1f);

		ani_popup_grp.Play("popup_off_active_08");

		// Drops the cat chosen by SetCafeRefreshCatPopup, so a later confirm no longer refers to
		// it.
		kRefreshCat = null;

		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	/// <summary>
	/// Reuses the full-storage popup to ask for food to refresh a stopped cat. The cat is kept in
	/// kRefreshCat for the confirm step.
	/// </summary>
	public void SetCafeRefreshCatPopup(CatSlot kCat)
	{
		Debug.Log("SetCafeRefreshCatPopup");

		kRefreshCat = kCat;

		popup_full_storage.SetActive(true);

		popup_bg.SetActive(true);
		popup_bg_01.SetActive(true);
		popup_bg_02.SetActive(false);
		popup_black.SetActive(true);

		TableInfo_cat kCatTable2 = CGame.kTable.GetTableInfo_cat(kRefreshCat.iCatID);
		TableInfo_growth kGrowTable2 = CGame.kTable.GetTableInfo_growth(
			kCatTable2.iGrowthID, 
			kCat.iLevel);

		img_full_cost.spriteName = "img_icon_fruit";

		float fMinRate2 = 0;
		ulong iCost2 = 0;

		// The price scales with iStopCount over fAccidentCoolTimeMin * 60. For example, iStopCount
		// 300 and fAccidentCoolTimeMin 10 give a rate of 0.5, and iNeedCostFood 1001 then gives
		// Truncate(500.5) = 500.
		fMinRate2 = kCat.iStopCount / (CGame.kSysT.fAccidentCoolTimeMin * 60);
		iCost2 = (ulong)Math.Truncate(
			kGrowTable2.iNeedCostFood * fMinRate2);

		text_full_question.text = CGame.GetText(400075);
		text_full_cost.text = CGame.ConvertToString(iCost2);

		bPopup = true;

		ani_popup.Play("popup_on");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
	}



	/// <summary>
	/// Must be called only while the current view is FISH or TEMPLE. For any other view kRoom stays
	/// null and reading iRoomID throws.
	/// </summary>
	private void SetFullStoragePopup()
	{
		BackButtonManager.Instance.kVoidCallbackFunction = CancelFullStorage;

		popup_full_storage.SetActive(true);

		popup_bg.SetActive(true);
		popup_bg_01.SetActive(true);
		popup_bg_02.SetActive(false);
		popup_black.SetActive(true);

		RoomData kRoom = null;

		if(GetCurrentView() == (int)ROOM_INDEX.FISH)
			kRoom = FishRoom;
		else if(GetCurrentView() == (int)ROOM_INDEX.TEMPLE)
			kRoom = TempleRoom;

		TableInfo_room kTable_room = CGame.kTable.GetTableInfo_room(kRoom.iRoomID);

		float fTemp = 0;
		int iRemain = 0;	

		// An empty store costs the full iNeedMaxGem. Otherwise the price is the unfilled share: 30
		// of 120 accumulated with iNeedMaxGem 40 gives 1 - 0.25 = 0.75, rounded to 30. A full
		// store costs 0.
		if(kRoom.iAccumulatedGoods == 0)
		{
			iRemain = kTable_room.iNeedMaxGem;
		}
		else
		{
			// The float casts are required, because integer division would give 0 for any partial
			// fill and the price would never drop.
			fTemp = 1 - ((float)kRoom.iAccumulatedGoods / (float)kRoom.iAccumulated_Max);
			iRemain = Mathf.RoundToInt(kTable_room.iNeedMaxGem * fTemp);
		}

		text_full_question.text = CGame.GetText(232009);
		text_full_cost.text = iRemain.ToString();

		img_full_cost.spriteName = "img_icon_cash";

		bPopup = true;

		ani_popup.Play("popup_on");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
		
	}

	/// <summary>
	/// Target of every delayed Invoke in this class. The delay lets the close animation start
	/// before bPopup and bDoubleTouch allow another popup or tap.
	/// </summary>
	private void bPopupDelay()
	{
		bPopup = false;
		bDoubleTouch = false;
	}

	/// <summary>
	/// The labels show the current cat cap and the cap after adding iAddSlotCnt, priced at
	/// iAddCostGem. The back button is bound to CancelExpandSlot.
	/// </summary>
	private void SetExpandSlot()
	{
		BackButtonManager.Instance.kVoidCallbackFunction = CancelExpandSlot;

		text_expandslot_count_01.text = kDef.GetCatMaxCount().ToString();
		text_expandslot_count_02.text = (kDef.GetCatMaxCount() + CGame.kSysT.iAddSlotCnt).ToString();
		text_expandslot_money.text = CGame.kSysT.iAddCostGem.ToString();

		popup_expand_slot.SetActive(true);

		popup_bg.SetActive(true);
		popup_bg_01.SetActive(true);
		popup_bg_02.SetActive(false);
		popup_black.SetActive(true);

		bPopup = true;
		ani_popup.Play("popup_on");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

		popup_bg_02.SetActive(false);
	}

	private void SetSystemPopup()
	{
		StartCoroutine(Coroutine_System_Popup());
	}

	private IEnumerator Coroutine_System_Popup()
	{
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
	}

	/// <summary>
	/// Always reopens on page 1. It hides popup_bg_01 and shows popup_bg_02, the reverse of the
	/// other popups here.
	/// </summary>
	private void SetHeroesPopup()
	{
		bPopup = true;

		popup_heros.SetActive(true);
		popup_bg.SetActive(true);
		popup_bg_01.SetActive(false);
		popup_black.SetActive(true);

		ani_popup.Play("popup_on");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

		popup_bg_02.SetActive(true);

		iHerosPage = 1;

		SetHeroesPopupPage(iHerosPage);

		BackButtonManager.Instance.kVoidCallbackFunction = CancelPopupHero;

	}

	/// <summary>
	/// Fills slots named list_01, list_02 and so on from the page's entries. Null entries are
	/// hidden by SetHerosPreview, and slots past the array's length are not touched here.
	/// </summary>
	private void SetHeroesPopupPage(int _page)
	{
		TableInfo_collection[] _array = 
			CGame.kTable.GetTableInfo_collection_page(_page);

		for(int i = 0; i < _array.Length; i++)
		{
			SetHerosPreview(_array[i], 
			                list_parent_heros.transform.FindChild("list_0" + (i + 1).ToString()));
		}

		// The page count is the ceiling of the entry count divided by 6. For example, 13 entries
		// give 2 + 1 = 3 pages and 12 entries give 2.
		int max = 0;
		if(CGame.kTable.kInfo_collection.Length % 6 == 0)
		{
			max = CGame.kTable.kInfo_collection.Length / 6;
		}
		else
		{
			max = (CGame.kTable.kInfo_collection.Length / 6) + 1;
		}

		text_page_heros.text = iHerosPage + " / " + max;
	}

	/// <summary>
	/// The buy button sits under its list slot. The slot's ScrollItem.ItemData holds the collection
	/// id set in SetHerosPreview. The id is kept in BuyHerosIndex, and BuyHeros runs only if the
	/// player answers yes.
	/// </summary>
	private void Invoke_btn_buy_heroes(GameObject kGo)
	{
		BuyHerosIndex = kGo.transform.parent.GetComponent<ScrollItem>().ItemData;

		SetPopup_YesNo(popup_heros, CGame.GetText(400072), BuyHeros);
		
	}

	/// <summary>
	/// The cat must be unlocked (iUnlockGrade ≤ iLargestGrade), otherwise text 100015 is shown.
	/// Each price type checks funds first and then passes its own currency code to MoneyExpand: 4,
	/// 5, 6, 2 or 7. Only the HONOR branch shows a message when funds are short. The other types
	/// return without feedback.
	/// </summary>
	private void BuyHeros()
	{
		TableInfo_collection kTable = CGame.kTable.GetTableInfo_collection(BuyHerosIndex);

		if(kTable.iUnlockGrade <= kDef.iLargestGrade)
		{

			if(kTable.iPriceType == (int)Price_Type.LIGHT)
			{
				if(kDef.IsMaterial(kTable.iValue, (int)Price_Type.LIGHT))
				{
					CGame.MoneyExpand(kTable.iValue, 4);
					
					BuyLegendCat(kTable);
				}
				
			}
			else if(kTable.iPriceType == (int)Price_Type.EARTH)
			{
				if(kDef.IsMaterial(kTable.iValue, (int)Price_Type.EARTH))
				{
					CGame.MoneyExpand(kTable.iValue, 5);
					
					BuyLegendCat(kTable);
				}

			}
			else if(kTable.iPriceType == (int)Price_Type.LIFE)
			{
				if(kDef.IsMaterial(kTable.iValue, (int)Price_Type.LIFE))
				{
					CGame.MoneyExpand(kTable.iValue, 6);
					
					BuyLegendCat(kTable);
				}

			}
			else if(kTable.iPriceType == (int)Price_Type.CASH)
			{
				if(kDef.IsMoney(kTable.iValue, 2))
				{
					CGame.MoneyExpand(kTable.iValue, 2);
					
					BuyLegendCat(kTable);
				}

			}
			else if(kTable.iPriceType == (int)Price_Type.HONOR)
			{
				if(kDef.IsHonor(kTable.iValue))
				{
					CGame.MoneyExpand(kTable.iValue, 7);
					
					BuyLegendCat(kTable);
				}	
				else
				{
					CGame.DisplaySystemPop(CGame.GetText(100014));
				}

			}
			
		}
		else
		{
			CGame.DisplaySystemPop(CGame.GetText(100015));
		}
	}

	/// <summary>
	/// Pre-incrementing iLastCatID gives the new cat a UID one above the last one issued. The cat
	/// is stored in kDef and the wait room before the delayed UI steps start.
	/// </summary>
	private void BuyLegendCat(TableInfo_collection kTable)
	{
		
		print("BuyLegendCat");
		
		CatSlot kNewSlot = kDef.CreateCat(kTable.iCatID);
		kNewSlot.iUID = ++kDef.iLastCatID;
		kDef.InsertCatArray(kNewSlot);
		CGame.InsertWaitRoom(kNewSlot);
		StartCoroutine(Coroutine_LegendCat_Buy(kNewSlot));
	}

	/// <summary>
	/// Closes the shop, waits 0.2 s, and rebuilds the face grid with mode 5 and the current sort
	/// modes. After about 1.25 s more it opens the new cat's info popup. Close_popup_hero does
	/// nothing if bDoubleTouch is already set.
	/// </summary>
	private IEnumerator Coroutine_LegendCat_Buy(CatSlot kCat)
	{
		Close_popup_hero(null);
		
		yield return new WaitForSeconds(0.2f);
		
		SetFaceGrid(5, iSortMode, iSortMode2);
		
		yield return kWait_05sec;
		yield return kWait_05sec;
		
		yield return new WaitForSeconds(0.25f);
		
		SetCatInfoPopup(kCat);
	}

	/// <summary>
	/// A null table entry hides its slot. Otherwise the slot takes the collection id, its name,
	/// picture, cost icon and lock state.
	/// </summary>
	private void SetHerosPreview(TableInfo_collection kTable, Transform kTr)
	{
		if(kTable == null)
		{
			kTr.gameObject.SetActive(false);
		}
		else
		{
			kTr.GetComponent<ScrollItem>().ItemData = kTable.iID;
			
			GameObject btn_buy = kTr.FindChild("btn_buy").gameObject;
			
			// Removing each handler before adding it keeps one subscription per slot when pages
			// are redrawn. Without this, every page change would add another call per tap.
			UIEventListener.Get(kTr.gameObject).onPress -= Invoke_btn_hero_info;
			UIEventListener.Get(kTr.gameObject).onPress += Invoke_btn_hero_info;

			UIEventListener.Get(btn_buy).onClick -= Invoke_btn_buy_heroes;
			UIEventListener.Get(btn_buy).onClick += Invoke_btn_buy_heroes;
			
			TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(kTable.iCatID);
			
			UISprite img_type = kTr.FindChild("btn_buy/img_icon").GetComponent<UISprite>();
			UISprite img_cat = kTr.FindChild("img_cat").GetComponent<UISprite>();
			GameObject img_lock = kTr.FindChild("lock").gameObject;
			
			kTr.gameObject.SetActive(true);
			
			kTr.FindChild("bg_star/text_star").GetComponent<UILabel>().text = kTable.iUnlockGrade.ToString();
			
			// Languages other than Korean, English and Japanese leave the name empty.
			string _str = string.Empty;
			
			if(kDef.iLanguage == (int)LANGUAGES.KOREAN)
			{
				_str = kTable.sCatNameKor;
			}
			else if(kDef.iLanguage == (int)LANGUAGES.ENGLISH)
			{
				_str = kTable.sCatNameEng;
			}
			else if(kDef.iLanguage == (int)LANGUAGES.JAPANESE)
			{
				_str = kTable.sCatNameJpn;
			}
			
			kTr.FindChild("bg_name/text_name").GetComponent<UILabel>().text = _str;
			img_cat.spriteName = kTable.sResoureName;
			
			// Maps price types 1–5 to icon sprites. Any other value keeps whatever sprite the slot
			// showed before.
			switch(kTable.iPriceType)
			{
				case 1:
					img_type.spriteName = "img_icon_light";			break;
				case 2:
					img_type.spriteName = "img_icon_earth";			break;
				case 3:
					img_type.spriteName = "img_icon_life";			break;
				case 4:
					img_type.spriteName = "img_icon_cash";			break;
				case 5:
					img_type.spriteName = "img_icon_medal";			break;
			}
			
			kTr.FindChild("btn_buy/text_cost").GetComponent<UILabel>().text = kTable.iValue.ToString();
			
			// Uses the same unlock rule that BuyHeros checks, so the lock icon appears exactly
			// when a purchase would be refused with 100015.
			if(kDef.iLargestGrade >= kTable.iUnlockGrade)
			{
				img_lock.SetActive(false);
			}
			else
			{
				img_lock.SetActive(true);
			}
			
			CatSlot kCatInfo = kDef.CreateCat(kCatTable.iID);
		}
	}

	/// <summary>
	/// Press and release make a hold-to-view tooltip. Pressing shows the info popup 0.23 world
	/// units above the slot, and releasing hides it.
	/// </summary>
	private void Invoke_btn_hero_info(GameObject kGo, bool Press)
	{
		if(Press)
		{
			popup_info.transform.position = kGo.transform.position + Vector3.up * 0.23f;

			SetHeroInfo(kGo.GetComponent<ScrollItem>().ItemData);
		}	
		else
		{
			CloseHeroInfo();
		}
	}

	/// <summary>
	/// Reads the slot's collection entry, then its cat entry. It shows the three stats as grade
	/// text and the description of iSkill_02.
	/// </summary>
	private void SetHeroInfo(int _index)
	{
		popup_info.SetActive(true);

		TableInfo_collection kTable = CGame.kTable.GetTableInfo_collection(_index);
		TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(kTable.iCatID);
		
		UILabel food = popup_info.transform
			.FindChild("text_rank_fruit").GetComponent<UILabel>();

		UILabel money = popup_info.transform
			.FindChild("text_rank_coint").GetComponent<UILabel>();

		UILabel play = popup_info.transform
			.FindChild("text_rank_play").GetComponent<UILabel>();

		UILabel skill = popup_info.transform
			.FindChild("text_skill").GetComponent<UILabel>();

		food.text = ConvertToIntGrade(kCatTable.iStatFood);
		money.text = ConvertToIntGrade(kCatTable.iStatCoin);
		play.text = ConvertToIntGrade(kCatTable.iStatPlay);

		skill.text = CGame.GetText_SkillDesc(kCatTable.iSkill_02);
	}

	private void CloseHeroInfo()
	{
		popup_info.SetActive(false);
	}

	/// <summary>
	/// Recomputes the page count the same way as SetHeroesPopupPage. On the last page it clamps and
	/// does not redraw.
	/// </summary>
	private void Invoke_btn_heros_next(GameObject kGo)
	{
		int max = 0;
		if(CGame.kTable.kInfo_collection.Length % 6 == 0)
		{
			max = CGame.kTable.kInfo_collection.Length / 6;
		}
		else
		{
			max = (CGame.kTable.kInfo_collection.Length / 6) + 1;
		}

		if(iHerosPage >= max)
		{
			iHerosPage = max;
		}
		else
		{
			iHerosPage += 1;
			SetHeroesPopupPage(iHerosPage);
		}
	}

	/// <summary>
	/// Page 1 is the lower bound, and a tap there does not redraw.
	/// </summary>
	private void Invoke_btn_heros_prev(GameObject kGo)
	{
		if(iHerosPage <= 1)
		{
			iHerosPage = 1;
		}
		else
		{
			iHerosPage -= 1;
			SetHeroesPopupPage(iHerosPage);
		}

	}

	/// <summary>
	/// Button version of the hero close, taking the clicked GameObject. CancelPopupHero runs the
	/// same steps without a parameter, to fit the back-button callback.
	/// </summary>
	private void Close_popup_hero(GameObject kGo)
	{
		if(bDoubleTouch)
			return;

		bDoubleTouch = true;


		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);

		popup_heros.SetActive(false);
		popup_bg.SetActive(false);

		Invoke("bPopupDelay", 0.1f);

		ani_popup.Play("popup_off");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);

		ani_popup_grp.Play("popup_off_active_heroes");

		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	private void CancelPopupHero()
	{
		if(bDoubleTouch)
			return;

		bDoubleTouch = true;

		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);

		popup_heros.SetActive(false);
		popup_bg.SetActive(false);

		Invoke("bPopupDelay", 0.1f);

		ani_popup.Play("popup_off");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);

		ani_popup_grp.Play("popup_off_active_heroes");

		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	/// <summary>
	/// Charges cash to finish the active love room's fusion at once. The price is computed again
	/// here, so it can be lower than the one shown if time has passed.
	/// </summary>
	private void Invoke_btn_fusion_cost_yes(GameObject kGo)
	{
		if(bDoubleTouch)
			return;

		CGame.kSndManager.PlaySound(20104);
		
		TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iGrade);
		
		int _cost = 0;

		int remainTime = kLoveRoomArray[Current_Active_LoveRoom].LeftTime.GetRemainTime();
		int OriginalTime = kGrade.iFusionTimeMin * 60;
		
		// The cost is the remaining share of the full fusion time, rounded up. For example, 1800 s
		// left of 60 min (3600 s) with iFusionReduceCost 10 gives 0.5 × 10 = 5. One second left
		// still gives CeilToInt(0.0028) = 1.
		float _rate = (float)remainTime / (float)OriginalTime;


		_cost = Mathf.CeilToInt(kGrade.iFusionReduceCost * _rate);


		// Nothing is charged unless the room is at step 3. On success both modes set step 4, reset
		// LeftTime and stamp the current time, then refresh the room.
		if(kLoveRoomArray[Current_Active_LoveRoom].iStep != 3)
			return;
			
		if(kDef.IsCash(_cost))
		{
			CGame.MoneyExpand((ulong)_cost, 2);
			
			if(kLoveRoomArray[Current_Active_LoveRoom].iPromoteMode == 1)
			{
				// 합성예약
				kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.sEstimatedTimeLeft = DateTime.Now.ToString();
				kLoveRoomArray[Current_Active_LoveRoom].LeftTime = new CTimeUnit();
				kLoveRoomArray[Current_Active_LoveRoom].iStep = 4;

				LoveRoomRefresh();
			}
			else
			{
				// 즉시합
				kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.sEstimatedTimeLeft = DateTime.Now.ToString();
				kLoveRoomArray[Current_Active_LoveRoom].LeftTime = new CTimeUnit();
				kLoveRoomArray[Current_Active_LoveRoom].iStep = 4;

				LoveRoomRefresh();
			}
			
			ani_popup.Play("popup_off");

			CGame.kSndManager.PlaySound(eSoundID.ePopup_05);

			// bDoubleTouch is set only after a successful payment, so a refused payment leaves the
			// popup open and tappable.
			bDoubleTouch = true;
			
			Invoke("bPopupDelay", 0.7f);
			
			ani_popup_grp.Play("popup_off_active_07");
		}
		else
		{

			// Shown when IsCash refuses the cost. Nothing is deducted.
			CGame.DisplaySystemPop(CGameManager.Instance.GetText(100004));

		}
		

	}

	/// <summary>
	/// Closes the fusion cost popup. It uses the same 0.7 s delay as a successful payment before
	/// taps are accepted again.
	/// </summary>
	private void Invoke_btn_fusion_cost_no(GameObject kGo)
	{
		if(bDoubleTouch)
			return;

		
		bDoubleTouch = true;


		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
			
		popup_cash_to_fusion.SetActive(false);
		popup_bg.SetActive(false);
			
		Invoke("bPopupDelay", 0.7f);
			
		ani_popup.Play("popup_off");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
			
		ani_popup_grp.Play("popup_off_active_07");
	}

	/// <summary>
	/// Shows the speed-up price from the same formula as Invoke_btn_fusion_cost_yes, together with
	/// the room's remaining time text.
	/// </summary>
	private void SetFusionCostPop()
	{
		TableInfo_grade kGrade = 
			CGame.kTable.GetTableInfo_grade(
				kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iGrade);
		
		int _cost = 0;

		int remainTime = kLoveRoomArray[Current_Active_LoveRoom].LeftTime.GetRemainTime();
		int OriginalTime = kGrade.iFusionTimeMin * 60;
		
		float _rate = (float)remainTime / (float)OriginalTime;
		
		
		_cost = Mathf.CeilToInt(kGrade.iFusionReduceCost * _rate);
		
		text_cash_fusion.text = CGame.ConvertToString(_cost);
		text_cash_fusion_time.text = kLoveRoomArray[Current_Active_LoveRoom].LeftTime.GetString_remain_time();
		
		popup_cash_to_fusion.SetActive(true);
		
		popup_bg.SetActive(true);
		popup_bg_01.SetActive(true);
		popup_black.SetActive(true);
		
		bPopup = true;
		
		ani_popup.Play("popup_on");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

		popup_bg_02.SetActive(false);

	}

	/// <summary>
	/// Lets code outside this class read whether a popup is open.
	/// </summary>
	public bool bGetPopUp()
	{
		return bPopup;
	}

	/// <summary>
	/// Lets code outside this class set the popup-open flag directly, bypassing bPopupDelay.
	/// </summary>
	public void SetbPopup(bool _control)
	{
		bPopup = _control;
	}

	/// <summary>
	/// Shows a rewarded ad only while the cat count is below the cap. RewardADCallback is handed
	/// over to run after the ad.
	/// </summary>
	private void Invoke_btn_scout_watch(GameObject kGo)
	{
		if(kDef.GetCatCount() >= kDef.GetCatMaxCount())
		{
			CGame.DisplaySystemPop(CGameManager.Instance.GetText(110006));
		}
		else
		{
			CGame.kAdshelper.ShowRewardedAd(RewardADCallback);
		}
	}

	/// <summary>
	/// The back-button callback is cleared before the bDoubleTouch check, so even a blocked tap
	/// unbinds it.
	/// </summary>
	private void Invoke_btn_scout_yes(GameObject kGo)
	{
		BackButtonManager.Instance.kVoidCallbackFunction = null;
		
		if(bDoubleTouch)
			return;

		CGame.kSndManager.PlaySound(20104);

		RoomData kRoom = CGame.Find_RoomArray((int)ROOM_INDEX.SCOUT);

		// The last digit of the scout room's id picks the table row. For example, room id 23 gives
		// 3 and key 3000.
		int idx = kRoom.iRoomID % 10;

		TableInfo_scout kScout = 
			CGame.kTable.GetTableInfo_scout(idx * 1000);

		int _cost = 0;

		// Grades 1–5 map to their cost column. Any other grade leaves the cost at 0, which sends
		// the player to the ad below.
		switch(kDef.kCatScoutArray[iScoutSlot].iGrade)
		{
		case 1:
			_cost = kScout.iGrade1Cost;
			break;
		
		case 2:
			_cost = kScout.iGrade2Cost;
			break;
		
		case 3:
			_cost = kScout.iGrade3Cost;
			break;
		
		case 4:
			_cost = kScout.iGrade4Cost;
			break;

		case 5:
			_cost = kScout.iGrade5Cost;
			break;
		}

		if(kDef.GetCatCount() >= kDef.GetCatMaxCount())
		{
			CGame.DisplaySystemPop(CGameManager.Instance.GetText(110006));
		}
		else
		{

			if(_cost == 0)
			{
				CGame.kAdshelper.ShowRewardedAd(RewardADCallback);
			}
			else if(kDef.IsCash(_cost))
			{
				// Set before paying so a second tap cannot buy twice. The 0.7 s delay started in
				// Callback_Scout_yes clears it.
				bDoubleTouch = true;
				
				CGame.MoneyExpand((ulong)_cost, 2);
				
				Callback_Scout_yes();
			}
			else
			{
				CGame.DisplaySystemPop(CGameManager.Instance.GetText(100004));
			}

		}

	}

	/// <summary>
	/// Waits 0.1 s, then runs Callback_Scout_yes by name.
	/// </summary>
	private void RewardADCallback()
	{
		BackButtonManager.Instance.kVoidCallbackFunction = null;
		Invoke("Callback_Scout_yes", 0.1f);
	}

	/// <summary>
	/// Final step of a scout, reached after paying or watching an ad. It gives the scouted cat the
	/// next UID and adds it to kDef and the wait room. The slot then gets a fresh CatSlot, so it no
	/// longer holds that cat. Finally it rebuilds the grid, saves to the cloud and hides the large
	/// cat.
	/// </summary>
	private void Callback_Scout_yes()
	{
		BackButtonManager.Instance.kVoidCallbackFunction = null;

		kDef.kCatScoutArray[iScoutSlot].iUID = ++kDef.iLastCatID;
		kDef.InsertCatArray(kDef.kCatScoutArray[iScoutSlot]);

		ani_popup_grp.Play("popup_off_active_new");
			
		ani_popup.Play("popup_off");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
			
		Invoke("bPopupDelay", 0.7f);

		CGame.InsertWaitRoom(kDef.kCatScoutArray[iScoutSlot]);

		kDef.kCatScoutArray[iScoutSlot] = new CatSlot();

		iScrollMode = 0;
		SetFaceGrid(5, iSortMode, iSortMode2);

		CGame.AutoSaveCloudData();

		kCat_big.SetActive(false);
	}

	/// <summary>
	/// Button version of the scout cancel. CancelScout below runs the same steps for the back
	/// button.
	/// </summary>
	private void Invoke_btn_scout_no(GameObject kGo)
	{
		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);

		ani_popup_grp.Play("popup_off_active_new");
		
		ani_popup.Play("popup_off");
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		Invoke("bPopupDelay", 0.1f);

		kCat_big.SetActive(false);

		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	private void CancelScout()
	{
		CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
		
		ani_popup_grp.Play("popup_off_active_new");
		
		ani_popup.Play("popup_off");
		
		CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
		
		Invoke("bPopupDelay", 0.1f);
		
		kCat_big.SetActive(false);

		BackButtonManager.Instance.kVoidCallbackFunction = null;
	}

	/// <summary>
	/// Uses the same cost lookup as Invoke_btn_scout_yes, and the two must stay in step. The
	/// watch-ad option is always shown, and the cash option only when the cost is nonzero.
	/// </summary>
	private void SetScoutPop()
	{
		BackButtonManager.Instance.kVoidCallbackFunction = CancelScout;

		RoomData kRoom = CGame.Find_RoomArray((int)ROOM_INDEX.SCOUT);

		int idx = kRoom.iRoomID % 10;
		
		TableInfo_scout kScout = 
			CGame.kTable.GetTableInfo_scout(idx * 1000);
		

		int _cost = 0;

		switch(kDef.kCatScoutArray[iScoutSlot].iGrade)
		{
		case 1:
			_cost = kScout.iGrade1Cost;
			break;
		
		case 2:
			_cost = kScout.iGrade2Cost;
			break;
		
		case 3:
			_cost = kScout.iGrade3Cost;
			break;
		
		case 4:
			_cost = kScout.iGrade4Cost;
			break;
		
		case 5:
			_cost = kScout.iGrade5Cost;
			break;
		}

		if(_cost == 0)
		{
			scout_cost_watch.SetActive(true);
			scout_cost_cash.SetActive(false);
		}
		else
		{
			scout_cost_watch.SetActive(true);
			scout_cost_cash.SetActive(true);
			
			text_scout_cash.text = _cost.ToString();
		}

		popup_cat_scout.SetActive(true);
		
		popup_bg.SetActive(true);
		popup_bg_02.SetActive(false);
		popup_black.SetActive(true);
		
		bPopup = true;

		
		ani_popup.Play("popup_on");

		CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

		popup_bg_01.SetActive(true);
	}

	/// <summary>
	/// Touches count only during a play round. The coroutine reads bTouch once per 0.05 s tick and
	/// clears it, so several taps within one tick count as one.
	/// </summary>
	private void Invoke_btn_play_touch(GameObject kGo)
	{
		if(bPlayMode)
			bTouch = true;
	}

	/// <summary>
	/// Puts the cat's saved custom ids back on the zoom model before zooming out, dropping any
	/// preview. Slot 05 takes iModelID_07.
	/// </summary>
	private void Invoke_btn_zoom_exit(GameObject kGo)
	{
		CatSlot _cat = ZoomCatController.GetCatSlot();
		
		ZoomCatController.SetiCustomID_01(_cat.iCustom_01);
		ZoomCatController.SetiCustomID_02(_cat.iCustom_02);
		ZoomCatController.SetiCustomID_03(_cat.iCustom_03);
		ZoomCatController.SetiCustomID_04(_cat.iCustom_04);
		ZoomCatController.SetiCustomID_05(_cat.iModelID_07);
		
		ZoomCatController.SetDisPlayCat();
		
		ZoomOutCat();
	}

	/// <summary>
	/// An empty cooldown string means no cooldown. A stop cooldown still in the future blocks play
	/// with no message. A happy cooldown in the future shows "Happy!". Both strings are written
	/// with DateTime.Now.ToString in PlayRewardToResult and parsed back here.
	/// </summary>
	private void Invoke_btn_zoom_play(GameObject kGo)
	{
		CatSlot _cat = ZoomObject.GetComponent<CCatObject>().GetCatSlot();
		
		if(_cat.sStopCoolTime != string.Empty)
		{
			if(DateTime.Compare(Convert.ToDateTime(_cat.sStopCoolTime), DateTime.Now) < 0)
			{
				// 쿨타임 끝 => 플레이모드 가능
			}
			else
			{
				return;
			}
		}
		
		if(_cat.sHappyCoolTime != string.Empty)
		{
			if(DateTime.Compare(Convert.ToDateTime(_cat.sHappyCoolTime), DateTime.Now) < 0)
			{
				
			}
			else
			{
				CGame.DisplaySystemPop("Happy!");
				
				return;
			}
		}
		
		kZoom_main.SetActive(false);
		kZoom_play.SetActive(true);
		
		RoomData kRoom = CGame.Find_RoomArray(GetCurrentView());
		
		ZoomCatController.kAnimator.Play("2_4_0_1_grove_play_idle");

		StartCoroutine(Coroutine_CatPlay(_cat, kRoom));
	}

	/// <summary>
	/// After a 3-2-1 countdown of one second per step, it runs a 10-second loop in 0.05 s ticks.
	/// Each successful touch adds fTouchGetBonus to happiness, which is shown as a fraction of 1.0.
	/// A failed touch starts a pause of fTouchFailCoolTimeSec, during which touches are not read.
	/// </summary>
	private IEnumerator Coroutine_CatPlay(CatSlot kCat, RoomData kRoom)
	{
		bPlayMode = true;

		bool bPlayBreak = false;
		
		WaitForSeconds kWait = new WaitForSeconds(0.05f);
		WaitForSeconds kWait_sec = new WaitForSeconds(1.0f);
		
		WaitForSeconds kWait_Fail = new WaitForSeconds(CGame.kSysT.fTouchFailCoolTimeSec);
		
		float max_time = 10.0f;
		float cur_time = 0;
		
		float max_happy = 1.0f;
		float cur_happy = 0;

		float breakTime = CGame.kSysT.fTouchFailCoolTimeSec;
		float cur_breakTime = 0;

		bar_zoom_play.value = 0;

		kCat.iCatStatus = (int)CAT_STATUS.PLAY;
		
		text_zoom_play_time.text = "3";
		yield return kWait_sec;
		
		text_zoom_play_time.text = "2";
		yield return kWait_sec;
		
		text_zoom_play_time.text = "1";
		yield return kWait_sec;
		
		while(true)
		{
			if(max_time > cur_time)
			{
				if(bPlayBreak)
				{
					yield return kWait;

					cur_breakTime += 0.05f;

					if(cur_breakTime >= breakTime)
					{
						cur_breakTime = 0;
						bPlayBreak = false;
					}

					cur_time += 0.05f;
				}
				else
				{					
					if(bTouch)
					{
						if(ISPlayCat_Break(kCat, kRoom))
						{
							// Fail!
							ZoomCatController.CatWithPlayAni((int)PLAY_ANIMATION.TOUCH_BADD);
							
							bPlayBreak = true;
						}
						else
						{
							// Success!
							ZoomCatController.CatWithPlayAni((int)PLAY_ANIMATION.TOUCH);

							cur_happy += CGame.kSysT.fTouchGetBonus;
						}

						bTouch = false;
					}
					else
					{
						ZoomCatController.CatWithPlayAni((int)PLAY_ANIMATION.IDLE);
					}
				}

				bar_zoom_play.value = cur_happy / max_happy;
				
				yield return kWait;
				
				cur_time += 0.05f;
				
				// The cast truncates, so the label shows 9 right after the first tick.
				text_zoom_play_time.text = ((int)(max_time - cur_time)).ToString();
			}
			else
			{
				break;
			}
		}
		
		// Happiness at or below fFailResult fails. 1.0 or more is Excellent, and anything between
		// is Good. For example, 15 successes at 0.05 give 0.75, which is Good when fFailResult is
		// 0.3.
		if(CGame.kSysT.fFailResult >= cur_happy)
		{
			// fail
			text_zoom_play_time.text = "Fail";
			
			ZoomCatController.CatWithPlayAni((int)PLAY_ANIMATION.FAIL);
		}
		else if(max_happy <= cur_happy)
		{
			// good
			text_zoom_play_time.text = "Excellent";
			
			ZoomCatController.CatWithPlayAni((int)PLAY_ANIMATION.GOOD);
		}
		else
		{
			// 보통
			text_zoom_play_time.text = "Good";
			
			ZoomCatController.CatWithPlayAni((int)PLAY_ANIMATION.NORMAL);
		}
		
		yield return kWait_sec;
		yield return kWait_sec;

		yield return kWait;
		yield return kWait;
		yield return kWait;
		yield return kWait;
		
		// After a pause of about 2.2 s the result is passed on as 1, 2 or 3. That number also sets
		// how many reward passes PlayRewardToResult makes.
		if(CGame.kSysT.fFailResult >= cur_happy)
		{
			PlayRewardToResult(kCat, 1, kRoom);
		}
		else if(max_happy <= cur_happy)
		{
			PlayRewardToResult(kCat, 3, kRoom);
		}
		else
		{
			PlayRewardToResult(kCat, 2, kRoom);
		}

		ZoomCatController.CatWithPlayAni((int)PLAY_ANIMATION.IDLE);
		
		kZoom_play.SetActive(false);
		kZoom_main.SetActive(true);
		
	}

	/// <summary>
	/// A fail sets a stop cooldown of fAccidentCoolTimeMin minutes and the STOP status, with no
	/// reward. Any other result sets a happy cooldown of iPlayCoolTimeMin minutes.
	/// </summary>
	private void PlayRewardToResult(CatSlot kCat, int _result, RoomData kRoom)
	{
		if(_result == (int)PLAY_RESULT.FAIL)
		{
			kCat.sStopCoolTime = DateTime.Now.AddMinutes(CGame.kSysT.fAccidentCoolTimeMin).ToString();
			kCat.iCatStatus = (int)CAT_STATUS.STOP;
			return;
		}
		else if(_result == (int)PLAY_RESULT.COOL_SUCCESS)
		{
			kCat.sHappyCoolTime = DateTime.Now.AddMinutes(CGame.kSysT.iPlayCoolTimeMin).ToString();
		}
		else if(_result == (int)PLAY_RESULT.EXCELLENT_SUCCESS)
		{
			kCat.sHappyCoolTime = DateTime.Now.AddMinutes(CGame.kSysT.iPlayCoolTimeMin).ToString();
		}

		print(kCat.sStopCoolTime + "\t" + kCat.sHappyCoolTime);

		TableInfo_cat kTable_cat = CGame.kTable.GetTableInfo_cat(kCat.iCatID);
		
		TableInfo_growth kTable_growth = CGame.kTable.GetTableInfo_growth(
			kTable_cat.iGrowthID, kCat.iLevel);

		// Runs _result - 1 times: once for Good (2) and twice for Excellent (3). Fish and temple
		// rooms give materials. A play room adds Truncate(iNeedExp × fTouchBonusExpPer)
		// experience, for example 200 × 0.1 = 20 per pass.
		for(int i = 1; i < _result; i++)
		{
			if(kRoom.iRoomType == (int)ROOM_TYPE.FISH)
			{
				GetMaterialCount(kCat.iAttribute, kTable_cat.iGetMaterialCnt);
			}
			else if(kRoom.iRoomType == (int)ROOM_TYPE.TEMPLE)
			{
				GetMaterialCount(kCat.iAttribute, kTable_cat.iGetMaterialCnt);
			}
			else if(kRoom.iRoomType == (int)ROOM_TYPE.PLAY)
			{
				kCat.iExp_Cur += (ulong)(Math.Truncate(kTable_growth.iNeedExp * CGame.kSysT.fTouchBonusExpPer));
			}

		}

		print(kCat + "\t" + _result + "\t" + kRoom);

	}

	/// <summary>
	/// Fire, water and earth add to materials 01, 02 and 03. Any other attribute adds nothing.
	/// </summary>
	private void GetMaterialCount(int _attribute, int _count)
	{
		if(_attribute == (int)ATTRIBUTE.FIRE)
		{
			kDef.iMaterial_01 += (ulong)_count;
		}
		else if(_attribute == (int)ATTRIBUTE.WATER)
		{
			kDef.iMaterial_02 += (ulong)_count;
		}
		else if(_attribute == (int)ATTRIBUTE.EARTH)
		{
			kDef.iMaterial_03 += (ulong)_count;
		}
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the roll is 0–100, 101 outcomes. The
	/// threshold is the cat and room accident rates times 10 plus fTouchAccident × iPlayTouchCount
	/// × 100. For example, (1.5 + 0.5) × 10 = 20 plus 0.01 × 5 × 100 = 5 gives 25, so rolls 0–25
	/// fail.
	/// </summary>
	private bool ISPlayCat_Break(CatSlot kCat, RoomData kRoom)
	{
		int _dice = UnityEngine.Random.Range(0, 101);
		int _accident = 0;

		TableInfo_room kRoomTable = CGame.kTable.GetTableInfo_room(kRoom.iRoomID);
		
		_accident = Mathf.RoundToInt((kCat.fAccidentPer + kRoomTable.fAccidentRate) * 10);
		
		_accident += Mathf.RoundToInt(CGame.kSysT.fTouchAccident * kDef.iPlayTouchCount * 100);
		
		if(_dice <= _accident)
		{
			// A failure resets the streak, and a success raises it. The risk therefore grows with
			// each success in a row, and since the count lives on kDef it carries over between
			// rounds.
			kDef.iPlayTouchCount = 0;
			return true;
		}
		else
		{
			kDef.iPlayTouchCount += 1;
			return false;
		}
	}

	/// <summary>
	/// Switches the zoom view to the custom panel and opens its scroll on set 1.
	/// </summary>
	private void Invoke_btn_zoom_custom(GameObject kGo)
	{
		kZoom_main.SetActive(false);
		kZoom_custom.SetActive(true);
		
		SetCustomScroll(1);
	}

	/// <summary>
	/// Returns to the main zoom panel and reapplies the cat's four saved custom ids to the preview,
	/// dropping unsaved choices.
	/// </summary>
	private void Invoke_btn_custom_exit(GameObject kGo)
	{
		kZoom_custom.SetActive(false);
		kZoom_main.SetActive(true);
		
		CatSlot _cat = ZoomCatController.GetCatSlot();

		ZoomCatController.SetiCustomID_01(_cat.iCustom_01);
		ZoomCatController.SetiCustomID_02(_cat.iCustom_02);
		ZoomCatController.SetiCustomID_03(_cat.iCustom_03);
		ZoomCatController.SetiCustomID_04(_cat.iCustom_04);
		
		ZoomCatController.SetDisPlayCatCustomPreview();
	}
}
