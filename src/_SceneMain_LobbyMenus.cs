/*
 * Runs the lobby's popup and button callbacks: the options panel (effects mute, language, coupon
 * codes, a hidden tap reward, a room reset), the shop, the level-up, review and gift popups, the
 * cat-list sort controls, and moving between room views. Each popup opener turns on its panel and
 * the shared background objects, sets bPopup, plays "popup_on" and, for the option, shop and gift
 * popups, registers a close method with BackButtonManager. Each closer reverses this, calls
 * "bPopupDelay" by name after a short delay and plays its own "popup_off_active_*" clip. Rewards
 * go straight into kDef fields such as iUserGem, the materials and the cat array. The room
 * navigation coroutines hold bPopup true while the cover plays, so next, prev and exit presses are
 * ignored until the view has switched.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public partial class _SceneMain : MonoBehaviour
{

    // ---- 통합 버튼 리스너 ---------------------------------------------------------
    void Invoke_btn_sound_option(GameObject kGo)
    {
        // Toggles only the effects volume, between 0 and a fixed 0.4. Any nonzero value counts as
        // on, so a volume of 0.7 becomes 0 and the next press sets 0.4, not 0.7.
        if (CGame.kSndManager.fVolume_fx == 0) CGame.kSndManager.fVolume_fx = 0.4f;
        else CGame.kSndManager.fVolume_fx = 0.0f;

        // Both icons are refreshed from the current volumes. The bgm volume is not changed here;
        // only its icon is resynced.
        if (CGame.kSndManager.fVolume_bgm == 0) btn_bgm_option.spriteName = "img_icon_hungry";
        else btn_bgm_option.spriteName = "img_icon_full";

        if (CGame.kSndManager.fVolume_fx== 0) btn_sound_option.spriteName = "img_icon_hungry";
        else btn_sound_option.spriteName = "img_icon_full";

        // Only the effects volume is copied into kDef and saved, so it persists across sessions.
        kDef.fVolum_Sound = CGame.kSndManager.fVolume_fx;
        kDef.SaveDatabase();
    }

    void Invoke_btn_code_option(GameObject kGo)
    {
        // Becomes true when the coupon id is already in kDef.iCoupon_Index, meaning this account
        // has redeemed it.
        bool bUseCode = false;

        // The code is upper-cased so that typed case does not matter. A result of 0 means the code
        // is unknown; any other value is used both for the history check and as the coupon table
        // key.
        int iCode = CGame.CheckEventCoupon(text_code_option.text.ToUpper());

        // The checks run in this order: unknown code, then a full cat count, then already used.
        // The full-count check applies to every coupon type, so even a gem coupon is refused while
        // the cat count is at its maximum.
        if (iCode == 0) CGame.DisplaySystemPop(CGame.GetText(100009));     // INVALID COUPON
        else if (kDef.GetCatCount() >= kDef.GetCatMaxCount()) CGame.DisplaySystemPop(CGameManager.Instance.GetText(110006)); // 대기실 만원
        else
        {
            // Scans a fixed 100 history slots, so kDef.iCoupon_Index must hold at least 100
            // entries. The loop does not stop at a match; it only sets the flag.
            for (int i = 0; i < 100; i++)
            {
                if (kDef.iCoupon_Index[i] == iCode) bUseCode = true;
            }

            if (bUseCode) CGame.DisplaySystemPop(CGame.GetText(100010));        // USED COUPON
            else
            {
                // The success text is shown before the reward is applied. The table row's IID is
                // then passed to CGame.UseCoupon.
                CGame.DisplaySystemPop(CGame.GetText(100011));                  // SUCCESS COUPON
                TableInfo_coupon kCode = CGame.kTable.GetTableInfo_coupon(iCode);
                CGame.UseCoupon(kCode.IID);

                // Type 1 treats iGive as a gem amount, and type 2 treats it as a cat table id. Any
                // other type shows success and calls UseCoupon but grants nothing and leaves the
                // popup open.
                if (kCode.iCouponType == 1)
                {
                    kDef.iUserGem += kCode.iGive;
                    Invoke_option_btn_x(null);
                }
                else if (kCode.iCouponType == 2)
                {
                    TableInfo_cat kCat = CGame.kTable.GetTableInfo_cat(kCode.iGive);
                    CatSlot kSlot = kDef.CreateCat(kCat.iID);
                    // The new cat's uid comes from pre-incrementing iLastCatID, so a last id of 41
                    // gives this cat 42 and leaves 42 as the last id.
                    kSlot.iUID = ++kDef.iLastCatID;
                    kDef.InsertCatArray(kSlot);
                    // Rebuilds the face grid with scroll mode 5 and the current sort modes, so the
                    // new cat appears in the list.
                    SetFaceGrid(5, iSortMode, iSortMode2);
                    Invoke_option_btn_x(null);
                }
            }
        }
    }
    void Invoke_btn_reset_option(GameObject kGo)
    {
        SetPopupInit();
    }
    // PLAYER INFOMATION
    void SetOptionPopup()
    {
        // popup_bg_02 is shown and popup_bg_01 is hidden, the same layout the shop uses. The
        // level-up, review and gift popups use the opposite pair.
        popup_option.SetActive(true);
        popup_bg.SetActive(true);
        popup_bg_02.SetActive(true);
        popup_black.SetActive(true);
        bPopup = true;

        ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

        // Highlights the flag of the current language: 1 is Korean, 2 English and 3 Japanese. For
        // any other value the flag sprites keep whatever they showed before.
        if (kDef.iLanguage == 1)
        {
            btn_kor_option.spriteName = "btn_korea";
            btn_eng_option.spriteName = "btn_usa_off";
            btn_jpn_option.spriteName = "btn_japan_off";
        }
        if (kDef.iLanguage == 2)
        {
            btn_kor_option.spriteName = "btn_korea_off";
            btn_eng_option.spriteName = "btn_usa";
            btn_jpn_option.spriteName = "btn_japan_off";
        }
        if (kDef.iLanguage == 3)
        {
            btn_kor_option.spriteName = "btn_korea_off";
            btn_eng_option.spriteName = "btn_usa_off";
            btn_jpn_option.spriteName = "btn_japan";
        }

        if (CGame.kSndManager.fVolume_bgm == 0) btn_bgm_option.spriteName = "img_icon_hungry";
        else btn_bgm_option.spriteName = "img_icon_full";

        if (CGame.kSndManager.fVolume_fx == 0) btn_sound_option.spriteName = "img_icon_hungry";
        else btn_sound_option.spriteName = "img_icon_full";

        popup_bg_01.SetActive(false);

        // While the panel is open, the device back button closes it through CancelOptionPopup.
        BackButtonManager.Instance.kVoidCallbackFunction = CancelOptionPopup;
    }

    void Invoke_btn_language_kor(GameObject kGo)
    {
        // The early return skips re-localizing when the language is already selected.
        // kDef.iLanguage is assigned before LocalText_Localizing runs, so any read of it inside
        // that call sees the new value.
        if (kDef.iLanguage == 1) return;
        btn_kor_option.spriteName = "btn_korea";
        btn_eng_option.spriteName = "btn_usa_off";
        btn_jpn_option.spriteName = "btn_japan_off";
        kDef.iLanguage = 1;
        LocalText_Localizing();
    }

    void Invoke_btn_language_eng(GameObject kGo)
    {
        if (kDef.iLanguage == 2) return;
        btn_kor_option.spriteName = "btn_korea_off";
        btn_eng_option.spriteName = "btn_usa";
        btn_jpn_option.spriteName = "btn_japan_off";
        kDef.iLanguage = 2;
        LocalText_Localizing();
    }
    void Invoke_btn_language_jpn(GameObject kGo)
    {
        if (kDef.iLanguage == 3) return;
        btn_kor_option.spriteName = "btn_korea_off";
        btn_eng_option.spriteName = "btn_usa_off";
        btn_jpn_option.spriteName = "btn_japan";
        kDef.iLanguage = 3;
        LocalText_Localizing();
    }

    void Invoke_event_btn(GameObject kGo)
    {
        // Hidden tap reward tracked in the PlayerPrefs key "EventCheckPrefs", where 1 means
        // claimed. The very first tap on a device only creates the key with 0 and counts 1. The
        // counter reaches 5 on the fifth tap: if unclaimed, that tap grants the reward; if
        // claimed, it shows text 92015. Only the exact count of 5 acts, so further taps in the
        // same session do nothing.
        if (PlayerPrefs.HasKey("EventCheckPrefs"))
        {
            Debug.Log(PlayerPrefs.GetInt("EventCheckPrefs"));
            if (PlayerPrefs.GetInt("EventCheckPrefs") != 1)
            {
                event_touch++;
                if (event_touch == 5)
                {
                    CallBackEventIPhone();
                    return;
                }
            }
            else
            {
                event_touch++;
                if(event_touch == 5)
                    CGame.DisplaySystemPop(CGame.GetText(92015));
            }
        }
        else
        {
            event_touch++;
            Debug.Log("new Pref");
            PlayerPrefs.SetInt("EventCheckPrefs", 0);
        }
    }

    /// <summary>
    /// Grants 100 gems and stores 1 in the pref, so later fifth taps take the already-claimed
    /// branch.
    /// </summary>
    void CallBackEventIPhone()
    {
        CGame.DisplaySystemPop(CGame.GetText(92014));
        kDef.iUserGem += 100;
        PlayerPrefs.SetInt("EventCheckPrefs", 1);
    }

    /// <summary>
    /// Compares the claim flag from kCloudSave with GoogleCloudSave.iEventClaimed. When unclaimed,
    /// it writes the claim to the cloud and grants 100 gems. Both branches set the local pref to 1,
    /// and the already-claimed branch also resets the tap counter.
    /// </summary>
    void CallBackEventChecker()
    {
        if (CGame.kCloudSave.GetEventCheck() != GoogleCloudSave.iEventClaimed)
        {
            CGame.kCloudSave.SaveToCloud_Event();
            CGame.DisplaySystemPop("Get Event");
            kDef.iUserGem += 100;
            PlayerPrefs.SetInt("EventCheckPrefs", 1);
        }
        else
        {
            CGame.DisplaySystemPop("You already get Event");
            PlayerPrefs.SetInt("EventCheckPrefs", 1);
            event_touch = 0;
        }
    }
    /// <summary>
    /// Back-button variant of Invoke_option_btn_x, with the same steps. "bPopupDelay" is called by
    /// name through MonoBehaviour.Invoke, so renaming that method breaks this silently.
    /// </summary>
    void CancelOptionPopup()
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        popup_option.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.1f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_option");

        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }
    void Invoke_option_btn_x(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        popup_option.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.1f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_option");

        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    void Invoke_btn_reset(GameObject kGo)
    {
        // The dialog appears only on the 11th press, because the counter must exceed 10. The
        // counter then returns to 0, so another 11 presses are needed to show it again.
        reset_count++;
        if (reset_count > 10)
        {
            // The message lists the cats in room slot 4, and InitLoveRoom runs only if the player
            // confirms.
            SetPopup_YesNo(null, IndexLoveRoom(), InitLoveRoom);
            reset_count = 0;
        }
    }

    void InitLoveRoom()
    {
        // Kicks every cat recorded in room slot 4. Ids of 0 mean empty places and are skipped, as
        // are ids with no matching cat slot. The database is saved once after the loop, not once
        // per cat.
        for (int i = 0; i < kDef.kRoomArray[4].iUserCatID.Length; i++)
        {
            // CHECK VALUE
            if (kDef.kRoomArray[4].iUserCatID[i] == 0) continue;
            if (kDef.FindCatSlot(kDef.kRoomArray[4].iUserCatID[i]) == null) continue;
            kDef.KickCat(kDef.FindCatSlot(kDef.kRoomArray[4].iUserCatID[i]));
        }

        kDef.SaveDatabase();
    }

    string IndexLoveRoom()
    {
        // Builds the confirmation text. The iCatID of each cat in room slot 4 is followed by "||",
        // so cats 12 and 7 give "12||7||". A line in the current language follows. For a language
        // other than 1 to 3, only the list is returned.
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

        for (int i = 0; i < kDef.kRoomArray[4].iUserCatID.Length; i++)
        {
            if (kDef.kRoomArray[4].iUserCatID[i] == 0) continue;
            if (kDef.FindCatSlot(kDef.kRoomArray[4].iUserCatID[i]) == null) continue;
            sBuilder.Append(kDef.FindCatSlot(kDef.kRoomArray[4].iUserCatID[i]).iCatID.ToString());
            sBuilder.Append("||");
        }

        if (kDef.iLanguage == 1)
        {
            sBuilder.AppendLine();
            sBuilder.Append("사랑방을 초기화 시킵니다 스크린샷을 찍어 info@studio-one.example에 보내주세요");
        }
        else if(kDef.iLanguage == 2)
        {
            sBuilder.AppendLine();
            sBuilder.Append("initialize LoveRoom Take a picture Send To info@studio-one.example");
        }
        else if (kDef.iLanguage == 3)
        {
            sBuilder.AppendLine();
            sBuilder.Append("ラブルーム(ラブ部屋)を初期化します\nスクリーンショットを撮って\ncontact@studio-two.example宛に送って下さい。");
        }

        return sBuilder.ToString();
    }

    // SHOP
    void SetShopPopup()
    {

        // Back-button handling is registered before the panel opens, so pressing back during the
        // open animation already closes the shop.
        BackButtonManager.Instance.kVoidCallbackFunction = CancelShop;

        popup_shop.SetActive(true);
        popup_bg.SetActive(true);
        popup_bg_01.SetActive(false);
        popup_black.SetActive(true);
        bPopup = true;

        ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);
        popup_bg_02.SetActive(true);
        SetShopPopupPage(1);
    }

    void SetShopPopupPage(int _page)
    {
        // Maps each list row to a cash table id. Rows 0 to 2 use a language base: Korean 10101+i,
        // English 10001+i, Japanese 10201+i, so English row 1 gives 10002. Rows 3, 4 and 5 are
        // fixed at 20001, 30001 and 40001 for every language.
        int iCashTableIndex = 0;
        TableInfo_cash kCash = null;
        Transform list_node = null;

        for (int i = 0; i < list_popup_shop.childCount; i++)
        {
            // 1. Get TableInfo Index
            if (kDef.iLanguage == 1) iCashTableIndex = 10101 + i;
            else if (kDef.iLanguage == 2) iCashTableIndex = 10001 + i;
            else if (kDef.iLanguage == 3) iCashTableIndex = 10201 + i;

            // These overrides come after the language mapping, so they win for rows 3 to 5.
            if (i == 3) iCashTableIndex = 20001;
            if (i == 4) iCashTableIndex = 30001;
            if (i == 5) iCashTableIndex = 40001;

            //2. Get TableInfo
            kCash = CGame.kTable.GetTableInfo_cash(iCashTableIndex);

            //3. Get Node
            list_node = list_popup_shop.FindChild("list_0" + (i+1).ToString());
            // Row i is the child named "list_0" followed by i+1, so row 0 is "list_01".
            SetShopPreview( kCash, list_node);
        }
    }
    void SetShopPreview(TableInfo_cash kTable, Transform kTr)
    {
        // A row with no table entry is hidden instead of filled.
        if (kTable == null)
        {
            kTr.gameObject.SetActive(false);
            return;
        }

        // 1. Item Data Input
        kTr.GetComponent<ScrollItem>().ItemData = kTable.iID;

        // 2. Btn Add Listener
        GameObject btn_buy = kTr.FindChild("btn_buy").gameObject;
        // Removing the listener before adding it keeps a single subscription, even when the page
        // is rebuilt each time the shop opens.
        UIEventListener.Get(btn_buy).onClick -= Invoke_btn_shop;
        UIEventListener.Get(btn_buy).onClick += Invoke_btn_shop;

        // 3. Btn Text Modify
        UILabel text_btn_buy = btn_buy.transform.FindChild("text_cost").GetComponent<UILabel>();
        UILabel text_count = kTr.FindChild("text_count").GetComponent<UILabel>() ;

        // Korean and Japanese put the currency after the price, and English puts it before. For
        // any other language the label keeps its previous text.
        if (kDef.iLanguage == 1)
        {
            text_btn_buy.text = kTable.fProductPrice.ToString() + kTable.sCurrency;
        }else if(kDef.iLanguage == 2)
        {
            text_btn_buy.text = kTable.sCurrency+kTable.fProductPrice.ToString();
        }
        else if (kDef.iLanguage == 3)
        {
            text_btn_buy.text = kTable.fProductPrice.ToString() + kTable.sCurrency;
        }

        // 4. Item Count
        if (kTable.iCurrencyType == 1) text_count.text = "+ " + kTable.iGiveGem.ToString();
        else text_count.text = "+ " + kTable.iExchange.ToString();

        // 6.Display
        kTr.gameObject.SetActive(true);
    }
    void Invoke_btn_shop(GameObject kGo)
    {
        // Depends on btn_buy being a direct child of the row that holds the ScrollItem.
        int iIndex = kGo.transform.parent.GetComponent<ScrollItem>().ItemData;

        TableInfo_cash kCash = CGame.kTable.GetTableInfo_cash(iIndex);
        // Currency type 2 rows are bought with in-game money of kind 2. fProductPrice is cast to
        // ulong, which drops any fraction, so 49.9 charges 49.
        if (kCash.iCurrencyType == 2)
        {
            if (kDef.IsMoney((ulong)kCash.fProductPrice, 2))
            {
                CGame.MoneyExpand((ulong)kCash.fProductPrice, 2);

                // The material to credit is chosen by the fixed row ids 20001, 30001 and 40001.
                if (iIndex == 20001) kDef.iMaterial_01 += (ulong)kCash.iExchange;
                else if (iIndex == 30001) kDef.iMaterial_02 += (ulong)kCash.iExchange;
                else if (iIndex == 40001) kDef.iMaterial_03 += (ulong)kCash.iExchange;
                CGame.DisplaySystemPop(CGame.GetText(400068));
            }
        }
        else
        {
            Debug.Log("CALL_SOLVIRIA_PLUGIN_REQUEST");

			// Other rows go through IAPManager. Each gem pack is matched by any of its three
			// language ids, so Korean 10102 buys the same pack as English 10002. No gems are added
			// here; BuyShopItem adds them from a product code.
			if (kCash.iID == 10001 || kCash.iID == 10101 || kCash.iID == 10201)
			{
				IAPManager.Instance.Buy24GEM();
			}
			if (kCash.iID == 10002 || kCash.iID == 10102 || kCash.iID == 10202)
			{
				IAPManager.Instance.Buy300GEM();
			}

			if (kCash.iID == 10003 || kCash.iID == 10103 || kCash.iID == 10203)
			{
				IAPManager.Instance.Buy1300GEM();
			}
		} 
    }
    public void BuyShopItem(string _code)
    {
        TableInfo_cash kCash = null;
        // The product codes map only to the English rows 10001 to 10003, so the gem amount comes
        // from those rows whatever the language.
        if (_code == "neko_01") kCash = CGame.kTable.GetTableInfo_cash(10001);
        else if (_code == "neko_02") kCash = CGame.kTable.GetTableInfo_cash(10002);
        else if (_code == "neko_03") kCash = CGame.kTable.GetTableInfo_cash(10003);
        
        // Passes the product code to IAPCheck before the gems are granted.
        IGAWorks.Instance.IAPCheck(_code);

        CGame.DisplaySystemPop(CGame.GetText(110000));
        kDef.iUserGem += kCash.iGiveGem;
    }

    /// <summary>
    /// Same grant as BuyShopItem, but with message 400071 and without the IAPCheck call.
    /// </summary>
    void BuyShopItem_ToError(string _code)
    {
        TableInfo_cash kCash = null;
        if (_code == "neko_01") kCash = CGame.kTable.GetTableInfo_cash(10001);
        else if (_code == "neko_02") kCash = CGame.kTable.GetTableInfo_cash(10002);
        else if (_code == "neko_03") kCash = CGame.kTable.GetTableInfo_cash(10003);

        CGame.DisplaySystemPop(CGame.GetText(400071));
        kDef.iUserGem += kCash.iGiveGem;
    }
    void Invoke_shop_close(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        popup_shop.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.1f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_shop");
        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    /// <summary>
    /// Back-button variant of Invoke_shop_close, with identical steps.
    /// </summary>
    void CancelShop()
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        popup_shop.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.1f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_shop");
        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }
    // EVENT
    void Invoke_btn_gift(GameObject kGo)
    {

        // Hides the gift button with its off animation before opening the gift popup.
        btn_gift_ani.Play("gift_off");
        SetGiftPopup();

    }

    /// <summary>
    /// No back-button callback is registered, so this popup closes only through its yes and no
    /// buttons.
    /// </summary>
    public void SetLevelUpPopup()
    {
        m_popup_levelup.SetActive(true);
        popup_bg.SetActive(true);
        popup_bg_02.SetActive(false);
        popup_black.SetActive(true);
        bPopup = true;

        ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

        popup_bg_01.SetActive(true);
    }
    public void SetReviewPopup()
    {
        m_popup_review.SetActive(true);
        popup_bg.SetActive(true);
        popup_bg_02.SetActive(false);
        popup_black.SetActive(true);
        bPopup = true;

        ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

        popup_bg_01.SetActive(true);
    }

    void Invoke_btn_levelup_yes(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        m_popup_levelup.SetActive(false);
        popup_bg.SetActive(false);
        // The 0.9 s delay is longer than the 0.1 s used by the option and shop closers, so bPopup
        // stays set for longer here.
        Invoke("bPopupDelay", 0.9f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_levelup");

		// Once the ad reports back, Callback_Level_AD grants the reward.
		CGame.kAdshelper.ShowRewardedAd(new UnityAdsHelper.VoidCallbackFunction(Callback_Level_AD));
	}

    void Invoke_btn_levelup_no(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        m_popup_levelup.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.9f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_levelup");

        // At exactly level 16, the review popup is scheduled by name to open 1 s later.
        if (kDef.iUserLevel == 16)
            Invoke("SetReviewPopup", 1);
    }

    /// <summary>
    /// Grants a flat 10 gems, then runs the no-path. That path also performs the level-16 review
    /// check.
    /// </summary>
    void Callback_Level_AD()
    {
        TableInfo_adgem kAD = CGame.kTable.GetTableInfo_adgem(iADEvent_Index);

        kDef.iUserGem += 10;
        CGame.DisplaySystemPop(CGameManager.Instance.GetText(92006));

        Invoke_btn_levelup_no(null);
    }

    /// <summary>
    /// Opens the store page, then runs the review no-path to close the popup.
    /// </summary>
    void Callback_Review()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
        Invoke_btn_review_no(null);
    }
    void Invoke_btn_review_yes(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        m_popup_review.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.9f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_review");
        // Callback_Review finishes by calling Invoke_btn_review_no, so the closing sounds and
        // animation run again after the ones above.
        Callback_Review();
    }

    void Invoke_btn_review_no(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        m_popup_review.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.9f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_review");
    }

    void SetGiftPopup()
    {
        // While the gift popup is open, the back button closes it through CancelGift.
        BackButtonManager.Instance.kVoidCallbackFunction = CancelGift;
        popup_gift.SetActive(true);
        popup_bg.SetActive(true);
        popup_bg_02.SetActive(false);
        popup_black.SetActive(true);
        bPopup = true;

        ani_popup.Play("popup_on");
        CGame.kSndManager.PlaySound(eSoundID.ePopup_01);

        popup_bg_01.SetActive(true);
    }

    void Invoke_btn_gift_yes(GameObject kGo)
    {
        BackButtonManager.Instance.kVoidCallbackFunction = null;
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        popup_gift.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.9f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_gift");

		// Once the ad reports back, Callback_gift_AD grants the reward.
		CGame.kAdshelper.ShowRewardedAd(new UnityAdsHelper.VoidCallbackFunction(Callback_gift_AD));
    }

    void Callback_gift_AD()
    {
        BackButtonManager.Instance.kVoidCallbackFunction = null;
        // Clearing bADEvent_CoolTime lets the next EventAction start a new cooldown.
        bADEvent = false;
        bADEvent_CoolTime = false;

        // Random.Range with int bounds excludes the upper bound, so the reward is 1 to 5 gems.
        // That number replaces "{0}" in text 100012.
        int iRan = UnityEngine.Random.Range(1, 6);
        kDef.iUserGem += iRan;
        CGame.DisplaySystemPop(CGame.GetText(100012).Replace("{0}", iRan.ToString()));

        Invoke_btn_gift_no(null);
    }

    void Invoke_btn_gift_no(GameObject kGo)
    {
        BackButtonManager.Instance.kVoidCallbackFunction = null;
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        popup_gift.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.9f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_gift");

        // Declining also clears both flags, so the gift can return after another cooldown whether
        // or not an ad was watched.
        bADEvent = false;
        bADEvent_CoolTime = false;
    }

    void CancelGift()
    {
        BackButtonManager.Instance.kVoidCallbackFunction = null;
        CGame.kSndManager.PlaySound(eSoundID.ePopup_03);
        popup_gift.SetActive(false);
        popup_bg.SetActive(false);
        Invoke("bPopupDelay", 0.1f);
        ani_popup.Play("popup_off");

        CGame.kSndManager.PlaySound(eSoundID.ePopup_05);
        ani_popup_grp.Play("popup_off_active_gift");
        bADEvent = false;
        bADEvent_CoolTime = false;
    }

    /// <summary>
    /// Starts a cooldown only if none is running. iNeedCoolTimeMin is in minutes, so a value of 3
    /// waits 180 s.
    /// </summary>
    public void EventAction()
    {
        TableInfo_adgem kAD = CGame.kTable.GetTableInfo_adgem(iADEvent_Index);
        if (bADEvent_CoolTime == false)
            StartCoroutine(Coroutine_EventAction(kAD.iNeedCoolTimeMin * 60));
    }

    IEnumerator Coroutine_EventAction(int _sec)
    {
        // StartCoroutine runs up to the first yield before it returns, so the flag is already true
        // when EventAction returns. A second call made right away therefore starts nothing.
        bADEvent_CoolTime = true;
        yield return new WaitForSeconds(_sec);
        // After the cooldown, the gift button appears with its on animation. Idle starts after
        // kWait_05sec plus another 0.25 s.
        btn_gift.SetActive(true);
        btn_gift_ani.Play("gift_on");
        yield return kWait_05sec;
        yield return new WaitForSeconds(0.25f);
        btn_gift_ani.Play("gift_idle");
        print("fairy appear");
    }

    void Invoke_btn_event(GameObject kGo)
    {
        bADEvent = false;

        // Clears bADEvent, then loads scene build index 3.
        UnityEngine.Application.LoadLevel(3);
    }

    void Invoke_btn_list_lobby_up(GameObject kGo)
    {
        // Sound
        CGame.kSndManager.PlaySound(20106);

        // Animation
        if (bWaitListUp == true)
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

    void Invoke_btn_list_lobby_sort_01(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(20107);

        // Cycles 1 to 2 to 3 and back to 1. Any other value is left unchanged.
        if (iSortMode == 1) iSortMode = 2;
        else if (iSortMode == 2) iSortMode = 3;
        else if (iSortMode == 3) iSortMode = 1;

        SetSortBtn();
        SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
    }

    void Invoke_btn_list_lobby_sort_02(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(20107);

        // 1 becomes 0 and every other value becomes 1.
        if (iSortMode2 == 1) iSortMode2 = 0;
        else iSortMode2 = 1;

        SetSortBtn();
        SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
    }

    void SetSortBtn()
    {
        // Shows one icon per mode. An iSortMode outside 1 to 3 leaves the three icons as they
        // were.
        if (iSortMode == 1)
        {
            sort_01_img_01.gameObject.SetActive(true);
            sort_01_img_02.gameObject.SetActive(false);
            sort_01_img_03.gameObject.SetActive(false);
        }
        else if (iSortMode == 2)
        {
            sort_01_img_01.gameObject.SetActive(false);
            sort_01_img_02.gameObject.SetActive(true);
            sort_01_img_03.gameObject.SetActive(false);
        }
        else if (iSortMode == 3)
        {
            sort_01_img_01.gameObject.SetActive(false);
            sort_01_img_02.gameObject.SetActive(false);
            sort_01_img_03.gameObject.SetActive(true);
        }

        if (iSortMode2 == 1)
        {
            sort_02_img_01.gameObject.SetActive(true);
            sort_02_img_02.gameObject.SetActive(false);
        }
        else
        {
            sort_02_img_01.gameObject.SetActive(false);
            sort_02_img_02.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// The room list buttons only print the pressed object.
    /// </summary>
    void Invoke_btn_list_room_up(GameObject kGo)
    {
        print(kGo);
    }

    void Invoke_btn_list_room_sort_01(GameObject kGo)
    {
        print(kGo);
    }

    void Invoke_btn_list_room_sort_02(GameObject kGo)
    {
        print(kGo);
    }

    // ---- 방 관련 버튼 리스너 ---------------------------------------------------------
    void Invoke_btn_add(GameObject kGo)
    {
        CGame.kSndManager.PlaySound(20202);
        SetExpandSlot();
    }

    void Invoke_btn_auto(GameObject kGo)
    {
        SetAutoSelect();
        CGame.kSndManager.PlaySound(20202);
    }

    void SetAutoSelect()
    {
        ArrayList kCheckArray = null;
        RoomData kCurrentRoom = null;

        // Only the fish, temple and dinner views auto-fill. The lobby view, the estimate view and
        // any other value return without changes.
        switch (iView_Current)
        {
            case iView_Lobby: // Lobby
                return;
            case iView_Fish: // Produce_Fish .. ie. ProductionRoom
                kCheckArray = GetAutoSelectArray(FishRoom);
                kCurrentRoom = FishRoom;
                break;
            case iView_Temple: // Promote_a Neko
                kCheckArray = GetAutoSelectArray(TempleRoom);
                kCurrentRoom = TempleRoom;
                break;
            case iView_Dinner: // ClassEnhance
                kCheckArray = GetAutoSelectArray(DinnerRoom);
                kCurrentRoom = DinnerRoom;
                break;
            case iView_Estimate: // KungFunSchool_Kwoon
                return;

            default:
                return;
        }

        // Every candidate is inserted into the current room's type, and the view is refreshed once
        // after the loop.
        if (kCheckArray.Count == 0) return;

        for (int i = 0; i < kCheckArray.Count; i++)
        {
            CGame.InsertRoom((CatSlot)kCheckArray[i], kCurrentRoom.iRoomType, null);
        }

        InserRoomRefresh();
    }

    ArrayList GetAutoSelectArray(RoomData _Room)
    {
        // 1. _Room의 방 수용량 체크
        // 2. _Room의 최대 수용량 - 현재 대기 고양이
        // 3. 대기실의 고양이 중에서 선택

        ArrayList kCheckArray = new ArrayList();
        TableInfo_room kTable = CGame.kTable.GetTableInfo_room(_Room.iRoomID);

        // Free places are the table capacity minus the room's current count. When no place is
        // free, an empty list is returned. Otherwise candidates come from GetAllWaitCatArray with
        // 4, 5 or 6 for the fish, temple or dinner room.
        int iUsable = kTable.iEntryCapacity - _Room.iCurrentCatCnt;

        if (iUsable == 0) return kCheckArray;
        else if (_Room == FishRoom) kCheckArray = GetAllWaitCatArray(4, 0);
        else if (_Room == TempleRoom) kCheckArray = GetAllWaitCatArray(5, 0);
        else if (_Room == DinnerRoom) kCheckArray = GetAllWaitCatArray(6, 0);

        return kCheckArray;
    }

    void Invoke_btn_plus(GameObject kGo)
    {
        SetShopPopup();
    }

    void Invoke_btn_new_01(GameObject kGo)
    {
        // The chosen scout slot (0, 1 or 2) is stored before SetScoutPop runs.
        iScoutSlot = 0;
        SetScoutPop();
    }

    void Invoke_btn_new_02(GameObject kGo)
    {
        iScoutSlot = 1;
        SetScoutPop();
    }

    void Invoke_btn_new_03(GameObject kGo)
    {
        iScoutSlot = 2;
        SetScoutPop();
    }

    void Invoke_Btn_Scout(GameObject kGo)
    {
        popup_cat_scout.SetActive(true);
    }

    // ==== 메인 버튼 리스너 ==============================================================
    void RoomMemberDisplay()
    {
        // Writes each room's "current/capacity" text, for example "3/5". The promote label shows
        // EstinateRoom, produce shows FishRoom, explorer shows TempleRoom and enhance shows
        // DinnerRoom.
        TableInfo_room kTable = CGame.kTable.GetTableInfo_room(FishRoom.iRoomID);
        TableInfo_room kTable2 = CGame.kTable.GetTableInfo_room(TempleRoom.iRoomID);
        TableInfo_room kTable3 = CGame.kTable.GetTableInfo_room(DinnerRoom.iRoomID);
        TableInfo_room kTable4 = CGame.kTable.GetTableInfo_room(EstinateRoom.iRoomID);

        text_promote_count.text = EstinateRoom.iCurrentCatCnt + "/" + kTable4.iEntryCapacity;
		text_produce_count.text = FishRoom.iCurrentCatCnt + "/"+ kTable.iEntryCapacity;
        text_explorer_count.text =TempleRoom.iCurrentCatCnt + "/" + kTable2.iEntryCapacity;
        text_enhance_count.text = DinnerRoom.iCurrentCatCnt + "/" + kTable3.iEntryCapacity;
    }

    public void Invoke_btn_building_next(GameObject kGo)
    {
        // Ignored while a popup is open or a room transition is running, because both set bPopup.
        if (bPopup == true) return;
        StartCoroutine(Coroutine_NextRoom());
    }

    public void Invoke_btn_building_prev(GameObject kGo)
    {
        if (bPopup == true) return;
        StartCoroutine(Coroutine_PrevRoom());
    }

    IEnumerator Coroutine_NextRoom()
    {
        // bPopup blocks further navigation while the cover plays. The cats are hidden before the
        // view changes, and bPopup is cleared only after SetCurrentView.
        bPopup = true;
        DisplayCoverLeft();
        yield return kWait_05sec;
        CatActiveFalse();
        // Advances by one view id. Unlike the previous-room coroutine, no wrap is done here.
        SetCurrentView(iView_Current + 1);
        bPopup = false;
    }

    IEnumerator Coroutine_PrevRoom()
    {
        bPopup = true;
        DisplayCoverRight();
        yield return kWait_05sec;
        CatActiveFalse();
        // Going back from the fish view wraps to the estimate view. Any other view steps back by
        // one id.
        if (GetCurrentView() == iView_Fish) SetCurrentView(iView_Estimate);
        else SetCurrentView(iView_Current - 1);
        bPopup = false;
    }

    void Invoke_btn_main_produce(GameObject kGo)
    {
        // Switches the view and then starts FadeController, which moves straight to the room
        // without the cover wait.
        SetCurrentView(iView_Fish);
        StartCoroutine(FadeController());
        // Fade in
    }

    void Invoke_btn_main_promote(GameObject kGo)
    {
        SetCurrentView(iView_Estimate);
        StartCoroutine(FadeController());
        // Fade in
    }

    void Invoke_btn_main_enhance(GameObject kGo)
    {
        SetCurrentView(iView_Dinner);
        StartCoroutine(FadeController());
        // Fade in
    }

    void Invoke_btn_main_explorer(GameObject kGo)
    {
        SetCurrentView(iView_Temple);
        StartCoroutine(FadeController());
        // Fade in
    }

    void Invoke_btn_exit(GameObject kGo)
    {
        // From any room view, including the event view, exit returns to the lobby. The exit sound
        // plays even when already in the lobby, as long as no popup is open.
        if (bPopup == true) return;

        switch (iView_Current)
        {
            case iView_Fish: // Produce_Fish
                    // Move To LOBBY
                SetCurrentView(iView_Lobby);
                break;
            case iView_Temple: // Promote_a Neko
                SetCurrentView(iView_Lobby);
                break;
            case iView_Dinner: // ClassEnhance
                SetCurrentView(iView_Lobby);
                break;
            case iView_Estimate: // KungFunSchool_Kwoon
                SetCurrentView(iView_Lobby);
                break;
            case iView_Event: // KungFunSchool_Eight
                SetCurrentView(iView_Lobby);
                break;
        }
        CGameManager.Instance.kSndManager.PlaySound(20114);

    }


    #region HELP BOOK
    void Invoke_btn_help(GameObject kGo)
    {
        // Sets bPopup so room navigation stays blocked while the help book is open.
        bPopup = true;
        kHelpBook.SetHelpBook(1001);
    }
    #endregion

    void Invoke_btn_comic(GameObject kGo)
    {
        bPopup = true;
        kComicBook.SetComicBook(1);
    }

    void TestVersion()
    {
        // Adds large fixed amounts to every currency and material.
        kDef.iUserFood += 100000000;
        kDef.iUserCoin += 100000000;
        kDef.iUserGem += 1000000;
        kDef.iMaterial_01 += 1000;
        kDef.iMaterial_02 += 1000;
        kDef.iMaterial_03 += 1000;
    }

    public void UpdateLobby_Bar()
    {
        // Each bar is accumulated divided by its maximum, so 30 of 120 gives 0.25. The float casts
        // keep integer division from truncating the ratio to 0.
        lobby_bar_grove.value = (float)FishRoom.iAccumulatedGoods / (float)FishRoom.iAccumulated_Max;
        lobby_bar_under.value = (float)TempleRoom.iAccumulatedGoods / (float)TempleRoom.iAccumulated_Max;
        lobby_bar_cafe.value = CalcCafeBarValue();
        lobby_bar_love.value = CalcLoveBarValue();
    }
}
