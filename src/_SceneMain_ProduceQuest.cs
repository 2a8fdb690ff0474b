/*
 * Runs the production (grove) room and the quest popup of the main scene. For production,
 * InitProduceUI binds widgets and click handlers once. SetProduceRoom then lays out the three
 * on-screen floors through ProduceFloorSet and counts the unlocked ones, and that count drives
 * SetProduceRoomEntry and the expansion animation. Update_produce_bar mirrors FishRoom's stored
 * goods on the storage bar. For quests, InitQuestPopup binds the popup, shows the fame points left
 * to the next level band and starts polling for a leaderboard. Coroutine_QuestReward hands out a
 * reward and then opens the next popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class _SceneMain : MonoBehaviour
{
    /// <summary>
    /// Waits three seconds, then credits this cat's material drop to the kDef material counter that
    /// matches the cat's attribute.
    /// </summary>
    private IEnumerator Coroutine_Material(CatSlot kCat)
    {
        yield return new WaitForSeconds(3f);
        TableInfo_cat kCatT = CGame.kTable.GetTableInfo_cat(kCat.iCatID);

        int drop_count = 0;
        // per starts as a neutral multiplier of 1 and is replaced by the summed bonus only when at
        // least one skill qualifies.
        float per = 1f;
        float skill_per = 0f;

        // Each of the three skill slots is handled the same way: an ID of 0 means the slot is
        // empty, and only skills with iApplytype 1 and iEffectApply 4 add their fBonusValue.
        if (kCat.iSkill_01 != 0)
        {
            TableInfo_skill kSkillT = CGame.kTable.GetTableInfo_skill(kCat.iSkill_01);

            if (kSkillT.iApplytype == 1 && kSkillT.iEffectApply == 4)
                skill_per += kSkillT.fBonusValue;
        }

        if (kCat.iSkill_02 != 0)
        {
            TableInfo_skill kSkillT = CGame.kTable.GetTableInfo_skill(kCat.iSkill_02);

            if (kSkillT.iApplytype == 1 && kSkillT.iEffectApply == 4)
                skill_per += kSkillT.fBonusValue;
        }

        if (kCat.iSkill_03 != 0)
        {
            TableInfo_skill kSkillT = CGame.kTable.GetTableInfo_skill(kCat.iSkill_03);

            if (kSkillT.iApplytype == 1 && kSkillT.iEffectApply == 4)
                skill_per += kSkillT.fBonusValue;
        }

        // With two qualifying bonuses of 0.5 and 0.7, per becomes 1.2, and an iGetMaterialCnt of
        // 10 gives RoundToInt(12) = 12; Mathf.RoundToInt sends halves to the even integer, so 2.5
        // gives 2.
        if (skill_per != 0)
            per *= skill_per;
        drop_count = Mathf.RoundToInt(per * kCatT.iGetMaterialCnt);

        // Attributes 1, 2 and 3 pick a material counter, and a cat with any other attribute adds
        // nothing.
        if (kCat.iAttribute == 1)
            kDef.iMaterial_01 += (ulong)drop_count;
        else if (kCat.iAttribute == 2)
            kDef.iMaterial_02 += (ulong)drop_count;
        else if (kCat.iAttribute == 3)
            kDef.iMaterial_03 += (ulong)drop_count;
    }

    /// <summary>
    /// Registers a text component so that later calls to LocalText_Localizing reapply its text.
    /// </summary>
    public void LocalText_add(Localizing_Text _CS)
    {
        kLocalText_Array.Add(_CS);
    }

    /// <summary>
    /// Calls SetText on every registered entry, in the order they were added.
    /// </summary>
    public void LocalText_Localizing()
    {
        for (int i = 0; i < kLocalText_Array.Count; i++)
            (kLocalText_Array[i] as Localizing_Text).SetText();
    }

    #region 생산방 화면 처리

    /// <summary>
    /// Caches the grove widgets and wires the three storage buttons, so it must run before
    /// SetProduceRoom or Update_produce_bar touch these fields.
    /// </summary>
    void InitProduceUI()
    {
        UI_grove = nGui_Root.FindChild("UI_grove");

        bg_groove_01 = UI_grove.FindChild("bg").FindChild("bg_01").gameObject;
        bg_groove_02 = UI_grove.FindChild("bg").FindChild("bg_02").gameObject;

        bg_floor_expansion_01 = UI_grove.transform.FindChild("bg").FindChild("bg_floor_expansion_01").gameObject;
        bg_floor_expansion_02 = UI_grove.transform.FindChild("bg").FindChild("bg_floor_expansion_02").gameObject;
        bg_floor_expansion_03 = UI_grove.transform.FindChild("bg").FindChild("bg_floor_expansion_03").gameObject;

        produce_ui_grp = UI_grove.FindChild("UI_grp");

		produce_floor_01 = produce_ui_grp.FindChild("floor_01").gameObject;
		produce_floor_02 = produce_ui_grp.FindChild("floor_02").gameObject;
		produce_floor_03 = produce_ui_grp.FindChild("floor_03").gameObject;
        
		expansion_ani_floor_01 = produce_floor_01.transform.FindChild("expansion").GetComponent<Animation>();
        expansion_ani_floor_02 = produce_floor_02.transform.FindChild("expansion").GetComponent<Animation>();
        expansion_ani_floor_03 = produce_floor_03.transform.FindChild("expansion").GetComponent<Animation>();

        // produce_btn_storage and produce_bar_storage both resolve to the same "bar_storage"
        // object, so tapping the progress bar itself is what gathers goods.
        produce_btn_storage = produce_ui_grp.FindChild("storage").FindChild("bar_storage").gameObject;
        produce_btn_full = produce_ui_grp.FindChild("storage").FindChild("btn_full").gameObject;
        produce_btn_upgrade_capacity = produce_ui_grp.FindChild("storage").FindChild("btn_upgrade").gameObject;

        produce_bar_storage = produce_ui_grp.FindChild("storage").FindChild("bar_storage").GetComponent<UIProgressBar>();
        text_produce_thumb_count = produce_bar_storage.thumb.GetComponent<UILabel>();

		// The gather effect starts hidden and is shown only while Coroutine_Gather_Resource runs.
		fx_get_produce = UI_grove.transform.FindChild("get").gameObject;
		count_fx_get_produce = fx_get_produce.transform.FindChild("ani").FindChild("img_storage_get").FindChild("text_count").GetComponent<UILabel>();
		fx_get_produce.SetActive(false);

        text_produce_max = produce_bar_storage.transform.FindChild("text_max").GetComponent<UILabel>();



        // Removing each handler before adding it keeps a single subscription if this method runs
        // more than once, because C# delegate removal matches on target and method.
        UIEventListener.Get(produce_btn_storage).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_storage_produce);
        UIEventListener.Get(produce_btn_storage).onClick += new UIEventListener.VoidDelegate(Invoke_btn_storage_produce);

        UIEventListener.Get(produce_btn_full).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_full_produce);
        UIEventListener.Get(produce_btn_full).onClick += new UIEventListener.VoidDelegate(Invoke_btn_full_produce);

        UIEventListener.Get(produce_btn_upgrade_capacity).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_upgrade_produce);
        UIEventListener.Get(produce_btn_upgrade_capacity).onClick += new UIEventListener.VoidDelegate(Invoke_btn_upgrade_produce);
    }

    /// <summary>
    /// Gathers FishRoom's stored goods and plays the gather effect and sound.
    /// </summary>
    public void Invoke_btn_storage_produce(GameObject kGo)
    {
		// Taps are ignored while the 2.1-second gather effect is still showing.
		if( bGaterDisplay ) return;

		// StartCoroutine runs the coroutine up to its first yield at once, so the "+count" label
		// reads FishRoom.iAccumulatedGoods before CGame.Gather_Resource is called.
		StartCoroutine(Coroutine_Gather_Resource());
		CGame.kSndManager.PlaySound(SOUND_INDEX.DROP_MONEY);
		CGame.Gather_Resource(FishRoom);
        
    }
	/// <summary>
	/// Holds bGaterDisplay true for 2.1 seconds, with the gathered amount shown, and then hides the
	/// effect and lets taps through again.
	/// </summary>
	IEnumerator Coroutine_Gather_Resource()
	{
		WaitForSeconds kWait_gather = new WaitForSeconds(2.1f);

		bGaterDisplay = true;

		count_fx_get_produce.text = "+" + CGame.ConvertToString(FishRoom.iAccumulatedGoods);
		fx_get_produce.SetActive(true);

		yield return kWait_gather;

		bGaterDisplay = false;
		fx_get_produce.SetActive(false);
	}
    void Invoke_btn_full_produce(GameObject kGo)
    {
        SetFullStoragePopup();
    }

    void Invoke_btn_upgrade_produce(GameObject kGo)
    {
        SetIncreasePopFood();
    }

    /// <summary>
    /// Sums the per-hour production of FishRoom's seated cats, each scaled by 1800.
    /// </summary>
    void SetDisplayProducePerHour()
    {
        ulong iPerHour = 0;

        // i walks the slot indices while j counts only occupied ones, so the loop stops after
        // iCurrentCatCnt non-zero IDs. It needs at least that many non-zero entries in iUserCatID.
        for (int i = 0, j = 0; j < FishRoom.iCurrentCatCnt; i++)
        {
            if (FishRoom.iUserCatID[i] == 0)
                continue;

            CatSlot kCat = kDef.FindCatSlot(FishRoom.iUserCatID[i]);
            // Two cats producing 2 and 3 per hour give (2 + 3) × 1800 = 9000.
            iPerHour += kCat.iProduceFoodHour_Cur * 1800ul;

            j++;
        }
    }

    /// <summary>
    /// ex_floor is the number of unlocked floors in the current view (0 to 3). Locked floors keep
    /// their expansion background, and only the first locked floor shows its expansion button.
    /// </summary>
    void SetProduceRoomEntry(int ex_floor)
    {
        GameObject kBtnExp = null;
        int iCount = 0;
        int iCost = 0;

        iCost = 250 * (4 - ex_floor);

        // With ex_floor 1, floor 1's background and button are hidden, floors 2 and 3 keep their
        // backgrounds, and only floor 2's button shows; with 3, everything is hidden.
        switch (ex_floor)
        {
            case 0:
                bg_floor_expansion_01.SetActive(true);
                bg_floor_expansion_02.SetActive(true);
                bg_floor_expansion_03.SetActive(true);

                FindProduceExpansionBtn(produce_floor_01).SetActive(true);
                kBtnExp = FindProduceExpansionBtn(produce_floor_01).transform.FindChild("img_lock_01").gameObject;

                FindProduceExpansionBtn(produce_floor_02).SetActive(false);
                FindProduceExpansionBtn(produce_floor_03).SetActive(false);
                break;
            case 1:
                bg_floor_expansion_01.SetActive(false);
                bg_floor_expansion_02.SetActive(true);
                bg_floor_expansion_03.SetActive(true);

                FindProduceExpansionBtn(produce_floor_01).SetActive(false);

				kBtnExp = FindProduceExpansionBtn(produce_floor_02).transform.FindChild("img_lock_01").gameObject;
                FindProduceExpansionBtn(produce_floor_02).SetActive(true);

                FindProduceExpansionBtn(produce_floor_03).SetActive(false);
                break;
            case 2:
                bg_floor_expansion_01.SetActive(false);
                bg_floor_expansion_02.SetActive(false);
                bg_floor_expansion_03.SetActive(true);

				FindProduceExpansionBtn(produce_floor_01).SetActive(false);

				FindProduceExpansionBtn(produce_floor_02).SetActive(false);

				FindProduceExpansionBtn(produce_floor_03).SetActive(true);

                kBtnExp = FindProduceExpansionBtn(produce_floor_03).transform.FindChild("img_lock_01").gameObject;
                break;
            case 3:
                bg_floor_expansion_01.SetActive(false);
                bg_floor_expansion_02.SetActive(false);
                bg_floor_expansion_03.SetActive(false);

                FindProduceExpansionBtn(produce_floor_01).SetActive(false);

                FindProduceExpansionBtn(produce_floor_02).SetActive(false);

                FindProduceExpansionBtn(produce_floor_03).SetActive(false);
                break;
        }

        // kBtnExp stays null when all three floors are open, so no lock image is shown or wired in
        // that case.
        if (kBtnExp != null)
        {
            kBtnExp.SetActive(true);

            UIEventListener.Get(kBtnExp).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_expansion_produce);
            UIEventListener.Get(kBtnExp).onClick += new UIEventListener.VoidDelegate(Invoke_btn_expansion_produce);
        }
    }

    /// <summary>
    /// Opens the expansion popup unless another popup is marked open. The popup is given
    /// Expansion_direction_produce as its follow-up action.
    /// </summary>
    void Invoke_btn_expansion_produce(GameObject kGo)
    {
        if (bPopup) return;

        SetExpandPop(Expansion_direction_produce);
    }

	void Expansion_direction_produce()
	{
		StartCoroutine(Coroutine_Expansion_Prodouce());
	}
	/// <summary>
	/// Plays the opening animation on the first locked floor, whose index equals iActivate_number,
	/// hides that floor's lock background and then refreshes the room.
	/// </summary>
	IEnumerator Coroutine_Expansion_Prodouce()
	{
		// The sequence is one wait, the animation, four waits, hiding the background, four more
		// waits and then the refresh; changing the number of waits shifts when the background
		// vanishes relative to the animation.
		yield return kWait_05sec;

		// 확장 연출 재생
		if (iActivate_number == 0)
		{
			expansion_ani_floor_01.Play("expansion_open");
		}
		else if (iActivate_number == 1)
		{
			expansion_ani_floor_02.Play("expansion_open");
		}
		else if (iActivate_number == 2)
		{
			expansion_ani_floor_03.Play("expansion_open");
		}

		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;

		// iActivate_number is read again here, so it must not change while the coroutine is
		// waiting.
		if (iActivate_number == 0)
		{
			bg_floor_expansion_01.SetActive(false);
		}
		else if (iActivate_number == 1)
		{
			bg_floor_expansion_02.SetActive(false);
		}
		else if (iActivate_number == 2)
		{
			bg_floor_expansion_03.SetActive(false);
		}

		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		
		// bPopup is cleared here, at the end of the sequence, so expansion taps stay blocked until
		// the animation and the refresh have run.
		bPopup = false;

		InserRoomRefresh();
	}

    GameObject FindProduceExpansionBtn(GameObject kGo)
    {
        return kGo.transform.FindChild("expansion").gameObject;
    }

    /// <summary>
    /// Lays out the three visible floors for the current FloorStance: stance 1 shows floors 1 to 3,
    /// stance 2 shows 4 to 6 and stance 3 shows 7 to 9.
    /// </summary>
    public void SetProduceRoom()
    {
        // Each ProduceFloorSet call returns 1 for an unlocked floor and 0 for a locked one. With
        // stance 2 and Floor_Max 5, floors 4 and 5 count, giving 2.
        iActivate_number = 0;
        
        if (FloorStance == 1)
        {
            iActivate_number += ProduceFloorSet(1, produce_floor_01);
            iActivate_number += ProduceFloorSet(2, produce_floor_02);
            iActivate_number += ProduceFloorSet(3, produce_floor_03);

            bg_groove_01.SetActive(true);
            bg_groove_02.SetActive(false);
        }
        else if (FloorStance == 2)
        {
            iActivate_number += ProduceFloorSet(4, produce_floor_01);
            iActivate_number += ProduceFloorSet(5, produce_floor_02);
            iActivate_number += ProduceFloorSet(6, produce_floor_03);

            bg_groove_01.SetActive(false);
            bg_groove_02.SetActive(true);
        }
		else if (FloorStance == 3)
		{
			// The stance-3 branch leaves the two grove backgrounds as they were last set.
			iActivate_number += ProduceFloorSet(7, produce_floor_01);
			iActivate_number += ProduceFloorSet(8, produce_floor_02);
			iActivate_number += ProduceFloorSet(9, produce_floor_03);
		}

        // The unlocked-floor count chooses which expansion button and lock backgrounds show.
        SetProduceRoomEntry(iActivate_number);
        
        iScrollMode = 1;
        SetFaceGrid(iScrollMode, iSortMode, iSortMode2);

		// Only the maximum label is set here; the bar's fill is kept current by
		// Update_produce_bar.
		text_produce_max.text = CGame.ConvertToString(FishRoom.iAccumulated_Max);
    }

    /// <summary>
    /// Binds one floor row to its cats and effects and returns 1 if the floor is unlocked or 0 if
    /// it is beyond Floor_Max.
    /// </summary>
    int ProduceFloorSet(int _Floor, GameObject kGo)
    {
        CFloorObject CFloorCS = kGo.GetComponent<CFloorObject>();
        // While the temple view is active, cat IDs come from TempleRoom; otherwise they come from
        // FishRoom.
        RoomData kFloorRoom = (GetCurrentView() == (int)ROOM_INDEX.TEMPLE) ? TempleRoom : FishRoom;

        GameObject kCouple = kGo.transform.FindChild("img_couple").gameObject;

        CFloorCS.SetFloor(_Floor);

		GameObject kParticleParent = kGo.transform.FindChild("fx_make").gameObject;
        ParticleSystem kParti_01 = kParticleParent.transform.GetChild(0).GetComponent<ParticleSystem>();
        ParticleSystem kParti_02 = kParticleParent.transform.GetChild(1).GetComponent<ParticleSystem>();

        int iIndex = 0;

        int story_rearrange = 0;

        int iNotWorkCnt = 0;

        GameObject kCat_01 = null;
        GameObject kCat_02 = null;

        CatSlot first = null;
        CatSlot second = null;

        cCatController com_01 = null;
        cCatController com_02 = null;

        // story_rearrange maps a floor to its follow and feel widget set, its row on the screen.
        // Floors 1–3 map to sets 1–3, and floors 4–6 and 7–9 map to 1, 2 and 3 again, e.g.
        // floor 8 → (8 - 1) % 3 + 1 = 2.
        if (_Floor / 4 == 0)
        {
            story_rearrange = _Floor % 4;
        }
        else if (_Floor / 4 == 1)
        {
            story_rearrange = (_Floor - 1) % 3 + 1;
        }
        else if (_Floor / 4 == 2)
        {
            story_rearrange = (_Floor - 1) % 3 + 1;
        }

        // A locked floor turns off its row's follow counters and feel widgets and blanks its sign,
        // couple image and particles, and returns before any cat is placed.
        if (_Floor > Floor_Max)
        {
            if (story_rearrange == 1)
            {
                count_cat_follow_01.bActive = false;
                count_cat_follow_02.bActive = false;
                Feel_01.ActiveOff();
                Feel_02.ActiveOff();
            }
            else if (story_rearrange == 2)
            {
                count_cat_follow_03.bActive = false;
                count_cat_follow_04.bActive = false;
                Feel_03.ActiveOff();
                Feel_04.ActiveOff();
            }
            else if (story_rearrange == 3)
            {
                count_cat_follow_05.bActive = false;
                count_cat_follow_06.bActive = false;
                Feel_05.ActiveOff();
                Feel_06.ActiveOff();
            }

            kCouple.SetActive(false);
            CFloorCS.SignActive(false);
            CFloorCS.text_floor.text = string.Empty;

            kParticleParent.SetActive(false);

            return 0;
        }

        // From here on the floor counts as unlocked and shows its number.
        CFloorCS.SignActive(true);
        CFloorCS.text_floor.text = _Floor.ToString();

        // Each floor owns two consecutive slots: floor 1 uses slots 0 and 1, and floor 3 uses
        // slots 4 and 5. Floors 7–9 reuse the cat objects of floors 4–6, as only three floors
        // are on screen at once.
        iIndex = _Floor * 2 - 2;
        if (iIndex == 0)
        {
            kCat_01 = Cat_01;
            kCat_02 = Cat_02;
        }
        if (iIndex == 2)
        {
            kCat_01 = Cat_03;
            kCat_02 = Cat_04;
        }
        if (iIndex == 4)
        {
            kCat_01 = Cat_05;
            kCat_02 = Cat_06;
        }
        if (iIndex == 6 || iIndex == 12)
        {
            kCat_01 = Cat_07;
            kCat_02 = Cat_08;
        }
        if (iIndex == 8 || iIndex == 14)
        {
            kCat_01 = Cat_09;
            kCat_02 = Cat_10;
        }
        if (iIndex == 10 || iIndex == 16)
        {
            kCat_01 = Cat_11;
            kCat_02 = Cat_12;
        }

        if (kFloorRoom.iUserCatID[iIndex] != 0)
        {
            if (kCat_01 == null)
            {   // 바인딩이 안되 있을수 있음.
                print("kCat_01 == null");
            }

            kCat_01.SetActive(true);
            CCatObject ccs1 = kCat_01.GetComponent<CCatObject>();
            ccs1.SetCatSlot(kDef.FindCatSlot(kFloorRoom.iUserCatID[iIndex]));

            first = ccs1.GetCatSlot();
            com_01 = kCat_01.GetComponent<cCatController>();
            com_01.SetCatSlot(first);
            com_01.SetDisPlayCat();
            com_01.AutoPlayWork();


            // A cat is moved only when its height differs from the floor's "pos_cat" anchor, so a
            // cat already at floor height keeps its x and z.
            if (kGo.transform.FindChild("pos_cat").position.y != kCat_01.transform.position.y)
            {
                // The first cat stands 0.1 to the left of and 0.2 behind the anchor, and the
                // second stands 0.1 to the right and 0.4 behind, so the pair does not overlap.
                kCat_01.transform.position = kGo.transform.FindChild("pos_cat").position + Vector3.left * 0.1f + Vector3.back * 0.2f;
                kCat_01.transform.localRotation = LookFoward;
            }

            // iNotWorkCnt counts the cats on this floor whose status is not WORK. This count drives the
            // couple image and the particle strength below.
            if (first.iCatStatus != (byte)CAT_STATUS.WORK)
                iNotWorkCnt++;

        }
        else
        {
            kCat_01.SetActive(false);
        }

        if (kFloorRoom.iUserCatID[iIndex + 1] != 0)
        {
            if (kCat_02 == null)
            {   // 바인딩이 안되 있을수 있음.
                print("kCat_02 == null");
            }
            kCat_02.SetActive(true);
            CCatObject ccs2 = kCat_02.GetComponent<CCatObject>();
            ccs2.SetCatSlot(kDef.FindCatSlot(kFloorRoom.iUserCatID[iIndex + 1]));

            second = ccs2.GetCatSlot();
            com_02 = kCat_02.GetComponent<cCatController>();
            com_02.SetCatSlot(second);
            com_02.SetDisPlayCat();
            com_02.AutoPlayWork();


            if (kGo.transform.FindChild("pos_cat").position.y != kCat_02.transform.position.y)
            {
                kCat_02.transform.position = kGo.transform.FindChild("pos_cat").position + Vector3.right * 0.1f + Vector3.back * 0.4f;
                kCat_02.transform.localRotation = LookFoward;
            }

            if (second.iCatStatus != (byte)CAT_STATUS.WORK)
                iNotWorkCnt++;
        }
        else
        {
            kCat_02.SetActive(false);
        }
        
        // Each row has its own pair of follow counters, feel widgets and attribute objects. A row
        // slot with no cat only has its follow counter deactivated.
        if (story_rearrange == 1)
        {
            if (com_01 != null)
            {
                count_cat_follow_01.SetResourceGet(first);
                count_cat_follow_01.SetParent(com_01.transform);
                count_cat_follow_01.SetWorldCam(Camera_0);

                Feel_01.SetParent(com_01.transform);
                Feel_01.SetCatSlot(first);

                com_01.SetAttrObj(Attr_01, Camera_0);
            }
            else
                count_cat_follow_01.bActive = false;

            if (com_02 != null)
            {
                count_cat_follow_02.SetResourceGet(second);
                count_cat_follow_02.SetParent(com_02.transform);
                count_cat_follow_02.SetWorldCam(Camera_0);

                Feel_02.SetParent(com_02.transform);
                Feel_02.SetCatSlot(second);

                com_02.SetAttrObj(Attr_02, Camera_0);
            }
            else
                count_cat_follow_02.bActive = false;
        }
        if (story_rearrange == 2)
        {
            if (com_01 != null)
            {   
                count_cat_follow_03.SetResourceGet(first);
                count_cat_follow_03.SetParent(com_01.transform);
                count_cat_follow_03.SetWorldCam(Camera_0);

                Feel_03.SetParent(com_01.transform);
                Feel_03.SetCatSlot(first);

                com_01.SetAttrObj(Attr_03, Camera_0);
            }
            else
                count_cat_follow_03.bActive = false;

            if (com_02 != null)
            {
                count_cat_follow_04.SetResourceGet(second);
                count_cat_follow_04.SetParent(com_02.transform);
                count_cat_follow_04.SetWorldCam(Camera_0);

                Feel_04.SetParent(com_02.transform);
                Feel_04.SetCatSlot(second);

                com_02.SetAttrObj(Attr_04, Camera_0);
            }
            else
                count_cat_follow_04.bActive = false;
        }
        if (story_rearrange == 3)
        {
            if (com_01 != null)
            {
                count_cat_follow_05.SetResourceGet(first);
                count_cat_follow_05.SetParent(com_01.transform);
                count_cat_follow_05.SetWorldCam(Camera_0);

                Feel_05.SetParent(com_01.transform);
                Feel_05.SetCatSlot(first);

                com_01.SetAttrObj(Attr_05, Camera_0);
            }
            else
                count_cat_follow_05.bActive = false;

            if (com_02 != null)
            {
                count_cat_follow_06.SetResourceGet(second);
                count_cat_follow_06.SetParent(com_02.transform);
                count_cat_follow_06.SetWorldCam(Camera_0);

                Feel_06.SetParent(com_02.transform);
                Feel_06.SetCatSlot(second);

                com_02.SetAttrObj(Attr_06, Camera_0);
            }
            else
                count_cat_follow_06.bActive = false;
        }


        // Particle rates step up with iNotWorkCnt: 0.5 for one cat and 1 for two. Two cats whose first slot
        // has iSameBuff above zero get 1.5 and the couple image.
        if (iNotWorkCnt == 0)
        {
            kCouple.SetActive(false);
            kParticleParent.SetActive(false);
        }
        else if (iNotWorkCnt == 1)
        {
            kCouple.SetActive(false);
            kParticleParent.SetActive(true);
            kParti_01.emissionRate = 0.5f;
            kParti_02.emissionRate = 0.5f;
        }
        else if (iNotWorkCnt == 2)
        {
            if (first.iSameBuff > 0)
            {
                kCouple.SetActive(true);
                kParticleParent.SetActive(true);
                kParti_01.emissionRate = 1.5f;
                kParti_02.emissionRate = 1.5f;
            }
            else
            {
                kCouple.SetActive(false);
                kParticleParent.SetActive(true);
                kParti_01.emissionRate = 1f;
                kParti_02.emissionRate = 1f;
            }
        }

        return 1;
    }

    /// <summary>
    /// Shows stored goods as a fraction of capacity: 300 of 1200 gives 0.25. The fill is left alone
    /// while bResourceGet is set.
    /// </summary>
    void Update_produce_bar()
    {
		if (!bResourceGet)
			produce_bar_storage.value = (float)FishRoom.iAccumulatedGoods / (float)FishRoom.iAccumulated_Max;
        // The thumb label becomes "100%" only when the bar is exactly full; otherwise its text is
        // left as it was.
        if (produce_bar_storage.value == 1)
            text_produce_thumb_count.text = "100%";
    }
    #endregion

    #region 퀘스트 화면 처리

    /// <summary>
    /// Caches the quest popup widgets, wires its six buttons with the same remove-then-add pattern
    /// and sets the fame label. It also creates the leaderboard and starts waiting to load its
    /// scores.
    /// </summary>
    void InitQuestPopup()
    {
        popup_quest = popup_grp.FindChild("popup_quest").gameObject;

        quest_btn_x = popup_quest.transform.FindChild("btn_x").gameObject;

        quest_complete = panel_03.FindChild("quest_complete").gameObject;

        UIEventListener.Get(quest_btn_x).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_x);
        UIEventListener.Get(quest_btn_x).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_x);

        quest_img_npc = popup_quest.transform.FindChild("img_npc").GetComponent<UITexture>();
        text_npc_name = quest_img_npc.transform.FindChild("text_name").GetComponent<UILabel>();
        text_next_epi = popup_quest.transform.FindChild("quest_count").FindChild("text_count").GetComponent<UILabel>();
        bar_next_epi = popup_quest.transform.FindChild("quest_count").FindChild("img_bar").GetComponent<UIProgressBar>();

        btn_quest_complete_now = popup_quest.transform.FindChild("btn_complete_now").gameObject;
        UIEventListener.Get(btn_quest_complete_now).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_complete_now);
        UIEventListener.Get(btn_quest_complete_now).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_complete_now);

        btn_quest_complete = popup_quest.transform.FindChild("btn_complete").gameObject;
        UIEventListener.Get(btn_quest_complete).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_complete);
        UIEventListener.Get(btn_quest_complete).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_complete);

        btn_quest_change = popup_quest.transform.FindChild("btn_change").gameObject;
        UIEventListener.Get(btn_quest_change).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_change);
        UIEventListener.Get(btn_quest_change).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_change);

        btn_arrow_next = popup_quest.transform.FindChild("img_arrow_next").gameObject;
        UIEventListener.Get(btn_arrow_next).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_next);
        UIEventListener.Get(btn_arrow_next).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_next);

        btn_arrow_prev = popup_quest.transform.FindChild("img_arrow_previous").gameObject;
        UIEventListener.Get(btn_arrow_prev).onClick -= new UIEventListener.VoidDelegate(Invoke_btn_quest_prev);
        UIEventListener.Get(btn_arrow_prev).onClick += new UIEventListener.VoidDelegate(Invoke_btn_quest_prev);

        kTr_Quest_Reward = popup_quest.transform.FindChild("reword");
        quest_scroll = popup_quest.transform.FindChild("quest").FindChild("scroll").GetComponent<UIScrollView>();

        quest_grid = quest_scroll.transform.FindChild("grid").GetComponent<UIGrid>();

        list_parent = quest_grid.transform.FindChild("list");
        count_parent = quest_grid.transform.FindChild("inven");
        story_parent = quest_grid.transform.FindChild("story");
        board_parent = quest_grid.transform.FindChild("board");

        // Quest Reward
        text_bonus_time = kTr_Quest_Reward.FindChild("bonus").FindChild("text_time").GetComponent<UILabel>();
        img_bonus_quick = kTr_Quest_Reward.FindChild("bonus").FindChild("img_quick").GetComponent<UISprite>();
        
        img_epci_stamp = popup_quest.transform.FindChild("img_stamp_epic").gameObject;

        img_quest_icon = popup_quest.transform.FindChild("img_option").GetComponent<UISprite>();
        
        text_count_cash_quest = popup_quest.transform.FindChild("top").FindChild("cash").FindChild("text_count").GetComponent<UILabel>();
        text_count_honor_quest = popup_quest.transform.FindChild("top").FindChild("medal").FindChild("text_count").GetComponent<UILabel>();
        

        // m_text_exp
        m_text_exp = board_parent.transform.FindChild("info").transform.FindChild("m_text_exp").GetComponent<UILabel>();
        // m_text_exp shows the fame points left to the current level band's threshold. The bands
        // are below 16, 33, 51, 68, 86 and 103, with thresholds of 15, 45, 90, 125, 180 and 225.
        // For example, level 20 with 30 fame shows 45 − 30 = 15.
        TableInfo_questexp kTable = CGameManager.Instance.kTable.GetTableInfo_questexp(kDef.iUserLevel);
        if(kDef.iUserLevel < 16)
            m_text_exp.text = (15 - kDef.iFameExp).ToString();
        else if(kDef.iUserLevel < 33)
            m_text_exp.text =  (45 - kDef.iFameExp).ToString();
        else if (kDef.iUserLevel < 51)
            m_text_exp.text =  (90 - kDef.iFameExp).ToString();
        else if (kDef.iUserLevel < 68)
            m_text_exp.text = (125 - kDef.iFameExp).ToString();
        else if (kDef.iUserLevel < 86)
            m_text_exp.text = (180 - kDef.iFameExp).ToString();
        else if (kDef.iUserLevel < 103)
            m_text_exp.text = (225 - kDef.iFameExp).ToString();
        else
        {
            // Levels of 103 and above fall past every band and show a fixed 999999.
            m_text_exp.text = 999999.ToString();
        }

        // 리더보드
        string leader_board_ID = "LEADERBOARD_ID";
        // Uses Unity's Social API. Scores load only after the local user has authenticated, which
        // Coroutine_LoadScore waits for.
        kLeader = Social.CreateLeaderboard();
        kLeader.id = leader_board_ID;

        StartCoroutine(Coroutine_LoadScore());
    }

    /// <summary>
    /// Checks for authentication once per kWait_05sec and gives up after 100 failed checks.
    /// </summary>
    IEnumerator Coroutine_LoadScore()
    {
        int _count = 0;
        while(true)
        {
            yield return kWait_05sec;

            if(Social.localUser.authenticated)
            {
                // bLoadBoard is set when the load callback fires, whatever success value it
                // passes.
                kLeader.LoadScores((bool obj) =>
                {
                    bLoadBoard = true;
                });
                break;

            }

            _count++;
            if(_count >= 100)
                break;
        }
    }

    /// <summary>
    /// Closes the quest popup. kGo is not read, so this method may also be called with null.
    /// </summary>
    void Invoke_btn_quest_x(GameObject kGo)
    {
        ani_popup_grp.Play("popup_off_active_quest");
        ani_popup.Play("popup_off");
        // MonoBehaviour.Invoke finds "bPopupDelay" by name after 0.8 seconds, so renaming that
        // method breaks this call without a compile error.
        Invoke("bPopupDelay", 0.8f);

        bQuestPopup = false;
    }

    /// <summary>
    /// Closes the popup like Invoke_btn_quest_x and also detaches the back-button callback.
    /// </summary>
    void CancelPopup()
    {
        ani_popup_grp.Play("popup_off_active_quest");
        ani_popup.Play("popup_off");
        Invoke("bPopupDelay", 0.8f);

        bQuestPopup = false;
        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    /// <summary>
    /// Grants the current quest's reward, plays its sounds, closes the popup and then opens
    /// whichever popup comes next.
    /// </summary>
    IEnumerator Coroutine_QuestReward()
    {
        // bDoubleTouch blocks a second reward while one is running. This coroutine sets it but
        // does not clear it.
        if (bDoubleTouch)
            yield break;

        bDoubleTouch = true;

        quest_complete.SetActive(true);

        // The reward is granted first, and the fame label then takes kDef.m_next_exp.
        CGame.RewardQuest();

        m_text_exp.text = kDef.m_next_exp.ToString();

        CatSlot kRewardCat = null;
        // A second reward above 100000 is treated as a cat, which is looked up through
        // kDef.iLastCatID. This check runs before CGame.QuestTableReFresh, so moving it later
        // could read a different quest entry.
        if (CGame.kQuestListT.iReward_02 > 100000)
            kRewardCat = kDef.FindCatSlot(kDef.iLastCatID);

        CGame.QuestTableReFresh();

        // Resets the refresh count and clears both quest-popup flags once the new quest is loaded.
        kDef.iQuestRefresh_Count = iQuestRefresh_Max;
        bFirstQuestPopup = false;
        bQuestPopup = false;

        CGame.kSndManager.PlaySound(SOUND_INDEX.UI_REWARD);
        yield return new WaitForSeconds(1.2f);
        // 캐쉬코인 획득 사운드
        CGame.kSndManager.PlaySound(SOUND_INDEX.UI_CASH);

        yield return new WaitForSeconds(1.2f);

        quest_complete.SetActive(false);
        // The popup closes only after both 1.2-second reward sounds have had time to play.
        Invoke_btn_quest_x(null);

        // Only the first half of the comic unlock list is scanned. An iComic_max of 7 gives
        // (int)3.5 = 3 entries, so indices 0 to 2.
        for (int i = 0; i < (int)(mComicState.Instance.iComic_max * 0.5f); i++)
        {
            // The unlock notice appears only when fame exactly equals an unlock number, and at
            // most once.
            if ((long)kDef.iFameExp == mComicState.Instance.unlock_num[i])
            {
                CGame.DisplaySystemPop(CGameManager.Instance.GetText(92013));
                break;
            }
        }

        yield return kWait_05sec;
        yield return kWait_05sec;

        // The new fame total is reported to the same leaderboard ID that InitQuestPopup uses, and
        // the result is ignored.
        string leader_board_ID = "LEADERBOARD_ID";
        Social.ReportScore((long)kDef.iFameExp, leader_board_ID, (bool success) =>
        {

        });

        // A new cat's info popup comes first. Otherwise, when the level and fame sit on one of the
        // band thresholds, the level-up popup shows only if kDef.LevelUp is set, and no popup
        // opens when it is not. In every other case the quest popup reopens.
        if (kRewardCat != null)
            SetCatInfoPopup_GetNew(kRewardCat);
        else if ((kDef.iUserLevel == 16 && kDef.iFameExp == 15)
            || (kDef.iUserLevel == 33 && kDef.iFameExp == 45)
            || (kDef.iUserLevel == 51 && kDef.iFameExp == 90)
            || (kDef.iUserLevel == 68 && kDef.iFameExp == 125)
            || (kDef.iUserLevel == 86 && kDef.iFameExp == 180)
            || (kDef.iUserLevel == 103 && kDef.iFameExp == 225))
        {
            // The flag is cleared before the popup is shown, so the level-up popup appears once.
            if (kDef.LevelUp)
            {
                kDef.LevelUp = false;
                SetLevelUpPopup();
            }
        }
        else
            SetQuestPopup();
    }
    #endregion
}
