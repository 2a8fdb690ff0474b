/*
 * Unity component with two public integer fields and an empty Start.
 */
using UnityEngine;

public class Study_03 : MonoBehaviour {
	
	public int iMax;
	public int iArrayLenth;

	void Start () 
	{
	}
}
