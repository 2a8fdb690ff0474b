using UnityEngine;

public class CFxInfo : MonoBehaviour 
{
    // ID
    public int iID;
    // 源ID (0 = prefab path)
    public int iSourceId;
    // 移除标志
    public bool bRemove;
    // 移除延迟
    public float fTime_fx_remove;

    void Update()
    {
        // Timed fx count fTime_fx_remove down and remove themselves at zero. A lifetime of 0 never
        // sets bRemove, so those stay until removed explicitly.
        if (bRemove)
        {
            fTime_fx_remove -= Time.deltaTime;
            if (fTime_fx_remove <= 0.0f)
            {
                bRemove = false;
                CFxManager.Instance.RemoveClone(gameObject);
            }
        }
    }
}
