using UnityEngine;

/// <summary>
/// Screen fader on the CGameManager object. fAlpha is the cover over the screen (1 = black) and
/// moves each frame in the direction given to BeginFade.
/// </summary>
public class Fading : MonoBehaviour {
	public float fFadeSpeed = 0.8f;		// 초당 알파 변화량
	public float fAlpha = 1.0f;

	int iFadeDir = -1;					// -1 = fade in (black -> clear), 1 = fade out

	void Update() {
		fAlpha += iFadeDir * fFadeSpeed * Time.deltaTime;
		if(fAlpha < 0.0f) fAlpha = 0.0f;
		if(fAlpha > 1.0f) fAlpha = 1.0f;
	}

	// Returns the speed, so a caller can wait 1 / speed seconds for the fade to end.
	public float BeginFade(int _direction) {
		iFadeDir = _direction;
		return fFadeSpeed;
	}
}
