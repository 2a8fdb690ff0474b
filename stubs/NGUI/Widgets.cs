// Stand-in for NGUI's widgets (UIWidget, UILabel, UIBasicSprite, UISprite, UITexture, UIProgressBar,
// UIGrid, UIScrollView, UICenterOnChild): they keep what the game sets; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>As in NGUI, only the widgets that draw a texture take one.</summary>
	public virtual Texture mainTexture
	{
		get { return null; }
		set { throw new System.NotImplementedException(GetType() + " has no mainTexture setter"); }
	}

	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName = string.Empty;
}

public class UITexture : UIBasicSprite
{
	Texture mTexture;
	public override Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}

public class UIProgressBar : MonoBehaviour
{
	Transform mThumb;

	/// <summary>Set by the scene; on a placeholder bar, a blank child stands for it.</summary>
	public Transform thumb
	{
		get
		{
			if (mThumb == null && gameObject.m_placeholder)
				mThumb = transform.Find("thumb");
			return mThumb;
		}
		set { mThumb = value; }
	}
	float mValue = 1f;
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIGrid : MonoBehaviour
{
	/// <summary>The children that are still there, in order.</summary>
	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform)
			list.Add(t);
		return list;
	}
	public Transform GetChild(int index) { return GetChildList()[index]; }
}

public class UIScrollView : MonoBehaviour { }

public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target) { }
}
