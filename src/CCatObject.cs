using UnityEngine;

/// <summary>
/// Links a scene object (a cat's collider or a face card) to the CatSlot it shows.
/// </summary>
public class CCatObject : MonoBehaviour {
	CatSlot kCat;

	public void SetCatSlot(CatSlot _kCat) {
		kCat = _kCat;
	}

	public CatSlot GetCatSlot() {
		return kCat;
	}
}
