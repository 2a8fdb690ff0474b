/*
 * Drives the main scene's view switching and the per-view screens on the partial _SceneMain
 * behaviour. SetCurrentView is the entry point: it hides the previous view's UI, resets
 * FloorStance to 1, and calls one View* method, which sizes the floor range from the room table
 * and rebuilds that room. FloorStanceUp and FloorStanceDown step FloorStance within
 * 1..FloorStance_Max, play a cover animation and rebuild the room in a coroutine. Update polls
 * every frame and gives priority to the quest popup, then zoom, then other popups, then Escape
 * handling. The shared flags bPopup and bZoom gate input, and tutorials are shown once each by
 * setting kDef flags.
 */
using System.Collections;
using UnityEngine;

public partial class _SceneMain : MonoBehaviour
{
    #region 팝업창
    /// <summary>
    /// Fills and opens the room-expansion popup for the current view, showing current capacity
    /// against the next room ID's capacity plus the upgrade cost. The back button is pointed at
    /// CancelExpand and _func is stored before the view is checked, so both are replaced even when
    /// no popup opens. The popup opens only if the table has a row for iRoomID + 1. In the lobby or
    /// event view no case matches and nothing is shown.
    /// </summary>
    private void SetExpandPop(VoidCallbackFunction _func)
	{
		BackButtonManager.Instance.kVoidCallbackFunction = CancelExpand;
		kVoidCallbackFunction = _func;
		switch (iView_Current)
		{
		case iView_Fish:
		{
			// Capacity and costs come from the current row, and only capacity from the next row.
			// Example: rooms 5 and 6 with capacities 12 and 18 show "12" and "18".
			TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(FishRoom.iRoomID);
			TableInfo_room tableInfo_room_next = CGame.kTable.GetTableInfo_room(FishRoom.iRoomID + 1);
			if (tableInfo_room_next != null)
			{
				text_expand_count_01.text = CGame.ConvertToString(tableInfo_room.iEntryCapacity);
				text_expand_count_02.text = CGame.ConvertToString(tableInfo_room_next.iEntryCapacity);
				// Cost type 1 shows a coin icon and type 2 a cash icon. Any other value keeps
				// whatever sprite the popup had last time.
				if (tableInfo_room.iCostType == 1)
				{
					img_expand_money.spriteName = "img_icon_coin";
				}
				else
				{
					if (tableInfo_room.iCostType == 2)
					{
						img_expand_money.spriteName = "img_icon_cash";
					}
				}
				img_expand_material.spriteName = "img_icon_light";
				img_expand_material.MakePixelPerfect();
				text_expand_money.text = CGame.ConvertToString(tableInfo_room.iUpgradeCost);
				text_expand_material.text = CGame.ConvertToString(tableInfo_room.iUpgradeMaterial);
				popup_expand_room.SetActive(true);
				popup_bg.SetActive(true);
				popup_bg_01.SetActive(true);
				popup_black.SetActive(true);
				bPopup = true;
				ani_popup.Play("popup_on");
				CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
				// popup_bg_02 is hidden after the other layers are turned on, so this popup always
				// opens without that layer.
				popup_bg_02.SetActive(false);
			}
			break;
		}
		case iView_Temple:
		{
			TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(TempleRoom.iRoomID);
			TableInfo_room tableInfo_room_next = CGame.kTable.GetTableInfo_room(TempleRoom.iRoomID + 1);
			if (tableInfo_room_next != null)
			{
				text_expand_count_01.text = CGame.ConvertToString(tableInfo_room.iEntryCapacity);
				text_expand_count_02.text = CGame.ConvertToString(tableInfo_room_next.iEntryCapacity);
				if (tableInfo_room.iCostType == 1)
				{
					img_expand_money.spriteName = "img_icon_coin";
				}
				else
				{
					if (tableInfo_room.iCostType == 2)
					{
						img_expand_money.spriteName = "img_icon_cash";
					}
				}
				img_expand_material.spriteName = "img_icon_earth";
				text_expand_money.text = CGame.ConvertToString(tableInfo_room.iUpgradeCost);
				text_expand_material.text = CGame.ConvertToString(tableInfo_room.iUpgradeMaterial);
				img_expand_material.MakePixelPerfect();
				popup_expand_room.SetActive(true);
				popup_bg.SetActive(true);
				popup_bg_01.SetActive(true);
				popup_black.SetActive(true);
				bPopup = true;
				ani_popup.Play("popup_on");
				CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
				popup_bg_02.SetActive(false);
			}
			break;
		}
		case iView_Dinner:
		{
			TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(DinnerRoom.iRoomID);
			TableInfo_room tableInfo_room_next = CGame.kTable.GetTableInfo_room(DinnerRoom.iRoomID + 1);
			if (tableInfo_room_next != null)
			{
				text_expand_count_01.text = CGame.ConvertToString(tableInfo_room.iEntryCapacity);
				text_expand_count_02.text = CGame.ConvertToString(tableInfo_room_next.iEntryCapacity);
				text_expand_money.text = CGame.ConvertToString(tableInfo_room.iUpgradeCost);
				if (tableInfo_room.iCostType == 1)
				{
					img_expand_money.spriteName = "img_icon_coin";
				}
				else
				{
					if (tableInfo_room.iCostType == 2)
					{
						img_expand_money.spriteName = "img_icon_cash";
					}
				}
				img_expand_material.spriteName = "img_icon_life";
				text_expand_material.text = CGame.ConvertToString(tableInfo_room.iUpgradeMaterial);
				img_expand_material.MakePixelPerfect();
				popup_expand_room.SetActive(true);
				popup_bg.SetActive(true);
				popup_bg_01.SetActive(true);
				popup_black.SetActive(true);
				bPopup = true;
				ani_popup.Play("popup_on");
				CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
				popup_bg_02.SetActive(false);
			}
			break;
		}
		case iView_Estimate:
		{
			TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(EstinateRoom.iRoomID);
			TableInfo_room tableInfo_room_next = CGame.kTable.GetTableInfo_room(EstinateRoom.iRoomID + 1);
			if (tableInfo_room_next != null)
			{
				text_expand_count_01.text = CGame.ConvertToString(tableInfo_room.iEntryCapacity);
				text_expand_count_02.text = CGame.ConvertToString(tableInfo_room_next.iEntryCapacity);
				if (tableInfo_room.iCostType == 1)
				{
					img_expand_money.spriteName = "img_icon_coin";
				}
				else
				{
					if (tableInfo_room.iCostType == 2)
					{
						img_expand_money.spriteName = "img_icon_cash";
					}
				}
				text_expand_money.text = CGame.ConvertToString(tableInfo_room.iUpgradeCost);
				// This room has no material cost, so the icon and text are blanked instead of
				// being left over from another view.
				img_expand_material.spriteName = string.Empty;
				text_expand_material.text = string.Empty;
				popup_expand_room.SetActive(true);
				popup_bg.SetActive(true);
				popup_bg_01.SetActive(true);
				popup_black.SetActive(true);
				bPopup = true;
				ani_popup.Play("popup_on");
				CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
				popup_bg_02.SetActive(false);
			}
			break;
		}
		}
	}
    #endregion
    #region 줌
    /// <summary>
    /// Hides every active cat on the current floor except kCatObj, along with the feel and resource
    /// overlays, and sets bZoom. Floor 1 covers cats 1 to 6 (indices 0..5). Any other floor covers
    /// cats 7 to 12 (indices 6..11).
    /// </summary>
    private void ZoomCatOffActive(GameObject kCatObj)
	{
		int iStart = 0;
		int iEnd = 0;
		GameObject kObj = null;
		if (FloorStance == 1)
		{
			iStart = 0;
			iEnd = 6;
		}
		else
		{
			iStart = 6;
			iEnd = 12;
		}
		for (int i = iStart; i < iEnd; i++)
		{
			if (i == 0)
			{
				kObj = Cat_01;
			}
			else if (i == 1)
			{
				kObj = Cat_02;
			}
			else if (i == 2)
			{
				kObj = Cat_03;
			}
			else if (i == 3)
			{
				kObj = Cat_04;
			}
			else if (i == 4)
			{
				kObj = Cat_05;
			}
			else if (i == 5)
			{
				kObj = Cat_06;
			}
			else if (i == 6)
			{
				kObj = Cat_07;
			}
			else if (i == 7)
			{
				kObj = Cat_08;
			}
			else if (i == 8)
			{
				kObj = Cat_09;
			}
			else if (i == 9)
			{
				kObj = Cat_10;
			}
			else if (i == 10)
			{
				kObj = Cat_11;
			}
			else if (i == 11)
			{
				kObj = Cat_12;
			}
			// Only cats that were active are recorded, so ZoomOutCatActive touches only cats this
			// method hid. The list is appended to and not cleared here, so it relies on
			// ZoomOutCatActive resetting it between zooms.
			if (!(kObj == kCatObj) && kObj.activeSelf)
			{
				kZoomOffArray.Add(kObj);
			}
		}
		for (int j = 0; j < kZoomOffArray.Count; j++)
		{
			((GameObject)kZoomOffArray[j]).SetActive(false);
		}
		Feels.gameObject.SetActive(false);
		kResource_get.gameObject.SetActive(false);
		bZoom = true;
	}

