/*
 * Plays game sounds by id as copies of cached template objects, one template per id, all kept
 * under a persistent singleton. A request first passes a per-id cooldown. AddClone then finds or
 * builds the template, loading its clip from Resources through the sound table, and instantiates
 * it. PlaySound sets looping and volume on the copy and starts it. One-shot copies expire through
 * CSndInfo after their clip length; looping copies stay until removed. Background music is the
 * single looping copy held in kBgm.
 */
using UnityEngine;
using System;
using System.Collections;

// 冷却时间
public class Cooltime
{
    /// <summary>
    /// Sound id this entry belongs to; AddCooltime searches before adding, so CooltimeArray holds
    /// at most one entry per id.
    /// </summary>
    public int iId;
    public float fTime;         // 记录声音播放时间
}

// 游戏声音管理器(全局)
public class CSndManager : MonoBehaviour 
{
    // 声音列表
    public enum eSound
    {
        // bgm
        bgm_gm_main601 = 601,   // 登录界面背景
        bgm_gm_lobby = 602,     // 主城背景
        bgm_gm_battle = 603,    // 战斗背景
        bgm_gm_cutin01 = 604,   // 战斗 cutin
        bgm_gm_cutin02 = 605,   // 战斗 cutin
        bgm_gm_cutin03 = 606,   // 战斗 cutin
        bgm_gm_cutin04 = 607,   // 战斗 cutin
        // button
        snd_gm_ui_click = 651,              // 点击
        /// <summary>
        /// Members without a value count up from the one before, so this is 652 and the UI group
        /// ends at 687, below the battle group at 701.
        /// </summary>
        snd_gm_levelup,                     // 升级
        snd_gm_card_appear_frame,
        snd_gm_card_appear_ok,
        snd_gm_skill_use_start,
        snd_gm_boss_start,
        snd_gm_besi_start,
        snd_gm_ban_start,
        snd_gm_reward_coin,
        snd_gm_reward_exp,
        snd_gm_stage_move,
        snd_gm_invade_success,
        snd_gm_invade_fail,
        snd_gm_capture_time,
        snd_gm_capture_success,
        snd_gm_capture_fail,
        snd_gm_capture_camera,
        snd_gm_capture_ghost,
        snd_gm_messenger_accept,
        snd_gm_window_close,
        snd_gm_shop_buy,
        snd_gm_cash_buy,
        snd_gm_quest_start,
        snd_gm_quest_success,
        snd_gm_besi_win,
        snd_gm_besi_lose,
        snd_gm_battle_start,
        snd_gm_userbattle_win,
        snd_gm_userbattle_lose,
        snd_gm_friend_send,
        snd_gm_friend_ok,
        snd_gm_day_ok,
        snd_gm_upgread_start,
        snd_gm_upgread_success,
        snd_gm_upgread_fail,
        snd_gm_compose,
        snd_gm_compose_ok,
        // battle
        snd_gm_attack_sword = 701,          // 刺剑/段剑/斩击
        /// <summary>
        /// This is 702; the battle group continues one by one to summon_rare at 732, below the
        /// skill ids at 740.
        /// </summary>
        snd_gm_attack_gun,                  // 威力
        snd_gm_attack_ghost00,              // 魂
        snd_gm_attack_ghost01,              // 魄
        snd_gm_attack_ghost02,              // 散
        snd_gm_hero_skill_use,              // 远距离
        snd_gm_damage_normal,              // 受击
        snd_gm_enemy_attack,               // 敌方出刀
        snd_gm_enemy_skill_use,             // 敌远距离
        snd_die,                            // 死亡
        snd_battle_combo_01,                // combo
        snd_battle_combo_02,
        snd_battle_combo_03,
        snd_battle_combo_04,
        snd_battle_combo_05,
        snd_battle_combo_06,
        snd_battle_fullcombo,
        snd_battle_reward,
        snd_battle_summon,
        snd_battle_warning,
        snd_button_01,
        snd_button_02,
        snd_capture_drop,
        snd_capture_shake,
        snd_enemy_appear,
        snd_fx_enhance,
        snd_fx_levelup,
        snd_limit_fail,
        snd_limit_success,
        snd_rage_max,
        summon_normal,
        summon_rare,        // 旧的playsound
        // skill
        snd_actskill_normal = 740,
        /// <summary>
        /// The seven elements repeat in the same order for skills 1 to 3, so skill n of the element
        /// at position k (0 = fire) is 750 + 7(n-1) + k; fire_02 is 757 and the block ends at 770.
        /// </summary>
        gm_actskill_fire_01 = 750,   // 技能1声音   火
        gm_actskill_ice_01,          // 技能1声音   冰
        gm_actskill_wind_01,         // 技能1声音   风
        snd_gm_actskill_lightning01, // 技能1声音   雷
        snd_gm_actskill_earth01,     // 技能1声音   地
        snd_gm_actskill_hp01,        // 技能1声音   气神
        snd_gm_actskill_dp01,        // 技能1声音   大炮
        gm_actskill_fire_02,         // 技能2声音   火
        gm_actskill_ice_02,          // 技能2声音   冰
        gm_actskill_wind_02,         // 技能2声音   风
        snd_gm_actskill_lightning02, // 技能2声音   雷
        snd_gm_actskill_earth02,     // 技能2声音   地
        snd_gm_actskill_hp02,        // 技能2声音   气神
        snd_gm_actskill_dp02,        // 技能2声音   大炮
        gm_actskill_fire_03,         // 技能3声音   火
        gm_actskill_ice_03,          // 技能3声音   冰
        gm_actskill_wind_03,         // 技能3声音   风
        snd_gm_actskill_lightning03, // 技能3声音   雷
        snd_gm_actskill_earth03,     // 技能3声音   地
        snd_gm_actskill_hp03,        // 技能3声音   气神
        snd_gm_actskill_dp03,        // 技能3声音   大炮
        // 智将
        snd_gm_gmskill_001 = 801,   // 豪炎天波
        snd_gm_gmskill_002,         // 先手望星龙
        snd_gm_gmskill_003,         // 貔貅破击
        snd_gm_gmskill_004,         // 飞鱼术
        snd_gm_gmskill_005,         // 神犬守御号令
        snd_gm_gmskill_006,         // 冰姬护体
        snd_gm_gmskill_007,         // 风还
        snd_gm_gmskill_008,         // 豪情万丈
        snd_gm_gmskill_009,         // 雷神乱岳
        // CUTIN
        snd_cutine_001 = 901,   // 再来 火boss击杀cutin  
        snd_cutine_002,         // 对手重伤 火boss50%     
        snd_cutine_003,         // 干掉y 霸王挑衅+待会居然成功抓住霸王
        snd_cutine_004,         // 韦编三绝
        snd_cutine_005,         // 最后一下 自己濒死
        snd_cutine_006,         // 你哪也别想去 体力蓄力miss敌人最后一滴血
        snd_cutine_007,         // 初出茅庐 战斗彩蛋记录+领悟考验成功
        snd_cutine_008,         // 就是这里
        // remaining
        snd_remaining_001 = 961,    // 京兆尹援军
        snd_remaining_002,          // 哪吒之请
        snd_remaining_003,          // 诸神之援(善意嘲讽）
        snd_remaining_004,          // 大军压境
        snd_remaining_005,          // 雷打天门    半块金牌
        snd_remaining_006,          // 漫天命轮  半块金牌
        snd_remaining_007,          // 龙帝进击吧
        snd_remaining_008,          // 龙帝出来吧
        snd_gm_ui_click_02 = 969,   // 点击 擦玻璃
    }

