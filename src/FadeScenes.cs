/*
 * Runs a full-screen fade overlay that covers the screen and then changes scene by keyword. fadein
 * stores the keyword, shows the canvas and sets the Animator's "Fade" flag. Update then checks the
 * CanvasGroup alpha every frame: at 1 it calls NextLevel, and at 0 it hides the canvas. In
 * tutorial races Start hides the canvas at once. In other races Start clears "Fade" so the overlay
 * fades out.
 */
using UnityEngine;

public class FadeScenes : MonoBehaviour {

	public static FadeScenes FadeScenesscript;

	private string stringLevel;

	void Awake ()
	{
		FadeScenesscript = this;
	}

	void Start()
	{
		if (GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto1 && GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto2 && GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto3) {
			GetComponent<Animator> ().SetBool ("Fade", false);
		} else {
			GetComponent<Canvas> ().enabled = false;
		}
	}

	void Update () 
	{
		if (GetComponent<CanvasGroup> ().alpha == 1) {
			NextLevel(stringLevel);
		} 

		if (GetComponent<CanvasGroup> ().alpha == 0) {
			GetComponent<Canvas> ().enabled = false;
		}
	}

	public void fadein(string level)
	{
		stringLevel = level;
		// Starting slightly above zero stops Update from hiding the canvas again before the
		// animator has raised the alpha.
		GetComponent<CanvasGroup> ().alpha = 0.01f;
		GetComponent<Canvas> ().enabled = true;
		GetComponent<Animator> ().SetBool ("Fade", true);
	}

	public void NextLevel (string level)
	{
		Debug.Log ("Cargando nueva escena");
		switch (level) {
		case "ENTRADA":
			Application.LoadLevel ("Entrada");
			break;
		case "TORNEO":
			Application.LoadLevel ("MainMenu_Torneos");
			break;
		case "CAMPEONATO":
			Application.LoadLevel ("MainMenu_Campeonatos");
			break;
		case "SELECCION_COCHES":
			Application.LoadLevel ("SeleccionCoches");
			break;
		case "GAME_MANAGER":
			Configuracion.startGame = true;
			GetSetPlayerPrefs.initGame = true;
			Application.LoadLevel ("GameManager");
			break;

		// Any keyword not matched above lands here, including null. Outside the three tutorial
		// race types, it ends the current race instead of loading a scene.
		default:
			GetSetPlayerPrefs.initGame = true;

			if (GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto1 && GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto2 && GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto3) {
				GameManager.Fin_carrera ();
			}
			break;
		}
	}
}
