/*
 * Tracks whether any joystick is connected, using Input.GetJoystickNames, and logs the result. A
 * coroutine started in Start polls once per second and flips Control_Conectado both ways, logging
 * each transition. Update logs every name each frame while connected, or polls again while not.
 * Both paths overwrite the shared controllers array.
 */
using UnityEngine;
using System.Collections;

public class IOSSticks : MonoBehaviour {

    private string[] controllers;
    private bool Control_Conectado;

    void Awake () {
	
	}

    // Use this for initialization
    void Start() {
        Debug.Log("Start ");
        StartCoroutine(CheckForControllers());

        controllers = Input.GetJoystickNames();
        if (controllers.Length > 0)
        {
            Control_Conectado = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Control_Conectado)
        {
            for (int i = 0; i < controllers.Length; i++)
            {
                Debug.Log("GamePAd nombre: " + controllers[i]);
            }
        }
        else
        {
            Debug.Log("No pads.....");

            controllers = Input.GetJoystickNames();
            if (controllers.Length > 0)
            {
                Control_Conectado = true;
            }
        }
    }

    /// <summary>
    /// Runs for as long as Unity keeps the coroutine alive. It is the only place Control_Conectado
    /// returns to false when every pad disappears.
    /// </summary>
    IEnumerator CheckForControllers()
    {
        while (true)
        {
            controllers = Input.GetJoystickNames();
            if (!Control_Conectado && controllers.Length > 0)
            {
                Control_Conectado = true;
                Debug.Log("Control Conectado");
            }
            else if (Control_Conectado && controllers.Length == 0)
            {
                Control_Conectado = false;
                Debug.Log("No hay Controles");
            }
            yield return new WaitForSeconds(1);
        }
    }

}
