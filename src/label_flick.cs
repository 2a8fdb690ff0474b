/*
 * Pulses the widget's alpha, fading by speed each frame down to the alpha floor, then rising back
 * to 1.
 */
using UnityEngine;

public class label_flick : MonoBehaviour {

	private UIWidget myWidget;
	
	private bool flick;
	
	public bool flick_control = true;

	public float speed = .03f; 
	
	public float alpha = .1f;
	
	// Use this for initialization
	void Start () {
	
		myWidget = this.gameObject.GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(myWidget.alpha > alpha && flick && flick_control)
		{
			myWidget.alpha = myWidget.alpha -speed;
			
		}else
		{
			// Reaching the floor, or turning flick_control off, switches to brightening.
			flick = false;
		}
		
		if(!flick)
		{
			if(myWidget.alpha != 1)
			{
				myWidget.alpha = myWidget.alpha + speed;
			}else
			{
				flick = true;
			}
			
		}
		
	}

}
