/*
 * Runs the game's persistent manager: one object kept across scenes that owns the save data
 * (kDef), the data tables (kTable) and helper components, simulates cats working in rooms over
 * time, and serves quests, coupons, room moves and upgrades, balances and localized text to the
 * scenes. Awake builds the components and finds the popup and drag-cat children. Start loads or
 * creates the save data and reads system row 0 into kSysT; AwakeCatWork then replays the time
 * since the last login in bulk steps and starts a 1 s loop and a 2 s loop. Each tick counts down
 * the quest timer and each cat's stop and happy counters, then lets the cat's room add exp and
 * stock and drain HP, with an event rolled when HP runs out. Pausing saves and stops all
 * coroutines, and resuming replays the gap and restarts the loops, while kMain, the main scene, is
 * treated as optional by most tick code.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CGameManager : MonoBehaviour
{
    /// <summary>
    /// Awake always sets this to 1, so AndroidNeko returns true and Awake looks up the
    /// AndroidManager object.
    /// </summary>
    int iGameStore;                         // 0 = apple, 1 = google

    /// <summary>
    /// Signature of the callbacks that the room-insert methods store in kVoidCallbackFunction and
    /// call after a move has been made.
    /// </summary>
    public delegate void VoidCallbackFunction();

    /// <summary>
    /// Holds the state that almost every method here reads and writes: cats, rooms, balances, the
    /// quest countdown, language and timestamps. Awake adds it as a component on this object.
    /// </summary>
    public CGameDef kDef;                   // define
    public UnityAdsHelper kAdshelper;       // ads helper
    /// <summary>
    /// Lookup source for every table row used here (rooms, cats, growth, quests, skills, texts,
    /// scout and number rows). Awake adds it, and Start reads from it.
    /// </summary>
    public TableInfo kTable;                // table
    public CSndManager kSndManager;         // sound manager
    public CFxManager kFxManager;           // Fx manager
    public CGameTime kGameTime;             // Game Time manager
    /// <summary>
    /// Row 0 of the system table, read in Start. The tick code uses its health, couple-exp,
    /// accident, touch and scout values, so it is set before AwakeCatWork runs.
    /// </summary>
    public TableInfo_system kSysT;          // System.
    /// <summary>
    /// The quest row now on offer. QuestTableReFresh replaces it, and the success, cost, deduction
    /// and reward methods all read it directly.
    /// </summary>
    public TableInfo_questlist kQuestListT; // 현재 룸 퀘스트
    /// <summary>
    /// Not assigned in Awake, so it must be set from outside before the cloud save and load methods
    /// are called.
    /// </summary>
    public GoogleCloudSave kCloudSave;      // 고글 클라우드 세이브.
    /// <summary>
    /// Set in Awake only when AndroidNeko returns true, from a scene object named "AndroidManager".
    /// </summary>
    public AndroidManager kGStore;          // 네코 안드로이드 매니저
    /// <summary>
    /// Taken with GetComponent rather than added, so the Fading component must already be on this
    /// object.
    /// </summary>
    public Fading kFading;                  // 페이드인 아웃. 씬매니저
    /// <summary>
    /// Found under the child "cat". CatDrag and CatDrop move it and show or hide it while a cat is
    /// being dragged.
    /// </summary>
    public cCatController kCatTouch;        // touch cat display

    /// <summary>
    /// Child "popup_system" of this object. OnApplicationPause also reads its active state to tell
    /// whether a popup was cut short by a pause.
    /// </summary>
    GameObject System_Popup = null;         // 시스템 팝업 오브젝트
    TextMesh text_system = null;            // 시스템 팝업에 출력될 텍스트

    /// <summary>
    /// Set through SetUICamera. The popup coroutine writes its eventReceiverMask, so it must be set
    /// before DisplaySystemPop is called.
    /// </summary>
    UICamera kUICamera = null;              // UICamera

    bool bLoginGoogle = false;  // 구글 로그인 사용 여부

    /// <summary>
    /// Must be filled before RewardQuest pays a cat reward. That method gives it a fresh UID, adds
    /// it to the cat array and moves it to the room of type 1.
    /// </summary>
    public CatSlot kRewardCat;              // 대기실에 들어갈 캣슬롯

    // Main Game 에 연결되있는 CS.
    _SceneMain kMain;                       // 메인 게임씬에 연결된 cs

    public eRoomType Select_Room;
    /// <summary>
    /// Holds the callback from the most recent insert call. Each call overwrites it, and it is not
    /// cleared after it runs.
    /// </summary>
    public VoidCallbackFunction kVoidCallbackFunction;
    public int iCurrentEventSlot;
    public bool neko_01;
    public bool neko_02;
    public bool neko_03;

    private static CGameManager s_instance = null;
    /// <summary>
    /// Finds the scene's CGameManager on first read and caches it. Because Awake marks the object
    /// DontDestroyOnLoad, the cached reference stays valid across scene loads. While no instance
    /// exists, FindObjectOfType returns null, nothing is cached, and each read searches again.
    /// </summary>
    public static CGameManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(CGameManager)) as CGameManager;
            }
            return s_instance;
        }
    }

    // Camera
    public void SetUICamera(UICamera _camera)
    {
        kUICamera = _camera;
    }

    // awake
    void Awake()
    {
        // Fixes the store value to 1, the value AndroidNeko checks for.
        iGameStore = 1;

        // Keeps this object and every component added below alive through Application.LoadLevel
        // calls, so the data in kDef survives scene changes.
        DontDestroyOnLoad(gameObject);

        // The helpers are added in code, not looked up, so each one is this object's own instance.
        // Start depends on kDef and kTable being ready once Awake has finished.
        kDef = gameObject.AddComponent<CGameDef>();
        kAdshelper = gameObject.AddComponent<UnityAdsHelper>();
        kTable = gameObject.AddComponent<TableInfo>();
        kSndManager = gameObject.AddComponent<CSndManager>();
        kFxManager = gameObject.AddComponent<CFxManager>();
        kGameTime = gameObject.AddComponent<CGameTime>();
        kFading = gameObject.GetComponent<Fading>();

        // These children must exist under this object. A missing one makes FindChild return null,
        // and the chained .gameObject or GetComponent call then fails with a null reference.
        System_Popup = transform.FindChild("popup_system").gameObject;
        text_system = System_Popup.transform.FindChild("text").GetComponent<TextMesh>();
        kCatTouch = transform.FindChild("cat").GetComponent<cCatController>();

        // Runs on every launch, because Awake sets the store value to 1 just above.
        if (AndroidNeko())
        {
            kGStore = GameObject.Find("AndroidManager").GetComponent<AndroidManager>();
        }
    }

    /// <summary>
    /// The slot is handed over before SetDisPlayCat_Touch, so the display call runs with the new
    /// slot already in place.
    /// </summary>
    public void SetCatDisplay(CatSlot kCat)
    {
        kCatTouch.SetCatSlot(kCat);

        kCatTouch.SetDisPlayCat_Touch();
    }

    /// <summary>
    /// Hides the drag cat once the pointer goes below y = -0.7. Otherwise the cat follows the
    /// pointer. The first call after it was hidden only activates it. Later calls play "drag" and,
    /// outside scene index 3, also switch on kMain's attribute view, so kMain must be set in those
    /// scenes.
    /// </summary>
    public void CatDrag(Vector3 _point)
    {
        if (_point.y < -0.7f)
        {
            kCatTouch.gameObject.SetActive(false);
            return;
        }

        // Vector3.back shifts the sprite one unit along -z from the pointer's position.
        kCatTouch.transform.position = _point + Vector3.back;

        if (!kCatTouch.gameObject.activeSelf)
        {
            kCatTouch.gameObject.SetActive(true);
            if (Application.loadedLevel != 3)
            {
                kCatTouch.AttrViewOn();
            }
        }
        else
        {
            kCatTouch.kAnimator.Play("drag");
            if (Application.loadedLevel != 3)
            {
                kCatTouch.AttrViewOn();
                kMain.AttrViewOn();
            }
        }
    }

    /// <summary>
    /// Mirror of CatDrag. Outside scene index 3 it calls kMain, so the main scene must have
    /// registered itself through SetMainCS.
    /// </summary>
    public void CatDrop()
    {
        kCatTouch.gameObject.SetActive(false);
        if (Application.loadedLevel != 3)
        {
            kCatTouch.AttrViewOff();
            kMain.AttrViewOff();
        }
    }

    /// <summary>
    /// A second call while a popup is showing starts another coroutine. The earlier one finishes
    /// first, and at that moment it hides the popup and restores input, cutting the newer message
    /// short.
    /// </summary>
    public void DisplaySystemPop(string _text)
    {
        text_system.text = _text;
        StartCoroutine(Coroutine_System_Popup());
        kSndManager.PlaySound(20102);
    }

    /// <summary>
    /// The popup blocks all UI input for 1.5 s: three 0.5 s waits with eventReceiverMask set to 0,
    /// then the mask is restored to -1 (everything). Stopped early by StopAllCoroutines on pause,
    /// it starts again on resume.
    /// </summary>
    IEnumerator Coroutine_System_Popup()
    {
        WaitForSeconds kWait_05sec = new WaitForSeconds(0.5f);

        kUICamera.eventReceiverMask = 0;
        System_Popup.SetActive(true);
        yield return kWait_05sec;
        yield return kWait_05sec;
        yield return kWait_05sec;
        System_Popup.SetActive(false);

        kUICamera.eventReceiverMask = -1;
    }


    public int iGetStore()
    {
        return iGameStore;
    }

    public bool AndroidNeko()
    {
        if (iGameStore == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks an 11-character event code and returns iNumber_02 * 10000 + iNumber_01, or 0 for any
    /// failing code. After upper-casing, positions 0-1, 4-5, 7-8 and 9 must contain no A-Z letter,
    /// positions 2-3 must contain at least one, position 6 must be one, and position 10 must be A
    /// to G. Example: "12ab34c567d" becomes "12AB34C567D"; "34" gives 34 and "7" gives 7, so the
    /// result is 70034. Positions 7-8 are checked but do not enter the result.
    /// </summary>
    public int CheckEventCoupon(string _coupon)
    {
        int iResult = 0;

        // Any other length returns 0 before the Substring calls, which would throw on a shorter
        // string.
        if (_coupon.Length == 11)
        {
        }
        else
        {
            return 0;
        }


        // Upper-casing lets lower-case letters count as letters, because ISNumber only looks for
        // A-Z.
        string szCoupon = _coupon.ToUpper();
        string value_1 = szCoupon.Substring(0, 2);
        string value_2 = szCoupon.Substring(2, 2);// 영문

        string value_3 = szCoupon.Substring(4, 2); // 숫자
        string value_4 = szCoupon.Substring(6, 1);
        string value_5 = szCoupon.Substring(7, 2); // 3자리 숫자 중 2
        string value_6 = szCoupon.Substring(9, 1); // 3자리 숫자 중 3
        string value_7 = szCoupon.Substring(10, 1); // A~G 중 하나.

        int iNumber_01 = 0; // 숫자.
        int iNumber_02 = 0; // 쿠폰 인덱스.

        // If this first group fails, both numbers stay 0, and the check at the end returns 0.
        if (_coupon.Length == 11 &&
            ISNumber(value_1) == true &&
            ISNumber(value_2) == false &&
            ISNumber(value_3) == true
            )
        {
            if (ISNumber(value_3) == true)
            {
                // ISNumber only rejects A-Z, so a symbol can get this far. TryParse then fails and
                // leaves 0, which also ends in a result of 0.
                int.TryParse(value_3, out iNumber_01);
            }
            else
            {
                return 0;
            }

            if (ISNumber(value_4) == false &&
                ISNumber(value_5) == true &&
                ISNumber(value_6) == true)
            {
                if (ISNumber(value_6) == true)
                {
                    int.TryParse(value_6, out iNumber_02);
                }
                else
                {
                    return 0;
                }

                if (value_7[0] >= 'A' && value_7[0] <= 'G' )
                {
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }

        }

        // A negative parse such as "-5" also fails this test.
        if (iNumber_01 > 0 && iNumber_02 > 0)   // 숫자 2개 중 하나가 0은 이벤트 코드가 아니다.
        {
            // The digit at position 9 becomes the ten-thousands part and the pair at positions 4-5
            // the units: 7 and 34 give 70034.
            iResult = (iNumber_02 * 10000) + iNumber_01;
            return iResult;
        }

        return 0;
    }

    /// <summary>
    /// Writes the coupon index into the first 0 entry among the first 100 of kDef.iCoupon_Index. If
    /// all 100 are taken, nothing is stored. An index already in the list is added again.
    /// </summary>
    public void UseCoupon(int _index)
    {
        for (int i = 0; i < 100; i++)
        {
            if (kDef.iCoupon_Index[i] == 0)
            {
                kDef.iCoupon_Index[i] = _index;
                break;
            }
        }
    }


    /// <summary>
    /// Returns false as soon as an upper-case A-Z character appears. Digits, symbols, lower-case
    /// letters and an empty string all return true, which is why callers upper-case first.
    /// </summary>
    bool ISNumber(string _text)
    {
        for (int i = 0; i < _text.Length; i++)
        {
            if (_text[i] >= 'A' && _text[i] <= 'Z')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Loads saved data, or creates and saves fresh data when the PlayerPrefs key "ttu_neko" is
    /// absent. Only then is bFirstLoad set, so pause saves cannot run before the data exists. kSysT
    /// is read before AwakeCatWork because the replay ticks use it. The title scene is loaded two
    /// seconds later through Invoke.
    /// </summary>
    void Start()
    {
        // 첻 실행시에는 호출 됨으로 여기서 데이터를 읽는다.
        if (!PlayerPrefs.HasKey("ttu_neko"))
        {
            kDef.InitDatabase();
            kDef.SaveDatabase();
        }
        else
        {
            kDef.LoadDatabase();
        }

        bFirstLoad = true;
        kSysT = kTable.GetTableInfo_system(0);

        AwakeCatWork();

        Invoke("TitleScene", 2.0f);
    }

    /// <summary>
    /// Called by name through Invoke in Start, so renaming it breaks that call without a compile
    /// error.
    /// </summary>
    public void TitleScene()
    {
        Application.LoadLevel(1);
    }

    public void SelectRoom(eRoomType _type)
    {
        Select_Room = _type;
    }

    /// <summary>
    /// Resources.Load returns null when no texture exists at the path, and the cast then passes
    /// that null through to the caller.
    /// </summary>
    public Texture2D GetRes_map_img_cutin_cilent(string _name)
    {
        return (Texture2D)Resources.Load(_name, typeof(Texture2D));   ///  img
    }

    /// <summary>
    /// Same lookup as above, with the name placed under the "character/" folder.
    /// </summary>
    public Texture2D GetRes_card_img_cilent(string _name)
    {
        return (Texture2D)Resources.Load("character/" + _name, typeof(Texture2D));   ///  img
    }

    public void AutoSaveCloudData()
    {
        // The conversion runs first so that the cloud upload works from the current kDef values.
        kDef.ConvertSaveCloudData();
        kCloudSave.AutoSaveToCloud();
    }

    public void SaveCloudData()
    {
        // Same order as AutoSaveCloudData, using the cloud helper's explicit save.
        kDef.ConvertSaveCloudData();
        kCloudSave.SaveToCloud();
    }

    public void LoadClooudData()
    {
        kCloudSave.LoadToCloud();
    }

    public void QuitFunction()
    {
    }

    public void OnApplicationQuit()
    {
        QuitFunction();
        // Saves once more on quit. QuitFunction runs first but does nothing.
        kDef.SaveDatabase();
    }

    public Color HexToColor(string hex, float alpha)
    {
        // Reads three two-digit hex pairs after trimming and removing one leading '#'. Example:
        // "#FF8000" gives 255, 128 and 0, that is Color(1, 0.502, 0, alpha). Empty input throws at
        // hex[0], fewer than six digits throws in Substring, and any characters after the sixth
        // are ignored.
        hex = hex.Trim();
        if (hex[0] == '#')
            hex = hex.Substring(1);

        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

        return new Color(r / 255f, g / 255f, b / 255f, alpha);
    }

    /// <summary>
    /// Set at the end of Start's data load. Until then OnApplicationPause ignores events, so an
    /// early pause cannot save over the stored data.
    /// </summary>
    bool bFirstLoad = false;   // 최초 한번만 실행
    bool bPlayTouch = false;    // 터치시 실행.


    // Pause
    public void OnApplicationPause(bool pause)
    {
        // Unity can send a pause event before Start has loaded kDef. Such an event is dropped
        // here.
        if (!bFirstLoad)
        {
            return;
        }

        if (pause)
        {
            // 저장
            kDef.SaveDatabase();
            // Stopping all coroutines ends both work loops. AwakeCatWork on resume starts them
            // again, so this step keeps the loops from running twice.
            StopAllCoroutines();
        }
        else
        {
            // A system popup cut short by the pause runs again, so its input mask is lifted.
            if (System_Popup.activeSelf)
            {
                StartCoroutine(Coroutine_System_Popup());
            }
            // Replays the seconds since kDef.sLastLoginDate and restarts the work loops.
            AwakeCatWork();
        }
    }

    public void StartWorkRoutine()
    {
        // Starts both loops by name. Calling this again without StopAllCoroutines first would run
        // each loop twice.
        StartCoroutine("Coroutine_Work_2Sec");
        StartCoroutine("Coroutine_Work_Sec");
    }

    // 명성 치를 추가하고, 레벨을 확인한다.
    public void AddFameExp(ulong _exp)
    {
        // Adds to the running fame total, then compares the total with the current level's iExp.
        // The total is not reset on level-up. At most one level is gained per call, and only if a
        // row exists for the next level, so the table's last level is a cap. Example: level 3 with
        // threshold 500 and a total of 1200 rises only to 4; the next call tests level 4's row.
        kDef.iFameExp += _exp;

        TableInfo_questexp kT = kTable.GetTableInfo_questexp(kDef.iUserLevel);
        if (kT.iExp <= kDef.iFameExp)
        {
            print("User LevelUp!" + kDef.iUserLevel);

            TableInfo_questexp nextT = kTable.GetTableInfo_questexp(kDef.iUserLevel + 1);

            if (nextT != null)
            {
                kDef.iUserLevel++;
                kDef.LevelUp = true;
            }
        }
    }

    // 시스템 잡힘. 모험 리스트.
    // 모험은 이중구조이다.
    // 줄 수 있는 아이템
    public void QuestTableReFresh()
    {
        // Weighted draw from the current level's quest rows. Random.Range with integer bounds
        // excludes the upper one, so the roll is 0 to 100. Example: shares 0.3, 0.5 and 0.2 give
        // running totals 30, 80 and 100, and a roll of 45 picks the second row. If the totals
        // never reach the roll, the current quest stays.
        TableInfo_questlist[] kT = kTable.GetTableInfo_questlistArray(kDef.iUserLevel);

        int iRand = UnityEngine.Random.Range(0, 101);
        float fPer = 0.0f;

        for (int i = 0; i < kT.Length; i++)
        {
            fPer += (kT[i].fRandomPer * 100.0f);
            if (fPer >= iRand)
            {
                // Drawing the quest already active re-rolls, unless it is the level's only quest.
                if (kQuestListT == kT[i] && kT.Length > 1)
                {
                    print("QuestTableReFresh");
                    QuestTableReFresh();
                    return;
                }
                else
                {
                    // Comparison is by reference: the same row object means the same quest.
                    kQuestListT = kT[i];
                    kDef.iQuestIndex = kQuestListT.iID;
                    // iQuestQuality starts at the quest's time in seconds. The work ticks count it
                    // down to 0, and RewardQuest reads it to decide on the second reward.
                    kDef.iQuestQuality = kQuestListT.iEndTimeSec;
                    break;
                }
            }
        }
    }

    // 퀘스트를 풀수 있는 상황인지 확인.
    public bool ISQuestSuccess()
    {
        bool bItem01 = false;
        bool bItem02 = false;
        bool bItem03 = false;

        // All three slots must be met. Each helper treats a slot code of 0 as already met.
        bItem01 = ISQuestSuccess_01();
        bItem02 = ISQuestSuccess_02();
        bItem03 = ISQuestSuccess_03();

        if (bItem01 && bItem02 && bItem03)
        {
            return true;
        }

        return false;
    }

    // 퀘스트 물품을 충족하는지 내부 CS 에서 알아서 처리
    // Product area
    public bool ISQuestSuccess_01()
    {
        // Slot 1 is met when its code is 0. A code above 4000 is a product, checked with
        // IsHaveProdcut for iCount_01. Codes 1001, 1003 and 1002 check the amount with type 3, 2
        // and 1, which MoneyExpand uses for food, gem and coin. Codes 2101-2103 check materials
        // 1-3. Any other code leaves the slot unmet.
        bool bItem01 = false;

        if (kQuestListT.iQuestItem_01 == 0)
        {
            bItem01 = true;
        }
        else if (kQuestListT.iQuestItem_01 > 4000)
        {
            bItem01 = kDef.IsHaveProdcut(kQuestListT.iQuestItem_01, (int)kQuestListT.iCount_01);
        }
        else if (kQuestListT.iQuestItem_01 == 1001)
        {
            bItem01 = kDef.IsMoney_Nontext(kQuestListT.iCount_01, 3);
        }
        else if (kQuestListT.iQuestItem_01 == 1003)
        {
            bItem01 = kDef.IsMoney_Nontext(kQuestListT.iCount_01, 2);
        }
        else if (kQuestListT.iQuestItem_01 == 1002)
        {
            bItem01 = kDef.IsMoney_Nontext(kQuestListT.iCount_01, 1);
        }
        else if (kQuestListT.iQuestItem_01 == 2101)
        {
            bItem01 = kDef.IsMaterial_Nontext(kQuestListT.iCount_01, 1);
        }
        else if (kQuestListT.iQuestItem_01 == 2102)
        {
            bItem01 = kDef.IsMaterial_Nontext(kQuestListT.iCount_01, 2);
        }
        else if (kQuestListT.iQuestItem_01 == 2103)
        {
            bItem01 = kDef.IsMaterial_Nontext(kQuestListT.iCount_01, 3);
        }

        return bItem01;
    }

    public bool ISQuestSuccess_02()
    {
        // Same code mapping as ISQuestSuccess_01, applied to slot 2 and iCount_02.
        bool bItem02 = false;

        if (kQuestListT.iQuestItem_02 == 0)
        {
            bItem02 = true;
        }
        else if (kQuestListT.iQuestItem_02 > 4000)
        {
            bItem02 = kDef.IsHaveProdcut(kQuestListT.iQuestItem_02, (int)kQuestListT.iCount_02);
        }
        else if (kQuestListT.iQuestItem_02 == 1001)
        {
            bItem02 = kDef.IsMoney_Nontext(kQuestListT.iCount_02, 3);
        }
        else if (kQuestListT.iQuestItem_02 == 1003)
        {
            bItem02 = kDef.IsMoney_Nontext(kQuestListT.iCount_02, 2);
        }
        else if (kQuestListT.iQuestItem_02 == 1002)
        {
            bItem02 = kDef.IsMoney_Nontext(kQuestListT.iCount_02, 1);
        }
        else if (kQuestListT.iQuestItem_02 == 2101)
        {
            bItem02 = kDef.IsMaterial_Nontext(kQuestListT.iCount_02, 1);
        }
        else if (kQuestListT.iQuestItem_02 == 2102)
        {
            bItem02 = kDef.IsMaterial_Nontext(kQuestListT.iCount_02, 2);
        }
        else if (kQuestListT.iQuestItem_02 == 2103)
        {
            bItem02 = kDef.IsMaterial_Nontext(kQuestListT.iCount_02, 3);
        }

        return bItem02;
    }

    public bool ISQuestSuccess_03()
    {
        // Same code mapping as ISQuestSuccess_01, applied to slot 3 and iCount_03.
        bool bItem03 = false;

        if (kQuestListT.iQuestItem_03 == 0)
        {
            bItem03 = true;
        }
        else if (kQuestListT.iQuestItem_03 > 4000)
        {
            bItem03 = kDef.IsHaveProdcut(kQuestListT.iQuestItem_03, (int)kQuestListT.iCount_03);
        }
        else if (kQuestListT.iQuestItem_03 == 1001)
        {
            bItem03 = kDef.IsMoney_Nontext(kQuestListT.iCount_03, 3);
        }
        else if (kQuestListT.iQuestItem_03 == 1003)
        {
            bItem03 = kDef.IsMoney_Nontext(kQuestListT.iCount_03, 2);
        }
        else if (kQuestListT.iQuestItem_03 == 1002)
        {
            bItem03 = kDef.IsMoney_Nontext(kQuestListT.iCount_03, 1);
        }
        else if (kQuestListT.iQuestItem_03 == 2101)
        {
            bItem03 = kDef.IsMaterial_Nontext(kQuestListT.iCount_03, 1);
        }
        else if (kQuestListT.iQuestItem_03 == 2102)
        {
            bItem03 = kDef.IsMaterial_Nontext(kQuestListT.iCount_03, 2);
        }
        else if (kQuestListT.iQuestItem_03 == 2103)
        {
            bItem03 = kDef.IsMaterial_Nontext(kQuestListT.iCount_03, 3);
        }

        return bItem03;
    }

    // 줄수 있는 아이템에 따른 확장. Product area
    private void ExpandQuestItem_01()
    {
        // Deducts slot 1's requirement. Products go through ProductExpand. 1001, 1003 and 1002
        // charge MoneyExpand types 3, 2 and 1, and 2101-2103 charge types 4-6, the three
        // materials. MoneyExpand stops at 0 rather than going below. Code 0 and unknown codes
        // deduct nothing.
        if (kQuestListT.iQuestItem_01 > 4000)
        {
            kDef.ProductExpand(kQuestListT.iQuestItem_01, (int)kQuestListT.iCount_01);
        }
        else if (kQuestListT.iQuestItem_01 == 1001)
        {
            MoneyExpand(kQuestListT.iCount_01, 3);
        }
        else if (kQuestListT.iQuestItem_01 == 1003)
        {
            MoneyExpand(kQuestListT.iCount_01, 2);
        }
        else if (kQuestListT.iQuestItem_01 == 1002)
        {
            MoneyExpand(kQuestListT.iCount_01, 1);
        }
        else if (kQuestListT.iQuestItem_01 == 2101)
        {
            MoneyExpand(kQuestListT.iCount_01, 4);
        }
        else if (kQuestListT.iQuestItem_01 == 2102)
        {
            MoneyExpand(kQuestListT.iCount_01, 5);
        }
        else if (kQuestListT.iQuestItem_01 == 2103)
        {
            MoneyExpand(kQuestListT.iCount_01, 6);
        }
    }

    private void ExpandQuestItem_02()
    {
        // Same deduction as ExpandQuestItem_01, applied to slot 2.
        if (kQuestListT.iQuestItem_02 > 4000)
        {
            kDef.ProductExpand(kQuestListT.iQuestItem_02, (int)kQuestListT.iCount_02);
        }
        else if (kQuestListT.iQuestItem_02 == 1001)
        {
            MoneyExpand(kQuestListT.iCount_02, 3);
        }
        else if (kQuestListT.iQuestItem_02 == 1003)
        {
            MoneyExpand(kQuestListT.iCount_02, 2);
        }
        else if (kQuestListT.iQuestItem_02 == 1002)
        {
            MoneyExpand(kQuestListT.iCount_02, 1);
        }
        else if (kQuestListT.iQuestItem_02 == 2101)
        {
            MoneyExpand(kQuestListT.iCount_02, 4);
        }
        else if (kQuestListT.iQuestItem_02 == 2102)
        {
            MoneyExpand(kQuestListT.iCount_02, 5);
        }
        else if (kQuestListT.iQuestItem_02 == 2103)
        {
            MoneyExpand(kQuestListT.iCount_02, 6);
        }
    }

    private void ExpandQuestItem_03()
    {
        // Same deduction as ExpandQuestItem_01, applied to slot 3.
        if (kQuestListT.iQuestItem_03 > 4000)
        {
            kDef.ProductExpand(kQuestListT.iQuestItem_03, (int)kQuestListT.iCount_03);
        }
        else if (kQuestListT.iQuestItem_03 == 1001)
        {
            MoneyExpand(kQuestListT.iCount_03, 3);
        }
        else if (kQuestListT.iQuestItem_03 == 1003)
        {
            MoneyExpand(kQuestListT.iCount_03, 2);
        }
        else if (kQuestListT.iQuestItem_03 == 1002)
        {
            MoneyExpand(kQuestListT.iCount_03, 1);
        }
        else if (kQuestListT.iQuestItem_03 == 2101)
        {
            MoneyExpand(kQuestListT.iCount_03, 4);
        }
        else if (kQuestListT.iQuestItem_03 == 2102)
        {
            MoneyExpand(kQuestListT.iCount_03, 5);
        }
        else if (kQuestListT.iQuestItem_03 == 2103)
        {
            MoneyExpand(kQuestListT.iCount_03, 6);
        }
    }

    // 퀘스트 아이템 확장
    public void QuestExpand()
    {
        // Deducts all three slots with no check of its own. ISQuestSuccess is the matching test.
        ExpandQuestItem_01();
        ExpandQuestItem_02();
        ExpandQuestItem_03();
    }

    // 캐쉬가 필요한 지 계산한다.
    public int NeedQuestCash()
    {
        // Price in cash to finish the quest now, scaled by the share of required slots not yet
        // met.
        float fCount = 0;
        float fMaxCount = 0.0f;

        bool bItem01Cash = false;
        bool bItem02Cash = false;
        bool bItem03Cash = false;

        // 아이템1 검사
        if (kQuestListT.iQuestItem_01 > 0)
        {
            fMaxCount++;
            if (ISQuestSuccess_01() == true)
            {
                fCount += 1.0f;
                bItem01Cash = true;
            }
        }

        if (kQuestListT.iQuestItem_02 > 0)
        {
            fMaxCount++;
            if (ISQuestSuccess_02() == true)
            {
                fCount += 1.0f;
                bItem02Cash = true;
            }
        }
        if (kQuestListT.iQuestItem_03 > 0)
        {
            fMaxCount++;
            if (ISQuestSuccess_03() == true)
            {
                fCount += 1.0f;
                bItem03Cash = true;
            }
        }

        int iCash = kQuestListT.iInstanCost;

        // Example: iInstanCost 30 with three required slots, one of them met, costs 30 * (1 - 1/3)
        // = 20. All slots met costs 0.
        float fPer = (1.0f - (fCount / fMaxCount));
        iCash = Mathf.RoundToInt(iCash * fPer);

        return iCash;
    }

    // 퀘스트 비용 체크
    public void QuestCashExpand()
    {
        // Works out the same price as NeedQuestCash, then pays it in gems (type 2) if the balance
        // covers it.
        float fCount = 0;
        float fMaxCount = 0.0f;

        bool bItem01Cash = false;
        bool bItem02Cash = false;
        bool bItem03Cash = false;

        // 아이템1 검사
        if (kQuestListT.iQuestItem_01 > 0)
        {
            fMaxCount++;
            if (ISQuestSuccess_01() == true)
            {
                fCount += 1.0f;
                bItem01Cash = true;
            }
        }

        if (kQuestListT.iQuestItem_02 > 0)
        {
            fMaxCount++;
            if (ISQuestSuccess_02() == true)
            {
                fCount += 1.0f;
                bItem02Cash = true;
            }
        }
        if (kQuestListT.iQuestItem_03 > 0)
        {
            fMaxCount++;
            if (ISQuestSuccess_03() == true)
            {
                fCount += 1.0f;
                bItem03Cash = true;
            }
        }

        int iCash = kQuestListT.iInstanCost;

        float fPer = (1.0f - (fCount / fMaxCount));
        iCash = Mathf.RoundToInt(iCash * fPer);

        if (kDef.IsMoney((ulong)iCash, 2))
        {
            // After the gems are paid, only the slots that were already met are deducted; the
            // payment stands in for the unmet ones. With too few gems, nothing is charged or
            // deducted.
            MoneyExpand((ulong)iCash, 2);

            if (bItem01Cash)
            {
                ExpandQuestItem_01();
            }

            if (bItem02Cash)
            {
                ExpandQuestItem_02();
            }

            if (bItem03Cash)
            {
                ExpandQuestItem_03();
            }
        }
    }

    public void RewardQuest()
    {
        // The first reward is always paid. 1001 adds food, 1002 coin, 1003 gem, 1004 fame points,
        // 1005 fame exp, 2101-2103 the three materials, and 4201-4208 go through AddProduct. Any
        // other code adds nothing. Fame exp added here does not pass through AddFameExp's level
        // check.
        switch (kQuestListT.iReward_01)
        {
            case 0:
                break;
            case 1002:
                kDef.iUserCoin += kQuestListT.iReward_Count_01;
                break;
            case 1003:
                kDef.iUserGem += (int)kQuestListT.iReward_Count_01;
                break;
            case 1001:
                kDef.iUserFood += kQuestListT.iReward_Count_01;
                break;
            case 1004:
                kDef.iFamePoint += kQuestListT.iReward_Count_01;
                break;
            case 1005:
                kDef.iFameExp += kQuestListT.iReward_Count_01;
                break;
            case 2101:
                kDef.iMaterial_01 += kQuestListT.iReward_Count_01;
                break;
            case 2102:
                kDef.iMaterial_02 += kQuestListT.iReward_Count_01;
                break;
            case 2103:
                kDef.iMaterial_03 += kQuestListT.iReward_Count_01;
                break;
            default:
                // 아이템이나 고양이를 추가한다.

                if (kQuestListT.iReward_01 == 4201)
                {
                    kDef.AddProduct(4201, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                else if (kQuestListT.iReward_01 == 4202)
                {
                    kDef.AddProduct(4202, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                else if (kQuestListT.iReward_01 == 4203)
                {
                    kDef.AddProduct(4203, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                else if (kQuestListT.iReward_01 == 4204)
                {
                    kDef.AddProduct(4204, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                else if (kQuestListT.iReward_01 == 4205)
                {
                    kDef.AddProduct(4205, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                else if (kQuestListT.iReward_01 == 4206)
                {
                    kDef.AddProduct(4206, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                else if (kQuestListT.iReward_01 == 4207)
                {
                    kDef.AddProduct(4207, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                else if (kQuestListT.iReward_01 == 4208)
                {
                    kDef.AddProduct(4208, (int)kQuestListT.iReward_Count_01);     // 아이템
                }
                break;
        }

        // 시간이 없는것 부터 퀘스트 완료.
        if (kQuestListT.iEndTimeSec == 0)
        {

        }
        else if (kDef.iQuestQuality <= 0)
        {
            // A timed quest whose iQuestQuality countdown has reached 0 gets only the first reward
            // plus honor exp. Untimed quests (iEndTimeSec 0) and timed ones finished in time
            // continue to the second reward.
            AddFameExp(kQuestListT.iHonorExp);
            return;
        }

        // Same mapping as the first reward, plus a cat reward for codes above 100000.
        switch (kQuestListT.iReward_02)
        {
            case 0:
                break;
            case 1002:
                kDef.iUserCoin += kQuestListT.iReward_Count_02;
                break;
            case 1003:
                kDef.iUserGem += (int)kQuestListT.iReward_Count_02;
                break;
            case 1001:
                kDef.iUserFood += kQuestListT.iReward_Count_02;
                break;
            case 1004:
                kDef.iFamePoint += kQuestListT.iReward_Count_02;
                break;
            case 1005:
                kDef.iFameExp += kQuestListT.iReward_Count_02;
                break;
            case 2101:
                kDef.iMaterial_01 += kQuestListT.iReward_Count_02;
                break;
            case 2102:
                kDef.iMaterial_02 += kQuestListT.iReward_Count_02;
                break;
            case 2103:
                kDef.iMaterial_03 += kQuestListT.iReward_Count_02;
                break;
            default:

                // 여기에 오면 다른 종류의 상품이다.
                // 아이템인지 고양이인지 체크해 본다. 체크하고 넣고 없으면 리턴
                if (kQuestListT.iReward_02 == 4201)
                {
                    kDef.AddProduct(4201, (int)kQuestListT.iReward_Count_02);     // 아이템
                }
                else if (kQuestListT.iReward_02 == 4202)
                {
                    kDef.AddProduct(4202, (int)kQuestListT.iReward_Count_02);     // 아이템
                }
                else if (kQuestListT.iReward_02 == 4203)
                {
                    kDef.AddProduct(4203, (int)kQuestListT.iReward_Count_02);     // 아이템
                }
                else if (kQuestListT.iReward_02 == 4204)
                {
                    kDef.AddProduct(4204, (int)kQuestListT.iReward_Count_02);     // 아이템
                }
                else if (kQuestListT.iReward_02 == 4205)
                {
                    kDef.AddProduct(4205, (int)kQuestListT.iReward_Count_02);     // 아이템
                }
                else if (kQuestListT.iReward_02 == 4206)
                {
                    kDef.AddProduct(4206, (int)kQuestListT.iReward_Count_02);     // 아이템
                }
                else if (kQuestListT.iReward_02 == 4207)
                {
                    kDef.AddProduct(4207, (int)kQuestListT.iReward_Count_02);     // 아이템
                }
                else if (kQuestListT.iReward_02 == 4208)
                {
                    kDef.AddProduct(4208, (int)kQuestListT.iReward_Count_02);     // 아이템
                }


                // 고양이냐? 캐리어에 담자.
                // 보너스 아이템이 고양이면 대기실에 고양이 등장
                // 고양이 캐리어
                if (kQuestListT.iReward_02 > 100000)
                {
                    // The UID comes from pre-incrementing kDef.iLastCatID, so the counter always
                    // holds the latest UID handed out. The cat is put into the cat array before
                    // InsertWaitRoom, which looks up its room from its current iLocation.
                    kRewardCat.iUID = ++kDef.iLastCatID;

                    kDef.InsertCatArray(kRewardCat);

                    // kMain.InserRoomRefresh is read to build the callback, so kMain must be set
                    // whenever a cat reward is paid.
                    InsertWaitRoom(kRewardCat, kMain.InserRoomRefresh);

                    CGameManager.Instance.kSndManager.PlaySound(SOUND_INDEX.UI_REWARD);
                }
                break;
        }

        // Honor exp goes through AddFameExp and so can raise the level, unlike a 1005 reward.
        AddFameExp(kQuestListT.iHonorExp);
    }

    // 읽어들인 코드에 따른 글자의 내용을 리턴.
    public string GetText(int index)     // 텍스트 넘버
    {
        string szResult = string.Empty;

        // Language 1 reads the Kor field, 2 the Eng field and 3 the Jap field. A missing row, or
        // any other language value, returns an empty string.
        TableInfo_Text kT = kTable.GetTableInfo_text(index);

        if (kT == null)
        {
            return szResult;
        }

        if (kDef.iLanguage == 1)
        {
            szResult = kT.Text_Kor;
        }
        else if (kDef.iLanguage == 2)
        {
            szResult = kT.Text_Eng;
        }
        else if (kDef.iLanguage == 3)
        {
            szResult = kT.Text_Jap;
        }

        return szResult;
    }

    public string GetText_QuestName(int index)  // 퀘스트 인덱스.
    {
        string szResult = string.Empty;

        TableInfo_quest kT = kTable.GetTableInfo_quest(index);

        return szResult;
    }

    public string GetText_QuestDesc(int index)  // 퀘스트 인덱스.
    {
        string szResult = string.Empty;
        // There is no null check here, so the quest row must exist. Languages other than 1-3
        // return an empty string.
        TableInfo_quest kT = kTable.GetTableInfo_quest(index);

        if (kDef.iLanguage == 1)
        {
            szResult = kT.sQuestTextKor;
        }
        else if (kDef.iLanguage == 2)
        {
            szResult = kT.sQuestTextEng;
        }
        else if (kDef.iLanguage == 3)
        {
            szResult = kT.sQuestTextJpn;
        }

        return szResult;
    }

    public string GetText_SkillName(int index)  // 스킬 인덱스
    {
        string szResult = string.Empty;
        // A missing skill row returns an error text containing the index instead of a name.
        TableInfo_skill kT = kTable.GetTableInfo_skill(index);

        if (kT == null)
        {
            szResult = " skill_index ERROR :" + index;
        }
        else if (kDef.iLanguage == 1)
        {
            szResult = kT.sSkillNameKor;
        }
        else if (kDef.iLanguage == 2)
        {
            szResult = kT.sSkillNameEng;
        }
        else if (kDef.iLanguage == 3)
        {
            szResult = kT.sSkillNameJpn;
        }

        return szResult;
    }

    public string GetText_SkillDesc(int index)  // 스킬 인덱스
    {
        string szResult = string.Empty;
        TableInfo_skill kT = kTable.GetTableInfo_skill(index);

        if (kT == null)
        {
            szResult = " skill_index ERROR :" + index;
            return szResult;
        }

        else if (kDef.iLanguage == 1)
        {
            szResult = kT.sSkillDescKor;
        }
        else if (kDef.iLanguage == 2)
        {
            szResult = kT.sSkillDescEng;
        }
        else if (kDef.iLanguage == 3)
        {
            szResult = kT.sSkillDescJpn;
        }

        // Fills "{0}" with the value as a percentage: 0.25 becomes "25", 0.05 becomes "5" and -0.3
        // becomes "-30". Exactly 0.1 falls through to the last branch and prints "10". Exactly
        // -0.1 matches no branch and leaves the placeholder in place.
        if (kT.fBonusValue > 0.1f)
        {
            szResult = szResult.Replace("{0}", (kT.fBonusValue * 100).ToString("00"));
        }
        else if (kT.fBonusValue < 0.1f && kT.fBonusValue > 0.0f)
        {
            szResult = szResult.Replace("{0}", (kT.fBonusValue * 100).ToString("0"));
        }
        else if (kT.fBonusValue < -0.1f)
        {
            szResult = szResult.Replace("{0}", (kT.fBonusValue * 100).ToString("00"));
        }
        else if (kT.fBonusValue > -0.1f)
        {
            szResult = szResult.Replace("{0}", (kT.fBonusValue * 100).ToString("0"));
        }

        return szResult;
    }

    public string GetText_CatName(int index)    // 고양이 인덱스.
    {
        string szResult = string.Empty;
        // There is no null check, so the cat name row must exist for the index.
        TableInfo_catname kT = kTable.GetTableInfo_catname_index(index);

        if (kDef.iLanguage == 1)
        {
            szResult = kT.sNameKor;
        }
        else if (kDef.iLanguage == 2)
        {
            szResult = kT.sNameEng;
        }
        else if (kDef.iLanguage == 3)
        {
            szResult = kT.sNameJpn;
        }

        return szResult;
    }

    public string GetText_Contents(int index)  // 스킬 인덱스
    {
        string szResult = string.Empty;
        // A missing row returns an error text with the index. Languages other than 1-3 return an
        // empty string.
        TableInfo_contents kT = kTable.GetTableInfo_contents(index);

        if (kT == null)
        {
            szResult = " ContentsIndex ERROR :" + index;
            return szResult;
        }

        else if (kDef.iLanguage == 1)
        {
            szResult = kT.sContentsKor;
        }
        else if (kDef.iLanguage == 2)
        {
            szResult = kT.sContentsEng;
        }
        else if (kDef.iLanguage == 3)
        {
            szResult = kT.sContentsJpn;
        }

        return szResult;
    }


    ///////////////////////////////////////////////////////////////////////////////
    /////////////////////// 캣 하우스 넣는 함수
    /////////////////////////////////////////////////////////////////////////////


    // 모험에서 온 경우 조련실로 보낸다
    // ok
    public void InsertWaitRoom(CatSlot kCat, VoidCallbackFunction _func = null)
    {
        // Moves a cat from wherever it is into the room of type 1, with no capacity check, and
        // breaks its floor pairing. The callback is stored in the shared field and called at the
        // end.
        kVoidCallbackFunction = _func;
        RoomData FromRoom = Find_RoomArray(kCat.iLocation);
        RoomData ToRoom = Find_RoomArray(1);

        // The floor is found while iLocation and the room lists still show the old position. After
        // RemoveMember or the iLocation change, FindFloor_Cat would search the wrong room.
        CatSlot kSameCat = Find_Same_FloorCat(kCat, FromRoom, FindFloor_Cat(kCat));

        kCat.iSameBuff = 0;
        if (kSameCat != null)
        {
            kSameCat.iSameBuff = 0;
        }

        kCat.iLocation = 1;

        // Status 3 goes with a positive iStopCount and status 2 otherwise; the other move methods
        // use the same rule.
        if (kCat.iStopCount > 0)
        {
            kCat.iCatStatus = 3;
        }
        else
        {
            kCat.iCatStatus = 2;
        }

        FromRoom.RemoveMember(kCat.iUID);
        ToRoom.InsertMember(kCat.iUID);

        // 캣 삭제에서 같이 최대치 수정을 하려 했으나 삭제된 캣의 경우
        // 같이 있는 캣의 테이블을 가져오지 못한다.
        // 아예 존재하지 않으니 삭제에서 처리할수 없다.
        if (FromRoom.iRoomType == 1)
        { }
        else
        {
            // Capacity and hourly exp are recomputed only for the room left behind, and a type 1
            // source is skipped.
            kDef.SetRoomMaxCapaCity(FromRoom);
            kDef.SetRoomExpPer_Hour(FromRoom);
        }

        if (kSameCat == null)
        {
            kCat.SameFloorCat = null;
        }
        else
        {
            kCat.SameFloorCat = null;
            kSameCat.SameFloorCat = null;

            kSameCat.UpdateCat();
        }

        if (kVoidCallbackFunction != null)
        {
            kVoidCallbackFunction();
        }
    }

    // 빌 경우 그냥 ok, 캣이 있을 경우 확인해서 안되면 return
    public void InsertRoom(CatSlot _kCatSlot, int RoomType, VoidCallbackFunction _func) // 고양이 위치. 삽입할 방 타입.
    {
        // A move into the cat's current room does nothing, and the callback is not stored.
        if (_kCatSlot.iLocation == RoomType)
        {
            return;
        }

        // The callback is stored before the capacity test. A full room returns without calling it,
        // and the stored value stays.
        kVoidCallbackFunction = _func;

        int iCapacity = 0;

        RoomData FromRoom = Find_RoomArray(_kCatSlot.iLocation);
        RoomData ToRoom = Find_RoomArray(RoomType);

        TableInfo_room kRoom = kTable.GetTableInfo_room(ToRoom.iRoomID);

        // 여기서 0 인 것은 비워 있다.
        if (ToRoom.iRoomID == 0)
        {
            // A room with iRoomID 0 has no usable table row, so its capacity is taken as 999.
            iCapacity = 999;
        }
        else
        {
            iCapacity = kRoom.iEntryCapacity;
        }

        int iCurCount = 0;

        CatSlot kSameCat = null;

        // 자원실의 캣궁합 시스템.
        if (FromRoom.iRoomType == 1)
        {

        }
        else
        {
            // The old partner is found on the cat's current floor. Rooms of type 1 have no pairs.
            kSameCat = Find_Same_FloorCat(_kCatSlot, FromRoom, FindFloor_Cat(_kCatSlot));
        }

        _kCatSlot.iSameBuff = 0;
        if (kSameCat != null)
        {
            kSameCat.iSameBuff = 0;
        }

        iCurCount = ToRoom.iCurrentCatCnt; // 여기서 0 이 나왔다(존재하지 않는 방)

        // ok
        if (iCurCount < iCapacity)
        {
            // 기존 방에서 값을 지운다.
            FromRoom.RemoveMember(_kCatSlot.iUID);

            if (kSameCat != null)
            {
                _kCatSlot.SameFloorCat = null;

                kSameCat.SameFloorCat = null;
                kSameCat.UpdateCat();
            }
            // 고양이 정보를 수정한다.
            _kCatSlot.iLocation = RoomType;

            if (_kCatSlot.iStopCount > 0)
            {
                _kCatSlot.iCatStatus = 3;
            }
            else
            {
                _kCatSlot.iCatStatus = 2;
            }
            // 수정한 방에 값을 넣는다.
            ToRoom.InsertMember(_kCatSlot.iUID);
            // FindFloor_Cat now searches the new room, because iLocation already points there. A
            // found partner and the moved cat are linked to each other and both refreshed with
            // UpdateCat.
            kSameCat = Find_Same_FloorCat(_kCatSlot, ToRoom, FindFloor_Cat(_kCatSlot));
            if (kSameCat == null)
            {
                _kCatSlot.SameFloorCat = null;
            }
            else
            {
                kSameCat.SameFloorCat = _kCatSlot;
                _kCatSlot.SameFloorCat = kSameCat;

                kSameCat.UpdateCat();
                _kCatSlot.UpdateCat();
            }

            // 룸타입에 대해 최대 수용치 값을 수정한다.
            kDef.SetRoomMaxCapaCity(FromRoom);
            // Both rooms are recomputed and the data saved before the callback runs.
            kDef.SetRoomMaxCapaCity(ToRoom);

            kDef.SetRoomExpPer_Hour(FromRoom);
            kDef.SetRoomExpPer_Hour(ToRoom);

            kDef.SaveDatabase();

            if (kVoidCallbackFunction != null)
            {
                kVoidCallbackFunction();
            }
            MonoBehaviour.print("InsertRoom Success");
            return;
        }
        else
        {
            // A full room refuses the move without any message.
            return;
        }
    }

    /// <summary>
    /// Same move as the three-argument InsertRoom, but onto a chosen floor. Floor f uses iUserCatID
    /// slots 2f-2 and 2f-1, so floor 1 is slots 0-1 and floor 3 is slots 4-5. This version reads
    /// kRoom.iEntryCapacity directly, so the target room needs a table row.
    /// </summary>
    public void InsertRoom(CatSlot _kCatSlot, int RoomType, int floor, VoidCallbackFunction _func = null) // 고양이 위치. 삽입할 방 타입.
    {
        if (_kCatSlot.iLocation == RoomType)
        {
            return;
        }

        kVoidCallbackFunction = _func;
        int iCapacity = 0;

        RoomData FromRoom = Find_RoomArray(_kCatSlot.iLocation);
        RoomData ToRoom = Find_RoomArray(RoomType);

        TableInfo_room kRoom = kTable.GetTableInfo_room(ToRoom.iRoomID);

        // 여기서 0 인 것은 비워 있다.
        if (ToRoom.iRoomID == 0)
        {
            iCapacity = 999;
        }
        else
        {
            iCapacity = kRoom.iEntryCapacity;
        }
        
        // 입구가 부족해서 뚫어주니까 들어가는 캣 배열 인덱스가 방의 캣 배열 인덱스보다 큰 경우 오류 발생 처리
        if (floor * 2 - 1 > kRoom.iEntryCapacity)
        {
            // A floor whose second slot index 2f-1 exceeds iEntryCapacity is refused. With
            // capacity 4, floor 2 (index 3) is allowed and floor 3 (index 5) is not.
            MonoBehaviour.print("Cant Insert Floor Max " + kRoom.iEntryCapacity + "\t" + ToRoom.iCurrentCatCnt);
            return;
        }

        int iRangeMin = 0;
        int iRangeMax = 0;
        iRangeMin = floor * 2 - 2;
        iRangeMax = floor * 2;

        int iCount = 0;
        // Counts the occupied slots in the floor's pair. Two occupied slots show text 100000 as a
        // system popup and refuse the move.
        for (int i = iRangeMin; i < iRangeMax; ++i)
        {
            if (ToRoom.iUserCatID[i] == 0)
            {
                continue;
            }
            iCount += 1;
        }

        if (iCount >= 2)
        {
            DisplaySystemPop(GetText(100000));
            return;
        }

        int iCurCount = 0;

        CatSlot kSameCat = null;

        // 자원실의 캣궁합 시스템.
        if (FromRoom.iRoomType == 1)
        {

        }
        else
        {
            kSameCat = Find_Same_FloorCat(_kCatSlot, FromRoom, FindFloor_Cat(_kCatSlot));
        }

        _kCatSlot.iSameBuff = 0;
        if (kSameCat != null)
        {
            kSameCat.iSameBuff = 0;
        }

        iCurCount = ToRoom.iCurrentCatCnt; // 여기서 0 이 나왔다(존재하지 않는 방)

        // ok
        if (iCurCount < iCapacity)
        {
            // 기존 방에서 값을 지운다.
            FromRoom.RemoveMember(_kCatSlot.iUID);

            if (kSameCat != null)
            {
                _kCatSlot.SameFloorCat = null;

                kSameCat.SameFloorCat = null;
                kSameCat.UpdateCat();
            }
            // 고양이 정보를 수정한다.
            _kCatSlot.iLocation = RoomType;

            if (_kCatSlot.iStopCount > 0)
            {
                _kCatSlot.iCatStatus = 3;
            }
            else
            {
                _kCatSlot.iCatStatus = 2;
            }
            // 수정한 방에 값을 넣는다.
            ToRoom.InsertMember(_kCatSlot.iUID, floor);
            // The partner is searched on the requested floor directly, not found again through
            // FindFloor_Cat.
            kSameCat = Find_Same_FloorCat(_kCatSlot, ToRoom, floor);
            if (kSameCat == null)
            {
                _kCatSlot.SameFloorCat = null;
            }
            else
            {
                kSameCat.SameFloorCat = _kCatSlot;
                _kCatSlot.SameFloorCat = kSameCat;

                kSameCat.UpdateCat();
                _kCatSlot.UpdateCat();
            }

            // 룸타입에 대해 최대 수용치 값을 수정한다.
            kDef.SetRoomMaxCapaCity(FromRoom);
            kDef.SetRoomMaxCapaCity(ToRoom);

            kDef.SetRoomExpPer_Hour(FromRoom);
            kDef.SetRoomExpPer_Hour(ToRoom);

            kDef.SaveDatabase();

            if (kVoidCallbackFunction != null)
            {
                kVoidCallbackFunction();
            }
            return;
        }
        else
        {
            return;
        }
    }


    private bool Check_Buff_FloorCat(CatSlot kCat_01, CatSlot kCat_02)
    {
        // 층별 고양이 버프 체크.

        return true;
    }


    // 궁합 캣을 찾는다.
    public CatSlot Find_Same_FloorCat(CatSlot kCat, RoomData kRoom, int _floor)
    {
        // Returns the cat in the other slot of the pair 2f-2, 2f-1 that holds kCat. Rooms of type
        // 1 return null. _floor must be 1 or more; FindFloor_Cat returns 0 for a missing cat,
        // which would give index -2. If kCat is in neither slot, this prints ERROR and returns
        // null.
        if (kRoom.iRoomType == 1)
        {
            return null;
        }

        TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

        int iStart = 0;

        iStart = (_floor * 2) - 2;

        if (kRoom.iUserCatID[iStart] == kCat.iUID)
        {
            return kDef.FindCatSlot(kRoom.iUserCatID[iStart + 1]);
        }
        else if (kRoom.iUserCatID[iStart + 1] == kCat.iUID)
        {
            return kDef.FindCatSlot(kRoom.iUserCatID[iStart]);
        }

        MonoBehaviour.print("ERROR");
        return null;
    }

    public int FindFloor_Cat(CatSlot kCat)
    {
        // Scans the first iEntryCapacity slots of the cat's room and turns a slot index into a
        // 1-based floor, two slots per floor: slot 5 gives 5 / 2 + 1 = 3. It returns 0 if the UID
        // is absent. The loop has no break, so a UID listed twice reports its later slot.
        RoomData kRoom = Find_RoomArray(kCat.iLocation);
        TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

        int iResult = 0;

        for (int i = 0; i < kRoomT.iEntryCapacity; i++)
        {
            if (kRoom.iUserCatID[i] == kCat.iUID)
            {
                iResult = i / 2;
                iResult += 1;
            }
        }
        return iResult;
    }


    // 방의 종류에 맞는 방 데이터를 리턴한다.
    public RoomData Find_RoomArray(int RoomType)
    {

        // Room types 1-6 map to kRoomArray indexes 0-5. Any other value returns null.
        switch (RoomType)
        {
            case 1: return kDef.kRoomArray[0];
            case 2: return kDef.kRoomArray[1];
            case 3: return kDef.kRoomArray[2];
            case 4: return kDef.kRoomArray[3];
            case 5: return kDef.kRoomArray[4];
            case 6: return kDef.kRoomArray[5];
            default:
                break;
        }

        return null;
    }

    // 방에 쌓인 자원을 수거한다.
    public void Gather_Resource(RoomData _room)
    {
        // A type 2 room pays its stock into food and a type 3 room into coin. WorkUpCat then
        // restarts the cats that stopped on a full room. Other room types change nothing, but the
        // data is still saved.
        if (_room.iRoomType == 2)
        {
            kDef.iUserFood += _room.iAccumulatedGoods;
            _room.iAccumulatedGoods = 0;

            WorkUpCat(_room);
        }
        else if (_room.iRoomType == 3)
        {
            kDef.iUserCoin += _room.iAccumulatedGoods;
            _room.iAccumulatedGoods = 0;

            WorkUpCat(_room);
        }

        kDef.SaveDatabase();
    }

    private void WorkUpCat(RoomData kRoom)
    {
        // Walks the slots, skipping zeros, for iCurrentCatCnt cats. A cat at status 1, the status
        // the room work sets on a full room, moves to 3 if it still has an iStopCount and to 2
        // otherwise.
        int iIndex = 0;

        for (int i = 0; i < kRoom.iCurrentCatCnt; i++)
        {
            while (kRoom.iUserCatID[iIndex] == 0)
            {
                iIndex++;
                if (iIndex >= kRoom.iUserCatID.Length)
                {
                    break;
                }
            }

            CatSlot kCat = kDef.FindCatSlot(kRoom.iUserCatID[iIndex]);

            if (kCat.iCatStatus == 3)
            {
                iIndex++;
            }
            else
            {
                if (kCat.iCatStatus == 1)
                {
                    if (kCat.iStopCount > 0)
                    {
                        kCat.iCatStatus = 3;
                    }
                    else
                    {
                        kCat.iCatStatus = 2;
                    }
                }
                iIndex++;
            }
        }
    }


    private void WorkDownCat(RoomData kRoom)
    {
        // Reverse of WorkUpCat, run after a room is filled: a cat at status 2 moves to 3 if it has
        // an iStopCount and to 1 otherwise.
        int iIndex = 0;

        for (int i = 0; i < kRoom.iCurrentCatCnt; i++)
        {
            while (kRoom.iUserCatID[iIndex] == 0)
            {
                iIndex++;
                if (iIndex >= kRoom.iUserCatID.Length)
                {
                    break;
                }
            }

            CatSlot kCat = kDef.FindCatSlot(kRoom.iUserCatID[iIndex]);

            if (kCat.iCatStatus == 3)
            {
                iIndex++;
            }
            else
            {
                if (kCat.iCatStatus == 2)
                {
                    if (kCat.iStopCount > 0)
                    {
                        kCat.iCatStatus = 3;
                    }
                    else
                    {
                        kCat.iCatStatus = 1;
                    }

                }
                iIndex++;
            }
        }
    }

    private int Find_RoomArray_Num(int RoomType)
    {
        // Room types start at 1, so type 1 reads index 0. There is no range check.
        return kDef.kRoomArray[RoomType - 1].iCurrentCatCnt;
    }

    private void Insert_EstimateRoom(CatSlot _kCatSlot)
    {
        // Only a cat with HP above 0 is placed. This changes the cat's own fields and leaves every
        // room's member list as it is.
        if (_kCatSlot.iHp_Cur > 0)
        {
            // 캣에 대한 정보 수정. Status, Room 을 변경.
            // 해당방에서 자기 자리를 찾아 캣 정보를 수정.
            _kCatSlot.iLocation = 5;
            _kCatSlot.iCatStatus = 2;
        }
        else
        {
        }
    }

    private void Insert_EventRoom(CatSlot _kCatSlot)
    {
        // Same as Insert_EstimateRoom, with the location set to the event room.
        if (_kCatSlot.iHp_Cur > 0)
        {
            _kCatSlot.iLocation = (int)eRoomType.room_event;
            _kCatSlot.iCatStatus = 2;
        }
        else
        {
        }
    }



    /////////////////////////////////////////////////////////////
    //
    //  작동 시스템
    //
    /////////////////////////////////////////////////////////////

    // 재생 코루틴
    IEnumerator Coroutine_Work_2Sec()
    {
        // The first pass runs 3 seconds after start (1 s delay plus the first 2 s wait) and then
        // every 2 seconds. The WaitForSeconds object is created once and reused.
        yield return new WaitForSeconds(1.0f);

        WaitForSeconds kWait = new WaitForSeconds(2.0f);

        while (true)
        {
            yield return kWait;
            CheckADEvent();
            WorkCatArrayFunc_2Sec();
        }
    }

    IEnumerator Coroutine_Work_Sec()
    {
        // Runs the per-second work every second until StopAllCoroutines ends it.
        WaitForSeconds kWait = new WaitForSeconds(1.0f);

        while (true)
        {
            yield return kWait;
            WorkCatArrayFunc_Sec();
        }
    }

    // 앱 시작시 초기화. 
    // 종료후 시간이 몇초가 지났는지 확인하고 그만큼 처리한다.
    public void AwakeCatWork()
    {
        // Replays offline time by splitting the seconds since kDef.sLastLoginDate into decimal
        // chunks, each run as one bulk tick, instead of one call per second. Example: 12345 s
        // gives one 10000 s tick, two 1000 s ticks, three 100 s ticks and four 10 s ticks (12340 s
        // in all), and the last five seconds run singly. A login date in the future gives a
        // negative count, and nothing is replayed.
        System.DateTime Date_01 = System.Convert.ToDateTime(kDef.sLastLoginDate);
        System.DateTime Date_02 = System.DateTime.Now;

        System.TimeSpan span = Date_02 - Date_01;

        int iTick = Mathf.RoundToInt((float)span.TotalSeconds);

        int tickTemp = 0;
        int i10000TickCount = 0;
        int i1000TickCount = 0;
        int i100TickCount = 0;
        int i10TickCount = 0;

        // Cats at status 4 are first set back to 3 or 2, so the room work in the replay, which
        // acts on status 2 and 3, includes them.
        PlayStatusChanger();


        i10000TickCount = iTick / 10000;
        tickTemp = i10000TickCount * 10000;
        i1000TickCount = (iTick - tickTemp) / 1000;
        tickTemp += (i1000TickCount * 1000);
        i100TickCount = (iTick - tickTemp) / 100;
        tickTemp += (i100TickCount * 100);
        i10TickCount = (iTick - tickTemp) / 10;
        tickTemp += (i10TickCount * 10);


        for (int i = 0; i < i10000TickCount; i++)
        {
            WorkCatArrayFunc_10000_Sec();
        }
        for (int i = 0; i < i1000TickCount; i++)
        {
            WorkCatArrayFunc_1000_Sec();
        }
        for (int i = 0; i < i100TickCount; i++)
        {
            WorkCatArrayFunc_100_Sec();
        }
        for (int i = 0; i < i10TickCount; i++)
        {
            WorkCatArrayFunc_10Sec();
        }

        // The leftover seconds count up from tickTemp, and the 2 s work runs on even values.
        // Leftovers 12340-12344 run it at 12340, 12342 and 12344.
        for (int i = tickTemp; i < iTick; i++)
        {
            if (i % 2 == 0)
            {
                WorkCatArrayFunc_2Sec();
            }
            WorkCatArrayFunc_Sec();
        }

        // An empty refresh time (first run) or one already in the past draws a new set of three
        // scout cats. Scout_New_Cat also sets the next refresh time.
        if (kDef.sScoutRefreshTime == string.Empty)
        {
            Scout_New_Cat();
        }
        else if (System.DateTime.Compare(System.Convert.ToDateTime(kDef.sScoutRefreshTime), System.DateTime.Now) < 0)
        {
            Scout_New_Cat();
        }

        // The loops start only after the replay. OnApplicationPause stops them before each resume,
        // so one pair is running at a time.
        StartWorkRoutine();
    }

    private void PlayStatusChanger()
    {
        // Turns every status 4 cat with a non-zero UID into status 3 if it has an iStopCount and
        // into status 2 otherwise.
        for (int i = 0; i < kDef.kCatArray.Length; i++)
        {
            if (kDef.kCatArray[i].iUID == 0)
            {
                continue;
            }

            if (kDef.kCatArray[i].iCatStatus == 4)
            {
                if (kDef.kCatArray[i].iStopCount > 0)
                {
                    kDef.kCatArray[i].iCatStatus = 3;
                }
                else
                {
                    kDef.kCatArray[i].iCatStatus = 2;
                }
            }
        }
    }


    private void WorkCatArrayFunc_10000_Sec()
    {
        // Counts the quest timer down by 10000 and clamps it at 0, then runs the 10000 s step for
        // each cat with a non-zero UID.
        if (kDef.iQuestQuality == 0)
        {

        }
        else
        {
            kDef.iQuestQuality -= 10000;
        }

        if (kDef.iQuestQuality < 0)
        {
            kDef.iQuestQuality = 0;
        }

        for (int i = 0; i < kDef.kCatArray.Length; i++)
        {
            if (kDef.kCatArray[i].iUID == 0)
            {
                continue;
            }
            WorkCatFunc_10000Sec(kDef.kCatArray[i]);
        }
    }
    private void WorkCatArrayFunc_1000_Sec()
    {
        // Same as the 10000 s version, with a 1000 s step for the quest timer and each cat.
        if (kDef.iQuestQuality == 0)
        {
        }
        else
        {
            kDef.iQuestQuality -= 1000;
        }

        if (kDef.iQuestQuality < 0)
        {
            kDef.iQuestQuality = 0;
        }

        for (int i = 0; i < kDef.kCatArray.Length; i++)
        {
            if (kDef.kCatArray[i].iUID == 0)
            {
                continue;
            }
            WorkCatFunc_1000Sec(kDef.kCatArray[i]);
        }
    }

    private void WorkCatArrayFunc_100_Sec()
    {
        // Same as the 10000 s version, with a 100 s step.
        if (kDef.iQuestQuality == 0)
        {

        }
        else
        {
            kDef.iQuestQuality -= 100;
        }

        if (kDef.iQuestQuality < 0)
        {
            kDef.iQuestQuality = 0;
        }

        for (int i = 0; i < kDef.kCatArray.Length; i++)
        {
            if (kDef.kCatArray[i].iUID == 0)
            {
                continue;
            }
            WorkCatFunc_100Sec(kDef.kCatArray[i]);
        }
    }

    private void WorkCatArrayFunc_10Sec()
    {
        // Same as the 10000 s version, with a 10 s step.
        if (kDef.iQuestQuality == 0)
        {

        }
        else
        {
            kDef.iQuestQuality -= 10;
        }

        if (kDef.iQuestQuality < 0)
        {
            kDef.iQuestQuality = 0;
        }

        for (int i = 0; i < kDef.kCatArray.Length; i++)
        {
            if (kDef.kCatArray[i].iUID == 0)
            {
                continue;
            }
            WorkCatFunc_10Sec(kDef.kCatArray[i]);
        }
    }

    private void WorkCatArrayFunc_2Sec()
    {
        // The 2 s step leaves the quest timer alone and only runs the room work of the 2 s rooms.
        for (int i = 0; i < kDef.kCatArray.Length; i++)
        {
            if (kDef.kCatArray[i].iUID == 0)
            {
                continue;
            }
            WorkCatFunc_2Sec(kDef.kCatArray[i]);
        }
    }

    private void WorkCatArrayFunc_Sec()
    {
        // One second off the quest timer, clamped at 0, then the per-second step for every cat.
        if (kDef.iQuestQuality == 0)
        {

        }
        else
        {
            kDef.iQuestQuality--;
        }

        if (kDef.iQuestQuality < 0)
        {
            kDef.iQuestQuality = 0;
        }

        for (int i = 0; i < kDef.kCatArray.Length; i++)
        {
            if (kDef.kCatArray[i].iUID == 0)
            {
                continue;
            }
            WorkCatFunc_Sec(kDef.kCatArray[i]);
        }
    }

    public void CheckADEvent()
    {
        // Skips the roll when no main scene is set, or when an ad event is already running there.
        if (kMain == null)
        {
            return;
        }

        if (kMain.bADEvent)
        {
            return;
        }

        int iRand = UnityEngine.Random.Range(0, 101);
        float fPer = 0.0f;
        int _id = 0;

        // Rows are summed up to, but not including, the last one. The first row whose running
        // total reaches the roll starts the event on kMain. Example: shares 0.05 and 0.1 give
        // totals 5 and 15, so rolls 0-5 pick row 0 and rolls 6-15 pick row 1. Higher rolls start
        // nothing. bADEvent then blocks new rolls until it is set back to false.
        for (int i = 0; i < kTable.kInfo_adgem.Length - 1; i++)
        {
            fPer += kTable.kInfo_adgem[i].fSelectPer * 100;
            if (iRand <= fPer)
            {
                _id = kTable.kInfo_adgem[i].iID;
                kMain.bADEvent = true;
                kMain.iADEvent_Index = _id;

                kMain.EventAction();

                break;
            }
        }
    }

    private void WorkCatFunc_10000Sec(CatSlot _kCatSlot)
    {
        // Bulk version of the live ticks for 10000 s: the stop and happy checks, iHappyCount minus
        // 10000, then room work. Fish and temple rooms get 5000 units because the live loop runs
        // them once every 2 s with _Sec 1. Dinner and love rooms get 10000 because they run every
        // second.
        TableInfo_cat kCatT = kTable.GetTableInfo_cat(_kCatSlot.iCatID);

        if (_kCatSlot.iCatStatus == 3)
        {
            if (_kCatSlot.iStopCount <= 0)
            {
                BreakCat_Changer(_kCatSlot);
            }
        }

        if (_kCatSlot.iHappyCount <= 0)
        {
            HappyCat_Changer(_kCatSlot);
        }
        else
        {
            // A bulk subtraction can push iHappyCount far below 0. Any value at or below 0 sends
            // the cat to HappyCat_Changer on its next step.
            _kCatSlot.iHappyCount -= 10000;
        }

        switch (_kCatSlot.iLocation)
        {
            case (int)eRoomType.room_exp:
                WorkCatFish(_kCatSlot, kCatT, 5000);
                break;
            case (int)eRoomType.room_coin:
                WorkCatTemple(_kCatSlot, kCatT, 5000);
                break;
            case (int)eRoomType.room_goods:
                WorkCatDinner(_kCatSlot, kCatT, 10000);
                break;
            case (int)eRoomType.room_love:
                WorkCatCombine(_kCatSlot, kCatT, 10000);
                break;
            case (int)eRoomType.room_event:
                break;
        }
    }
    private void WorkCatFunc_1000Sec(CatSlot _kCatSlot)
    {
        // 1000 s step, with room work scaled as in the 10000 s version: 500 units for the 2 s
        // rooms and 1000 for the others.
        TableInfo_cat kCatT = kTable.GetTableInfo_cat(_kCatSlot.iCatID);

        if (_kCatSlot.iCatStatus == 3)
        {
            if (_kCatSlot.iStopCount <= 0)
            {
                BreakCat_Changer(_kCatSlot);
            }
        }

        if (_kCatSlot.iHappyCount <= 0)
        {
            HappyCat_Changer(_kCatSlot);
        }
        else
        {
            _kCatSlot.iHappyCount -= 1000;
        }

        switch (_kCatSlot.iLocation)
        {
            case (int)eRoomType.room_exp:
                WorkCatFish(_kCatSlot, kCatT, 500);
                break;
            case (int)eRoomType.room_coin:
                WorkCatTemple(_kCatSlot, kCatT, 500);
                break;
            case (int)eRoomType.room_goods:
                WorkCatDinner(_kCatSlot, kCatT, 1000);
                break;
            case (int)eRoomType.room_love:
                WorkCatCombine(_kCatSlot, kCatT, 1000);
                break;
            case (int)eRoomType.room_event:
                break;
        }
    }

    private void WorkCatFunc_100Sec(CatSlot _kCatSlot)
    {
        // 100 s step: 50 units for the 2 s rooms and 100 for the per-second rooms.
        TableInfo_cat kCatT = kTable.GetTableInfo_cat(_kCatSlot.iCatID);

        if (_kCatSlot.iCatStatus == 3)
        {
            if (_kCatSlot.iStopCount <= 0)
            {
                BreakCat_Changer(_kCatSlot);
            }
        }

        if (_kCatSlot.iHappyCount <= 0)
        {
            HappyCat_Changer(_kCatSlot);
        }
        else
        {
            _kCatSlot.iHappyCount -= 100;
        }

        switch (_kCatSlot.iLocation)
        {
            case (int)eRoomType.room_exp:
                WorkCatFish(_kCatSlot, kCatT, 50);
                break;
            case (int)eRoomType.room_coin:
                WorkCatTemple(_kCatSlot, kCatT, 50);
                break;
            case (int)eRoomType.room_goods:
                WorkCatDinner(_kCatSlot, kCatT, 100);
                break;
            case (int)eRoomType.room_love:
                WorkCatCombine(_kCatSlot, kCatT, 100);
                break;
            case (int)eRoomType.room_event:
                break;
        }
    }

    private void WorkCatFunc_10Sec(CatSlot _kCatSlot)
    {
        // 10 s step: 5 units for the 2 s rooms and 10 for the per-second rooms.
        TableInfo_cat kCatT = kTable.GetTableInfo_cat(_kCatSlot.iCatID);

        if (_kCatSlot.iCatStatus == 3)
        {
            if (_kCatSlot.iStopCount <= 0)
            {
                BreakCat_Changer(_kCatSlot);
            }
        }

        if (_kCatSlot.iHappyCount <= 0)
        {
            HappyCat_Changer(_kCatSlot);
        }
        else
        {
            _kCatSlot.iHappyCount -= 10;
        }

        switch (_kCatSlot.iLocation)
        {
            case (int)eRoomType.room_exp:
                WorkCatFish(_kCatSlot, kCatT, 5);
                break;
            case (int)eRoomType.room_coin:
                WorkCatTemple(_kCatSlot, kCatT, 5);
                break;
            case (int)eRoomType.room_goods:
                WorkCatDinner(_kCatSlot, kCatT, 10);
                break;
            case (int)eRoomType.room_love:
                WorkCatCombine(_kCatSlot, kCatT, 10);
                break;
            case (int)eRoomType.room_event:
                break;
        }
    }

    private void WorkCatFunc_2Sec(CatSlot _kCatSlot)
    {
        // Only the fish and temple room work runs on the 2 s tick. Stop and happy counters are
        // handled in the per-second step.
        TableInfo_cat kCatT = kTable.GetTableInfo_cat(_kCatSlot.iCatID);
        switch (_kCatSlot.iLocation)
        {
            case (int)eRoomType.room_exp:
                WorkCatFish(_kCatSlot, kCatT, 1);
                break;
            case (int)eRoomType.room_coin:
                WorkCatTemple(_kCatSlot, kCatT, 1);
                break;
            case (int)eRoomType.room_event:
                break;
        }
    }

    private void WorkCatFunc_Sec(CatSlot _kCatSlot)
    {
        // An empty cat ID is skipped. Otherwise this runs the stop and happy checks, lowers
        // iHappyCount by one, and does the dinner or love room work.
        if (_kCatSlot.iCatID == 0)
            return;
        TableInfo_cat kCatT = kTable.GetTableInfo_cat(_kCatSlot.iCatID);

        if (_kCatSlot.iCatStatus == 3)
        {
            if (_kCatSlot.iStopCount <= 0)
            {
                BreakCat_Changer(_kCatSlot);
            }
        }

        if (_kCatSlot.iHappyCount <= 0)
        {
            HappyCat_Changer(_kCatSlot);
        }
        else
        {
            _kCatSlot.iHappyCount--;
        }

        switch (_kCatSlot.iLocation)
        {
            case (int)eRoomType.room_goods:
                WorkCatDinner(_kCatSlot, kCatT, 1);
                break;
            case (int)eRoomType.room_love:
                WorkCatCombine(_kCatSlot, kCatT, 1);
                break;
        }

        // The lobby bar is refreshed once per cat each second, but only while a main scene is
        // registered.
        if (kMain != null)
        {
            kMain.UpdateLobby_Bar();
        }
    }

    private void HappyCat_Changer(CatSlot kCat)
    {
        // Keeps iHappyCount in step with the wall clock. With no cooldown text it returns. A
        // cooldown still in the future resets the count to the remaining whole seconds, so 90 s
        // left gives 90. A cooldown already past is cleared.
        if (kCat.sHappyCoolTime == string.Empty)
        {
            return;
        }

        if (System.DateTime.Compare(System.DateTime.Parse(kCat.sHappyCoolTime), System.DateTime.Now) > 0)
        {
            kCat.iHappyCount = (int)(System.DateTime.Parse(kCat.sHappyCoolTime) - System.DateTime.Now).TotalSeconds;

            return;
        }

        kCat.sHappyCoolTime = string.Empty;
    }

    private void BreakCat_Changer(CatSlot kCat)
    {
        // Only reached for status 3 cats. Once iStopCount has run out, the cat returns to status 2
        // and sStopCoolTime is cleared.
        if (kCat.iStopCount > 0)
        {
            return;
        }

        kCat.iCatStatus = 2;
        kCat.sStopCoolTime = string.Empty;
    }

    /// <summary>
    /// Clamps HP down to the table maximum, or adds kSysT.iHealthRecoveryPerHour when HP is below
    /// it. One addition can overshoot the maximum, and the next call clamps it.
    /// </summary>
    private void WorkCatWait(CatSlot _kCatSlot, TableInfo_cat kCatT)
    {
        // 캣 대기실 별다른 변동 사항은 없다.
        if (kCatT.iMaxHealth < _kCatSlot.iHp_Cur)
        {
            _kCatSlot.iHp_Cur = kCatT.iMaxHealth;
        }
        else if (kCatT.iMaxHealth > _kCatSlot.iHp_Cur)
        {
            _kCatSlot.iHp_Cur += kSysT.iHealthRecoveryPerHour;
        }
    }

    // 휴식 중인 캣의 정지 시간을 줄이고, 끝나면 체력을 회복한다.
    private void WorkCatDinner(CatSlot _kCatSlot, TableInfo_cat kCatT, int _Sec)
    {
        // Counts a stopped cat's iStopCount down by _Sec. Once the count is 0 or less, whatever
        // the status, it is pinned at 0 and HP is refilled to iMax_Hp on each call. The status
        // changes later: the stop check in WorkCatFunc_Sec runs before this, so a cat whose count
        // reaches 0 now returns to status 2 on the next second.
        if (_kCatSlot.iCatStatus == 3)
        {
            RoomData kRoom = Find_RoomArray(4);

            TableInfo_growth kGrowT = kTable.GetTableInfo_growth(kCatT.iGrowthID, _kCatSlot.iLevel);
            TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

            if (_kCatSlot.iStopCount > 0)
            {
                _kCatSlot.iStopCount -= _Sec;
            }
        }

        if (_kCatSlot.iStopCount <= 0)
        {
            _kCatSlot.iStopCount = 0;
            _kCatSlot.iHp_Cur = _kCatSlot.iMax_Hp;

            if (kMain != null && kMain.GetCurrentView() == 4)
            {
                kMain.CafeFxOff(_kCatSlot);
            }
        }
    }

    // +경험치 확보. -체력
    private void WorkCatFish(CatSlot _kCatSlot, TableInfo_cat kCatT, int _Sec)
    {
        // Work of one cat in the room of type 2 over _Sec units. Status 2 works at full rate and
        // status 3 at half exp. While the room's stock is below iAccumulated_Max, the cat gains
        // exp, adds to the stock and may lose HP. A full room pins the stock, can fire a gather
        // skill, and moves a status 2 cat to 1; a status 1 cat returns to 2 once the stock is
        // below the maximum.
        int Fish_Hun = kSysT.iHealthSpendPerHour;              // 참치실 초당 닳는 굶주림 수치.
        RoomData kRoom = Find_RoomArray(2);

        TableInfo_growth kGrowT = kTable.GetTableInfo_growth(kCatT.iGrowthID, _kCatSlot.iLevel);
        TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

        if (_kCatSlot.iCatStatus == 2 || _kCatSlot.iCatStatus == 3)
        {
            float fRatio = 1.0f;

            if (_kCatSlot.iCatStatus == 3)
            {
                fRatio = 0.5f;
            }


            if (kRoom.iAccumulatedGoods < kRoom.iAccumulated_Max)
            {
                // 증가 경험치.
                if (kMain != null && kMain.GetCurrentView() == 2)
                {
                    kMain.DisplayGetResource();
                }


                if (_kCatSlot.iLevel < 5)
                {
                    // Each _Sec unit adds iGetExpPerHour / 1800, truncated on every call. Example:
                    // 900 per hour at status 2 gives 0.5 per live tick, truncated to 0, while a
                    // 5000-unit bulk step gives 2500. An iSameBuff ending in 1 adds
                    // fCoupleBonusExp times the hourly value on top.
                    if (_kCatSlot.iSameBuff % 10 == 1)
                    {
                        // 궁합 버프가 걸린 경우다.
                        _kCatSlot.iExp_Cur += (ulong)Math.Truncate((kRoom.iGetExpPerHour + (kRoom.iGetExpPerHour * kSysT.fCoupleBonusExp)) / 1800.0f * fRatio * _Sec);
                    }
                    else
                    {
                        _kCatSlot.iExp_Cur += (ulong)Math.Truncate(kRoom.iGetExpPerHour / 1800.0f * fRatio * _Sec);
                    }

                    // Compared with kGrowT, the row for the level the cat had when the call began.
                    // At most one level is gained per call.
                    if (kGrowT.iSumExp <= _kCatSlot.iExp_Cur)
                    {
                        if (_kCatSlot.iLevel >= 5)
                        {
                            _kCatSlot.iLevel = 5;
                        }
                        else
                        {
                            _kCatSlot.iLevel += 1;
                            _kCatSlot.UpdateCat();

                            if (kMain != null)
                            {
                                // 지속적 호출이 되는 것은 고양이만 변할때만 호출
                                kMain.DisPlayGetResourceRefresh();
                            }
                        }

                        if (kMain != null && kMain.GetCurrentView() == 2)
                        {
                            int iFloor = FindFloor_Cat(_kCatSlot);

                            // The level-up effect is shown only for cats on the visible half:
                            // stance 1 shows floors 1-3 and stance 2 shows floors 4 and up.
                            if (kMain.FloorStance == 1 && iFloor <= 3)
                            {
                                kMain.LevelUpFx(kDef.kRoomArray[1], _kCatSlot);
                            }
                            else if (kMain.FloorStance == 2 && iFloor > 3)
                            {
                                kMain.LevelUpFx(kDef.kRoomArray[1], _kCatSlot);
                            }

                            CGameManager.Instance.kSndManager.PlaySound(20306);
                        }
                    }
                }
                else
                {
                    _kCatSlot.iLevel = 5;
                }

                // 참치실의 수치를 증가 캣 시간당 증가량, 즉 절대치량, 초당 증가량을 적용한다.
                kRoom.iAccumulatedGoods += _kCatSlot.iProduceFoodHour_Cur * (uint)_Sec;

                // The stock grew by iProduceFoodHour_Cur per unit, without the fRatio scaling. HP
                // drains only while iHappyCount is 0 or less, so the 120 s window set by
                // CatHpEmptyEvent holds HP steady.
                if (_kCatSlot.iHappyCount <= 0)
                {
                    _kCatSlot.iHp_Cur -= kSysT.iHealthSpendPerHour * _Sec;
                }

                // 캣 HP 가 0 이하일 경우 이벤트 체크.
                if (_kCatSlot.iHp_Cur <= 0)
                {
                    // CatHpEmptyEvent refills HP first. The event view opens only when it returns
                    // true and room view 2 is on screen.
                    if (CatHpEmptyEvent(_kCatSlot))
                    {
                        // 사건 체크 및 돌입. 
                        if (kMain != null && kMain.GetCurrentView() == 2)
                        {
                            kMain.DisplayRoomEventView();
                            kMain.DisPlayGetResourceRefresh();
                        }
                    }
                }
            }
            // 참치실이 꽉찼을시 해당 고양이 대기 대기, 효과 발동
            if (kRoom.iAccumulatedGoods >= kRoom.iAccumulated_Max)
            {
                // A bulk step can overshoot the maximum, so the stock is cut back to it here.
                kRoom.iAccumulatedGoods = kRoom.iAccumulated_Max;

                // A second skill with iApplytype 2 and iEffectApply 3 empties the stock at once.
                // It uses the main scene's storage button when view 2 is open and Gather_Resource
                // otherwise, and that path also runs WorkUpCat.
                if (_kCatSlot.iSkill_02 > 0)
                {
                    // 여기서 스킬 사용 체크를 해 주어야 한다.
                    // detail skill effect
                    TableInfo_skill kSklT = kTable.GetTableInfo_skill(_kCatSlot.iSkill_02);     // 실링
                    if (kSklT != null)
                    {
                        if (kSklT.iApplytype == 2)
                        {
                            if (kSklT.iEffectApply == 3)
                            {
                                // 자원 쌓일시 - 고양이 일부 노동.
                                if (kMain != null)
                                {
                                    if (kMain.GetCurrentView() == 2)
                                    {
                                        kMain.Invoke_btn_storage_produce(null);
                                    }
                                    else
                                    {
                                        Gather_Resource(kDef.kRoomArray[1]);
                                    }
                                }
                                else
                                {
                                    Gather_Resource(kDef.kRoomArray[1]);
                                }
                            }
                        }
                    }
                }
                // This runs after any gather, so the cat still drops to 1. On the next tick the
                // stock is below the maximum, and the last branch sets the cat back to 2.
                if (_kCatSlot.iCatStatus == 2)
                {
                    _kCatSlot.iCatStatus = 1;
                }
            }
        }
        else if (kRoom.iAccumulatedGoods >= kRoom.iAccumulated_Max)
        {
            // Cats at other statuses do no work but can still fire the gather skill on a full
            // room.
            kRoom.iAccumulatedGoods = kRoom.iAccumulated_Max;

            if (_kCatSlot.iSkill_02 > 0)
            {
                // 여기서 스킬 사용 체크를 해 주어야 한다.
                // detail skill effect
                TableInfo_skill kSklT = kTable.GetTableInfo_skill(_kCatSlot.iSkill_02);     // 실링
                if (kSklT != null)
                {
                    if (kSklT.iApplytype == 2)
                    {
                        if (kSklT.iEffectApply == 3)
                        {
                            // 자원 쌓일시 - 고양이 일부 노동.
                            if (kMain != null)
                            {
                                if (kMain.GetCurrentView() == 2)
                                {
                                    kMain.Invoke_btn_storage_produce(null);
                                }
                                else
                                {
                                    Gather_Resource(kDef.kRoomArray[1]);
                                }
                            }
                            else
                            {
                                Gather_Resource(kDef.kRoomArray[1]);
                            }
                        }
                    }
                }
            }
        }
        else if (kRoom.iAccumulatedGoods < kRoom.iAccumulated_Max)
        {
            // A cat held at status 1 by a full room goes back to work once the stock is below the
            // maximum.
            if (_kCatSlot.iCatStatus == 1)
            {
                _kCatSlot.iCatStatus = 2;
            }
        }
    }

    private void WorkCatTemple(CatSlot _kCatSlot, TableInfo_cat kCatT, int _Sec)
    {
        // Work in the room of type 3, following WorkCatFish with these differences: the stock
        // grows by coin scaled by fRatio, display calls check view 3, the gather skill needs
        // iEffectApply 4 and empties kRoomArray[2], and below the maximum every status other than
        // 2 or 3 becomes 2.
        RoomData kRoom = Find_RoomArray(3);

        TableInfo_growth kGrowT = kTable.GetTableInfo_growth(kCatT.iGrowthID, _kCatSlot.iLevel);
        TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

        if (_kCatSlot.iCatStatus == 2 || _kCatSlot.iCatStatus == 3)
        {
            float fRatio = 1.0f;

            if (_kCatSlot.iCatStatus == 3)
            {
                fRatio = 0.5f;
            }

            // While below the maximum, the stock grows by iProduceCoinHour_Cur * fRatio * _Sec,
            // truncated to whole coins: 7 per unit at status 3 adds 3.
            if (kRoom.iAccumulatedGoods < kRoom.iAccumulated_Max)
            {
                // 증가 값.
                kRoom.iAccumulatedGoods += (ulong)(_kCatSlot.iProduceCoinHour_Cur * fRatio * (uint)_Sec);

                if (_kCatSlot.iHappyCount <= 0)
                {
                    _kCatSlot.iHp_Cur -= kSysT.iHealthSpendPerHour * _Sec;
                }

                // 캣 HP 가 0 이하일 경우 이벤트 체크.
                if (_kCatSlot.iHp_Cur <= 0)
                {
                    if (CatHpEmptyEvent(_kCatSlot))
                    {
                        // 사건 체크 및 돌입. 
                        if (kMain != null && (kMain.GetCurrentView() == 3))
                        {
                            kMain.DisplayRoomEventView();
                            kMain.DisPlayGetResourceRefresh();
                        }
                    }
                }

                if (kMain != null && kMain.GetCurrentView() == 3)
                {
                    kMain.DisplayGetResource();
                }

                // 버프로 경험치 계산.
                if (_kCatSlot.iLevel < 5)
                {
                    if (_kCatSlot.iSameBuff % 10 == 1)
                    {
                        // 궁합 버프가 걸린 경우다.
                        _kCatSlot.iExp_Cur += (ulong)Math.Truncate((kRoom.iGetExpPerHour + (kRoom.iGetExpPerHour * kSysT.fCoupleBonusExp)) / 1800.0f * fRatio * _Sec);
                    }
                    else
                    {
                        _kCatSlot.iExp_Cur += (ulong)Math.Truncate(kRoom.iGetExpPerHour / 1800.0f * fRatio * _Sec);
                    }

                    // Same single-level check against the starting level's row as in WorkCatFish.
                    if (kGrowT.iSumExp <= _kCatSlot.iExp_Cur)
                    {
                        if (_kCatSlot.iLevel >= 5)
                        {
                            _kCatSlot.iLevel = 5;
                        }
                        else
                        {
                            _kCatSlot.iLevel += 1;
                            _kCatSlot.UpdateCat();

                            if (kMain != null)
                            {
                                kMain.DisPlayGetResourceRefresh();
                            }
                        }

                        if (kMain != null && (kMain.GetCurrentView() == 3))
                        {
                            int iFloor = FindFloor_Cat(_kCatSlot);

                            if (kMain.FloorStance == 1 && iFloor <= 3)
                            {
                                kMain.LevelUpFx(kDef.kRoomArray[2], _kCatSlot);
                            }
                            else if (kMain.FloorStance == 2 && iFloor > 3)
                            {
                                kMain.LevelUpFx(kDef.kRoomArray[2], _kCatSlot);
                            }
                            CGameManager.Instance.kSndManager.PlaySound(20306);
                        }
                    }
                }
                else
                {
                    _kCatSlot.iLevel = 5;
                }
            }

            if (kRoom.iAccumulatedGoods >= kRoom.iAccumulated_Max)
            {
                kRoom.iAccumulatedGoods = kRoom.iAccumulated_Max;

                if (_kCatSlot.iSkill_02 > 0)
                {
                    // 여기서 스킬 사용 체크를 해 주어야 한다.
                    // detail skill effect
                    TableInfo_skill kSklT = kTable.GetTableInfo_skill(_kCatSlot.iSkill_02);     // 실링
                    if (kSklT != null)
                    {
                        if (kSklT.iApplytype == 2)
                        {
                            if (kSklT.iEffectApply == 4)
                            {
                                // 자원 쌓일시 - 고양이 일부 노동.
                                if (kMain != null)
                                {
                                    MonoBehaviour.print("Gather_Resource(kDef.kRoomArray[2]);");
                                    if (kMain.GetCurrentView() == 3)
                                    {
                                        kMain.Invoke_btn_storage_under(null);
                                    }
                                    else
                                    {
                                        Gather_Resource(kDef.kRoomArray[2]);
                                    }
                                }
                                else
                                {
                                    Gather_Resource(kDef.kRoomArray[2]);
                                }
                            }
                        }
                    }
                }

                if (_kCatSlot.iCatStatus == 2)
                {
                    _kCatSlot.iCatStatus = 1;
                }
            }
        }
        else if (kRoom.iAccumulatedGoods >= kRoom.iAccumulated_Max)
        {
            kRoom.iAccumulatedGoods = kRoom.iAccumulated_Max;

            if (_kCatSlot.iSkill_02 > 0)
            {
                // 여기서 스킬 사용 체크를 해 주어야 한다.
                // detail skill effect
                TableInfo_skill kSklT = kTable.GetTableInfo_skill(_kCatSlot.iSkill_02);     // 실링
                if (kSklT != null)
                {
                    if (kSklT.iApplytype == 2)
                    {
                        if (kSklT.iEffectApply == 4)
                        {
                            // 자원 쌓일시 - 고양이 일부 노동.
                            if (kMain != null)
                            {
                                MonoBehaviour.print("Gather_Resource(kDef.kRoomArray[2]);");
                                if (kMain.GetCurrentView() == 3)
                                {
                                    kMain.Invoke_btn_storage_under(null);
                                }
                                else
                                {
                                    Gather_Resource(kDef.kRoomArray[2]);
                                }
                            }
                            else
                            {
                                Gather_Resource(kDef.kRoomArray[2]);
                            }
                        }
                    }
                }
            }
        }
        else if (kRoom.iAccumulatedGoods < kRoom.iAccumulated_Max)
        {
            // Any status other than 2 or 3 is set to 2 here once the stock is below the maximum,
            // not just status 1.
            _kCatSlot.iCatStatus = 2;
        }
    }

    private void WorkCatCombine(CatSlot _kCatSlot, TableInfo_cat kCatT, int _Sec)
    {
        // Status 3 cats are skipped. For status 2 the finish time sEstimatedTimeLeft is checked on
        // every call. Once it has passed, kMain.CompleteLoveRoomToCat handles the result; while no
        // main scene is set, the same check simply repeats on later ticks.
        if (_kCatSlot.iCatStatus == 3)
        {
            return;
        }

        if (_kCatSlot.iCatStatus == 2)
        {
            if (System.DateTime.Compare(System.Convert.ToDateTime(_kCatSlot.sEstimatedTimeLeft), System.DateTime.Now) < 0)
            {
                if (kMain != null)
                {
                    kMain.CompleteLoveRoomToCat(_kCatSlot);
                }
                return;
            }

            if (kMain != null && kMain.GetCurrentView() == 5)
            {
                kMain.UpdateLoveRoomDisplay();
            }
        }
        else
        {

        }
    }

    private void WorkCatEvent_Room(CatSlot _kCatSlot, TableInfo_cat kCatT)
    {
        if (_kCatSlot.iCatStatus == 3)
        {

        }

        if (_kCatSlot.iCatStatus == 2)
        {
        }
        else
        {

        }
    }

    IEnumerator Coroutine_Play_With_Cat(CatSlot kCat)
    {
        bool blv = false;
        int iResult = 0;
        float fBonus = 0.0f;
        RoomData kRoom;

        kRoom = Find_RoomArray(kCat.iLocation);

        WaitForSeconds kWait_01 = new WaitForSeconds(0.1f);
        WaitForSeconds kWait_02 = new WaitForSeconds(kSysT.fTouchFailCoolTimeSec);

        while (true)
        {
            if (bPlayTouch == false)
            {
            }
            else
            {
                if (ISPlayCat_Break(kCat, kRoom) == true)
                {
                    iResult = 1;
                }
                else
                {
                    iResult = 2;
                }
            }
        }
    }

    private bool CatHpEmptyEvent(CatSlot kCat)
    {
        // 캣의 룸을 찾아 룸 정보 테이블을 가져온다.
        RoomData kRoom = Find_RoomArray(kCat.iLocation);
        TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

        // HP is refilled before the other checks, so the caller finds a full bar whatever this
        // returns.
        if (kCat.iHp_Cur <= 0)
        {
            kCat.iHp_Cur = kCat.iMax_Hp;
        }

        // A cat that is still stopped, or inside a happy window, gets no roll.
        if (kCat.iStopCount > 0 || kCat.iHappyCount > 0)
        {
            return false;
        }

        // 캣의 이벤트 수치 + 룸의 이벤트 수치 확률
        int iRoomPer = UnityEngine.Random.Range(0, 101);

        // A cat with no accident chance always gets the happy window: sHappyCoolTime two minutes
        // ahead and iHappyCount 120.
        if (kCat.fAccidentPer <= 0.0f)
        {
            kCat.sHappyCoolTime = System.DateTime.Now.AddMinutes(2).ToString();
            kCat.iHappyCount = 120;
            return true;
        }
        else
        {
            // 사고를 냈다. 캣을 브레이킹 한다.
            // 확률에 걸렸다. 10% = 0.10 * 100 = 10
            if (iRoomPer <= (kCat.fAccidentPer * 100))
            {
                // Example: cat 0.1 and room 0.2 give rolls 0-10 an accident, 11-30 a happy window
                // and 31-100 nothing. An accident sets status 3 and iStopCount to
                // fAccidentCoolTimeMin * 60, rounded.
                kCat.iCatStatus = 3;

                kCat.iStopCount = Mathf.RoundToInt(kSysT.fAccidentCoolTimeMin * 60);

                return true;
            }
            else if (iRoomPer <= ((kRoomT.fAccidentRate * 100) + (kCat.fAccidentPer * 100)))
            {
                kCat.sHappyCoolTime = System.DateTime.Now.AddMinutes(2).ToString();
                kCat.iHappyCount = 120;
                return true;
            }
        }
        return false;
    }

    public void PlayWithCat(CatSlot _CatSlot)
    {
        // Dispatches a touch by the cat's room. The wait room only logs, and any other room type,
        // the love room included, does nothing.
        switch (_CatSlot.iLocation)
        {
            case (int)eRoomType.room_wait:      // 대기실
                print("WaitRoom");
                break;
            case (int)eRoomType.room_exp:       // 참치실
                PlayWith_Cat_Fish(_CatSlot);
                break;
            case (int)eRoomType.room_coin:      // 신전실
                PlayWith_Cat_Temple(_CatSlot);
                break;
            case (int)eRoomType.room_goods:     // 식당
                PlayWith_Cat_Dinner(_CatSlot);
                break;
        }
    }

    private void PlayWith_Cat_Fish(CatSlot kCat)
    {
        // An accident sets status 3 and stamps sStopCoolTime with the current time, leaving
        // iStopCount as it is.
        RoomData kRoom = Find_RoomArray(kCat.iLocation);

        if (ISPlayCat_Break(kCat, kRoom))
        {
            // 사고를 냈다. 캣을 브레이킹 한다.
            kCat.sStopCoolTime = System.DateTime.Now.ToString();
            kCat.iCatStatus = 3;
        }
        else
        {
            MonoBehaviour.print("GetMaterial");
        }
    }

    private void PlayWith_Cat_Temple(CatSlot kCat)
    {
        // Same touch handling as PlayWith_Cat_Fish, for a cat in the temple room.
        RoomData kRoom = Find_RoomArray(kCat.iLocation);

        if (ISPlayCat_Break(kCat, kRoom))
        {
            // 사고를 냈다. 캣을 브레이킹 한다.
            kCat.sStopCoolTime = System.DateTime.Now.ToString();
            kCat.iCatStatus = 3;
        }
        else
        {
            MonoBehaviour.print("GetMaterial");
        }
    }

    private void PlayWith_Cat_Dinner(CatSlot kCat)
    {
        // Same touch handling as PlayWith_Cat_Fish, for a cat in the dinner room.
        RoomData kRoom = Find_RoomArray(kCat.iLocation);

        if (ISPlayCat_Break(kCat, kRoom))
        {
            // 사고를 냈다. 캣을 브레이킹 한다.
            kCat.sStopCoolTime = System.DateTime.Now.ToString();
            kCat.iCatStatus = 3;
        }
        else
        {
            MonoBehaviour.print("GetExp + HP up");
        }
    }

    private void PlayWith_Cat_Combine(CatSlot kCat)
    {
        RoomData kRoom = Find_RoomArray(kCat.iLocation);

        if (ISPlayCat_Break(kCat, kRoom))
        {
            // 사고를 냈다. 캣을 브레이킹 한다.
            kCat.sStopCoolTime = System.DateTime.Now.ToString();
            kCat.iCatStatus = 3;
        }
        else
        {
            MonoBehaviour.print("GetReduceTime");
        }
    }

    /// <summary>
    /// The threshold grows with each touch by fTouchAccident × iPlayTouchCount. A roll at or under
    /// the threshold returns true and resets the counter. Otherwise the counter increments.
    /// </summary>
    private bool ISPlayCat_Break(CatSlot kCat, RoomData kRoom)
    {
        int iPer = UnityEngine.Random.Range(0, 101);
        int iFinalPer = 0;

        TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

        // 룸 자체 성능과
        // 기본 확률 * 자체 성능으로 한다.
        iFinalPer = Mathf.RoundToInt((kCat.fAccidentPer + kRoomT.fAccidentRate) * 100);
        iFinalPer += Mathf.RoundToInt(kSysT.fTouchAccident * kDef.iPlayTouchCount);

        if (iPer <= iFinalPer)
        {
            kDef.iPlayTouchCount = 0;
            return true;
        }
        else
        {
            kDef.iPlayTouchCount++;
            return false;
        }
    }

    // 숫자를 문자로 바꾸어서 리턴. 예) 123 = 123 , 123456 = 12.34만, 12345678 = 1.23억
    public string ConvertToString(int _data)
    {
        // iStep counts the divisions by 10 whose quotient stays above 1, and values up to step 4
        // print as plain digits. Example: 12345678 reaches step 6, ending at 12, so it is divided
        // by 10 * 10^6 and printed as "1.23" plus row 6's szAbb. 123456 stops at step 4 and prints
        // as "123456".
        float fResult = 0.0f;
        int iTemp = 10;
        int iData = _data;
        string szResult = string.Empty;
        int iStep = 0;

        while (true)
        {
            if ((iData / 10) > 1)
            {
                iData = (iData / 10);
                iStep += 1;
            }
            else
            {
                break;
            }
        }

        if (iStep > 4)
        {
            TableInfo_number kT = kTable.GetTableInfo_number(iStep);

            if (kT != null)
            {
                for (int i = 0; i < iStep; i++)
                {
                    iTemp *= 10;
                }

                fResult = (float)_data / (float)(iTemp);
            }
            szResult = fResult.ToString("0.00") + kT.szAbb;
        }
        else
        {
            szResult = _data.ToString();
        }

        return szResult;
    }

    // 숫자를 문자로 바꾸어서 리턴. 예) 123 = 123 , 123456 = 12.34만, 12345678 = 1.23억
    public string ConvertToString(ulong _data)
    {
        // Divides by 10 while the quotient is 10 or more, so iStep is the digit count minus 2:
        // 1234567 stops at 12 with step 5. If the first number row's iID is above iStep, the
        // digits print plainly. Otherwise the row for iStep gives the divisor 10 * 10^iID.
        // Example: a row with iID 5 turns 1234567 into 1234567 / 10^6, printed as "1.235" plus its
        // szAbb.
        float fResult = 0.0f;
        ulong lTemp = 10;
        ulong lData = _data;
        string szResult = string.Empty;
        int iStep = 0;

        TableInfo_number kT = null;

        int MaxValue = 0;

        while (true)
        {
            if ((lData / 10) >= 10)
            {
                lData = (lData / 10);
                iStep += 1;
            }
            else
            {

                kT = kTable.GetTableInfo_number(iStep);

                if (kTable.kInfo_number[0].iID > iStep)
                {
                    szResult = _data.ToString();
                    break;
                }
                

                if (kT != null)
                {
                    for (int i = 0; i < kT.iID; i++)
                    {
                        lTemp *= 10;
                    }

                    fResult = (float)_data / (float)(lTemp);

                    // The format narrows as the quotient grows: above 1000 no decimals, above 100
                    // one, above 10 two, and from 1 three.
                    if (fResult > 1000)
                    {
                        szResult = fResult.ToString("0000") + kT.szAbb;
                    }
                    else if (fResult > 100)
                    {
                        szResult = fResult.ToString("000.0") + kT.szAbb;
                    }
                    else if (fResult > 10)
                    {
                        szResult = fResult.ToString("00.00") + kT.szAbb;
                    }
                    else if(fResult >= 1)
                    {
                        szResult = fResult.ToString("0.000") + kT.szAbb;
                    }
                    break;
                }
            }
        }

        return szResult;
    }
    // 캣 최대 HP 적용
    public void CatFullHealth(CatSlot kCatSlot)
    {
        kCatSlot.iHp_Cur = kCatSlot.iMax_Hp;
    }
    // 캣 상태 회복
    public void CatRecovery(CatSlot kCatSlot)
    {
        // Sets status 2 whatever the cat's iStopCount is.
        kCatSlot.iCatStatus = 2;
    }

    // 타입별로 돈의 가격 수정, _type = 1 = iMoney
    public void MoneyExpand(ulong Money, int _type)
    {
        // in #define.cs MoneyTypeEnum Search
        switch (_type)
        {
            // Types: 1 coin, 2 gem, 3 food, 4-6 the three materials, 7 fame points. Other types
            // change nothing. A charge larger than the balance sets it to 0 instead of
            // subtracting, so no balance goes below 0.
            case 1:
                if (Money > kDef.iUserCoin)
                {
                    kDef.iUserCoin = 0;
                }
                else
                {
                    kDef.iUserCoin -= Money;
                }
                break;
            case 2:
                if (Money > (ulong)kDef.iUserGem)
                {
                    kDef.iUserGem = 0;
                }
                else
                {
                    kDef.iUserGem -= (int)Money;
                }
                break;
            case 3:
                if (Money > kDef.iUserFood)
                {
                    kDef.iUserFood = 0;
                }
                else
                {
                    kDef.iUserFood -= Money;
                }
                break;
            case 4:
                if (Money > kDef.iMaterial_01)
                {
                    kDef.iMaterial_01 = 0;
                }
                else
                {
                    kDef.iMaterial_01 -= Money;
                }
                break;
            case 5:
                if (Money > kDef.iMaterial_02)
                {
                    kDef.iMaterial_02 = 0;
                }
                else
                {
                    kDef.iMaterial_02 -= Money;
                }
                break;
            case 6:
                if (Money > kDef.iMaterial_03)
                {
                    kDef.iMaterial_03 = 0;
                }
                else
                {
                    kDef.iMaterial_03 -= Money;
                }
                break;
            case 7:
                if (Money > kDef.iFamePoint)
                {
                    kDef.iFamePoint = 0;
                }
                else
                {
                    kDef.iFamePoint -= Money;
                }
                break;
        }
    }

    public void Scout_New_Cat()
    {
        // Draws three scout candidates from the scout row for the rank: the last decimal digit of
        // the type 4 room's iRoomID, times 1000, so iRoomID 12 gives row 2000. Each candidate gets
        // a route from 1 to 3 and a grade from the cumulative grade shares. SelectCatID_ParamTable
        // then picks a parameter ID for kDef.CreateCat, and the next refresh time is set
        // iScoutCoolTime minutes ahead.
        RoomData kRoom = Find_RoomArray(4);

        // 룸 ID 의 마지막 하나만 추출
        int iRank = kRoom.iRoomID % 10;

        TableInfo_scout kT = kTable.GetTableInfo_scout((iRank * 1000));

        int iRand = 0;
        int iRoute = 0;
        int iCatGrade_01 = 0;
        int iCatGrade_02 = 0;
        int iCatGrade_03 = 0;
        int iCatGradeFinal = 0;

        int iPerSum = 0;

        for (int i = 0; i < 3; i++)
        {
            // 고양이 경로
            iRoute = UnityEngine.Random.Range(1, 4);

            // 고양이 등급
            iRand = UnityEngine.Random.Range(0, 101);

            // Example: grade shares 0.5, 0.3, 0.15, 0.04 and 0.01 give running sums 50, 80, 95, 99
            // and 100, so a roll of 85 stops at j = 2, grade 3. Setting j to 5 ends the loop. If
            // no sum reaches the roll, iCatGradeFinal keeps the previous candidate's grade, or 0
            // for the first.
            for (int j = 0; j < 5; j++)
            {
                iPerSum = 0;

                if (j >= 0)
                {
                    iPerSum += Mathf.RoundToInt(kT.fGrade1Per * 100);
                }

                if (j >= 1)
                {
                    iPerSum += Mathf.RoundToInt(kT.fGrade2Per * 100);
                }

                if (j >= 2)
                {
                    iPerSum += Mathf.RoundToInt(kT.fGrade3Per * 100);
                }

                if (j >= 3)
                {
                    iPerSum += Mathf.RoundToInt(kT.fGrade4Per * 100);
                }

                if (j >= 4)
                {
                    iPerSum += Mathf.RoundToInt(kT.fGrade5Per * 100);
                }

                if (iPerSum >= iRand)
                {
                    iCatGradeFinal = j + 1;
                    j = 5;
                }
            }

            // 경로와 등급으로 cat index 를 구한다.
            if (i == 0)
            {
                // Grade 2 with route 3 gives key 2003.
                iCatGrade_01 = iCatGradeFinal * 1000 + iRoute;
            }
            else if (i == 1)
            {
                iCatGrade_02 = iCatGradeFinal * 1000 + iRoute;
            }
            else if (i == 2)
            {
                iCatGrade_03 = iCatGradeFinal * 1000 + iRoute;
            }
        }

        TableInfo_cast_param[] kParamT01 = kTable.GetTableInfo_cast_param_array(iCatGrade_01);
        TableInfo_cast_param[] kParamT02 = kTable.GetTableInfo_cast_param_array(iCatGrade_02);
        TableInfo_cast_param[] kParamT03 = kTable.GetTableInfo_cast_param_array(iCatGrade_03);

        kDef.kCatScoutArray[0] = kDef.CreateCat(SelectCatID_ParamTable(kParamT01));
        kDef.kCatScoutArray[1] = kDef.CreateCat(SelectCatID_ParamTable(kParamT02));
        kDef.kCatScoutArray[2] = kDef.CreateCat(SelectCatID_ParamTable(kParamT03));

        kDef.sScoutRefreshTime = System.DateTime.Now.AddMinutes(kSysT.iScoutCoolTime).ToString();
    }

    public int SelectCatID_ParamTable(TableInfo_cast_param[] kTable)
    {
        int iCatID = 0;
        // Picks a row by cumulative fRandomPer with a strict test: shares 0.6 and 0.4 send rolls
        // 0-59 to row 0 and rolls 60-99 to row 1. A roll of 100, or any roll the shares do not
        // reach, falls back to row 0. The parameter named kTable hides the field of that name, and
        // an empty array fails on the final index.
        int iRand = UnityEngine.Random.Range(0, 101);
        int iPer = 0;
        int iResultIndex = 0;

        for (int i = 0; i < kTable.Length; i++)
        {
            iPer += Mathf.RoundToInt(kTable[i].fRandomPer * 100);

            if (iRand < iPer)
            {
                iResultIndex = i;
                break;
            }
        }

        return kTable[iResultIndex].iParamID;
    }

    // 방의 맴버 수치를 증가
    public bool Upgrade_Room_Member(RoomData kRoom)
    {
        // Costs come from the row for the current iRoomID, read before the ID rises by 1, so the
        // price is that of the level being left. The material charge uses MoneyExpand type
        // iRoomType + 2: room type 2 pays iMaterial_01, 3 pays iMaterial_02 and 4 pays
        // iMaterial_03.
        TableInfo_room kRoomT = Instance.kTable.GetTableInfo_room(kRoom.iRoomID);

        if (kRoomT == null)
        {
            return false;
        }

        if (kDef.IsMoney(kRoomT.iUpgradeCost, kRoomT.iCostType) == false)
        {
            return false;
        }

        if (kDef.IsMaterial(kRoomT.iUpgradeMaterial, (kRoom.iRoomType - 1)) == false)
        {
            return false;
        }

        // The +1 changes the last decimal digit, which Scout_New_Cat reads as the rank of the type
        // 4 room.
        kRoom.iRoomID = kRoom.iRoomID + 1;


        kDef.SetRoomExpPer_Hour(kRoom);
        kDef.SetRoomMaxCapaCity(kRoom);

        ////////////////////////////////////////////////////////////////////////
        // 비용 감소

        // 소요 비용 감소
        MoneyExpand(kRoomT.iUpgradeCost, kRoomT.iCostType);
        // Charges happen only after all checks have passed and the room has been recomputed.
        MoneyExpand(kRoomT.iUpgradeMaterial, (kRoom.iRoomType + 2));

        Instance.kSndManager.PlaySound(20111);

        return true;
    }

    // 방의 수용 가능 수치 증가
    // ok
    public bool Upgrade_Room_Goods(RoomData kRoom)
    {

        // The +10 further down changes the tens digit and leaves the last digit that Scout_New_Cat
        // reads. The cost is iCapacityCost in coin (type 1), checked before the change and charged
        // after it.
        TableInfo_room kRoomT = Instance.kTable.GetTableInfo_room(kRoom.iRoomID);

        if (kRoomT == null)
        {
            return false;
        }


        // 코인이 있는지 확인.
        if (kDef.IsMoney(kRoomT.iCapacityCost, 1) == false)
        {
            return false;
        }

        kRoom.iRoomID = kRoom.iRoomID + 10;

        kDef.SetRoomExpPer_Hour(kRoom);
        kDef.SetRoomMaxCapaCity(kRoom);

        // 소요 비용 차감. 자원실 에서 사용하므로 > Coin 에서 사용
        MoneyExpand(kRoomT.iCapacityCost, 1);

        Instance.kSndManager.PlaySound(20112);

        return true;
    }


    // 자원실 꽉 채우기.
    public void RoomFullCapacity(RoomData kRoom)
    {
        // Buys the rest of the room's stock for gems, priced by the empty share of the current
        // maximum.
        TableInfo_room kRoomT = kTable.GetTableInfo_room(kRoom.iRoomID);

        print(kRoom.iAccumulated_Max + "\t\t" + kRoom.iAccumulatedGoods);

        float fPer = 0.0f;
        int iCash = 0;

        if (kRoom.iAccumulatedGoods == 0)
        {
            iCash = kRoomT.iNeedMaxGem;
        }
        else
        {
            // Example: maximum 1000, stock 250 and iNeedMaxGem 40 give 1 - 0.25 = 0.75, so 30
            // gems. An empty room pays the full iNeedMaxGem.
            fPer = 1.0f - ((float)kRoom.iAccumulatedGoods / (float)kRoom.iAccumulated_Max);
            iCash = Mathf.RoundToInt(kRoomT.iNeedMaxGem * fPer);

            print(((float)kRoom.iAccumulatedGoods / (float)kRoom.iAccumulated_Max) + "\t" + iCash + "\t" + fPer + "\t" + Mathf.RoundToInt(kRoomT.iNeedMaxGem * fPer));
        }

        if (kDef.IsCash(iCash))
        {
            // The maximum is recomputed before filling, after the price was taken from the old
            // maximum. The charge is in gems (type 2), and WorkDownCat then moves status 2 cats to
            // 1, as a full room does.
            kDef.SetRoomMaxCapaCity(kRoom);
            kRoom.iAccumulatedGoods = kRoom.iAccumulated_Max;

            MoneyExpand((ulong)iCash, 2);


            WorkDownCat(kRoom);

            CGameManager.Instance.kSndManager.PlaySound(SOUND_INDEX.UI_CASH);
        }
        else
        {
            // Too few gems shows text 100004 and changes nothing.
            CGameManager.Instance.DisplaySystemPop(GetText(100004));
            return;
        }
    }

    private void PrintCatArray()
    {
        for (int i = 0; i < kDef.GetCatCount(); i++)
        {
            MonoBehaviour.print(kDef.kCatArray[i].iLocation + "\t" + kDef.kCatArray[i].iHp_Cur);
        }
    }

    private void PriintRoomGoods()
    {
        for (int i = 0; i < 5; i++)
        {
            MonoBehaviour.print(kDef.kRoomArray[i].iAccumulatedGoods);
        }
    }

    public void SetLoginGoogle(bool _google)
    {
        // Stores the login result that GetLoginGoogle returns and logs it.
        bLoginGoogle = _google;

        if (_google)
        {
            Debug.Log("Login : Success");
        }
        else
        {
            Debug.Log("Login : Fail");
        }
    }

    public bool GetLoginGoogle()
    {
        return bLoginGoogle;
    }

    // GetMainCS

    // 메인 씬... 에서만 설정함으로 값을 가져올 수 없다면... 에러.
    public void SetMainCS(_SceneMain _CS)
    {
        // Called by the main scene. Most tick and display code checks kMain for null and skips
        // scene updates without it. CatDrag and CatDrop outside scene 3, and a cat reward in
        // RewardQuest, use it directly.
        kMain = _CS;
    }

    public _SceneMain GetMainCS()
    {
        return kMain;
    }
}
