using UnityEngine;
using UnityEngine.UI;

public class Descargandotext : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
        // Any system language other than Spanish falls back to English.
        string idioma = Application.systemLanguage.ToString();
        
        if (idioma == "Spanish")
        {
            GetComponent<Text>().text = "Descargando contenidos...";   
        }
        else
        {
            GetComponent<Text>().text = "Downloading contents...";
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
