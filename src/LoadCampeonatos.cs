/*
 * Builds the championship menu: it reads the championship JSON, restores or seeds per-championship
 * unlock levels in PlayerPrefs, and instantiates one cup stage per entry on CameraMainMenu's
 * slots. The camera's resting slot sets numChampionship, which GoTorneo checks against unlock
 * level and total stars before loading the tournament scene. StopCamera and ReleaseCamera disable
 * and re-enable the navigator's camera.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadCampeonatos : MonoBehaviour
{
	/// <summary>
	/// One per championship, matched by index: the tournament JSON, counted for the star maximum,
	/// and the cup prefab.
	/// </summary>
	[System.Serializable]
	public struct Torneo
	{
		public TextAsset JSON_Torneos;

		public GameObject cup;
	}

	public GameObject navigator;

	public Torneo[] torneo;

	[HideInInspector]
	public List<Campeonato> datosCampeonato;

	public static LoadCampeonatos LoadCampeonatosScript;

	public static int numChampionship;

	public static int numChampionships;

	public static List<int> numBloqueo;

	private int campeonato;

	public void Awake()
	{
		LoadCampeonatosScript = this;
	}

	private void Start()
	{
		navigator = GameObject.Find("Navigator");
		LoadJSONParameters();
	}

	private void LoadJSONParameters()
	{
		TextAsset textAsset = Resources.Load("NivelesCampeonatos") as TextAsset;
		// Prefers the JSON string StartGame holds when its PlayerPrefs key exists, and otherwise
		// uses the bundled resource.
		string jsonText = !PlayerPrefs.HasKey("VERSION_Niveles_JSON_NivelesCampeonatos") ? textAsset.ToString() : StartGame.VERSION_Niveles_JSON_NivelesCampeonatos;
		JSONNode N = JSON.Parse(jsonText);
		numChampionships = N.Count;
		numBloqueo = new List<int>();
		if (PlayerPrefs.HasKey("NivelDesbloqueado"))
		{
			LoadBlockedLevels();
		}
		else
		{
			CreateBlockedLevels();
		}
		Debug.Log("NumBloqueo: " + PlayerPrefs.GetString("NivelDesbloqueado"));
		LoadScene(N);
	}

	private void LoadBlockedLevels()
	{
		// Missing entries default to 0 and extra entries are ignored, e.g. "2,1" with three
		// championships gives 2, 1, 0.
		string cadenaBloqueo = PlayerPrefs.GetString("NivelDesbloqueado");
		string[] niveles = cadenaBloqueo.Split(',');
		for (int i = 0; i < numChampionships; i++)
		{
			numBloqueo.Add(i < niveles.Length ? int.Parse(niveles[i]) : 0);
		}
	}

	private void CreateBlockedLevels()
	{
		// Seeds one 0 per championship, e.g. "0,0,0" for three, then reads it back to fill
		// numBloqueo.
		string str = "0";
		for (int i = 1; i < numChampionships; i++)
		{
			str += ",0";
		}
		PlayerPrefs.SetString("NivelDesbloqueado", str);
		LoadBlockedLevels();
	}

	private void LoadScene(JSONNode N)
	{
		CameraMainMenu.numStages = numChampionships;
		GameManager.numeroEstrellasTotales = 0;
		datosCampeonato = new List<Campeonato>(numChampionships);
		// torneo is read at the same index, so it needs at least as many entries as the JSON has
		// championships.
		for (int i = 0; i < numChampionships; i++)
		{
			datosCampeonato.Add(new Campeonato(N[i]["campeonato"].AsInt, N[i]["nombreCampeonato"].Value, N[i]["estrellas"].AsInt, N[i]["desbloqueadoConCampeonato"].AsInt));
			CreateStage(torneo[i].cup, i);
		}
		navigator.SetActive(true);
		GameManager.estrellas = GameManager.numeroEstrellasTotales;
		ActualizaMenuSuperior.ActualizaMenuSuperiorScript.Actualiza_Datos();
	}

	private void CreateStage(GameObject prefabStage, int n)
	{
		GameObject newStage = Instantiate(prefabStage, transform.position, transform.rotation) as GameObject;
		newStage.name = "Stage_" + datosCampeonato[n].numCampeonato.ToString("0");
		// Stage n sits n slots along x, lining up with the camera at n times
		// distanceBetweenStages.
		newStage.transform.position = new Vector3(newStage.transform.position.x + CameraMainMenu.CameraMainMenuScript.distanceBetweenStages * n, prefabStage.transform.position.y, prefabStage.transform.position.z);
		newStage.transform.Find("Canvas/TextNombreTorneo").GetComponent<Text>().text = IdiomaManager.Idioma[datosCampeonato[n].nombreCampeonato];
		// Shows stars earned over the maximum, three per circuit in this championship's tournament
		// JSON.
		newStage.transform.Find("Canvas/TextEstrellas").GetComponent<Text>().text = MenuEntrada.MenuEntradaScript.CheckNumberOfStars(n) + "}/ " + MenuEntrada.MenuEntradaScript.NumCircuits(torneo[n].JSON_Torneos) * 3 + "}";
		// Added in order, so a cup's list index matches its slot in ShowStages.
		CameraMainMenu.cups.Add(newStage.transform.Find("cup").gameObject);
	}

	public void GoTorneo()
	{
		AudioManager.AudioM.PlayAudio("Click", 1f, 1f);
		// The debug flag skips both gates: unlock level is checked first, then total stars. On
		// success, the entry's numBloqueo level goes to GameManager before the fade.
		if (GameManager.nivelDesbloqueoCampeonato >= datosCampeonato[numChampionship].desbloqueadoConCampeonato || GameManager.debug_todosLosRetosDesbloqueados)
		{
			if (GameManager.numeroEstrellasTotales >= datosCampeonato[numChampionship].estrellas || GameManager.debug_todosLosRetosDesbloqueados)
			{
				GameManager.Tipo_carrera_actual = GameManager.Tipos_Carrera.Reto;
				GameManager.nivelDesbloqueoTorneo = numBloqueo[numChampionship];
				FadeScenes.FadeScenesscript.fadein("TORNEO");
				return;
			}
			string txt = string.Format(IdiomaManager.Idioma["Campeonato_Estrellas"], datosCampeonato[numChampionship].estrellas);
			// Either failure shows an alert stating the requirement and re-enables the navigator
			// camera.
			AlertEventos.Alerta("Campeonato_Bloqueado", txt, false, string.Empty, "Aceptar", "CerrarVentana");
			navigator.GetComponent<CameraMainMenu>().enabled = true;
		}
		else
		{
			string txt = string.Format(IdiomaManager.Idioma["Campeonato_Campeonato"], datosCampeonato[numChampionship].desbloqueadoConCampeonato);
			AlertEventos.Alerta("Campeonato_Bloqueado", txt, false, string.Empty, "Aceptar", "CerrarVentana");
			navigator.GetComponent<CameraMainMenu>().enabled = true;
		}
	}

	public void StopCamera()
	{
		navigator.GetComponent<CameraMainMenu>().enabled = false;
	}

	public void ReleaseCamera()
	{
		navigator.GetComponent<CameraMainMenu>().enabled = true;
	}
}