    #region CSndManager - Field
    /// <summary>
    /// Looping music copy now playing, or null; PlayBGM compares its source id to avoid restarting
    /// the same track.
    /// </summary>
    public GameObject kBgm;
    // 静态引用
    private static CSndManager s_instance = null;
    /// <summary>
    /// Falls back to a scene search until Awake registers an instance; it is still null when no
    /// manager exists.
    /// </summary>
    public static CSndManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(CSndManager)) as CSndManager;
            }
            return s_instance;
        }
    }
    public float fVolume_bgm = 0.6f;
    public float fVolume_fx = 0.4f;

    // 声源列表
    private ArrayList SourceArray = new ArrayList();
    // 子音源
    private ArrayList CloneArray = new ArrayList();
    // 冷却
    private ArrayList CooltimeArray = new ArrayList();

    #endregion

    #region CSndManager - Unity Function        // 2013.10.08 直接继承unity的方法

    void Awake()
    {
        // A second manager only logs and leaves the first registered. DontDestroyOnLoad keeps that
        // first one, with its template and copy children, across scene loads.
        if (s_instance != null && s_instance != this)
        {
            Debug.LogError("Cannot have two instances of CSndManager.");
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(this);
    }

	// Use this for initialization
	void Start () 
    {
        CooltimeArray.Clear();
	}

    #endregion
    // Update is called once per frame
    void Update () 
    {
	}

    /// <summary>
    /// 警속칵훰늪뫘
    /// </summary>
    /// <param name="iSourceId"></param>
    /// <returns></returns>
    bool AddCooltime(int iSourceId)
    {
        // Allows play on an id's first request, or when more than 0.01 s of Time.time has passed
        // since its last one. Time.time is fixed within a frame, so a second request in the same
        // frame at 5.000 fails, since 5.000 is not greater than 5.010.
        bool bTag = false;
        Cooltime p = GetCooltime(iSourceId);
        if (p == null)
        {
            // 警속鬧천똑
            p = new Cooltime();
            p.iId = iSourceId;
            p.fTime = Time.time;        // 렷쒔結렴獵val珂쇌
            CooltimeArray.Add(p);
            bTag = true;
        }
        else
        {
            // 淃애珂쇌
            if (Time.time > p.fTime + 0.01f)
            {
                bTag = true;
            }
            // 뫘劤珂쇌
            p.fTime = Time.time;
        }

        // The stored time is refreshed even on refusal, so the gap is always measured from the
        // latest request.
        return bTag;
    }
    /// <summary>
    /// GetCooltime
    /// </summary>
    Cooltime GetCooltime(int iSourceId)
    {
        foreach (Cooltime p in CooltimeArray)
        {
            if (p == null)
            {
                continue;
            }
            
            // 꼇땡똑綾棍깃
            if (p.iId == iSourceId)
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// 속潼畎假栗都,잚戎휭齡잿鱗옵
    /// </summary>
    void LoadSource()
    {
        // Builds templates for lobby music and the UI click ahead of time, so their first play
        // skips the Resources load.
        AddSource((int)eSound.bgm_gm_lobby);
        AddSource((int)eSound.snd_gm_ui_click);
    }
	
    /// <summary>
    /// AddSource
    /// </summary>
    GameObject AddSource(int iSourceId)
    {
        // Builds an id's template: a child holding an AudioSource with the clip and a CSndInfo. It
        // is cached in SourceArray and only copied, never played itself.
        GameObject p = new GameObject();
        p.name = "Snd_" + iSourceId;
        p.transform.parent = gameObject.transform;
        p.transform.position = new Vector3(0, 0, 0);
        
        string strFileName = string.Empty;

        // StreamingAudioSource
        p.AddComponent(typeof(AudioSource));
        TableInfo_sound table = CGameManager.Instance.kTable.GetTableInfo_sound(iSourceId);
        // The table's file name loses its last character, so a 10-character entry loads as 9. An
        // empty name makes Remove throw ArgumentOutOfRangeException.
        strFileName = table.sSoundFileName.Remove(table.sSoundFileName.Length - 1, 1);
        p.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("sound/" + strFileName, typeof(AudioClip));
        // Resources.Load returns null when no clip matches the path; the template is then
        // destroyed and callers get null.
        if (p.GetComponent<AudioSource>().clip == null)
        {
            Debug.Log("ERROR: Load Failed: " + strFileName);
            Destroy(p);
            return null;
        }
        p.GetComponent<AudioSource>().playOnAwake = false;
        CSndInfo info = (CSndInfo)p.GetComponent("CSndInfo");
        if (info == null)
        {
            info = p.AddComponent<CSndInfo>();
        }
        // Instance id and clip length reach copies through Instantiate; AddClone then overwrites
        // the id.
        info.iID = p.GetInstanceID();
        info.iSourceId = iSourceId;
        info.audiolength = p.GetComponent<AudioSource>().clip.length;

        // 警속，槨촁옵黨璣뵨休뇰錦賈痰痂셥
        SourceArray.Add(p);

		return p;
	}
	
    /// <summary>
    /// 혖샙，肯빱綾목駕젯崎왕
    /// </summary>
    GameObject GetSource(int iSourceId)
    {
        // Skips entries Unity has destroyed; a null result sends AddClone to AddSource.
        foreach (GameObject p in SourceArray)
        {
            if (p == null)
            {
                continue;
            }
            CSndInfo info = (CSndInfo)p.GetComponent("CSndInfo");
            // 꼇땡똑綾棍깃
            if (info.iSourceId == iSourceId)
            {
                return p;
            }
        }
        return null;
    }
    /// <summary>
    /// GetID
    /// </summary>
    int GetID(GameObject kGO)
    {
        CSndInfo info = (CSndInfo)kGO.GetComponent("CSndInfo");
        return info.iID;
    }
    /// <summary>
    /// 警속綾목駕賈痰寧몸綾
    /// </summary>
    GameObject AddClone(int iSourceId, Vector3 pos)
    {
        // A failed load leaves source null, so no copy is made and null is returned.
        GameObject source = GetSource(iSourceId);
        if (source == null)
        {
            source = AddSource(iSourceId);
        }
        if (source)
        {
            // 눼쉔賈痰寧몸綾
            GameObject clone = GameObject.Instantiate(source);
			
			
			clone.transform.position = pos;
            // 槨輕릿宮밑뵀
            CSndInfo info = (CSndInfo)clone.GetComponent("CSndInfo");
            // The copy gets its own instance id and a cleared removal flag; PlaySound decides
            // afterwards whether it expires.
            info.iID = clone.GetInstanceID();
            info.iSourceId = iSourceId;
            info.bRemove = false;
            // 警속綾목駕，槨촁옵黨璣뵨休뇰錦賈痰痂셥
            CloneArray.Add(clone);
            return clone;
        }
        return null;
    }
    /// <summary>
    /// 盧땡寧몸綾
    /// </summary>
    public void RemoveClone(GameObject kGO)
    {
        // Called by CSndInfo when a one-shot expires and by StopBGM; Destroy takes effect at the
        // end of the frame.
        CloneArray.Remove(kGO);
        Destroy(kGO);
    }
    /// <summary>
    /// 숌뇰杰唐寧몸綾
    /// </summary>
    public void RemoveAllClone()
    {
        // Destroys every tracked copy, the current music included; templates and cooldowns are
        // kept.
        foreach (UnityEngine.Object kGO in CloneArray)
        {
            Destroy(kGO);
        }
        CloneArray.Clear();
    }
    /// <summary>
    /// 숌뇰，lua객붛慤숭
    /// </summary>
    public void RemoveAll()
    {
        // 寧몸綾꾸鱗
        foreach (UnityEngine.Object kGO in CloneArray)
        {
            if (kGO)
            {
                Destroy(kGO);
            }
        }
        CloneArray.Clear();

        // Source
        foreach (UnityEngine.Object kGO in SourceArray)
        {
            if (kGO)
            {
                Destroy(kGO);
            }
        }
        // Once templates are cleared too, the next play of any id reloads its clip through
        // AddSource.
        SourceArray.Clear();
    }

    /// <summary>
    /// 꺅谿鍋몸寧몸綾
    /// </summary>
    public void PlayBGM(int iSourceId)
    {
        // 菱性頓契黨槨堅
        if (kBgm != null)
        {
            CSndInfo info = (CSndInfo)kBgm.GetComponent("CSndInfo");
            // The track already playing returns early; any other id stops it first.
            if (info.iSourceId == iSourceId)
            {
                return;
            }
            // 劤，페散뎠품맡寧몸bgm
            StopBGM();
        }
        // If the cooldown refuses or the clip fails to load, kBgm becomes null and no music plays.
        kBgm = PlaySound(iSourceId, Vector3.zero, true, fVolume_bgm);
        if (kBgm != null)
        {
            kBgm.transform.parent = gameObject.transform;
        }
    }

    public void StopBGM()
    {
        // 寧몸綾
        instance.RemoveClone(kBgm);
    }
    
    /// <summary>
    /// 꺅谿寧몸綾，菱督痰寧땍뒈렘
    /// 寧몸
    /// </summary>
    public GameObject PlaySound(int iSourceId)
    {
        // Id 0 means no sound; null returns before any cooldown record is made.
        if (iSourceId == 0)
        {
            return null;
        }
        return PlaySound(iSourceId, Vector3.zero, false, fVolume_fx);
    }
    /// <summary>
    /// 꺅谿寧몸綾
    /// </summary>
    public GameObject PlaySound(int iSourceId, Vector3 pos, bool bLoop, float _volume)
    {
        // 警속炬쐤珂쇌
        if (!AddCooltime(iSourceId))
        {
            return null;
        }
        // 눼쉔賈痰寧몸綾
        GameObject clone = AddClone(iSourceId, pos);
        if (clone == null)
        {
            return null;
        }

		// Every copy ends up under the manager at (0,0,-10), replacing the pos given to AddClone.
		clone.transform.parent = gameObject.transform;
        clone.transform.position = new Vector3(0, 0, -10);
        // 賈痰齡굶
        CSndInfo info = (CSndInfo)clone.GetComponent("CSndInfo");
        // Looping copies never expire and last until RemoveClone, RemoveAllClone or RemoveAll.
        if (bLoop)
        {
            // 봤貫렀鍋
            clone.GetComponent<AudioSource>().loop = true;
        }
        else
        {
            // 꼇렀
            clone.GetComponent<AudioSource>().loop = false;
            // CSndInfo counts DeathTime down from the clip length, so a 2.5 s clip is destroyed
            // about 2.5 s after Play.
            info.DeathTime = info.audiolength;
            info.bRemove = true;
        }
        // 련狂
        clone.GetComponent<AudioSource>().playOnAwake = true;
        clone.GetComponent<AudioSource>().volume = _volume;
        clone.GetComponent<AudioSource>().Play();
		return clone;
    }

    /// <summary>
    /// 痰NGUI - Option Set랙箇 聯땍맡크혼唐였맣昑...
    /// </summary>
    public void SetVolume_bgm()  
    {  
        // Unity's overloaded == treats a destroyed music object as null, so this does nothing when
        // no track is alive.
        if (kBgm != null)
        {
            kBgm.GetComponent<AudioSource>().volume = fVolume_bgm;
        }
    }
    
    
}
