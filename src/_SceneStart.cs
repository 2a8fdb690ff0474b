using UnityEngine;

/// <summary>
/// Every lifecycle method is empty, so this component does nothing at runtime.
/// </summary>
public class _SceneStart : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}	
}
