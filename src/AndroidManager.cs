using UnityEngine;

/// <summary>
/// The Android store object of the first scene. CGameManager only looks it up (kGStore).
/// </summary>
public class AndroidManager : MonoBehaviour {
}
