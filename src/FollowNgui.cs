/*
 * Moves this object each frame to an offset from a parent transform. The offset is scaled by the
 * parent's scale, and z is forced to 0. Nothing moves until both a parent and a world camera have
 * been set.
 */
using UnityEngine;

public class FollowNgui : MonoBehaviour {

	public GameObject kGo;
	public Transform kTr; 
	public Transform parent; 

	public float point_x;
	public float point_y;

	public Camera worldCam;
	public void SetParent(Transform tr)
	{
		parent = tr;
	}

	public void SetWorldCam(GameObject kGo)
	{
		worldCam = kGo.GetComponent<Camera>();
	}
	void Awake () {
		kTr = transform;
		kGo = gameObject;

		
	}


	void Update()
	{
		if (parent != null && worldCam != null)
		{
			Camera myCam = NGUITools.FindCameraForLayer(kGo.layer);
	
			Vector3 targetpoint = parent.position;

			targetpoint.x = targetpoint.x + (point_x * parent.localScale.x);
			targetpoint.y = targetpoint.y + (point_y * parent.localScale.y);

			targetpoint.z = 0;
		
			kTr.position = targetpoint;
		}

	}
	
}