	/// <summary>
	/// Ends a zoom. It calls AutoPlayWork on each cat recorded by ZoomCatOffActive, replaces the
	/// list with an empty one, restores the overlays and clears bZoom, which lets Update handle
	/// normal input again.
	/// </summary>
	private void ZoomOutCatActive()
	{
		for (int i = 0; i < kZoomOffArray.Count; i++)
		{
			((GameObject)kZoomOffArray[i]).GetComponent<cCatController>().AutoPlayWork();
		}
		kZoomOffArray = new ArrayList();
		Feels.gameObject.SetActive(true);
		kResource_get.gameObject.SetActive(true);
		bZoom = false;
	}
    #endregion
    #region FloorStance
    /// <summary>
    /// Hides each of the twelve cat objects that is assigned, then all six Feel objects. The Feel
    /// objects are used without a null check, so they must be set before this runs.
    /// </summary>
    private void CatActiveFalse()
	{
		if (Cat_01 != null)
		{
			Cat_01.SetActive(false);
		}
		if (Cat_02 != null)
		{
			Cat_02.SetActive(false);
		}
		if (Cat_03 != null)
		{
			Cat_03.SetActive(false);
		}
		if (Cat_04 != null)
		{
			Cat_04.SetActive(false);
		}
		if (Cat_05 != null)
		{
			Cat_05.SetActive(false);
		}
		if (Cat_06 != null)
		{
			Cat_06.SetActive(false);
		}
		if (Cat_07 != null)
		{
			Cat_07.SetActive(false);
		}
		if (Cat_08 != null)
		{
			Cat_08.SetActive(false);
		}
		if (Cat_09 != null)
		{
			Cat_09.SetActive(false);
		}
		if (Cat_10 != null)
		{
			Cat_10.SetActive(false);
		}
		if (Cat_11 != null)
		{
			Cat_11.SetActive(false);
		}
		if (Cat_12 != null)
		{
			Cat_12.SetActive(false);
		}
		Feel_01.gameObject.SetActive(false);
		Feel_02.gameObject.SetActive(false);
		Feel_03.gameObject.SetActive(false);
		Feel_04.gameObject.SetActive(false);
		Feel_05.gameObject.SetActive(false);
		Feel_06.gameObject.SetActive(false);
	}

