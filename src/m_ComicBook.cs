/*
 * Drives a comic popup with ten chapter buttons, each chapter showing two page images and opening
 * only when the player's fame value meets that chapter's threshold. Awake finds the buttons and
 * image slots under popup_grp, labels each button with its threshold, builds the page resource
 * paths and wires every click handler. Chapter buttons and the prev/next arrows set iComic_index
 * and call SetComicBook. SetComicBook refreshes the button icons, picks which half of the button
 * row is visible and then has SetComicImg load the two pages or the lock image. The exit button
 * and the back-button callback registered in SetComicBook close the popup the same way.
 */
using UnityEngine;
using System.Text;

public class m_ComicBook : MonoBehaviour {

    GameObject kGo;
    Transform kTr;
    /// <summary>
    /// Game data from CGameManager; its iFameExp is compared with unlock_num to decide which
    /// chapters are open.
    /// </summary>
    CGameDef kDef;

    Transform popup_grp;
    Transform group_01;
    Transform group_02;

    UITexture img_lock;
    UITexture img_main_1;
    UITexture img_main_2;

    GameObject btn_tap_01;
    GameObject btn_tap_02;
    GameObject btn_tap_03;
    GameObject btn_tap_04;
    GameObject btn_tap_05;
    GameObject btn_tap_06;
    GameObject btn_tap_07;
    GameObject btn_tap_08;
    GameObject btn_tap_09;
    GameObject btn_tap_10;
    GameObject btn_tap_exit;

    GameObject btn_prev;
    GameObject btn_next;
    GameObject btn_icon_prev;
    GameObject btn_icon_next;
    GameObject text_continue;

    /// <summary>
    /// Shared name buffer; each use is followed by clearing it so the next AppendFormat starts
    /// empty.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Chapter buttons in order, btn_taps[i] for chapter i + 1; slots 0 to 4 form the first visible
    /// half of the row, 5 to 9 the second.
    /// </summary>
    GameObject[] btn_taps = new GameObject[10];
    TableInfo_guide kGuideT;


    /// <summary>
    /// 0 stands for the lock page, 1 up to iComic_max / 2 for a chapter shown by SetComicImg.
    /// </summary>
    public int iComic_index;
    /// <summary>
    /// Counts page images, not chapters: each chapter takes two pages, so iComic_max 6 gives
    /// chapters 1 to 3.
    /// </summary>
    public int iComic_max;
    /// <summary>
    /// When false, labels read Coming Soon and button icons and the lock slot are forced to the
    /// lock images.
    /// </summary>
    public bool isUdate;

    /// <summary>
    /// Rebuilt in Awake with iComic_max entries, replacing any value set beforehand.
    /// </summary>
    public string[] comic_paths;
    /// <summary>
    /// Fame needed per chapter, indexed by chapter minus one; Awake reads ten entries, so it must
    /// hold at least ten.
    /// </summary>
    public ulong[] unlock_num;
    public string comic_lock_main_path;
    public string comic_lock_path;

   

