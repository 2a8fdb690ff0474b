using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component does nothing at runtime.
/// </summary>
public class Study_02 : MonoBehaviour {

	private int[] kArray_value;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
