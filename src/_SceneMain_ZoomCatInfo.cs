/*
 * Manages the close-up "zoom" view of a cat, the cat detail popup, and the storage-increase and
 * room-expand confirmation popups for the main scene. ZoomCat moves the cat's renderers to the
 * "cat_zoom" layer, snapshots its custom slots, aims Camera_1 at it, fills the zoom labels and
 * hides the lobby UI. ZoomOutCat reverses this and picks a new cat status from the room the cat is
 * in, so it must only run after ZoomCat has set ZoomCatController. The popup setters fill labels
 * from CGame.kTable rows and register a back-button callback. Their close handlers share the
 * bDoubleTouch guard, play closing animations and schedule bPopupDelay by name. The increase and
 * expand handlers call CGame upgrade methods and refresh labels or floor limits from the room's
 * table row.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public partial class _SceneMain : MonoBehaviour
{
    /// <summary>
    /// Sets the sprite on the "btn_delete" child of each of the four custom buttons: the lock
    /// sprite when bCustomLock() is true, otherwise "btn_back". The choice depends only on
    /// bCustomLock(), not on the cat passed in or its table row.
    /// </summary>
    void Custom_UI_Set(CatSlot kCat)
    {
        // FindChild returns null when a button has no child named "btn_delete", and the
        // GetComponent call on it then throws a NullReferenceException.
        UISprite img_locked_01 = btn_custom_body.transform.FindChild("btn_delete").GetComponent<UISprite>();
        UISprite img_locked_02 = btn_custom_hair.transform.FindChild("btn_delete").GetComponent<UISprite>();
        UISprite img_locked_03 = btn_custom_back.transform.FindChild("btn_delete").GetComponent<UISprite>();
        UISprite img_locked_04 = btn_custom_acce.transform.FindChild("btn_delete").GetComponent<UISprite>();

        TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(kCat.iCatID);

        if (bCustomLock())
        {
            img_locked_01.spriteName = "img_lock_custom";
            img_locked_02.spriteName = "img_lock_custom";
            img_locked_03.spriteName = "img_lock_custom";
            img_locked_04.spriteName = "img_lock_custom";
        }
        else
        {
            img_locked_01.spriteName = "btn_back";
            img_locked_02.spriteName = "btn_back";
            img_locked_03.spriteName = "btn_back";
            img_locked_04.spriteName = "btn_back";
        }
    }



    /// <summary>
    /// Public entry for opening the close-up view of the cat in kGo. ZoomObject and
    /// ZoomCatController are stored here and read later by ZoomOutCat, so zooming out without a
    /// prior zoom-in has no controller to work on.
    /// </summary>
    public void ZoomCat(GameObject kGo)
    {
        kZoom.SetActive(true);
        CGameManager.Instance.kSndManager.PlaySound(20110);

        // The new ArrayList is replaced at once by the controller's list. The foreach casts each
        // element to GameObject, so any element of another type throws an InvalidCastException.
        System.Collections.ArrayList kRenderer = new System.Collections.ArrayList();
        kRenderer = kGo.GetComponent<cCatController>().GetAllRenderObject();

        // Moves every render object from its normal layer onto "cat_zoom". ZoomOutCat walks the
        // same list and puts each object back on "cat".
        foreach (GameObject go in kRenderer)
        {
            go.layer = LayerMask.NameToLayer("cat_zoom");
        }

        ZoomObject = kGo;
        ZoomCatOffActive(kGo);
        ZoomCatController = ZoomObject.GetComponent<cCatController>();

        CatSlot kCat = ZoomCatController.GetCatSlot();
        // The status is only temporary. ZoomOutCat overwrites it with a status chosen from the
        // cat's room.
        kCat.iCatStatus = (int)mCatStatus.STATUS_ZOOM;
        // The same animation call is made again in ZoomOutCat, after the status has been restored,
        // so it runs once per status change.
        ZoomCatController.CatZoomAni();

        Custom_UI_Set(kCat);

        // Snapshots the cat's four custom slots into iSaveCustomID_01..04, then writes them
        // straight back through the controller's setters. The fifth saved value comes from
        // iModelID_07, not from a custom field.
        iSaveCustomID_01 = ZoomCatController.GetCatSlot().iCustom_01;
        iSaveCustomID_02 = ZoomCatController.GetCatSlot().iCustom_02;
        iSaveCustomID_03 = ZoomCatController.GetCatSlot().iCustom_03;
        iSaveCustomID_04 = ZoomCatController.GetCatSlot().iCustom_04;
        iSaveCustomID_05 = ZoomCatController.GetCatSlot().iModelID_07;

        ZoomCatController.SetiCustomID_01(iSaveCustomID_01);
        ZoomCatController.SetiCustomID_02(iSaveCustomID_02);
        ZoomCatController.SetiCustomID_03(iSaveCustomID_03);
        ZoomCatController.SetiCustomID_04(iSaveCustomID_04);
        ZoomCatController.SetiCustomID_05(iSaveCustomID_05);

        // Places the camera 10 units along -z from the cat. For example, a cat at (3, 1, 0) puts
        // the camera at (3, 1, -10).
        Camera_1.transform.position = kGo.transform.position + Vector3.back * 10;

        zoom_text_name.text = CGame.GetText_CatName(kCat.iCatNameID);

        TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(kCat.iCatID);
        // Non-hero cats (iHero 0) show their first skill's description and hide both legend icons.
        // Any non-zero iHero shows the second skill's description and turns both legend icons on.
        if (kCatTable.iHero == 0)
        {
            img_legend_zoom.SetActive(false);
            text_zoom_skill.text = CGame.GetText_SkillDesc(kCat.iSkill_01);
            kZoom_custom.transform.FindChild("cat_info").FindChild("img_legend").gameObject.SetActive(false);
        }
        else
        {
            text_zoom_skill.text = CGame.GetText_SkillDesc(kCat.iSkill_02);
            img_legend_zoom.SetActive(true);
            kZoom_custom.transform.FindChild("cat_info").FindChild("img_legend").gameObject.SetActive(true);
        }

        // Table stats pass through ConvertToIntGrade, so a stat outside 1..6 shows as an empty
        // label.
        text_zoom_fruit.text = ConvertToIntGrade(kCatTable.iStatFood);
        text_zoom_coin.text = ConvertToIntGrade(kCatTable.iStatCoin);
        text_zoom_play.text = ConvertToIntGrade(kCatTable.iStatPlay);
        Camera_1.SetActive(true);

        // Swaps the top bar and lobby wait panel for the custom panel. ZoomInDisableUI then hides
        // the group that belongs to the current view.
        kTop.SetActive(false);
        kWait_lobby.SetActive(false);
        kZoom_play.SetActive(false);
        kZoom_custom.SetActive(true);
        ZoomInDisableUI();
        SetEquipCustomItem();

        // Every zoom-in starts on custom category 1, whatever category was open last time.
        iSavedCustomCategory = 1;
        SetCustomScroll(iSavedCustomCategory);

        // The flag is set to 1 before the tutorial starts, so the customize tutorial runs only on
        // the first zoom-in.
        if (kDef.iTuto_Customize == 0)
        {
            kDef.iTuto_Customize = 1;
            Tutorial_start();
            kTuto.SetTutorial(130001, Tutorial_end);
        }
    }

    /// <summary>
    /// Undoes ZoomCat using the ZoomCatController stored there. The call order mirrors the zoom-in:
    /// layers, status, animation, then UI.
    /// </summary>
    void ZoomOutCat()
    {
        System.Collections.ArrayList kRenderer = new System.Collections.ArrayList();
        kRenderer = ZoomCatController.GetAllRenderObject();

        foreach (GameObject go in kRenderer)
        {
            go.layer = LayerMask.NameToLayer("cat");
        }

        CatSlot kCat = ZoomCatController.GetCatSlot();
        // The restored status depends on the room type. In types 2 and 3, a full store (for
        // example iAccumulatedGoods 100 with iAccumulated_Max 100) gives COLLECT. Otherwise the
        // cat goes back to IDLE unless its status is already SKILL. In type 4, a cat at level 5 or
        // above goes IDLE and a lower-level cat goes COLLECT. Every other room type gives IDLE.
        RoomData kRoom = CGame.Find_RoomArray(kCat.iLocation);
        if (kRoom.iRoomType == 2 || kRoom.iRoomType == 3)
        {
            if (kRoom.iAccumulatedGoods >= kRoom.iAccumulated_Max)
                kCat.iCatStatus = (int)mCatStatus.STATUS_COLLECT;
            else if (kCat.iCatStatus != (int)mCatStatus.STATUS_SKILL)
                kCat.iCatStatus = (int)mCatStatus.STATUS_IDLE;
        }
        else if (kRoom.iRoomType == 4)
        {
            if (kCat.iLevel >= 5)
                kCat.iCatStatus = (int)mCatStatus.STATUS_IDLE;
            else
                kCat.iCatStatus = (int)mCatStatus.STATUS_COLLECT;
        }
        else
            kCat.iCatStatus= (int)mCatStatus.STATUS_IDLE;

        ZoomCatController.CatZoomAni();
        ZoomOutCatActive();

        Camera_1.SetActive(false);

        kTop.SetActive(true);
        kWait_lobby.SetActive(true);

        ZoomOutEnableUI();

        kZoom.SetActive(false);
    }

    /// <summary>
    /// Hides the UI group of the current view while zoomed in. The lobby has no group to hide, and
    /// any view not listed, such as iView_Event, is left unchanged.
    /// </summary>
    void ZoomInDisableUI()
    {
        switch (iView_Current)
        {
            case iView_Lobby:
                break;


            case iView_Fish:
                this.produce_ui_grp.gameObject.SetActive(false);
                break;


            case iView_Temple:
                this.under_ui_grp.gameObject.SetActive(false);
                break;


            case iView_Dinner:
                this.cafe_ui_grp.gameObject.SetActive(false);
                break;
            case iView_Estimate:
                this.love_ui_grp.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Mirrors ZoomInDisableUI case for case, so a group hidden on zoom-in is shown again as long
    /// as iView_Current has not changed in between.
    /// </summary>
    void ZoomOutEnableUI()
    {
        switch (iView_Current)
        {

            case iView_Lobby:
                break;
            case iView_Fish:
                this.produce_ui_grp.gameObject.SetActive(true);
                break;
            case iView_Temple:
                this.under_ui_grp.gameObject.SetActive(true);
                break;
            case iView_Dinner:
                this.cafe_ui_grp.gameObject.SetActive(true);
                break;
            case iView_Estimate:
                this.love_ui_grp.gameObject.SetActive(true);
                break;
        }
    }

    void Invoke_btn_quest(GameObject kGo)
    {
        this.SetQuestPopup();
    }

    /// <summary>
    /// Opens the platform leaderboard through Unity's Social API when iGetStore() returns 1 or 2.
    /// Any other store value only plays the click sound.
    /// </summary>
    void Invoke_btn_board(GameObject kGo)
    {
        string rankingClientID = string.Empty;
        CGame.kSndManager.PlaySound(20201);

        if (CGame.iGetStore() == 1)
        {
            rankingClientID = "LEADERBOARD_ID_PLACEHOLDER";

            Social.ShowLeaderboardUI();
        }

        else if (CGame.iGetStore() == 2)
        {
            Social.ShowLeaderboardUI();
        }
    }

    void Invoke_btn_option(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(20201);
        this.SetOptionPopup();
    }

    void Invoke_btn_goal(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(20201);
        this.SetHeroesPopup();
    }

    /// <summary>
    /// Closes the cat info popup. The bDoubleTouch check makes repeated taps return early.
    /// bPopupDelay is scheduled by its string name, so renaming that method is not caught by the
    /// compiler.
    /// </summary>
    void Invoke_btn_cat_info_x(GameObject kGo)
    {
        if (bDoubleTouch) return;

        bDoubleTouch = true;

        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        this.popup_cat_info.SetActive(false);

        this.ani_Catbig_parent.Play("popup_cat_off");
        this.kCat_big.SetActive(false);

        popup_bg.SetActive(false);

        Invoke("bPopupDelay", 0.1f);

        this.ani_popup.Play("popup_off");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        this.ani_popup_grp.Play("popup_off_active_cat");

        // A deferred level-up popup is shown only when the level and fame pair matches one of
        // these six exact combinations and LevelUp is set. Clearing LevelUp stops a second close
        // from scheduling PopLevelUp again. The one-second delay leaves time for the closing
        // animation.
        if ((kDef.iUserLevel == 16 && kDef.iFameExp == 15) ||
            (kDef.iUserLevel == 33 && kDef.iFameExp == 45) ||
            (kDef.iUserLevel == 51 && kDef.iFameExp == 90) ||
            (kDef.iUserLevel == 68 && kDef.iFameExp == 125)||
            (kDef.iUserLevel == 86 && kDef.iFameExp == 180)||
            (kDef.iUserLevel == 103 && kDef.iFameExp == 225))
        {
            if (kDef.LevelUp == true)
            {
                kDef.LevelUp = false;
                this.Invoke("PopLevelUp", 1.0f);
            }
        }

        // Removes the back-button hook, so Back no longer routes to CancelCatInfo once the popup
        // is closed.
        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    /// <summary>
    /// Back-button version of Invoke_btn_cat_info_x, registered by both cat info popup setters. The
    /// two bodies are identical, so a change to one must be copied to the other.
    /// </summary>
    void CancelCatInfo()
    {
        if (bDoubleTouch) return;

        bDoubleTouch = true;

        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        this.popup_cat_info.SetActive(false);

        this.ani_Catbig_parent.Play("popup_cat_off");
        this.kCat_big.SetActive(false);

        popup_bg.SetActive(false);

        Invoke("bPopupDelay", 0.1f);

        this.ani_popup.Play("popup_off");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        this.ani_popup_grp.Play("popup_off_active_cat");

        if ((kDef.iUserLevel == 16 && kDef.iFameExp == 15) ||
            (kDef.iUserLevel == 33 && kDef.iFameExp == 45) ||
            (kDef.iUserLevel == 51 && kDef.iFameExp == 90) ||
            (kDef.iUserLevel == 68 && kDef.iFameExp == 125)||
            (kDef.iUserLevel == 86 && kDef.iFameExp == 180)||
            (kDef.iUserLevel == 103 && kDef.iFameExp == 225))
        {
            if (kDef.LevelUp == true)
            {
                kDef.LevelUp = false;
                this.Invoke("PopLevelUp", 1.0f);
            }
        }

        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    void Invoke_btn_cat_info_share(GameObject kGo)
    {
        // The share path assumes CaptureScreenshot writes the relative name under
        // persistentDataPath. The capture is written at the end of the frame, so Share waits
        // for the next one.
        string path = Application.persistentDataPath + "/image.png";
        Debug.Log("ScreenShot");
        Application.CaptureScreenshot("image.png");

        StartCoroutine(Coroutine_Share(path));

    }

    IEnumerator Coroutine_Share(string path)
    {
        yield return null;

        SocialConnector.Share("마냥좋아~\n", "https://play.google.com/store/apps/details?id=com.nornezo.neko", path);
    }

    void PopLevelUp()
    {
        this.SetLevelUpPopup();
    }

    #region CatObj

    /// <summary>
    /// Spawns a copy of count_cat_material above the touched cat and adds one to the material
    /// counter that matches the cat's attribute (1, 2 or 3). It then turns on the matching icon
    /// child. Cats with any other attribute add to no counter.
    /// </summary>
    IEnumerator Coroutine_TouchEvent(cCatController kCatController)
    {
        GameObject cat_count_up = Instantiate(this.count_cat_material);
        string icon_obj_name = string.Empty;

        CatSlot kCat = kCatController.GetCatSlot();

        if (kCat.iAttribute == 1)
        {
            icon_obj_name = "icon_attr_01_get";
            kDef.iMaterial_01++;
        }
        else if (kCat.iAttribute == 2)
        {
            icon_obj_name = "icon_attr_02_get";
            kDef.iMaterial_02++;
        }
        else if (kCat.iAttribute == 3)
        {
            icon_obj_name = "icon_attr_03_get";
            kDef.iMaterial_03++;
        }

        GameObject icon_obj = cat_count_up.transform.FindChild("item_get").FindChild(icon_obj_name).gameObject;
        icon_obj.SetActive(true);
        // Offsets the effect 0.2 units up and 1 unit toward -z, so it sits in front of the cat.
        cat_count_up.transform.position = kCatController.transform.position + new Vector3(0, 0.2f, -1);
        cat_count_up.SetActive(true);

        // The effect stays for two back-to-back waits on the shared kWait_05sec yield instruction
        // and is then destroyed.
        yield return this.kWait_05sec;
        yield return this.kWait_05sec;

        Destroy(cat_count_up);
    }

    /// <summary>
    /// Runs the effect as a coroutine on this MonoBehaviour, so several touches can show
    /// overlapping effects.
    /// </summary>
    public void CatTouchEvent(cCatController kCatController)
    {
        StartCoroutine(Coroutine_TouchEvent(kCatController));
    }

    /// <summary>
    /// Fills and opens the cat info popup for a newly obtained cat. It matches SetCatInfoPopup
    /// except that legendary cats also get a sound and the star animation, and the back-button
    /// callback is registered at the end rather than the start.
    /// </summary>
    public void SetCatInfoPopup_GetNew(CatSlot _kCat)
    {
        kCat_big.SetActive(true);

        cCatController kCatController = kCat_big.GetComponent<cCatController>();
        // The big cat model is given the slot before SetDisPlayCat_Big, so it draws the popup cat
        // and not the previous one.
        kCatController.SetCatSlot(_kCat);
        kCatController.SetDisPlayCat_Big();


        TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(_kCat.iCatID);
        TableInfo_contents kContenTable = CGame.kTable.GetTableInfo_contents(kCatTable.iConstentsID);
        TableInfo_growth kGrowTable = CGame.kTable.GetTableInfo_growth(kCatTable.iGrowthID, _kCat.iLevel);
        TableInfo_skill kSkillTable_01 = CGame.kTable.GetTableInfo_skill(_kCat.iSkill_01);
        TableInfo_skill kSkillTable_02 = CGame.kTable.GetTableInfo_skill(_kCat.iSkill_02);

        // A skill id with no table row is printed to the console. The popup then falls back to
        // "???" and a fixed text-table entry further down.
        if (kSkillTable_01 == null)
        {
            print(_kCat.iSkill_01);
        }
        if (kSkillTable_02 == null)
        {
            print(_kCat.iSkill_02);
        }
        TableInfo_Text skill_natuhina = CGame.kTable.GetTableInfo_text(470002);
        TableInfo_Text skill_mainyang = CGame.kTable.GetTableInfo_text(470001);

        string tale = String.Empty;
        string str_skill_01 = string.Empty;
        string str_skill_02 = string.Empty;
        string str_skill_01_desc = string.Empty;
        string str_skill_02_desc = string.Empty;
        string str_attr = string.Empty;
        string str_name = string.Empty;

        tale = CGame.GetText_Contents(kCatTable.iConstentsID);

        // iLanguage 1, 2 and 3 pick the Kor, Eng and Jap text fields. For any other value a
        // missing skill keeps an empty name and description.
        if (kDef.iLanguage == 1)
        {
            if (kSkillTable_01 == null)
            {
                str_skill_01 = "???";
                str_skill_01_desc = skill_natuhina.Text_Kor;
            }
            if (kSkillTable_02 == null)
            {
                str_skill_02 = "???";
                str_skill_02_desc = skill_mainyang.Text_Kor;
            }
        }
        else if (kDef.iLanguage == 2)
        {
            if (kSkillTable_01 == null)
            {
                str_skill_01 = "???";
                str_skill_01_desc = skill_natuhina.Text_Eng;
            }
            if (kSkillTable_02 == null)
            {
                str_skill_02 = "???";
                str_skill_02_desc = skill_mainyang.Text_Eng;
            }
        }
        else if (kDef.iLanguage == 3)
        {
            if (kSkillTable_01 == null)
            {
                str_skill_01 = "???";
                str_skill_01_desc = skill_natuhina.Text_Jap;
            }
            if (kSkillTable_02 == null)
            {
                str_skill_02 = "???";
                str_skill_02_desc = skill_mainyang.Text_Jap;
            }
        }

        // Skills found in the table always override the fallback text, whatever the language.
        if (kSkillTable_01 != null)
        {
            str_skill_01 = CGame.GetText_SkillName(kSkillTable_01.iID);
            str_skill_01_desc = CGame.GetText_SkillDesc(kSkillTable_01.iID);
        }

        if (kSkillTable_02 != null)
        {
            str_skill_02 = CGame.GetText_SkillName(kSkillTable_02.iID);
            str_skill_02_desc = CGame.GetText_SkillDesc(kSkillTable_02.iID);
        }

        // Attributes outside 1..3 leave the sprite from whichever cat was shown last.
        if (_kCat.iAttribute == 1)
        {
            this.img_cat_info_attr.spriteName = "img_icon_light";
        }
        else if (_kCat.iAttribute == 2)
        {
            this.img_cat_info_attr.spriteName = "img_icon_earth";
        }
        else if (_kCat.iAttribute == 3)
        {
            this.img_cat_info_attr.spriteName = "img_icon_life";
        }
        this.text_cat_info_level.text = _kCat.iLevel.ToString();
        this.text_cat_info_grade.text = _kCat.iGrade.ToString();

        TableInfo_catname kCatNameTable = CGame.kTable.GetTableInfo_catname_index(_kCat.iCatNameID);
        // The name label follows the same language values. For any other language it keeps the
        // previous cat's name.
        if (kDef.iLanguage == 1)
        {
            this.text_cat_info_name.text = kCatNameTable.sNameKor;
        }
        else if (kDef.iLanguage == 2)
        {
            this.text_cat_info_name.text = kCatNameTable.sNameEng;
        }
        else if (kDef.iLanguage == 3)
        {
            this.text_cat_info_name.text = kCatNameTable.sNameJpn;
        }

        this.text_cat_info_skill_name_01.text = str_skill_01;
        this.text_cat_info_skill_name_02.text = str_skill_02;

        this.text_cat_info_skill_desc_01.text = str_skill_01_desc;
        this.text_cat_info_skill_desc_02.text = str_skill_02_desc;

        this.text_cat_info_grade_food.text = ConvertToIntGrade(kCatTable.iStatFood);
        this.text_cat_info_grade_coin.text = ConvertToIntGrade(kCatTable.iStatCoin);
        this.text_cat_info_grade_play.text = ConvertToIntGrade(kCatTable.iStatPlay);

        // Legendary cats show the star, play a sound and start PlayLegendStarAnimation 0.01 s
        // later through a by-name Invoke.
        if (kCatTable.iHero == 0)
        {
            img_cat_icon_star.gameObject.SetActive(false);
        }
        else
        {
            img_cat_icon_star.gameObject.SetActive(true);
            CGame.kSndManager.PlaySound(20702);
            Invoke("PlayLegendStarAnimation", 0.01f);
        }
        this.text_cat_info_desc.text = tale;

        // Cats at level 5 or above show a full bar. Below that, iSumExp - iNeedExp is taken as the
        // experience at which the level starts. For example, iSumExp 300, iNeedExp 100 and
        // iExp_Cur 250 give (250 - 200) / 100 = 0.5. The division is in float, so an iNeedExp of 0
        // gives infinity or NaN rather than an exception.
        if (_kCat.iLevel >= 5)
            bar_cat_info_exp.value = 1.0f;
        else
            bar_cat_info_exp.value = (float)(_kCat.iExp_Cur - (kGrowTable.iSumExp - kGrowTable.iNeedExp)) / (float)kGrowTable.iNeedExp;

        // Opens the popup with popup_bg_01 off and popup_bg_02 on, and sets bPopup to mark a popup
        // as open.
        popup_cat_info.SetActive(true);

        ani_Catbig_parent.Play("popup_cat_on");

        popup_bg.SetActive(true);
        popup_bg_01.SetActive(false);
        popup_black.SetActive(true);
        bPopup = true;

        ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
        popup_bg_02.SetActive(true);

        // From here on, Back closes this popup through CancelCatInfo until a close handler clears
        // the hook.
        BackButtonManager.Instance.kVoidCallbackFunction = CancelCatInfo;

    }

    /// <summary>
    /// Same fill as SetCatInfoPopup_GetNew for a cat already owned. It registers CancelCatInfo
    /// first and shows the legend star with no sound or animation.
    /// </summary>
    public void SetCatInfoPopup(CatSlot _kCat)
    {
        BackButtonManager.Instance.kVoidCallbackFunction = CancelCatInfo;
        kCat_big.SetActive(true);

        cCatController kCatController = kCat_big.GetComponent<cCatController>();
        kCatController.SetCatSlot(_kCat);
        kCatController.SetDisPlayCat_Big();


        TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(_kCat.iCatID);
        TableInfo_contents kContenTable = CGame.kTable.GetTableInfo_contents(kCatTable.iConstentsID);
        TableInfo_growth kGrowTable = CGame.kTable.GetTableInfo_growth(kCatTable.iGrowthID, _kCat.iLevel);
        TableInfo_skill kSkillTable_01 = CGame.kTable.GetTableInfo_skill(_kCat.iSkill_01);
        TableInfo_skill kSkillTable_02 = CGame.kTable.GetTableInfo_skill(_kCat.iSkill_02);

        if (kSkillTable_01 == null)
        {
            print(_kCat.iSkill_01);
        }
        if (kSkillTable_02 == null)
        {
            print(_kCat.iSkill_02);
        }
        TableInfo_Text skill_natuhina = CGame.kTable.GetTableInfo_text(470002);
        TableInfo_Text skill_mainyang = CGame.kTable.GetTableInfo_text(470001);

        string tale = String.Empty;
        string str_skill_01 = string.Empty;
        string str_skill_02 = string.Empty;
        string str_skill_01_desc = string.Empty;
        string str_skill_02_desc = string.Empty;
        string str_attr = string.Empty;
        string str_name = string.Empty;

        tale = CGame.GetText_Contents(kCatTable.iConstentsID);

        if (kDef.iLanguage == 1)
        {
            if (kSkillTable_01 == null)
            {
                str_skill_01 = "???";
                str_skill_01_desc = skill_natuhina.Text_Kor;
            }
            if (kSkillTable_02 == null)
            {
                str_skill_02 = "???";
                str_skill_02_desc = skill_mainyang.Text_Kor;
            }
        }
        else if (kDef.iLanguage == 2)
        {
            if (kSkillTable_01 == null)
            {
                str_skill_01 = "???";
                str_skill_01_desc = skill_natuhina.Text_Eng;
            }
            if (kSkillTable_02 == null)
            {
                str_skill_02 = "???";
                str_skill_02_desc = skill_mainyang.Text_Eng;
            }
        }
        else if (kDef.iLanguage == 3)
        {
            if (kSkillTable_01 == null)
            {
                str_skill_01 = "???";
                str_skill_01_desc = skill_natuhina.Text_Jap;
            }
            if (kSkillTable_02 == null)
            {
                str_skill_02 = "???";
                str_skill_02_desc = skill_mainyang.Text_Jap;
            }
        }

        if (kSkillTable_01 != null)
        {
            str_skill_01 = CGame.GetText_SkillName(kSkillTable_01.iID);
            str_skill_01_desc = CGame.GetText_SkillDesc(kSkillTable_01.iID);
        }

        if (kSkillTable_02 != null)
        {
            str_skill_02 = CGame.GetText_SkillName(kSkillTable_02.iID);
            str_skill_02_desc = CGame.GetText_SkillDesc(kSkillTable_02.iID);
        }

        if (_kCat.iAttribute == 1)
        {
            this.img_cat_info_attr.spriteName = "img_icon_light";
        }
        else if (_kCat.iAttribute == 2)
        {
            this.img_cat_info_attr.spriteName = "img_icon_earth";
        }
        else if (_kCat.iAttribute == 3)
        {
            this.img_cat_info_attr.spriteName = "img_icon_life";
        }
        this.text_cat_info_level.text = _kCat.iLevel.ToString();
        this.text_cat_info_grade.text = _kCat.iGrade.ToString();

        TableInfo_catname kCatNameTable = CGame.kTable.GetTableInfo_catname_index(_kCat.iCatNameID);
        if (kDef.iLanguage == 1)
        {
            this.text_cat_info_name.text = kCatNameTable.sNameKor;
        }
        else if (kDef.iLanguage == 2)
        {
            this.text_cat_info_name.text = kCatNameTable.sNameEng;
        }
        else if (kDef.iLanguage == 3)
        {
            this.text_cat_info_name.text = kCatNameTable.sNameJpn;
        }

        this.text_cat_info_skill_name_01.text = str_skill_01;
        this.text_cat_info_skill_name_02.text = str_skill_02;

        this.text_cat_info_skill_desc_01.text = str_skill_01_desc;
        this.text_cat_info_skill_desc_02.text = str_skill_02_desc;

        this.text_cat_info_grade_food.text = ConvertToIntGrade(kCatTable.iStatFood);
        this.text_cat_info_grade_coin.text = ConvertToIntGrade(kCatTable.iStatCoin);
        this.text_cat_info_grade_play.text = ConvertToIntGrade(kCatTable.iStatPlay);

        if (kCatTable.iHero == 0)
        {
            img_cat_icon_star.gameObject.SetActive(false);
        }
        else
        {
            img_cat_icon_star.gameObject.SetActive(true);
        }
        this.text_cat_info_desc.text = tale;

        if (_kCat.iLevel >= 5)
            bar_cat_info_exp.value = 1.0f;
        else
            bar_cat_info_exp.value = (float)(_kCat.iExp_Cur - (kGrowTable.iSumExp - kGrowTable.iNeedExp)) / (float)kGrowTable.iNeedExp;

        popup_cat_info.SetActive(true);

        ani_Catbig_parent.Play("popup_cat_on");

        popup_bg.SetActive(true);
        popup_bg_01.SetActive(false);
        popup_black.SetActive(true);
        bPopup = true;

        ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
        popup_bg_02.SetActive(true);
    }

    /// <summary>
    /// Plays the star's intro clip, then queues the idle clip. PlayQueued starts the idle clip once
    /// the intro ends, so it loops on after the intro. The star needs a child named "ani" with an
    /// Animation component.
    /// </summary>
    void PlayLegendStarAnimation()
    {
        UnityEngine.Animation ani = img_cat_icon_star.transform.FindChild("ani").GetComponent<UnityEngine.Animation>();
        ani.Play("popup_legend_star");
        ani.PlayQueued("popup_legend_star_idle");
    }
    #endregion

    /// <summary>
    /// Maps grades 1..6 to the letters E, D, C, B, A and S. For example, 4 gives "B". Any other
    /// value gives an empty string.
    /// </summary>
    private string ConvertToIntGrade(int _grade)
    {
        string str_result = string.Empty;

        switch (_grade)
        {
            case 1:
                str_result = "E";
                break;
            case 2:
                str_result = "D";
                break;
            case 3:
                str_result = "C";
                break;
            case 4:
                str_result = "B";
                break;
            case 5:
                str_result = "A";
                break;
            case 6:
                str_result = "S";
                break;
        }

        return str_result;
    }

    #region increase popup
    /// <summary>
    /// Fills the storage-increase popup for the fish room. The row at iRoomID + 10 is read as the
    /// next level, so room 101 is compared with row 111. The popup shows both capacities and the
    /// current row's cost.
    /// </summary>
    void SetIncreasePopFood()
    {
        TableInfo_room Info_Cur = CGame.kTable.GetTableInfo_room(FishRoom.iRoomID);
        TableInfo_room Info_Next = CGame.kTable.GetTableInfo_room(FishRoom.iRoomID + 10);
        this.text_increase_count_01.text = CGame.ConvertToString(Info_Cur.iMaxCapacity);
        this.text_increase_count_02.text = CGame.ConvertToString(Info_Next.iMaxCapacity);
        this.text_increase_need.text = CGame.ConvertToString(Info_Cur.iCapacityCost);

        popup_increase_storage.SetActive(true);
        popup_bg.SetActive(true);
        popup_bg_01.SetActive(true);
        popup_black.SetActive(true);
        bPopup = true;

        this.ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
        popup_bg_02.SetActive(false);

        // Back routes to CancelIncrease while this popup is open.
        BackButtonManager.Instance.kVoidCallbackFunction = CancelIncrease;
    }

    /// <summary>
    /// Upgrades the store of the room for the current view through CGame.Upgrade_Room_Goods. Only a
    /// successful upgrade refreshes the max label and closes the popup. A failed upgrade leaves the
    /// popup open.
    /// </summary>
    void Invoke_btn_increase_yes(GameObject kGo)
    {
        if (bDoubleTouch) return;
        CGame.kSndManager.PlaySound(20104);
        if (iView_Current == iView_Fish)
        { 
            if(CGame.Upgrade_Room_Goods(FishRoom))
            {
                this.text_produce_max.text = CGame.ConvertToString(FishRoom.iAccumulated_Max);

                this.ani_popup.Play("popup_off");
                CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
                // The double-touch guard is set only on success, so after a failed upgrade the
                // button can be pressed again.
                bDoubleTouch = true;
                Invoke("bPopupDelay", 0.1f);
                this.ani_popup_grp.Play("popup_off_active_02");

            }
        }
        else if (iView_Current == iView_Temple)
        { 
            if(CGame.Upgrade_Room_Goods(TempleRoom))
            {
                this.under_text_max.text = CGame.ConvertToString(TempleRoom.iAccumulated_Max);

                this.ani_popup.Play("popup_off");
                CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
                bDoubleTouch = true;
                Invoke("bPopupDelay", 0.1f);
                this.ani_popup_grp.Play("popup_off_active_02");
            }
        }

        // The back-button hook is cleared on every path past the guard, including a failed upgrade
        // and views other than fish or temple.
        BackButtonManager.Instance.kVoidCallbackFunction = null;

    }
    /// <summary>
    /// Closes the increase popup without upgrading. It uses the same "popup_off_active_02" clip as
    /// the confirm path, so the popup group leaves the same way.
    /// </summary>
    void Invoke_btn_increase_no(GameObject kGo)
    {
        if (bDoubleTouch) return;
        bDoubleTouch = true;
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        this.ani_popup.Play("popup_off");
        Invoke("bPopupDelay", 0.1f);
        this.ani_popup_grp.Play("popup_off_active_02");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);

        BackButtonManager.Instance.kVoidCallbackFunction = null;

    }
    /// <summary>
    /// Back-button twin of Invoke_btn_increase_no with the same steps. Keep the two in step.
    /// </summary>
    void CancelIncrease()
    {
        if (bDoubleTouch) return;
        bDoubleTouch = true;
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        this.ani_popup.Play("popup_off");
        Invoke("bPopupDelay", 0.1f);
        this.ani_popup_grp.Play("popup_off_active_02");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }
    /// <summary>
    /// Raises the member capacity of the room for the current view, then recomputes the floor
    /// limits from the room's table row. In the fish, temple, dinner and estimate views, the limits
    /// are recomputed whether or not the upgrade succeeded.
    /// </summary>
    void Invoke_btn_expand_yes(GameObject kGo)
    {
        // The hook is cleared before the double-touch check, so even a blocked tap removes it.
        BackButtonManager.Instance.kVoidCallbackFunction = null;

        if (bDoubleTouch) return;
        CGame.kSndManager.PlaySound(20104);

        switch (iView_Current)
        {
            case iView_Lobby:

                break;
            case iView_Fish:
                bool k = CGame.Upgrade_Room_Member(FishRoom);
                TableInfo_room fish_Next = CGame.kTable.GetTableInfo_room(FishRoom.iRoomID);

                // Floor limits come from iEntryCapacity. For example, 12 gives Floor_Max 6 and
                // FloorStance_Max 12 / 6 + 1 = 3, and the second value is then capped at
                // System_FloorStancMax.
                Floor_Max = fish_Next.iEntryCapacity / 2;
                FloorStance_Max = fish_Next.iEntryCapacity / 6 + 1;
                if (System_FloorStancMax < FloorStance_Max)
                {
                    FloorStance_Max = System_FloorStancMax;
                }

                if (k == true)
                {
                    this.ani_popup.Play("popup_off");
                    // This is the class's own kVoidCallbackFunction field, not
                    // BackButtonManager's. It runs only after a successful upgrade, if one is set.
                    if (kVoidCallbackFunction != null)
                    {
                        kVoidCallbackFunction();
                    }
                    this.ani_popup_grp.Play("popup_off_active_03");
                    CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
                    bDoubleTouch = true;
                }
                break;
            case iView_Temple:
                bool n = CGame.Upgrade_Room_Member(TempleRoom);
                TableInfo_room temple_Next = CGame.kTable.GetTableInfo_room(TempleRoom.iRoomID);

                Floor_Max = temple_Next.iEntryCapacity / 2;
                FloorStance_Max = temple_Next.iEntryCapacity / 6 + 1;
                if (System_FloorStancMax < FloorStance_Max)
                {
                    FloorStance_Max = System_FloorStancMax;
                }

                if (n == true)
                {
                    ani_popup.Play("popup_off");
                    if (kVoidCallbackFunction != null)
                    {
                        kVoidCallbackFunction();
                    }
                    ani_popup_grp.Play("popup_off_active_03");
                    CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
                    bDoubleTouch = true;
                }
                break;
            case iView_Dinner:
                bool t = CGame.Upgrade_Room_Member(DinnerRoom);
                TableInfo_room dinner_Next = CGame.kTable.GetTableInfo_room(DinnerRoom.iRoomID);

                Floor_Max = dinner_Next.iEntryCapacity / 2;
                FloorStance_Max = dinner_Next.iEntryCapacity / 6 + 1;
                if (System_FloorStancMax < FloorStance_Max)
                {
                    FloorStance_Max = System_FloorStancMax;
                }

                if (t == true)
                {
                    this.ani_popup.Play("popup_off");
                    if (kVoidCallbackFunction != null)
                    {
                        kVoidCallbackFunction();
                    }
                    this.ani_popup_grp.Play("popup_off_active_03");
                    CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
                    bDoubleTouch = true;
                }
                break;
            case iView_Estimate:
                bool m = CGame.Upgrade_Room_Member(EstinateRoom);
                TableInfo_room estinate_Next = CGame.kTable.GetTableInfo_room(EstinateRoom.iRoomID);

                Floor_Max = estinate_Next.iEntryCapacity / 2;
                FloorStance_Max = estinate_Next.iEntryCapacity / 6 + 1;
                if (System_FloorStancMax < FloorStance_Max)
                {
                    FloorStance_Max = System_FloorStancMax;
                }

                if (m == true)
                {
                    this.ani_popup.Play("popup_off");
                    if (kVoidCallbackFunction != null)
                    {
                        kVoidCallbackFunction();
                    }
                    this.ani_popup_grp.Play("popup_off_active_03");
                    CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
                    bDoubleTouch = true;
                }
                break;
            case iView_Event:


                break;
        }

        // Runs after the switch, so in any view, the first time FloorStance_Max equals 2 starts
        // the room-open tutorial once. The flag is set first so the tutorial does not repeat.
        if(FloorStance_Max == 2 && kDef.iTuto_Roomopen == 0)
        {
            kDef.iTuto_Roomopen = 1;
            Tutorial_start();
            kTuto.SetTutorial(90001, Tutorial_end);

        }


        // Schedules bPopupDelay after 1.4 s on every path, which is longer than the 0.1 s used by
        // the other close paths.
        Invoke("bPopupDelay", 1.4f);
    }

    /// <summary>
    /// Closes the expand popup with no bDoubleTouch check, unlike the increase handlers, so
    /// repeated taps each replay the close.
    /// </summary>
    void Invoke_btn_expand_no(GameObject kGo)
    {
        this.ani_popup.Play("popup_off");
        this.ani_popup_grp.Play("popup_off_active_03");
        Invoke("bPopupDelay", 0.1f);
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);

        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    /// <summary>
    /// Back-button twin of Invoke_btn_expand_no with identical steps.
    /// </summary>
    void CancelExpand()
    {
        this.ani_popup.Play("popup_off");
        this.ani_popup_grp.Play("popup_off_active_03");
        Invoke("bPopupDelay", 0.1f);
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);

        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    /// <summary>
    /// Same as SetIncreasePopFood but for TempleRoom. It compares the current row with the row at
    /// iRoomID + 10 and registers CancelIncrease for Back.
    /// </summary>
    void SetIncreasePopCoin()
    {
        TableInfo_room Info_Cur = CGame.kTable.GetTableInfo_room(TempleRoom.iRoomID);
        TableInfo_room Info_Next = CGame.kTable.GetTableInfo_room(TempleRoom.iRoomID + 10);
        this.text_increase_count_01.text = CGame.ConvertToString(Info_Cur.iMaxCapacity);
        this.text_increase_count_02.text = CGame.ConvertToString(Info_Next.iMaxCapacity);
        this.text_increase_need.text = CGame.ConvertToString(Info_Cur.iCapacityCost);

        popup_increase_storage.SetActive(true);
        popup_bg.SetActive(true);
        popup_bg_01.SetActive(true);
        popup_black.SetActive(true);
        bPopup = true;

        this.ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
        popup_bg_02.SetActive(false);

        BackButtonManager.Instance.kVoidCallbackFunction = CancelIncrease;
    }
    #endregion
}
