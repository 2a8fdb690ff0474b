/*
 * Defines a plain enumeration of four values: Do_Nothing, Pos_org, Scale_org and Destroy.
 */
using UnityEngine;

public enum EffectControl_End
{
    Do_Nothing,
    Pos_org,
    Scale_org,
    Destroy

}