    /// <summary>
    /// Relies on iComic_max, unlock_num and isUdate being set already, since it reads them while
    /// building the buttons.
    /// </summary>
    void Awake()
    {
        kDef = CGameManager.Instance.kDef;

        kGo = gameObject;
        kTr = transform;

        popup_grp = kTr.FindChild("popup_grp");
        iComic_index = 0;
        for (int i = 0; i < btn_taps.Length; i++)
        {
            // Pads to two digits: i = 0 gives btn_tap_01, i = 9 gives btn_tap_10.
            if ( i + 1 < 10)
            {
                sb.AppendFormat("btn_tap_0{0}", i + 1);
            }
            else
            {
                sb.AppendFormat("btn_tap_{0}", i + 1);
            }
           
            btn_taps[i] = popup_grp.FindChild(sb.ToString()).gameObject;
            sb.Remove(0, sb.Length);
            btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = unlock_num[i].ToString();

            // Buttons past the last chapter get a Coming Soon label; with iComic_max 6, slots 3 to
            // 9 do.
            if (i >= iComic_max / 2)
            {
                Debug.Log("IN");
                btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = "Coming\nSoon";
            }
            if (!isUdate)
            {
                btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = "Coming\nSoon";
            }
            

        }

        // Removing before adding keeps each handler subscribed only once on the listener, even if
        // this runs again.
        UIEventListener.Get(btn_taps[0]).onClick -= Invoke_btn_tap_01;
        UIEventListener.Get(btn_taps[0]).onClick += Invoke_btn_tap_01;

        UIEventListener.Get(btn_taps[1]).onClick -= Invoke_btn_tap_02;
        UIEventListener.Get(btn_taps[1]).onClick += Invoke_btn_tap_02;

        UIEventListener.Get(btn_taps[2]).onClick -= Invoke_btn_tap_03;
        UIEventListener.Get(btn_taps[2]).onClick += Invoke_btn_tap_03;

        UIEventListener.Get(btn_taps[3]).onClick -= Invoke_btn_tap_04;
        UIEventListener.Get(btn_taps[3]).onClick += Invoke_btn_tap_04;

        UIEventListener.Get(btn_taps[4]).onClick -= Invoke_btn_tap_05;
        UIEventListener.Get(btn_taps[4]).onClick += Invoke_btn_tap_05;

        UIEventListener.Get(btn_taps[5]).onClick -= Invoke_btn_tap_06;
        UIEventListener.Get(btn_taps[5]).onClick += Invoke_btn_tap_06;

        UIEventListener.Get(btn_taps[6]).onClick -= Invoke_btn_tap_07;
        UIEventListener.Get(btn_taps[6]).onClick += Invoke_btn_tap_07;

        UIEventListener.Get(btn_taps[7]).onClick -= Invoke_btn_tap_08;
        UIEventListener.Get(btn_taps[7]).onClick += Invoke_btn_tap_08;

        UIEventListener.Get(btn_taps[8]).onClick -= Invoke_btn_tap_09;
        UIEventListener.Get(btn_taps[8]).onClick += Invoke_btn_tap_09;

        UIEventListener.Get(btn_taps[9]).onClick -= Invoke_btn_tap_10;
        UIEventListener.Get(btn_taps[9]).onClick += Invoke_btn_tap_10;

  
        btn_tap_exit = popup_grp.FindChild("btn_tap_exit").gameObject;
        UIEventListener.Get(btn_tap_exit).onClick -= Invoke_btn_tap_exit;
        UIEventListener.Get(btn_tap_exit).onClick += Invoke_btn_tap_exit;

        btn_prev = popup_grp.FindChild("btn_previous").gameObject;
        btn_next = popup_grp.FindChild("btn_next").gameObject;

        UIEventListener.Get(btn_prev).onClick -= Invoke_btn_prev;
        UIEventListener.Get(btn_prev).onClick += Invoke_btn_prev;

        UIEventListener.Get(btn_next).onClick -= Invoke_btn_next;
        UIEventListener.Get(btn_next).onClick += Invoke_btn_next;

        btn_icon_prev = popup_grp.FindChild("btn_icon_previous").gameObject;
        btn_icon_next = popup_grp.FindChild("btn_icon_next").gameObject;

        UIEventListener.Get(btn_icon_prev).onClick -= Invoke_btn_icon_prev;
        UIEventListener.Get(btn_icon_prev).onClick += Invoke_btn_icon_prev;

        UIEventListener.Get(btn_icon_next).onClick -= Invoke_btn_icon_next;
        UIEventListener.Get(btn_icon_next).onClick += Invoke_btn_icon_next;

        text_continue = popup_grp.FindChild("text_continue").gameObject;

        // The first half of the button row starts visible, so only the forward arrow is offered.
        btn_icon_prev.SetActive(false);

        img_lock = popup_grp.FindChild("img_lock").GetComponent<UITexture>();
        img_main_1 = popup_grp.FindChild("main_comic_1").GetComponent<UITexture>();
        img_main_2 = popup_grp.FindChild("main_comic_2").GetComponent<UITexture>();

        comic_paths = new string[iComic_max];
        for (int i = 0; i < iComic_max; i++)
        {
            // Same two-digit padding: i = 0 gives comic/comic_01, i = 11 gives comic/comic_12.
            if (i+1 < 10)
            {
                sb.AppendFormat("comic/comic_0{0}",i+1);
                comic_paths[i] = sb.ToString();
                sb.Remove(0, sb.Length);
            }
            else
            {
                sb.AppendFormat("comic/comic_{0}",i+1);
                comic_paths[i] = sb.ToString();
                sb.Remove(0, sb.Length);
            }
        }

        comic_lock_path = "comic/comic_lock";
        comic_lock_main_path = "comic/comic_lock_main";


        // Initial view shows the chapter 1 pages if its threshold is met, else the lock page; this
        // reads comic_paths[1], so iComic_max must be at least 2.
        if (kDef.iFameExp >= unlock_num[0])
        {
            img_main_1.mainTexture = (Texture)Resources.Load(comic_paths[0]);
            img_main_2.mainTexture = (Texture)Resources.Load(comic_paths[1]);
            img_lock.mainTexture = null;
            text_continue.SetActive(true);
        }
        else
        {
            img_main_1.mainTexture = null;
            img_main_2.mainTexture = null;
            img_lock.mainTexture = (Texture)Resources.Load(comic_lock_main_path);
            text_continue.SetActive(false);
        }

        sb.Remove(0, sb.Length);
        // Hides the second half of the row, matching the hidden back arrow.
        for ( int i = 5; i < 10; i++)
        {
            btn_taps[i].SetActive(false);
        }

        if (!isUdate)
        {
            img_lock.mainTexture = (Texture)Resources.Load(comic_lock_main_path);
        }
    }

