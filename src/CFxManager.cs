/*
 * Spawns visual effects as GameObjects and tracks them so they can be removed later. Effects keyed
 * by a numeric id go through a cache: the first request instantiates a template into SourceArray,
 * and each later play copies that template into CloneArray at the given position. Effects named by
 * a prefab path skip the cache and are instantiated straight into CloneArray. Each spawned object
 * carries a CFxInfo holding its instance id, its source id, a lifetime and a removal flag.
 * RemoveClone, RemoveAllClone and RemoveAll destroy the tracked objects and empty the lists.
 */
using UnityEngine;
using System.Collections;

public class CFxManager : MonoBehaviour
{
    /// <summary>
    /// Every member has an explicit number, so inserting a new member does not shift the values of
    /// the others.
    /// </summary>
    public enum eFx
    {
        fx_gm_levelup=100,
        fx_gm_card_appear_frame=101,
        fx_gm_skill_use_start=102,
        fx_gm_boss_start=103,
        fx_gm_besi_start=104,
        fx_gm_ban_start=105,
        fx_gm_ghost_start_text=106,

        fx_actskill_attack_02 = 210,
        fx_actskill_attack_03 = 211,
        fx_actskill_attack_04 = 212,
        fx_actskill_attack_05 = 213,

        fx_attack_1 = 220,
        fx_attack_2 = 230,
        fx_attack_3 = 240,
        fx_attack_normal = 300,
        fx_attack_fire_01 = 301,
        fx_attack_ice_01 = 304,
        fx_attack_wind_01 = 307,
        fx_heal_01 = 316,

        gm_skill_01 = 400,
        gm_skill_02 = 401,
        gm_skill_03 = 402,
        gm_skill_04 = 403,

        gm_invade_state_critical = 500,
        gm_invade_state_invincibility = 501,
        gm_invade_state_poisoning = 502,
        gm_invade_state_decoding = 503,
        gm_invade_state_healing = 504,
        gm_invade_state_disarray = 505,
        gm_invade_state_miss = 506,
        gm_invade_state_resurrection = 507,
        gm_invade_state_stun = 508,
        gm_invade_state_turndelay = 509,

        fx_gm = 700,
        fx_resist=800,

        movie_gm_intro = 1000,
        movie_gm_cast = 1001,
        movie_gm_compose=1002,
        fx_cutin_ghost = 1003,
    };

    private GameObject kRoot;
    /// <summary>
    /// Templates cached by source id. Entries stay until RemoveAll.
    /// </summary>
    private ArrayList SourceArray = new ArrayList();
    /// <summary>
    /// Every spawned effect copy, whether it was made from a template or loaded by path.
    /// RemoveAllClone destroys them all.
    /// </summary>
    private ArrayList CloneArray = new ArrayList();
    
    // static singleton instance
    private static CFxManager s_Instance = null;
    
