/*
 * Shows imagenON while the UI button is held and imagenOFF otherwise; pressed and notpressed set
 * the held flag from event callbacks, and Update reapplies the matching pair of images every
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems; 
using UnityEngine.UI;


public class newUI_RepeatButton : MonoBehaviour {
	
	public Image imagenON;
	public Image imagenOFF;
	bool buttonHeld;
	
	public void pressed(BaseEventData eventData)
	{
		buttonHeld = true;
	}	
	
	public void notpressed(BaseEventData eventData)
	{
		buttonHeld = false;
	}
	
	void Start()
	{
		imagenON.enabled = false;
		imagenOFF.enabled = true;
	}
	
	void Update () {
		if (buttonHeld)
		{
			imagenON.enabled = true;
			imagenOFF.enabled = false;
		}else{
			imagenON.enabled = false;
			imagenOFF.enabled = true;				
		}
	}	
	
	
}
