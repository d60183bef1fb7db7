/*
 * Credits window: Start sets the localized title, and CerrarVentana plays the back sound, hides
 * the window and re-enables the configuracion canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Creditos : MonoBehaviour
{
    public Canvas configuracion;
    
    void Start()
    {
        transform.Find("BackgroundBlack/TextTitulo").GetComponent<Text>().text = IdiomaManager.Idioma["Creditos"];
    }

    public void CerrarVentana()
    {
        AudioManager.AudioM.PlayAudio("Back", 1, 1);
        gameObject.SetActive(false);
        configuracion.enabled = true;
    }
}
