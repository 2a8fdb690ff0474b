/*
 * Scene component holding a comic count and unlock thresholds, reached through a static accessor
 * that caches the first instance it finds.
 */
using UnityEngine;

public class mComicState : MonoBehaviour
{
    private static mComicState s_instance = null;

    public static mComicState Instance
    {
        get
        {
            // The scene is searched again on each access until an instance exists.
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(mComicState)) as mComicState;
            }
            return s_instance;
        }
    }
    public int iComic_max;
    public int[] unlock_num;

}