	/// <summary>
	/// Binds Cat_01..Cat_12 to the children cat_01..cat_12 of CatGrp. FindChild gives null for a
	/// missing name and .gameObject on that throws, so each child must exist.
	/// </summary>
	private void CatInit()
	{
		Cat_01 = CatGrp.FindChild("cat_01").gameObject;
		Cat_02 = CatGrp.FindChild("cat_02").gameObject;
		Cat_03 = CatGrp.FindChild("cat_03").gameObject;
		Cat_04 = CatGrp.FindChild("cat_04").gameObject;
		Cat_05 = CatGrp.FindChild("cat_05").gameObject;
		Cat_06 = CatGrp.FindChild("cat_06").gameObject;
		Cat_07 = CatGrp.FindChild("cat_07").gameObject;
		Cat_08 = CatGrp.FindChild("cat_08").gameObject;
		Cat_09 = CatGrp.FindChild("cat_09").gameObject;
		Cat_10 = CatGrp.FindChild("cat_10").gameObject;
		Cat_11 = CatGrp.FindChild("cat_11").gameObject;
		Cat_12 = CatGrp.FindChild("cat_12").gameObject;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Loads the cover texture for a room view from Resources. The lobby and event views match no
	/// case, so the texture from the last room stays.
	/// </summary>
	private void SetCoverImg(int _type)
	{
		switch (_type)
		{
		case iView_Fish:
			kCover_Render.material.mainTexture = (Texture)Resources.Load("cover_img/img_cover_grove");
			break;
		case iView_Temple:
			kCover_Render.material.mainTexture = (Texture)Resources.Load("cover_img/img_cover_under");
			break;
		case iView_Dinner:
			kCover_Render.material.mainTexture = (Texture)Resources.Load("cover_img/img_cover_cafe");
			break;
		case iView_Estimate:
			kCover_Render.material.mainTexture = (Texture)Resources.Load("cover_img/img_cover_love");
			break;
		}
	}
	/// <summary>
	/// Each DisplayCover* method only plays a named clip on kCover_Ani. This one plays "cover_down"
	/// and DisplayCoverDown plays "cover_up", so the method names and clip names are swapped here.
	/// </summary>
	private void DisplayCoverUp()
	{
		kCover_Ani.Play("cover_down");
	}

	private void DisplayCoverDown()
	{
		kCover_Ani.Play("cover_up");
	}

	private void DisplayCoverLeft()
	{
		kCover_Ani.Play("cover_left");
	}

	private void DisplayCoverRight()
	{
		kCover_Ani.Play("cover_right");
	}

	/// <summary>
	/// Requests the next floor in the current view, then refreshes the arrows. In the temple view
	/// this runs FloorStanceDown_Temple, and FloorStanceDown runs FloorStanceUp_Temple. This
	/// matches SetImgArrow, which shows the temple's down arrow on floor 1.
	/// </summary>
	public void FloorStanceUp()
	{
		SetCoverImg(iView_Current);
		switch (iView_Current)
		{
		case iView_Lobby:
			FloorStanceUp_Lobby();
			break;
		case iView_Fish:
			FloorStanceUp_Fish();
			break;
		case iView_Temple:
			FloorStanceDown_Temple();
			break;
		case iView_Dinner:
			FloorStanceUp_Dinner();
			break;
		case iView_Estimate:
			FloorStanceUp_Estimate();
			break;
		case iView_Event:
			FloorStanceUp_Event();
			break;
		}
		// StartCoroutine runs a coroutine up to its first yield at once. So FloorStance has
		// already changed when SetImgArrow runs here, although the room is rebuilt later.
		SetImgArrow();
	}

	/// <summary>
	/// The lobby has no floors. When FloorStance is below the maximum, this only hides the cats and
	/// logs, and FloorStance is left unchanged.
	/// </summary>
	private void FloorStanceUp_Lobby()
	{
		if (FloorStance == FloorStance_Max)
		{
		}
		else
		{
			CatActiveFalse();
			print("FloorStanceUp_Lobby");
		}
	}

	/// <summary>
	/// Stops at FloorStance_Max. Otherwise it starts the cover animation and runs the coroutine
	/// that raises the floor and rebuilds the room. Sound 20109 plays on every floor change.
	/// </summary>
	private void FloorStanceUp_Fish()
	{
		if (FloorStance == FloorStance_Max)
		{
			return;
		}
		DisplayCoverUp();
		StartCoroutine(Coroutine_FloorStanceUp_Fish());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceUp_Temple()
	{
		if (FloorStance == FloorStance_Max)
		{
			return;
		}
		DisplayCoverDown();
		StartCoroutine(Coroutine_FloorStanceUp_Temple());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceUp_Dinner()
	{
		if (FloorStance == FloorStance_Max)
		{
			return;
		}
		DisplayCoverUp();
		StartCoroutine(Coroutine_FloorStanceUp_Dinner());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceUp_Estimate()
	{
		if (FloorStance == FloorStance_Max)
		{
			return;
		}
		DisplayCoverUp();
		StartCoroutine(Coroutine_FloorStanceUp_Estimate());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceUp_Event()
	{
		if (FloorStance == FloorStance_Max)
		{
		}
		else
		{
			CatActiveFalse();
			print("FloorStanceUp_Event");
		}
	}

	/// <summary>
	/// Every floor-change coroutine follows the same order: change FloorStance, wait on
	/// kWait_05sec, hide all cats, then rebuild the room. Hiding first means cats from the old
	/// floor do not stay shown after the room is rebuilt for the new FloorStance.
	/// </summary>
	private IEnumerator Coroutine_FloorStanceUp_Fish()
	{
		FloorStance++;
		yield return kWait_05sec;
		CatActiveFalse();
		SetProduceRoom();
	}

	private IEnumerator Coroutine_FloorStanceUp_Temple()
	{
		FloorStance++;
		yield return kWait_05sec;
		CatActiveFalse();
		SetUnderRoom();
	}

	private IEnumerator Coroutine_FloorStanceUp_Dinner()
	{
		FloorStance++;
		yield return kWait_05sec;
		CatActiveFalse();
		SetCafeRoom();
	}

	private IEnumerator Coroutine_FloorStanceUp_Estimate()
	{
		FloorStance++;
		yield return kWait_05sec;
		CatActiveFalse();
		SetLoveRoom();
	}

	/// <summary>
	/// Mirror of FloorStanceUp, with a lower bound of floor 1 instead of FloorStance_Max. The
	/// temple view again takes the opposite routine.
	/// </summary>
	public void FloorStanceDown()
	{
		SetCoverImg(iView_Current);
		switch (iView_Current)
		{
		case iView_Lobby:
			FloorStanceDown_Lobby();
			break;
		case iView_Fish:
			FloorStanceDown_Fish();
			break;
		case iView_Temple:
			FloorStanceUp_Temple();
			break;
		case iView_Dinner:
			FloorStanceDown_Dinner();
			break;
		case iView_Estimate:
			FloorStanceDown_Estimate();
			break;
		case iView_Event:
			FloorStanceDown_Event();
			break;
		}
		SetImgArrow();
	}

	/// <summary>
	/// Like the up case, the lobby only hides cats and logs when not on floor 1, and FloorStance
	/// does not change.
	/// </summary>
	private void FloorStanceDown_Lobby()
	{
		if (FloorStance == 1)
		{
		}
		else
		{
			CatActiveFalse();
			print("FloorStanceDown_Lobby");
		}
	}

	private void FloorStanceDown_Fish()
	{
		if (FloorStance == 1)
		{
			return;
		}
		DisplayCoverDown();
		print("FloorStanceDown_Fish");
		StartCoroutine(Coroutine_FloorStanceDown_Fish());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceDown_Temple()
	{
		if (FloorStance == 1)
		{
			return;
		}
		DisplayCoverUp();
		print("FloorStanceDown_Temple");
		StartCoroutine(Coroutine_FloorStanceDown_Temple());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceDown_Dinner()
	{
		if (FloorStance == 1)
		{
			return;
		}
		DisplayCoverDown();
		print("FloorStanceDown_Dinner");
		StartCoroutine(Coroutine_FloorStanceDown_Dinner());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceDown_Estimate()
	{
		if (FloorStance == 1)
		{
			return;
		}
		DisplayCoverDown();
		print("FloorStanceDown_Estimate");
		StartCoroutine(Coroutine_FloorStanceDown_Estimate());
		CGame.kSndManager.PlaySound(20109);
	}

	private void FloorStanceDown_Event()
	{
		if (FloorStance == 1)
		{
		}
		else
		{
			CatActiveFalse();
			print("FloorStanceDown_Event");
		}
	}

	private IEnumerator Coroutine_FloorStanceDown_Fish()
	{
		FloorStance--;
		yield return kWait_05sec;
		CatActiveFalse();
		SetProduceRoom();
	}

	private IEnumerator Coroutine_FloorStanceDown_Temple()
	{
		FloorStance--;
		yield return kWait_05sec;
		CatActiveFalse();
		SetUnderRoom();
	}

	private IEnumerator Coroutine_FloorStanceDown_Dinner()
	{
		FloorStance--;
		yield return kWait_05sec;
		CatActiveFalse();
		SetCafeRoom();
	}

	private IEnumerator Coroutine_FloorStanceDown_Estimate()
	{
		FloorStance--;
		yield return kWait_05sec;
		CatActiveFalse();
		SetLoveRoom();
	}
    #endregion
    private void SetWaitRoomScroll()
	{
	}
    #region 인트로 튜토리얼
    /// <summary>
    /// Disables Camera_3 and sets bPopup while a tutorial runs. That flag makes Update skip all
    /// Escape handling until Tutorial_end clears it.
    /// </summary>
    private void Tutorial_start()
	{
		Camera_3.SetActive(false);
		bPopup = true;
	}

	/// <summary>
	/// Callback given to kTuto.SetTutorial. It restores the camera and popup state and does not use
	/// _next_index.
	/// </summary>
	private void Tutorial_end(int _next_index)
	{
		Camera_3.SetActive(true);
		bPopup = false;
	}
    #endregion
    #region Floor and Cam Scroll
    /// <summary>
    /// Switches to view Current. It hides the UI of the view being left, resets FloorStance to 1,
    /// and builds the new view.
    /// </summary>
    private void SetCurrentView(int Current)
	{
		// ADViewCount grows on every switch and is reset only when a switch into the lobby finds
		// it above 15.
		ADViewCount++;
		// The quest-icon tutorial plays once, on the first return to the lobby from a view
		// numbered above the lobby, and only when no popup is open.
		if (iLastView > iView_Lobby && Current == iView_Lobby && kDef.iTuto_QuestIcon == 0 && !bPopup)
		{
			kDef.iTuto_QuestIcon = 1;
			Tutorial_start();
			kTuto.SetTutorial(100001, Tutorial_end);
		}
		// The event view is not built on its own. It is mapped to the fish view before anything
		// else uses Current.
		if (Current == iView_Event)
		{
			Current = iView_Fish;
		}
		// At this point iView_Current is still the view being left, so the branches below tear
		// down that view's UI.
		iLastView = iView_Current;
		if (iLastView == iView_Lobby)
		{
			// Leaving the lobby swaps in the building controls, the exit button and hides help.
			// ViewLobby reverses each of these.
			UI_Main.gameObject.SetActive(false);
			lobby_btn_grp.SetActive(false);
			building_grp.SetActive(true);
			btn_exit.SetActive(true);
			btn_help.SetActive(false);
		}
		else if (iLastView == iView_Fish)
		{
			UI_grove.gameObject.SetActive(false);
		}
		else if (iLastView == iView_Temple)
		{
			UI_under.gameObject.SetActive(false);
		}
		else if (iLastView == iView_Dinner)
		{
			UI_cafe.gameObject.SetActive(false);
		}
		else if (iLastView == iView_Estimate)
		{
			UI_love.gameObject.SetActive(false);
		}
		iView_Current = Current;
		iLastView = iView_Current;
		// Every view starts on floor 1, so floor changes are never carried over between views.
		FloorStance = 1;
		switch (iView_Current)
		{
		case iView_Lobby:
			btn_quest.SetActive(true);
			ViewLobby();
			if (ADViewCount > 15)
			{
				ADViewCount = 0;
			}
			break;
		case iView_Fish:
			btn_quest.SetActive(false);
			ViewFish();
			break;
		case iView_Temple:
			btn_quest.SetActive(false);
			ViewTemple();
			break;
		case iView_Dinner:
			btn_quest.SetActive(false);
			ViewDinner();
			break;
		case iView_Estimate:
			btn_quest.SetActive(false);
			ViewEstimate();
			break;
		}
		SetImgArrow();
		SetBuildBtn();
		// For room views, the switch above always hides the quest button, and this then shows it
		// again when CGame.ISQuestSuccess() returns true.
		if (iView_Current > iView_Lobby)
		{
			if (CGame.ISQuestSuccess())
			{
				btn_quest.SetActive(true);
			}
			else
			{
				btn_quest.SetActive(false);
			}
		}
		// The save runs after the tutorial flags that the View* methods and the quest-icon check
		// may have set.
		kDef.SaveDatabase();
	}

	/// <summary>
	/// Sets the room heading and the current, previous and next room icons. The previous and next
	/// icons form the cycle fish → temple → dinner → estimate → fish. For example, fish shows star
	/// (estimate's icon) as previous and coin (temple's icon) as next.
	/// </summary>
	private void SetBuildBtn()
	{
		switch (iView_Current)
		{
		case iView_Fish:
			building_text_hr.text = CGame.GetText(400031);
			img_icon_room.spriteName = "img_icon_fruit";
			img_icon_prev_room.spriteName = "img_icon_star";
			img_icon_next_room.spriteName = "img_icon_coin";
			break;
		case iView_Temple:
			building_text_hr.text = CGame.GetText(400032);
			img_icon_room.spriteName = "img_icon_coin";
			img_icon_prev_room.spriteName = "img_icon_fruit";
			img_icon_next_room.spriteName = "img_icon_cafe";
			break;
		case iView_Dinner:
			building_text_hr.text = CGame.GetText(400033);
			img_icon_room.spriteName = "img_icon_cafe";
			img_icon_prev_room.spriteName = "img_icon_coin";
			img_icon_next_room.spriteName = "img_icon_star";
			break;
		case iView_Estimate:
			building_text_hr.text = CGame.GetText(400034);
			img_icon_room.spriteName = "img_icon_star";
			img_icon_prev_room.spriteName = "img_icon_cafe";
			img_icon_next_room.spriteName = "img_icon_fruit";
			break;
		}
	}

	/// <summary>
	/// Sets the fade alpha to 1 at once, then waits on kWait_05sec before calling BeginFade(-1).
	/// </summary>
	private IEnumerator FadeController()
	{
		CGame.kFading.fAlpha = 1f;
		yield return kWait_05sec;
		CGame.kFading.BeginFade(-1);
	}

	/// <summary>
	/// Shows at most one floor arrow. Both are hidden in the lobby or when FloorStance_Max is 1. On
	/// floor 1 the temple shows the down arrow and the other rooms show up, and on floor 2 this is
	/// reversed.
	/// </summary>
	private void SetImgArrow()
	{
		if (FloorStance_Max == 1 || GetCurrentView() == iView_Lobby)
		{
			img_arrow_up.SetActive(false);
			img_arrow_down.SetActive(false);
			return;
		}
		if (FloorStance == 1)
		{
			switch (GetCurrentView())
			{
			case iView_Fish:
				img_arrow_up.SetActive(true);
				img_arrow_down.SetActive(false);
				break;
			case iView_Temple:
				img_arrow_down.SetActive(true);
				img_arrow_up.SetActive(false);
				break;
			case iView_Dinner:
				img_arrow_up.SetActive(true);
				img_arrow_down.SetActive(false);
				break;
			case iView_Estimate:
				img_arrow_up.SetActive(true);
				img_arrow_down.SetActive(false);
				break;
			}
			return;
		}
		// Only floors 1 and 2 are handled. Any other FloorStance leaves the arrows as they were.
		if (FloorStance == 2)
		{
			switch (GetCurrentView())
			{
			case iView_Fish:
				img_arrow_down.SetActive(true);
				img_arrow_up.SetActive(false);
				break;
			case iView_Temple:
				img_arrow_up.SetActive(true);
				img_arrow_down.SetActive(false);
				break;
			case iView_Dinner:
				img_arrow_down.SetActive(true);
				img_arrow_up.SetActive(false);
				break;
			case iView_Estimate:
				img_arrow_down.SetActive(true);
				img_arrow_up.SetActive(false);
				break;
			}
		}
	}

	/// <summary>
	/// Restores the lobby controls hidden by SetCurrentView, shows the lobby tutorial once, hides
	/// the cats, and rebuilds the cat grid with scroll mode 0 and the current sort modes.
	/// </summary>
	private void ViewLobby()
	{
		lobby_btn_grp.SetActive(true);
		UI_Main.gameObject.SetActive(true);
		building_grp.SetActive(false);
		btn_exit.SetActive(false);
		btn_help.SetActive(true);
		if (kDef.iTuto_Lobby == 0)
		{
			kDef.iTuto_Lobby = 1;
			kDef.SaveDatabase();
			Tutorial_start();
			kTuto.SetTutorial(10001, Tutorial_end);
		}
		CGame.kSndManager.PlayBGM(10611);
		CatActiveFalse();
		RoomMemberDisplay();
		iScrollMode = 0;
		SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
	}

	/// <summary>
	/// Derives the floor limits from the room's entry capacity. Example: capacity 12 gives
	/// Floor_Max 6 and FloorStance_Max 12 / 6 + 1 = 3. If System_FloorStancMax is 2,
	/// FloorStance_Max becomes 2. Capacity 5 gives 0 + 1 = 1, so SetImgArrow hides both arrows.
	/// </summary>
	private void ViewFish()
	{
		UI_grove.gameObject.SetActive(true);
		TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(FishRoom.iRoomID);
		Floor_Max = tableInfo_room.iEntryCapacity / 2;
		FloorStance_Max = tableInfo_room.iEntryCapacity / 6 + 1;
		if (System_FloorStancMax < FloorStance_Max)
		{
			FloorStance_Max = System_FloorStancMax;
		}
		CGame.kSndManager.PlayBGM(10611);
		if (kDef.iTuto_Fruit == 0)
		{
			kDef.iTuto_Fruit = 1;
			kDef.SaveDatabase();
			Tutorial_start();
			kTuto.SetTutorial(20001, Tutorial_end);
		}
		SetProduceRoom();
	}

	private void ViewTemple()
	{
		UI_under.gameObject.SetActive(true);
		TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(TempleRoom.iRoomID);
		Floor_Max = tableInfo_room.iEntryCapacity / 2;
		FloorStance_Max = tableInfo_room.iEntryCapacity / 6 + 1;
		if (System_FloorStancMax < FloorStance_Max)
		{
			FloorStance_Max = System_FloorStancMax;
		}
		// The temple shares the iTuto_Fruit flag with the fish view, so tutorial 20001 plays in
		// whichever of the two is opened first.
		if (kDef.iTuto_Fruit == 0)
		{
			kDef.iTuto_Fruit = 1;
			kDef.SaveDatabase();
			Tutorial_start();
			kTuto.SetTutorial(20001, Tutorial_end);
		}
		SetUnderRoom();
		CGame.kSndManager.PlayBGM(10611);
	}

	private void ViewDinner()
	{
		UI_cafe.gameObject.SetActive(true);
		TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(DinnerRoom.iRoomID);
		Floor_Max = tableInfo_room.iEntryCapacity / 2;
		FloorStance_Max = tableInfo_room.iEntryCapacity / 6 + 1;
		if (System_FloorStancMax < FloorStance_Max)
		{
			FloorStance_Max = System_FloorStancMax;
		}
		CGame.kSndManager.PlayBGM(10611);
		if (kDef.iTuto_Cafe == 0)
		{
			kDef.iTuto_Cafe = 1;
			kDef.SaveDatabase();
			Tutorial_start();
			kTuto.SetTutorial(30001, Tutorial_end);
		}
		SetCafeRoom();
	}

	private void ViewEstimate()
	{
		UI_love.gameObject.SetActive(true);
		TableInfo_room tableInfo_room = CGame.kTable.GetTableInfo_room(EstinateRoom.iRoomID);
		Floor_Max = tableInfo_room.iEntryCapacity / 2;
		FloorStance_Max = tableInfo_room.iEntryCapacity / 6 + 1;
		if (System_FloorStancMax < FloorStance_Max)
		{
			FloorStance_Max = System_FloorStancMax;
		}
		CGame.kSndManager.PlayBGM(10411);
		if (kDef.iTuto_Love == 0)
		{
			kDef.iTuto_Love = 1;
			kDef.SaveDatabase();
			Tutorial_start();
			kTuto.SetTutorial(40001, Tutorial_end);
		}
		// Plays tutorial 70001 once, on the first visit here where some cat has grade 4 and level
		// 5 or higher. The scan stops at the first match or after GetCatCount() cats.
		if (kDef.iTuto_Mine == 0)
		{
			int i = 0;
			while (true)
			{
				if (i < kDef.GetCatCount())
				{
					if (kDef.kCatArray[i].iGrade == 4 && kDef.kCatArray[i].iLevel >= 5)
					{
						kDef.iTuto_Mine = 1;
						kDef.SaveDatabase();
						Tutorial_start();
						kTuto.SetTutorial(70001, Tutorial_end);
						break;
					}
					i++;
					continue;
				}
				break;
			}
		}
		// AwakeLoveRoom runs before SetLoveRoom on every entry to this view.
		AwakeLoveRoom();
		SetLoveRoom();
	}

	private void ViewEvent()
	{
		UI_Main.gameObject.SetActive(true);
	}
    #endregion
    public int GetCurrentView()
	{
		return iView_Current;
	}
	/// <summary>
	/// Rebuilds the current view after a cat is placed. The cat-input tutorial 110001 plays the
	/// first time this runs. The lobby resets its grid to scroll mode 0.
	/// </summary>
	public void InserRoomRefresh()
	{
		if (kDef.iTuto_CatInput == 0)
		{
			kDef.iTuto_CatInput = 1;
			Tutorial_start();
			kTuto.SetTutorial(110001, Tutorial_end);
		}
		switch (iView_Current)
		{
		case iView_Lobby:
			iScrollMode = 0;
			SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
			break;
		case iView_Fish:
			SetProduceRoom();
			break;
		case iView_Temple:
			SetUnderRoom();
			break;
		case iView_Dinner:
			SetCafeRoom();
			break;
		case iView_Estimate:
			SetLoveRoom();
			break;
		}
		SetImgArrow();
	}

	/// <summary>
	/// Per-frame driver. The top menu and room information refresh every frame. After that, only
	/// the first matching state below handles input: quest popup, then zoom, then any popup, then
	/// Escape.
	/// </summary>
	private void Update()
	{
		Update_SetTopMenu();
		UpdateRoom_Information();
		if (bQuestPopup)
		{
			QuestBonusRefresh();
			return;
		}
		// While zoomed, only the gem and fame counters update, and Escape leaves the zoom instead
		// of exiting the view.
		if (bZoom)
		{
			text_zoom_cash.text = CGame.ConvertToString(kDef.iUserGem);
			text_zoom_honor.text = CGame.ConvertToString(kDef.iFamePoint);
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				ZoomOutCat();
			}
			return;
		}
		if (bPopup)
		{
			return;
		}
		// Escape in the lobby sets bPopup before showing the quit confirmation, so repeated
		// presses are ignored while it is open. In other views Escape goes through the same path
		// as the exit button.
		if (iView_Current == iView_Lobby)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Debug.Log("IN");
				bPopup = true;
				SetPopup_YesNo(null, CGame.GetText(400070), QuitNekoGame);
			}
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			popup_black.SetActive(false);
			Invoke_btn_exit(null);
		}
	}
    #region 기타함수
    private void BackButtonCallbakFunction()
	{
	}

	/// <summary>
	/// Creates a cat for each row of the cat table with grade 1, except the IDs listed. The loop
	/// bound is Length - 1, so the last row is never checked.
	/// </summary>
	private void CheckCatModel()
	{
		for (int i = 0; i < CGame.kTable.kInfo_cat.Length - 1; i++)
		{
			if (CGame.kTable.kInfo_cat[i].iGrade != 1 || (CGame.kTable.kInfo_cat[i].iID == 120001 || CGame.kTable.kInfo_cat[i].iID == 222001 || CGame.kTable.kInfo_cat[i].iID == 324001 || CGame.kTable.kInfo_cat[i].iID == 121001 || CGame.kTable.kInfo_cat[i].iID == 223001 || CGame.kTable.kInfo_cat[i].iID == 325001 || CGame.kTable.kInfo_cat[i].iID == 161001 || CGame.kTable.kInfo_cat[i].iID == 223001 || CGame.kTable.kInfo_cat[i].iID == 325001))
			{
				continue;
			}
			CatSlot catSlot = kDef.CreateCat(CGame.kTable.kInfo_cat[i].iID);
		}
		print("complete");
	}

	/// <summary>
	/// Saves before Application.Quit so the saved data includes the latest values.
	/// </summary>
	private void QuitNekoGame()
	{
		print("quit");
		kDef.SaveDatabase();
		Application.Quit();
	}

	/// <summary>
	/// Copies the user's currencies and three material counts into the top bar every frame.
	/// </summary>
	private void Update_SetTopMenu()
	{
		text_food.text = CGame.ConvertToString(kDef.iUserFood);
		text_coin.text = CGame.ConvertToString(kDef.iUserCoin);
		text_cash.text = CGame.ConvertToString(kDef.iUserGem);
		text_item_01.text = CGame.ConvertToString(kDef.iMaterial_01);
		text_item_02.text = CGame.ConvertToString(kDef.iMaterial_02);
		text_item_03.text = CGame.ConvertToString(kDef.iMaterial_03);
	}
    #endregion
    #region 로비자리 표시
    /// <summary>
    /// Shows the lobby cat count as "count / max", for example "7 / 20".
    /// </summary>
    private void UpdateLobbyStats()
	{
		text_add.text = kDef.GetCatCount() + " / " + kDef.GetCatMaxCount();
	}
    #endregion
    private void UpdateRoom_Information()
	{
		// The slot-full tutorial plays once, in the fish or temple view outside zoom, when either
		// room's goods reach its maximum. Both maxima must be non-zero, or an empty room with a
		// maximum of 0 would count as full because 0 >= 0.
		if (kDef.iTuto_SlotFull == 0 && !bZoom && FishRoom.iAccumulated_Max != 0L && TempleRoom.iAccumulated_Max != 0L && (GetCurrentView() == iView_Fish || GetCurrentView() == iView_Temple) && (FishRoom.iAccumulatedGoods >= FishRoom.iAccumulated_Max || TempleRoom.iAccumulatedGoods >= TempleRoom.iAccumulated_Max))
		{
			kDef.iTuto_SlotFull = 1;
			Tutorial_start();
			kTuto.SetTutorial(80001, Tutorial_end);
		}
		// The estimate, lobby-free and event views have no per-frame room panel except the lobby,
		// which shows its count. Here the estimate view has no case.
		switch (iView_Current)
		{
		case iView_Lobby:
			UpdateLobbyStats();
			break;
		case iView_Fish:
			Update_produce_bar();
			break;
		case iView_Temple:
			Update_under_bar();
			break;
		case iView_Dinner:
			Update_cafe_info();
			break;
		}
	}
    #region 자원 얻기
    /// <summary>
    /// Plays touch sound 20701 and starts Coroutine_Material for the touched cat. Each touch starts
    /// its own coroutine.
    /// </summary>
    public void GetMaterial_CatTouchEvent(CatSlot kCat)
	{
		CGame.kSndManager.PlaySound(20701);
		StartCoroutine(Coroutine_Material(kCat));
	}
    #endregion
}
