/*
 * Caches the first direct child Renderer found in Awake and hands it out through GetRender. It
 * stays null when no child has one.
 */
using UnityEngine;

/// <summary>
/// 액션스킬이나 스킬 이펙트 
/// </summary>

public class CPrefabObject : MonoBehaviour
{
    public Renderer kRender;

    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            kRender = transform.GetChild(i).GetComponent<Renderer>();
            if (kRender != null)
            {
                break;
            }
        }
    }

    public Renderer GetRender()
    {
        return kRender;
    }
}