    /// <summary>
    /// Each tap handler opens its chapter only when that chapter's threshold is met and the chapter
    /// lies within iComic_max / 2.
    /// </summary>
    void Invoke_btn_tap_01(GameObject kGo)
    {
        if (kDef.iFameExp >= unlock_num[0])
        {
            // The index is stored only when the chapter opens, so a button past the last
            // chapter leaves the chapter on display.
            if (1 <= iComic_max / 2)
            {
                iComic_index = 1;
                SetComicBook(iComic_index);
            }
           
        }
    }

    void Invoke_btn_tap_02(GameObject kGo)
    {

        if (kDef.iFameExp >= unlock_num[1])
        {
            if (2 <= iComic_max / 2)
            {
                iComic_index = 2;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_03(GameObject kGo)
    {

        if (kDef.iFameExp >= unlock_num[2])
        {
            if (3 <= iComic_max / 2)
            {
                iComic_index = 3;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_04(GameObject kGo)
    {
        if (kDef.iFameExp >= unlock_num[3])
        {
            if (4 <= iComic_max / 2)
            {
                iComic_index = 4;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_05(GameObject kGo)
    {

        if (kDef.iFameExp >= unlock_num[4])
        {
            if (5 <= iComic_max / 2)
            {
                iComic_index = 5;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_06(GameObject kGo)
    {
      
        if (kDef.iFameExp >= unlock_num[5])
        {
            if (6 <= iComic_max / 2)
            {
                iComic_index = 6;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_07(GameObject kGo)
    {
      
        if (kDef.iFameExp >= unlock_num[6])
        {
            if (7 <= iComic_max / 2)
            {
                iComic_index = 7;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_08(GameObject kGo)
    {
      
        if (kDef.iFameExp >= unlock_num[7])
        {
            if (8 <= iComic_max / 2)
            {
                iComic_index = 8;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_09(GameObject kGo)
    {
      
        if (kDef.iFameExp >= unlock_num[8])
        {
            if (9 <= iComic_max / 2)
            {
                iComic_index = 9;
                SetComicBook(iComic_index);
            }
        }
    }
    void Invoke_btn_tap_10(GameObject kGo)
    {
       
        if (kDef.iFameExp >= unlock_num[9])
        {
            if (10 <= iComic_max / 2)
            {
                iComic_index = 10;
                SetComicBook(iComic_index);
            }
        }
    }
    /// <summary>
    /// Clears the popup flag on the main screen, hides this object and drops the back-button
    /// callback that SetComicBook set.
    /// </summary>
    void Invoke_btn_tap_exit(GameObject kGo)
    {
        CGameManager.Instance.GetMainCS().SetbPopup(false);
        gameObject.SetActive(false);
        BackButtonManager.Instance.kVoidCallbackFunction = null;

    }

    /// <summary>
    /// Registered as the back-button callback in SetComicBook, so pressing back does the same as
    /// the exit button.
    /// </summary>
    void CancelComic()
    {
        CGameManager.Instance.GetMainCS().SetbPopup(false);
        gameObject.SetActive(false);
        BackButtonManager.Instance.kVoidCallbackFunction = null;
    }

    /// <summary>
    /// Shows slots 0 to 4 with freshly set labels, hides 5 to 9 and swaps the arrows; the argument
    /// is never read, so SetComicBook passes null.
    /// </summary>
    private void Invoke_btn_icon_prev(GameObject kGo)
    {
        for (int i = 0; i < 5; i++)
        {
            btn_taps[i].SetActive(true);
            btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = unlock_num[i].ToString();

            if (i >= iComic_max / 2)
            {
                btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = "Coming\nSoon";
            }
            if (!isUdate)
            {
                btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = "Coming\nSoon";
            }
          
            


        }
        for (int i = 5; i < 10; i++)
        {
            btn_taps[i].SetActive(false);
        }
        btn_icon_next.SetActive(true);
        btn_icon_prev.SetActive(false);

    }

    /// <summary>
    /// Mirror of Invoke_btn_icon_prev for slots 5 to 9.
    /// </summary>
    private void Invoke_btn_icon_next(GameObject kGo)
    {
        for (int i = 0; i < 5; i++)
        {
            btn_taps[i].SetActive(false);
        }
        for (int i = 5; i < 10; i++)
        {
            btn_taps[i].SetActive(true);
            btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = unlock_num[i].ToString();

            if (i >= iComic_max / 2)
            {
                btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = "Coming\nSoon";
            }
            if (!isUdate)
            {
                btn_taps[i].transform.FindChild("text").GetComponent<UILabel>().text = "Coming\nSoon";
            }
        }

        btn_icon_next.SetActive(false);
        btn_icon_prev.SetActive(true);
    }

    private void Invoke_btn_prev(GameObject kGo)
    {
        // From the lock page or chapter 1 it goes to chapter 1; SetComicBook sets it back to 0 if
        // nothing is unlocked.
        if (iComic_index <= 1)
        {
            iComic_index = 1;
        }
        else
        {
            iComic_index--;
        }

        SetComicBook(iComic_index);
    }

    private void Invoke_btn_next(GameObject kGo)
    {
        // Because the array is indexed by chapter minus one, unlock_num[iComic_index] is the
        // threshold of the following chapter. At index 10, the last button, no step is taken and
        // unlock_num[10] is not read.
        if (iComic_index != 10 && kDef.iFameExp >= unlock_num[iComic_index])
        {
            // At the last chapter the index stays put; with iComic_max 6, index 3 stays 3 while
            // index 2 becomes 3.
            if (iComic_index >= iComic_max/2)
            {
                iComic_index = iComic_max / 2;
            }
            else
            {
                iComic_index++;
            }
            SetComicBook(iComic_index);
        }
    }

    /// <summary>
    /// Opens the popup at a chapter and is called by every navigation handler; _index 0 shows the
    /// lock page.
    /// </summary>
    public void SetComicBook(int _index)
    {


        BackButtonManager.Instance.kVoidCallbackFunction = CancelComic;
        
        gameObject.SetActive(true);
        Debug.Log(_index);
        iComic_index = _index;

        // Below the first threshold no chapter can be viewed. Index 0 makes SetComicImg show the
        // lock page.
        if (kDef.iFameExp < unlock_num[0])
        {
            Debug.Log("IN");
            iComic_index = 0;

        }

        // Resets all ten icons to the lock image so slots past the last chapter stay locked.
        for ( int i = 0; i < 10; i++)
        {
            btn_taps[i].transform.FindChild("img_icon").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(comic_lock_path);
        }

        
        // Chapter i + 1 uses its first page as the icon, so chapter 2 shows comic_paths[2]. The
        // loop indexes btn_taps up to iComic_max / 2, which must not exceed 10.
        for (int i = 0; i < iComic_max/2; i++)
        {
            if (kDef.iFameExp >= unlock_num[i])
            {
                btn_taps[i].transform.FindChild("img_icon").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(comic_paths[ i * 2 ]);
            }
            else
            {
                btn_taps[i].transform.FindChild("img_icon").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(comic_lock_path);
            }

            if (!isUdate)
            {
                btn_taps[i].transform.FindChild("img_icon").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(comic_lock_path);
            }
         
        }



        // Index 6 is slot 5, the first of the second half, so chapters 6 to 10 switch the row to
        // that half.
        if (iComic_index >= 6)
        {
            Invoke_btn_icon_next(null);
        }
        else
        {
            Invoke_btn_icon_prev(null);
        }


        SetComicImg();

    }


    /// <summary>
    /// Fills the two page slots for iComic_index or shows the lock image, toggling text_continue to
    /// match.
    /// </summary>
    private void SetComicImg()
    {
        Debug.Log(iComic_index);
        if (iComic_index > 0)
        {
           
            // Re-checks this chapter's own threshold, so an index reached by prev/next still shows
            // the lock page when the threshold is not met.
            if (kDef.iFameExp < unlock_num[iComic_index-1])
            {
                img_lock.mainTexture = ImgLoader(comic_lock_main_path);
                text_continue.SetActive(false);

                img_main_1.mainTexture = null;
                img_main_2.mainTexture = null;
            }
            else
            {
                // Chapter n uses pages 2n-2 and 2n-1: index 3 loads comic_paths[4] and
                // comic_paths[5], which are comic/comic_05 and comic/comic_06.
                img_main_1.mainTexture = ImgLoader(comic_paths[(iComic_index-1) * 2]);
                img_main_2.mainTexture = ImgLoader(comic_paths[(iComic_index-1) * 2 + 1]);

               
                img_lock.mainTexture = null;
                text_continue.SetActive(true);
            }
            


        }
        else
        {
            img_lock.mainTexture = ImgLoader(comic_lock_main_path);
            img_main_1.mainTexture = null;
            img_main_2.mainTexture = null;
            text_continue.SetActive(false);
        }


        // Applied last, so the lock image fills that slot whichever branch ran above.
        if (!isUdate)
        {
            img_lock.mainTexture = (Texture)Resources.Load(comic_lock_main_path);
        }

        
    }
    
    /// <summary>
    /// Loads from a Resources folder and casts to Texture; a missing resource yields null, which
    /// clears the slot it is assigned to.
    /// </summary>
    private Texture ImgLoader(string _resource)
    {
        return (Texture)Resources.Load(_resource);
    }


}
