/*
 * Tracks whether its button is held: pressed sets the flag and notpressed clears it, both taking
 * event-system data from the UI.
 */
using UnityEngine;
using UnityEngine.EventSystems; 
using UnityEngine.UI;


public class newUI_CloseButton : MonoBehaviour {

	public AudioClip botonClip;
	
	bool closeFlag;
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
		Debug.Log("START");
	}
	
	void Update () {
	}	
}