    // static instance property
    public static CFxManager Instance
    {
        // here you will get an instance fo this class
        get
        {
            // if instance reference is null,
            // get the reference, the instance of this class
            if (s_Instance == null)
            {
                // Found lazily on first access if Awake has not run yet. It stays null if no
                // CFxManager is in the scene.
                s_Instance = FindObjectOfType(typeof(CFxManager)) as CFxManager;
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// A second instance logs an error and returns early. The static reference keeps pointing at
    /// the first instance, and only that one is marked to survive scene loads.
    /// </summary>
    void Awake()
    {
        // if the instance reference is not null and
        // this instance is different from the one that reference points to
        if (s_Instance != null && s_Instance != this)
        {
            // show an error in the console
            Debug.LogError("Cannot have two instances of CFxManager.");
            return;
        }
        // this instance is the one and only instance so
        // initialize the static instance reference
        s_Instance = this;
        // Turn on to make this gameObject not to be destroyed when reload
        // level.
        DontDestroyOnLoad(this);
    }

	// Use this for initialization
	void Start () 
    {
		
	} 

    public void LoadFieldSource()
    {
    }

    private GameObject AddSource(int iSourceId)
    {
        GameObject kObject;
        // The prefab path is fixed, so every source id loads the same template. Only the id stored
        // in CFxInfo tells the cached sources apart.
        string szPrefab = "fx/testfx";
        kObject = (GameObject)Object.Instantiate(Resources.Load(szPrefab, typeof(GameObject)));
        if (kObject == null)
        {
            Debug.Log("ERROR: Fx AddSource Load Failed: "+szPrefab);
            return null;
        }
        kObject.transform.parent = GameObject.Find("01_panel").transform;
        kObject.transform.localPosition = new Vector3(0, 800, 0);
        kObject.transform.localScale = new Vector3(1, 1, 1);

        // Makes sure a CFxInfo exists, because GetSource reads it from the template and every copy
        // of the template inherits it.
        CFxInfo kInfo = (CFxInfo)kObject.GetComponent("CFxInfo");
        if (kInfo == null)
        {
            kInfo = kObject.AddComponent<CFxInfo>();
        }
        kInfo.iID = kObject.GetInstanceID();
        kInfo.iSourceId = iSourceId;

        SourceArray.Add(kObject);
        return kObject;
    }

    /// <summary>
    /// A linear scan that returns the first template with a matching source id. Null entries are
    /// skipped, and Unity reports templates destroyed elsewhere as null.
    /// </summary>
    private GameObject GetSource(int iSourceId)
    {
        foreach (GameObject kSource in SourceArray)
        {
            if (kSource != null)
            {
                CFxInfo kSourceInfo = (CFxInfo)kSource.GetComponent("CFxInfo");
                if (kSourceInfo.iSourceId == iSourceId)
                {
                    return kSource;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Reuses the cached template, or creates one on first use, then copies it. Copying duplicates
    /// the template's CFxInfo, so the id fields are rewritten for the copy.
    /// </summary>
    private GameObject AddClone(int iSourceId, Vector3 pos)
    {
        GameObject kSource = GetSource(iSourceId);
        if (kSource == null)
        {
            kSource = AddSource(iSourceId);
        }
        
        if (kSource != null)
        {
            GameObject kGo = GameObject.Instantiate(kSource);
            CFxInfo kInfo = (CFxInfo)kGo.GetComponent("CFxInfo");
            kInfo.iID = kGo.GetInstanceID();
            kInfo.iSourceId = iSourceId;
            // bRemove starts false. PlayFx turns it on only for a nonzero lifetime.
            kInfo.bRemove = false;
            kGo.transform.position = pos;
            
            CloneArray.Add(kGo);

            return kGo;
        }
        
        return null;
    }

    /// <summary>
    /// Path-based variant that bypasses the template cache: the prefab is loaded and instantiated
    /// on every call and parented under panel_1.
    /// </summary>
    private GameObject AddClone(string szPrefab, Vector3 pos)
    {
        GameObject kGo = (GameObject)Object.Instantiate(Resources.Load(szPrefab, typeof(GameObject)));
        kGo.transform.parent = GameObject.Find("panel_1").transform;
        CFxInfo kInfo = (CFxInfo)kGo.GetComponent("CFxInfo");
        if (kInfo == null)
        {
            kInfo = kGo.AddComponent<CFxInfo>();
        }
        kInfo.iID = kGo.GetInstanceID();
        // Source id 0 marks a clone that has no cached template behind it.
        kInfo.iSourceId = 0;
        kInfo.bRemove = false;
        kGo.transform.position = pos;

        CloneArray.Add(kGo);

        return kGo;
    }

    /// <summary>
    /// Returns the id stored in CFxInfo at spawn time, which is the object's own GetInstanceID.
    /// </summary>
    private int GetID(GameObject fxGO)
    {
        CFxInfo kInfo = (CFxInfo)fxGO.GetComponent("CFxInfo");
        return kInfo.iID;
        
    }

    /// <summary>
    /// Drops the object from CloneArray before destroying it. Templates in SourceArray are left
    /// alone.
    /// </summary>
    public void RemoveClone(GameObject fxGO)
    {
        CloneArray.Remove(fxGO);
        Destroy(fxGO);        
    }

    public void RemoveAllClone()
    {
        foreach (GameObject kObject in CloneArray)
        {
            Destroy(kObject);
        }
        // Unity defers Destroy until the end of the frame, so clearing the list right away only
        // drops the references.
        CloneArray.Clear();
    }

    public void RemoveAll()
    {
        // Clones are destroyed first, then the cached templates. After this, the next id-based
        // play loads a fresh template.
        RemoveAllClone();
        
        foreach (GameObject kObject in SourceArray)
        {
            Destroy(kObject);
        }
        SourceArray.Clear();
        
    }

    public void PlayMovie(string szPrefab)
    {
        // Plays a full-screen movie over a black background, and any input cancels it. The
        // argument is passed straight through as the movie path.
        Handheld.PlayFullScreenMovie(szPrefab, Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    public GameObject PlayFx(string szPrefab, Vector3 pos, float _lifetime)
    {
        GameObject kObject;
        kObject = AddClone(szPrefab,pos);
        if (kObject == null)
        {
            return null;
        }
        CFxInfo kFxInfo = (CFxInfo)kObject.GetComponent("CFxInfo");
        kFxInfo.fTime_fx_remove = _lifetime;
        // A lifetime of 0 leaves bRemove false, so the clone stays until it is removed explicitly.
        // Any other value, negative ones included, sets the flag.
        if (_lifetime != 0)
        {
            kFxInfo.bRemove = true;
        }
        return kObject;
        
    }

    /// <summary>
    /// Same lifetime handling as the path overload, but the clone comes from the cached template
    /// for iSourceId.
    /// </summary>
    public GameObject PlayFx(int iSourceId, Vector3 pos, float _lifetime, int _winding)
    {
        GameObject kObject;
        kObject = AddClone(iSourceId, pos);
        if (kObject == null)
        {
            return null;
        }
        CFxInfo kFxInfo = (CFxInfo)kObject.GetComponent("CFxInfo");
        kFxInfo.fTime_fx_remove = _lifetime;
        if (_lifetime != 0)
        {
            kFxInfo.bRemove = true;
        }
        return kObject;
    }

    public GameObject PlayFx_invade(int iSourceId, Vector3 pos, float _lifetime)
    {
        GameObject kObject;
        // Plays through the id path, then re-parents the clone under 01_panel. Setting the parent
        // keeps the world position set by AddClone; the local scale is then reset to 1.
        kObject = PlayFx(iSourceId, pos,_lifetime, 0);
        kObject.transform.parent = GameObject.Find("01_panel").transform;
        kObject.transform.localScale = new Vector3(1, 1, 1);
        return kObject;
    }

    public GameObject PlayFx(int iSourceId, Vector3 pos, float _lifetime)
    {
        // Convenience overload that passes 0 for _winding.
        return PlayFx(iSourceId, pos,_lifetime, 0);
    }

}
