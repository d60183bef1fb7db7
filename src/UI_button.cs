using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Boton en pantalla de freno, derecha o izquierda: mientras se mantiene pulsado pone a true el
/// flag de carManager que nombra boton ("frena", "derecha" o "izquierda"). Se conecta a los
/// eventos pointer-down y pointer-up de un EventTrigger, como newUI_RepeatButton.
/// </summary>
public class UI_button : MonoBehaviour
{
	public string boton;
	carManager carMan;

	void Start ()
	{
		carMan = GameObject.Find("CarManager").GetComponent<carManager>();
	}

	public void pressed(BaseEventData eventData)
	{
		Pulsa(true);
	}

	public void notpressed(BaseEventData eventData)
	{
		Pulsa(false);
	}

	void Pulsa(bool estado)
	{
		switch (boton)
		{
			case "frena": carMan.frena = estado; break;
			case "derecha": carMan.derecha = estado; break;
			case "izquierda": carMan.izquierda = estado; break;
		}
	}
}
