// Stand-in for NGUI's event side (UICamera, UIEventListener, NGUITools): the host sends a click,
// press or drop to an object as NGUI's camera would, and the listener's delegates run.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public int eventReceiverMask = -1;

	static readonly System.Collections.Generic.List<UICamera> list = new System.Collections.Generic.List<UICamera>();
	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>Host side: sends an NGUI event (OnClick, OnPress, OnDrop) to an active object, unless a camera blocks input.</summary>
	public static bool Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy)
			return false;
		foreach (UICamera cam in list)
			if (cam != null && cam.eventReceiverMask == 0)
				return false;
		go.SendMessage(funcName, obj);
		return true;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public ObjectDelegate onDrop;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static Camera FindCameraForLayer(int layer) { return Camera.main; }
}
