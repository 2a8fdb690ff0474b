/*
 * Per-clip record carried by every sound object. Once a clip is flagged for removal, each frame
 * drains DeathTime, and at zero the object goes to the sound manager for destruction.
 */
using UnityEngine;

public class CSndInfo : MonoBehaviour 
{
    // ID
    public int iID;
    // 源ID
	public int iSourceId;
    // 循环
    public bool bLoop;
    // 移除标志
    public bool bRemove;
    // 死亡延迟
    public float DeathTime;
    // 声音长度
    public float audiolength;

#region CSndInfo - Unity Function        // 2013.10.08 直接继承unity的方法

    void Awake()
    {

    }

    void Update()
    {
        if (bRemove)
        {
            DeathTime -= Time.deltaTime;
            if (DeathTime <= 0.0f)
            {
                CSndManager.instance.RemoveClone(gameObject);
            }
        }
    }
    #endregion
}
