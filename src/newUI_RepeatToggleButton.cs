/*
 * Draws a sound or music on/off button in four looks, from the global status and whether the
 * button is held. The event callbacks pressed and notpressed only set the held flag; Start shows
 * the idle look, and Update picks one image every frame. The status itself is only read here, so a
 * change made elsewhere appears on the next frame.
 */
using UnityEngine;
using UnityEngine.EventSystems; 
using UnityEngine.UI;


public class newUI_RepeatToggleButton : MonoBehaviour {

	public Image imagenON_pressed;
	public Image imagenON_NOTpressed;
	public Image imagenOFF_pressed;
	public Image imagenOFF_NOTpressed;
	bool buttonHeld;
	/// <summary>
	/// True makes the button follow GameManager.Sonido_Status; false makes it follow
	/// GameManager.Musica_Status.
	/// </summary>
	public bool soySonido = true;
	
	public void pressed(BaseEventData eventData)
	{
		buttonHeld = true;
	}	
	
	public void notpressed(BaseEventData eventData)
	{
		buttonHeld = false;
	}
	
	/// <summary>
	/// Shows the not-pressed image for the current status before any input arrives, so the button
	/// looks right on its first frame.
	/// </summary>
	void Start()
	{
		
		if (soySonido)
		{
			if (GameManager.Sonido_Status)
			{
                imagenOFF_NOTpressed.enabled = false;
                imagenOFF_pressed.enabled = false;
                imagenON_NOTpressed.enabled = true;
                imagenON_pressed.enabled = false;
			} else
			{
                imagenOFF_NOTpressed.enabled = true;
                imagenOFF_pressed.enabled = false;
                imagenON_NOTpressed.enabled = false;
                imagenON_pressed.enabled = false;
			}
		} else
		{
			if (GameManager.Musica_Status)
			{
                imagenOFF_NOTpressed.enabled = false;
                imagenOFF_pressed.enabled = false;
                imagenON_NOTpressed.enabled = true;
                imagenON_pressed.enabled = false;
			} else
			{
                imagenOFF_NOTpressed.enabled = true;
                imagenOFF_pressed.enabled = false;
                imagenON_NOTpressed.enabled = false;
                imagenON_pressed.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Every branch enables exactly one of the four images: held and on shows ON_pressed, held and
	/// off shows OFF_pressed, not held and on shows ON_NOTpressed, and not held and off shows
	/// OFF_NOTpressed. For example, releasing the music button while Musica_Status is false
	/// switches from OFF_pressed to OFF_NOTpressed on the next frame.
	/// </summary>
	void Update () {
		if (buttonHeld)
		{
			//CLICK ACTIVADO
			if(soySonido)
			{
				if (GameManager.Sonido_Status)
				{
                    imagenOFF_NOTpressed.enabled = false;
                    imagenOFF_pressed.enabled = false;
                    imagenON_NOTpressed.enabled = false;
                    imagenON_pressed.enabled = true;
				} else
				{
                    imagenOFF_NOTpressed.enabled = false;
                    imagenOFF_pressed.enabled = true;
                    imagenON_NOTpressed.enabled = false;
                    imagenON_pressed.enabled = false;
				}
			} else {
				if (GameManager.Musica_Status)
				{
                    imagenOFF_NOTpressed.enabled = false;
                    imagenOFF_pressed.enabled = false;
                    imagenON_NOTpressed.enabled = false;
                    imagenON_pressed.enabled = true;
				} else
				{
					imagenOFF_NOTpressed.enabled = false;
					imagenOFF_pressed.enabled = true;
					imagenON_NOTpressed.enabled = false;
					imagenON_pressed.enabled = false;					
				}
			}
		} else{
			//CLICK NO ACTIVADO
			if(soySonido)
			{
				if (GameManager.Sonido_Status)
				{
                    imagenOFF_NOTpressed.enabled = false;
                    imagenOFF_pressed.enabled = false;
                    imagenON_NOTpressed.enabled = true;
                    imagenON_pressed.enabled = false;
				} else
				{
                    imagenOFF_NOTpressed.enabled = true;
                    imagenOFF_pressed.enabled = false;
                    imagenON_NOTpressed.enabled = false;
                    imagenON_pressed.enabled = false;
				}
			} else {
				if (GameManager.Musica_Status)
				{
                    imagenOFF_NOTpressed.enabled = false;
                    imagenOFF_pressed.enabled = false;
                    imagenON_NOTpressed.enabled = true;
                    imagenON_pressed.enabled = false;
				} else
				{
                    imagenOFF_NOTpressed.enabled = true;
                    imagenOFF_pressed.enabled = false;
                    imagenON_NOTpressed.enabled = false;
                    imagenON_pressed.enabled = false;
				}
			}		
		}
	}	
}
