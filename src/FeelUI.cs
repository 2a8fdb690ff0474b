/*
 * Shows a floating bubble over a cat object and handles taps on its three child images. The bubble
 * sits at an offset from a parent transform, and the offset is scaled by the parent's scale.
 * SetParent and DisplayGet turn the bubble on. Each frame, Update hides it when the parent is
 * inactive or the slot's iHappyCount is not above zero; otherwise it shows only the happy image.
 * Tapping the happy image rewards the player through the main scene and calls the parent's
 * cCatController. It then resets the slot's HP and happy state, so the next Update hides the
 * bubble.
 */
using UnityEngine;

public class FeelUI : MonoBehaviour {

	private GameObject kGo;
	private Transform kTr;
	public Transform parent; 

	private GameObject img_event;
	private GameObject img_ad;
	private GameObject img_happy;

	private CatSlot kCat;
	
	public float point_x;
	public float point_y;
	public float point_z;

	public void SetCatSlot(CatSlot kCat)
	{
		this.kCat = kCat;
	}
	public void SetParent(Transform tr)
	{
		// Reusing the current parent only re-activates a hidden bubble, while a new parent is
		// stored and the bubble is always activated.
		if (tr == parent)
		{
			if (gameObject.activeSelf == false)
			{
				gameObject.SetActive(true);
			}
		}
		else
		{
			parent = tr;

			gameObject.SetActive(true);
		}
	}

	void Awake()
	{
		kTr = transform;
		kGo = gameObject;

		img_event = kTr.FindChild("img_event").gameObject;
		// The ad image is looked up under the child name "img_add", not "img_ad".
		img_ad = kTr.FindChild("img_add").gameObject;
		img_happy = kTr.FindChild("img_happy").gameObject;
	}

	public void TouchEvent(GameObject obj)
	{
		if (obj == img_event)
		{
			Ivoke_img_event(obj);
		}
		else if (obj == img_ad)
		{
			Ivoke_img_ad(obj);
		}
		else if (obj == img_happy)
		{
			Ivoke_img_happy(obj);
		}

	}
	void Ivoke_img_ad(GameObject kGo)
	{
		CGameManager.Instance.GetMainCS().SetRefreshPopup(kCat);
	}
	void Ivoke_img_event(GameObject kGo)
	{
		print(kGo);
	}
	void Ivoke_img_happy(GameObject kGo)
	{
		// This tap handler needs both kCat and parent to be set; the parent must carry a
		// cCatController.
		CGameManager.Instance.GetMainCS().GetMaterial_CatTouchEvent(kCat);

		parent.GetComponent<cCatController>().CatTouchEvent();

		kCat.iHp_Cur = kCat.iMax_Hp;
		kCat.sHappyCoolTime = string.Empty;
		kCat.iHappyCount = 0;
	}

	public void ActiveOff()
	{
		gameObject.SetActive(false);
	}

	public void DisplayGet()
	{
		if (parent != null)
		{
			if (kCat != null)
			{
				// A slot with iStopCount above zero is never shown here, even if it still has a
				// happy count.
				if (kCat.iStopCount > 0)
				{
					return;
				}

				if (kCat.iHappyCount > 0)
				{
					gameObject.SetActive(true);
				}
			}
			
		}
	}

	void Update()
	{
		if (parent != null)
		{
			if (parent.gameObject.activeSelf == false)
			{
				kGo.SetActive(false);
				return;
			}

			if (kCat != null)
			{
				if (kCat.iHappyCount > 0)
				{
					img_ad.SetActive(false);
					img_event.SetActive(false);
					img_happy.SetActive(true);
				}
				else
				{
					kGo.SetActive(false);
				}
			}


			Vector3 targetpoint = new Vector3();

			// The offset scales with the parent. For example, point_x 0.5 with parent scale x 2
			// places the bubble 1 unit right of the parent. Depth uses point_z unscaled.
			targetpoint.x = parent.position.x + (point_x * parent.localScale.x);
			targetpoint.y = parent.position.y + (point_y * parent.localScale.y);
			targetpoint.z = parent.position.z + point_z;
			kTr.position = targetpoint;
		}
	}
}
