using UnityEngine;

/// <summary>
/// Time-based colour and scale effects on the NGUI widgets of this object and its children (a
/// portrait, or a whole cut-in). Each effect runs in Update and, when it is over, does what its
/// EffectControl_End says.
/// </summary>
public class EffectControl : MonoBehaviour
{
	Vector3 vOrgPos;
	Vector3 vOrgScale;

	// fade
	bool bFade = false;
	float fFadeTime = 0;
	float fFadeCur = 0;
	Color kFadeFrom;
	Color kFadeTo;
	EffectControl_End eFadeEnd;
	int iFadeMode = 2;

	// scale
	bool bScale = false;
	float fScaleTime = 0;
	float fScaleCur = 0;
	float fScaleFrom = 1;
	float fScaleTo = 1;
	EffectControl_End eScaleEnd;

	// flick
	bool bFlick = false;
	float fFlickInterval = 0;
	float fFlickDuration = 0;
	float fFlickCur = 0;
	float fFlickSwitch = 0;
	bool bFlickSecond = false;
	Color kFlickA;
	Color kFlickB;

	void Awake()
	{
		vOrgPos = transform.localPosition;
		vOrgScale = transform.localScale;
	}

	/// <summary>
	/// Colour from _from to _to in _time seconds. _mode 0 changes only the rgb, 1 only the alpha,
	/// 2 both.
	/// </summary>
	public void Fade(float _time, Color _from, Color _to, EffectControl_End _end, int _mode)
	{
		bFlick = false;
		fFadeTime = _time;
		fFadeCur = 0;
		kFadeFrom = _from;
		kFadeTo = _to;
		eFadeEnd = _end;
		iFadeMode = _mode;
		bFade = true;
		ApplyFade(0);
	}

	/// <summary>
	/// Uniform scale from _from to _to in _time seconds.
	/// </summary>
	public void Scale(float _time, float _from, float _to, EffectControl_End _end)
	{
		fScaleTime = _time;
		fScaleCur = 0;
		fScaleFrom = _from;
		fScaleTo = _to;
		eScaleEnd = _end;
		bScale = true;
		transform.localScale = Vector3.one * _from;
	}

	/// <summary>
	/// Switches between _a and _b every _interval seconds for _duration seconds, then stays on _a.
	/// </summary>
	public void Flick(float _interval, float _duration, Color _a, Color _b)
	{
		bFade = false;
		fFlickInterval = _interval;
		fFlickDuration = _duration;
		fFlickCur = 0;
		fFlickSwitch = 0;
		kFlickA = _a;
		kFlickB = _b;
		bFlickSecond = false;
		bFlick = true;
		SetWidgetColor(_a, 2);
	}

	public void FlickOff(Color _color)
	{
		bFlick = false;
		SetWidgetColor(_color, 2);
	}

	// 즉시 색상 변경 (a running fade or flick is stopped)
	public void SetColor(Color _color)
	{
		bFade = false;
		bFlick = false;
		SetWidgetColor(_color, 2);
	}

	void Update()
	{
		float fDelta = Time.deltaTime;

		if (bFade)
		{
			fFadeCur += fDelta;
			if (fFadeCur >= fFadeTime)
			{
				bFade = false;
				ApplyFade(1);
				EndEffect(eFadeEnd);
			}
			else
			{
				ApplyFade(fFadeCur / fFadeTime);
			}
		}

		if (bScale)
		{
			fScaleCur += fDelta;
			if (fScaleCur >= fScaleTime)
			{
				bScale = false;
				transform.localScale = Vector3.one * fScaleTo;
				EndEffect(eScaleEnd);
			}
			else
			{
				transform.localScale = Vector3.one * Mathf.Lerp(fScaleFrom, fScaleTo, fScaleCur / fScaleTime);
			}
		}

		if (bFlick)
		{
			fFlickCur += fDelta;
			fFlickSwitch += fDelta;
			if (fFlickCur >= fFlickDuration)
			{
				bFlick = false;
				SetWidgetColor(kFlickA, 2);
			}
			else if (fFlickSwitch >= fFlickInterval)
			{
				fFlickSwitch = 0;
				bFlickSecond = !bFlickSecond;
				SetWidgetColor(bFlickSecond ? kFlickB : kFlickA, 2);
			}
		}
	}

	void ApplyFade(float _rate)
	{
		if (fFadeTime <= 0)
			_rate = 1;
		SetWidgetColor(Color.Lerp(kFadeFrom, kFadeTo, _rate), iFadeMode);
	}

	void SetWidgetColor(Color _color, int _mode)
	{
		foreach (UIWidget kWidget in gameObject.GetComponentsInChildren<UIWidget>(true))
		{
			Color kColor = kWidget.color;
			if (_mode != 1)
			{
				kColor.r = _color.r;
				kColor.g = _color.g;
				kColor.b = _color.b;
			}
			if (_mode != 0)
			{
				kColor.a = _color.a;
			}
			kWidget.color = kColor;
		}
	}

	void EndEffect(EffectControl_End _end)
	{
		switch (_end)
		{
		case EffectControl_End.Do_Nothing:
			break;
		case EffectControl_End.Pos_org:
			transform.localPosition = vOrgPos;
			break;
		case EffectControl_End.Scale_org:
			transform.localScale = vOrgScale;
			break;
		case EffectControl_End.Destroy:
			Destroy(gameObject);
			break;
		}
	}
}
