using UnityEngine;

/// <summary>
/// Tutorial canvas of the race scene. RaceManager raises a flag when a tutorial race ends: after
/// races 1 and 2 the end screen shows and a tap starts the next tutorial race; after race 3 the
/// tutorial is saved as done and the game goes on to the main menu.
/// </summary>
public class Tutoriales : MonoBehaviour
{
	public bool tuto1Final;
	public bool tuto2Final;
	public bool iniciaTuto3;

	public GameObject finalTuto1;
	public GameObject finalTuto2;

	private bool finalMostrado;

	// LateUpdate, after RaceManager has set the time scale for the frame, so the scale set here is
	// the one the next scene starts with.
	void LateUpdate()
	{
		if (iniciaTuto3)
		{
			PlayerPrefs.SetInt("Tutorial", 3);
			GameManager.tutorialAcabado = true;
			Time.timeScale = 1f;
			GameManager.Resetear();
			Application.LoadLevel("Entrada");
		}
		else if (tuto1Final)
		{
			FinalTutorial(finalTuto1, 1, GameManager.Tipos_Carrera.Tuto2);
		}
		else if (tuto2Final)
		{
			FinalTutorial(finalTuto2, 2, GameManager.Tipos_Carrera.Tuto3);
		}
	}

	void FinalTutorial(GameObject pantallaFinal, int tutorial, GameManager.Tipos_Carrera siguiente)
	{
		// The end screen shows over the frozen race; a tap on a later frame goes on.
		if (!finalMostrado)
		{
			finalMostrado = true;
			pantallaFinal.SetActive(true);
		}
		else if (Input.GetMouseButtonDown(0))
		{
			PlayerPrefs.SetInt("Tutorial", tutorial);
			GameManager.Tipo_carrera_actual = siguiente;
			Time.timeScale = 1f;
			GameManager.Resetear();
			Application.LoadLevel("GameManager");
		}
	}
}
