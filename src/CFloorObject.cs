using UnityEngine;

/// <summary>
/// A floor of a room view. It keeps the floor number (1-based) for touch drops and shows it on
/// the floor's sign.
/// </summary>
public class CFloorObject : MonoBehaviour {
	public GameObject kSign;		// 층 표지판
	public UILabel text_floor;		// 층 번호

	int iFloor = 0;

	void Awake() {
		BindSign();
	}

	// Scenes that did not bind them get the children sign and sign/text_floor. The callers set the
	// floor first, so this also runs for a floor whose object was never active.
	void BindSign() {
		if(kSign == null)
			kSign = transform.FindChild("sign").gameObject;
		if(text_floor == null)
			text_floor = kSign.transform.FindChild("text_floor").GetComponent<UILabel>();
	}

	public void SetFloor(int _floor) {
		BindSign();
		iFloor = _floor;
	}

	public int GetFloor() {
		return iFloor;
	}

	public void SignActive(bool _active) {
		BindSign();
		kSign.SetActive(_active);
	}
}
