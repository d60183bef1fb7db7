/*
 * Builds the stage-selection screen for the chosen championship. It reads that championship's
 * level JSON, using a stored copy when PlayerPrefs flags allow it and the bundled TextAsset
 * otherwise, and parses each level into a Torneo record. It then spawns one stage prefab per
 * level, spaced along X. Saved stars and best times are kept in PlayerPrefs as one comma-separated
 * string "stars,time,stars,time…" per championship, and it is loaded or created before any stage
 * is built because CreateStage reads numStars. When play is pressed, GoToParameters checks the
 * unlock level, stars and sponsorship, then SetParameters copies the level picked by the static
 * numStage into GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using SimpleJSON;
using UnityEngine.UI;

public class LoadParameters : MonoBehaviour {
	public GameObject navigator;	// Navegador de los escenarios
	public GameObject stagePrefabDayDry;      // Prefabricado del escenario
	public GameObject stagePrefabDayWet;      // Prefabricado del escenario
	public GameObject stagePrefabNightDry;    // Prefabricado del escenario
	public GameObject stagePrefabNightWet;    // Prefabricado del escenario
	public GameObject myCar;      	// Tu coche
	/// <summary>
	/// A grid entry of k greater than 0 spawns cars[k-1], and an entry of 0 spawns myCar instead,
	/// so this array is effectively 1-based from the JSON's point of view.
	/// </summary>
	public GameObject[] cars;		// Coches de tu circuito (Todos salvo el tuyo)
	public Transform circuit;   // Circuito
	public Text numLaps;
	public Text numRecord;

	/// <summary>
	/// WriteParameters activates circuits[circuito - 1], so the JSON "circuito" value is 1-based
	/// and must not exceed this array's length.
	/// </summary>
	public GameObject[] circuits;

	public Canvas canvas;
	
	[HideInInspector]
	public List<Torneo> datosTorneo;
	[HideInInspector]
	public List<Parrilla> datosParrilla;
	[HideInInspector]
	public List<Dificultad> datosDificultad;
	
	[HideInInspector]
	public static LoadParameters LoadParametersScript;	// Static de este script

	/// <summary>
	/// numStage indexes datosTorneo, CameraMainMenu.stages and CameraMainMenu.buttons together.
	/// numStages is the level count of the parsed JSON.
	/// </summary>
	public static int numStage = 0;
	public static int numStages = 0;
	public static GameObject newCircuit;

	// Estrellas y record por torneo
	public static List<int> numStars;
	public static List<float> record;

	/// <summary>
	/// Becomes true only at the end of LoadScene, after every stage has been built.
	/// </summary>
	public static bool parametersAreLoaded = false;

	private int campeonato;
	private int numeroEstrellasTorneo; 
	
	void Awake () { LoadParametersScript = this; }

	/// <summary>
	/// CameraMainMenu is re-enabled and timeScale reset to 1 before loading, so the menu works even
	/// if the previous scene left time paused.
	/// </summary>
	void Start () {
		navigator = GameObject.Find("Navigator");
		navigator.GetComponent<CameraMainMenu>().enabled = true;
		Time.timeScale = 1;

		LoadJSONParameters ();
	}
	
	void LoadJSONParameters () {
		// Bundled JSON for the selected championship. It is the fallback whenever no stored
		// override applies.
		TextAsset textJson = LoadCampeonatos.LoadCampeonatosScript.torneo[LoadCampeonatos.numChampionship].JSON_Torneos;

		string jsonText = string.Empty;

		// An override is used only when "Version_niveles" exists and the key for the current
		// championship index (0 to 5) also exists. For example, numChampionship 2 with
		// "VERSION_Niveles_JSON_GiraEuropea" present reads
		// StartGame.VERSION_Niveles_JSON_GiraEuropea; without that key, the bundled text is used.
		if(PlayerPrefs.HasKey ("Version_niveles"))
		{
			if(LoadCampeonatos.numChampionship == 0 && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_TorneoIvanovich"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_TorneoIvanovich;
				Debug.Log("-------------------- VERSION_Niveles_JSON_TorneoIvanovich");
			}
			else if(LoadCampeonatos.numChampionship == 1 && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_GiraAsiatica"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_GiraAsiatica;
				Debug.Log("-------------------- VERSION_Niveles_JSON_GiraAsiatica");
			}
			else if(LoadCampeonatos.numChampionship == 2 && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_GiraEuropea"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_GiraEuropea;
				Debug.Log("-------------------- VERSION_Niveles_JSON_GiraEuropea");
			}
			else if(LoadCampeonatos.numChampionship == 3 && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_GiraAmericana"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_GiraAmericana;
				Debug.Log("-------------------- VERSION_Niveles_JSON_GiraAmericana");
			}
			else if(LoadCampeonatos.numChampionship == 4 && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_PrimerosPilotos"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_PrimerosPilotos;
				Debug.Log("-------------------- VERSION_Niveles_JSON_PrimerosPilotos");
			}
			else if(LoadCampeonatos.numChampionship == 5 && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_TorneoMiniDrivers"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_TorneoMiniDrivers;
				Debug.Log("-------------------- VERSION_Niveles_JSON_TorneoMiniDrivers");
			}
			else
			{
				jsonText = textJson.ToString ();
				Debug.Log("-------------------- Null " + LoadCampeonatos.numChampionship);
			}
		}
		else
		{
			jsonText = textJson.ToString ();
			Debug.Log ("-------------------- Directo");
		}
		
		// Each top-level entry is one level, so its count becomes numStages. The championship
		// number comes from the first level's "torneo" field through int.Parse, so a non-numeric
		// value throws here before anything is built.
		JSONNode N = JSON.Parse (jsonText);
		numStages = N.Count;
		campeonato = int.Parse(N[0]["torneo"].Value);

		numStars = new List<int>();
		record = new List<float>();
		
		// For example, torneo 3 gives the key "Campeonato_3". MenuEntrada.CheckNumberOfStars reads
		// the same key as index + 1.
		string nombreCampeonato = "Campeonato_" + (campeonato).ToString();

		// The reset flag wipes this championship's saved stars and times and the stored navigator
		// position, so CreateStarsRecords runs next.
		if (GetSetPlayerPrefs._resetStarsRecords) {
			PlayerPrefs.DeleteKey (nombreCampeonato);
			PlayerPrefs.DeleteKey ("PosNavegadorTorneos");
		}

		// An existing save is parsed as it is; otherwise a zero-filled one is written first.
		// Either way, numStars and record are filled before LoadScene needs them.
		if (PlayerPrefs.HasKey (nombreCampeonato)) 
		{
			LoadStarsRecords(nombreCampeonato);
		}
		else 
		{
			CreateStarsRecords(nombreCampeonato);
		}
		
		LoadScene (N);
	}
	
	/// <summary>
	/// Entry 2i holds the stars and entry 2i+1 the time for level i. With "2,61.5,3,58.2" and
	/// numStages 3 there are 2 pairs, so levels 0 and 1 are read and level 2 gets 0 stars and a 0
	/// time. Pairs beyond numStages are ignored. Times are parsed with the invariant culture, so
	/// they always use a decimal point.
	/// </summary>
	void LoadStarsRecords (string nombreCampeonato) {
		string lote = PlayerPrefs.GetString(nombreCampeonato);

		string[] starsAndRecords = lote.Split(',');
		
		for (int i = 0; i < numStages; i++)
		{
			numStars.Add( i < starsAndRecords.Length / 2 ? int.Parse(starsAndRecords[i*2]) : 0);
			numeroEstrellasTorneo += numStars[i];
			record.Add( i < starsAndRecords.Length / 2 ? float.Parse(starsAndRecords[i*2+1], CultureInfo.InvariantCulture) : 0);
		}

		// The star total feeds the estrellasNecesariasParaPoderJugar check in GoToParameters.
		GameManager.estrellas = numeroEstrellasTorneo;
	}

	void CreateStarsRecords (string nombreCampeonato) {
		
		// Writes one "0,0" pair per level. For example, numStages 3 gives "0,0,0,0,0,0". Reloading
		// afterwards fills the lists through the same path as an existing save.
		string lote = "0,0";
		
		for (int i = 1; i < numStages; i++) { lote += ",0,0";}
		
		PlayerPrefs.SetString(nombreCampeonato, lote);
		
		LoadStarsRecords (nombreCampeonato);
	}
	
	void LoadScene (JSONNode N) {
		// The stage count is shared with the camera and GameManager before the stages exist.
		CameraMainMenu.numStages = numStages;
		GameManager.numCircuitosPorNivel = numStages;
		
		datosTorneo = new List<Torneo>(numStages);
		
		for (int j = 0; j < numStages; j++) {
			
			// New lists are allocated for every level, so each Torneo keeps its own grid and
			// difficulty lists. "dificultad" is read with the grid's index, so it needs at least
			// as many entries as "parrilla".
			int numCars = N[j]["parrilla"].Count;
			datosParrilla = new List<Parrilla>(numCars);
			datosDificultad = new List<Dificultad>(numCars);
			List<Parrilla> cochesPermitidos = new List<Parrilla>();
						
			for (int i = 0; i < numCars; i++) {
				datosParrilla.Add(new Parrilla(N[j]["parrilla"][i]["car"].Value));
				datosDificultad.Add(new Dificultad(N[j]["dificultad"][i]["car"].AsInt));
			}
			
			int numCarsPermitidos = N[j]["cochesPermitidos"].Count; 
			for (int i = 0; i < numCarsPermitidos; i++) {
				cochesPermitidos.Add(new Parrilla(N[j]["cochesPermitidos"][i]["car"].Value));
			}
			
			// The arguments must follow the Torneo constructor's order. Numeric fields are read
			// with AsInt.
			datosTorneo.Add(new Torneo(N[j]["nivel"].AsInt, N[j]["nombreNivel"].Value, N[j]["lluvia"].AsInt, N[j]["noche"].AsInt, N[j]["circuito"].AsInt, N[j]["vueltas"].AsInt, datosParrilla, datosDificultad, cochesPermitidos, N[j]["premio1"].AsInt, N[j]["premio2"].AsInt, N[j]["premio3"].AsInt, N[j]["multiplicadorPatrocinio"].AsInt, N[j]["desbloqueadoConNivel"].AsInt, N[j]["patrocinioObligatorio"].AsInt, N[j]["estrellasNecesariasParaPoderJugar"].AsInt, N[j]["porcentajeEngineRecomendado"].AsInt, N[j]["porcentajeEngineExigido"].AsInt ));

			// lluvia and noche pick one of four prefabs, where 0 means dry or day and any other
			// value means wet or night. For example, lluvia 1 and noche 0 gives stagePrefabDayWet.
			if ( datosTorneo[j].lluvia == 0 )
			{
				if( datosTorneo[j].noche == 0)
				{
					CreateStage(stagePrefabDayDry,j);
				}
				else
				{
					CreateStage(stagePrefabNightDry,j);
				}
			}
			else
			{
				if( datosTorneo[j].noche == 0)
				{
					CreateStage(stagePrefabDayWet,j);
				}
				else
				{
					CreateStage(stagePrefabNightWet,j);
				}
				
			}
			
		}

		// The navigator is shown only after every stage and button has been registered.
		navigator.SetActive(true);
		
		parametersAreLoaded = true;
	}
	
	/// <summary>
	/// Stages are added to CameraMainMenu.stages and buttons in level order, so list index equals
	/// level index; GoToParameters relies on this through buttons[numStage]. X is shifted by
	/// distanceBetweenStages * n, while Y and Z come from the prefab. For example, a distance of 20
	/// and n = 3 shifts X by 60.
	/// </summary>
	void CreateStage(GameObject prefabStage, int n) 
	{
		GameObject newStage = Instantiate(prefabStage, transform.position, transform.rotation) as GameObject;
		// The grid loop below finds spawn points through GameObject.Find using this name, so
		// numNivel must be unique among stages for the lookup to land inside this stage.
		newStage.name = "Stage_" + datosTorneo[n].numNivel.ToString("0");
		CameraMainMenu.stages.Add(newStage);
		
		newStage.transform.position = new Vector3(newStage.transform.position.x + (CameraMainMenu.CameraMainMenuScript.distanceBetweenStages * (n) ) , prefabStage.transform.position.y, prefabStage.transform.position.z);
		
		newStage.transform.Find("Parrilla/Canvas/TextNameLevel").GetComponent<Text>().text = datosTorneo[n].numNivel + "    " + datosTorneo[n].nombreNivel;
		
		// Each prize shows "$" plus the amount. When multPatrocinio is not zero, the sponsor
		// multiplier and localized label are appended between the Configuracion wrapper strings;
		// otherwise a single space is appended.
		newStage.transform.Find("Parrilla/Canvas/TextPremio1").GetComponent<Text>().text = "$" + datosTorneo[n].premio1.ToString("0") + (datosTorneo[n].multPatrocinio == 0 ? " " : Configuracion.entradasPatrocinio + datosTorneo[n].multPatrocinio.ToString() + IdiomaManager.Idioma["Patrocinios"] + Configuracion.salidaPatrocinio);
		newStage.transform.Find("Parrilla/Canvas/TextPremio2").GetComponent<Text>().text = "$" + datosTorneo[n].premio2.ToString("0") + (datosTorneo[n].multPatrocinio == 0 ? " " : Configuracion.entradasPatrocinio + datosTorneo[n].multPatrocinio.ToString() + IdiomaManager.Idioma["Patrocinios"] + Configuracion.salidaPatrocinio);
		newStage.transform.Find("Parrilla/Canvas/TextPremio3").GetComponent<Text>().text = "$" + datosTorneo[n].premio3.ToString("0") + (datosTorneo[n].multPatrocinio == 0 ? " " : Configuracion.entradasPatrocinio + datosTorneo[n].multPatrocinio.ToString() + IdiomaManager.Idioma["Patrocinios"] + Configuracion.salidaPatrocinio);

		newStage.transform.Find("Parrilla/Terrain/Frontal/Button/Canvas/Button/Text").GetComponent<Text>().text = IdiomaManager.Idioma["Jugar"];
		
		GameObject button = newStage.transform.Find("Parrilla/Terrain/Frontal/Button").gameObject;
		CameraMainMenu.buttons.Add(button);
		
		// A count from 0 to 3 shows that many star meshes. Any other value leaves the prefab's
		// default visibility.
		switch(numStars[n])
		{
		case 0:
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_1").GetComponent<MeshRenderer>().enabled = false;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_2").GetComponent<MeshRenderer>().enabled = false;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_3").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 1:
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_1").GetComponent<MeshRenderer>().enabled = true;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_2").GetComponent<MeshRenderer>().enabled = false;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_3").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 2:
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_1").GetComponent<MeshRenderer>().enabled = true;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_2").GetComponent<MeshRenderer>().enabled = true;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_3").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 3:
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_1").GetComponent<MeshRenderer>().enabled = true;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_2").GetComponent<MeshRenderer>().enabled = true;
			newStage.transform.Find("Parrilla/Terrain/Frontal/Star_3").GetComponent<MeshRenderer>().enabled = true;
			break;
		}
		
		// Slot i uses child PosCar_(i+1), so the prefab needs as many PosCar children as grid
		// entries. For example, coche "3" spawns cars[2]. Each car is parented to the stage's
		// Parrilla so it moves with the stage.
		for (int i = 0; i < datosTorneo[n].parrilla.Count; i++) {

			string nameParrilla = newStage.name + "/Parrilla/Terrain/PosCar_" + (i+1);
			Transform posiciones = GameObject.Find(nameParrilla).transform;
			
			int carActual = int.Parse(datosTorneo[n].parrilla[i].coche);
			GameObject instancia;
			
			if (carActual == 0) {
				instancia = Instantiate(myCar, posiciones.position, posiciones.rotation) as GameObject;
			} else {
				carActual = carActual-1;

				instancia = Instantiate(cars[carActual], posiciones.position, posiciones.rotation) as GameObject;
			}
			instancia.transform.parent = newStage.transform.Find("Parrilla");

		}
		
	}
	
	/// <summary>
	/// All circuit previews are hidden first, so only circuits[circuito - 1] stays visible. The
	/// best time shows 0 for levels that have no saved record.
	/// </summary>
	public void WriteParameters(int num) {

		DeactiveCircuitos();
		
		numLaps.text = datosTorneo[num].vueltas.ToString("0"); // Número de vueltas del circuito

		numRecord.text = GameManager.FormatSeconds(record[num]); // Mejor tiempo
		
		int tempCompare = datosTorneo[num].circuito - 1;
		circuits[tempCompare].SetActive(true);

	}
	
	/// <summary>
	/// Camera navigation is disabled while the coroutine decides, which stops the player from
	/// scrolling to another stage mid-check.
	/// </summary>
	public void SetPlay () { 

		AudioManager.AudioM.PlayAudio("Click",1f,1f);
		navigator.GetComponent<CameraMainMenu>().enabled = false;
		StartCoroutine(GoToParameters());
		
	}	// Cargamos el circuito
	
	/// <summary>
	/// The checks run in order: unlock level, then stars (the debug flag bypasses both), then
	/// sponsorship. A failed check shows an alert and calls ReleaseCamera. A level with
	/// multPatrocinio &gt; 0 while the player has 0 sponsorships stops the camera and canvas, then
	/// either sends the player to the shop (when sponsorship is mandatory) or offers a video.
	/// </summary>
	IEnumerator GoToParameters() { 

		if ( (GameManager.nivelDesbloqueoTorneo >= datosTorneo[numStage].desbloqueadoConNivel) || GameManager.debug_todosLosRetosDesbloqueados == true) {

			if ( GameManager.estrellas >= datosTorneo [numStage].estrellasNecesariasParaPoderJugar || GameManager.debug_todosLosRetosDesbloqueados == true) {

				CameraMainMenu.buttons[numStage].GetComponent<Animator>().SetBool("buttonOut",false);
				
				// The half-second wait lets the button animation play before a scene change or
				// alert appears.
				yield return new WaitForSeconds(0.5f);
				
				if (datosTorneo[numStage].multPatrocinio > 0) {

					if (GameManager.patrocinios == 0) {

						StopCamera ();

						if (datosTorneo [numStage].patrocinioObligatorio > 0) {
	                        AlertEventos.Alerta("Patrocinio", IdiomaManager.Idioma["Patrocinio_Obligatorio"], true, "", "Aceptar", "IrTiendaPatrocinios");
	                    } else {
	                        // The format string receives the multiplier as {0} and
	                        // InAppManager._cantidadFreePackPatrocinios as {1}.
	                        string txt = string.Format(IdiomaManager.Idioma ["Texto_patrocinio"], datosTorneo [numStage].multPatrocinio, InAppManager._cantidadFreePackPatrocinios);
							AlertEventos.Alerta ("Patrocinio", txt, false, "Aceptar", "Cancelar", "VerVideoPatrocinador");
						}
					} else {
						GameManager.juegoConPatrocinio = true;
						SetParameters ();
					}
				} else {
					GameManager.juegoConPatrocinio = false;
					SetParameters ();
				}

			} else {
				//Alerta de que no tienes el número suficiente de estrellas.
				string txt = string.Format(IdiomaManager.Idioma["Reto_Estrellas"], datosTorneo[numStage].estrellasNecesariasParaPoderJugar);
				AlertEventos.Alerta("Reto_Bloqueado", txt, false, "", "Aceptar", "CerrarVentana");
				ReleaseCamera();
			}

		} else {
			//Alerta de que estas bloqueado para tu acceso a este circuito.
			Debug.Log("GameManager.nivelDesbloqueoTorneo: " + GameManager.nivelDesbloqueoTorneo);
			Debug.Log("datosTorneo[numStage].desbloqueadoConNivel: " + datosTorneo[numStage].desbloqueadoConNivel);
			string txt = string.Format(IdiomaManager.Idioma["Reto_Reto"], datosTorneo[numStage].desbloqueadoConNivel);
			AlertEventos.Alerta("Reto_Bloqueado", txt, false, "", "Aceptar", "CerrarVentana");
			ReleaseCamera();
		}
	}
	
	/// <summary>
	/// The grid, difficulty and allowed-car lists are handed over by reference from the Torneo.
	/// Reto fades to car selection and Temporada fades to the game manager; any other race type
	/// leaves the scene unchanged.
	/// </summary>
	public void SetParameters () { 	// Ponemos los parámetros pasados por Navegador.cs a los estáticos del GameManager.cs

		navigator.GetComponent<CameraMainMenu>().enabled = true;

		GameManager.campeonato = campeonato;
		GameManager.nivel = datosTorneo[numStage].numNivel;

		GameManager.noche = datosTorneo[numStage].noche; // Noche
		GameManager.lluvia = datosTorneo[numStage].lluvia; // Lluvia
		
		GameManager.circuito = datosTorneo[numStage].circuito; // Circuito
		GameManager.vueltas = datosTorneo[numStage].vueltas; // Vueltas
		
		GameManager.cochesPermitidos = datosTorneo[numStage].cochesPermitidos; // Coches permitidos
		GameManager.datosDificultad = datosTorneo[numStage].dificultad; // Diferentes dificultades de la I.A.		
		GameManager.datosParrilla = datosTorneo[numStage].parrilla; // Parrilla de coches
		
		GameManager.premio1 = datosTorneo[numStage].premio1; // Premio primer clasificado
		GameManager.premio2 = datosTorneo[numStage].premio2; // Premio segundo clasificado
		GameManager.premio3 = datosTorneo[numStage].premio3; // Premio tercer clasificado
		
		GameManager.multiplicadorPatrocinio = datosTorneo[numStage].multPatrocinio;
	
		GameManager.porcentajeRecomendado = datosTorneo[numStage].porcentajeEngineRecomendado;
		GameManager.porcentajeExigido = datosTorneo[numStage].porcentajeEngineExigido;

		GameManager.posCamaraActualTorneo = numStage;
        Configuracion.startGame = false;

		if (GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Reto) {

			FadeScenes.FadeScenesscript.fadein ("SELECCION_COCHES");
				 
		} else if (GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Temporada) {
			FadeScenes.FadeScenesscript.fadein ("GAME_MANAGER");
		}

	}

	/// <summary>
	/// Code 2 starts the level without a sponsor. Any other code plays a video if one is available,
	/// and otherwise shows an alert.
	/// </summary>
	public void ViewVideo(int code) {

		CanvasDebug.Write ("Ventana VerVideoPatrocinador");

		if (code == 2) {
			navigator.GetComponent<CameraMainMenu>().enabled = true;
			GameManager.juegoConPatrocinio = false;
			SetParameters();
		} else {
			Debug.Log("Vemos video");
			
			if (AdsManager.Hay_videos()) {
				AdsManager.AdsManagerScript.PlayAVideo("JuegoConPatrocinios");
			} else {
				AlertEventos.Alerta("No_Hay_Videos_DIsponibles", IdiomaManager.Idioma["No_Hay_Videos_DIsponibles_Desc"], false, "Tienda", "Jugar", "NoHayPatrocinios");
			}
		}
	}

	void DeactiveCircuitos() {
		for (int i = 0; i < circuits.Length; i++) {
			circuits [i].SetActive (false);

		}
	}
	
	/// <summary>
	/// StopCamera and ReleaseCamera are a pair: alerts are shown after StopCamera, and
	/// ReleaseCamera restores navigation and the canvas.
	/// </summary>
	public void StopCamera() {
		navigator.GetComponent<CameraMainMenu>().enabled = false;
		canvas.enabled = false;
	}

	public void ReleaseCamera() {
		navigator.GetComponent<CameraMainMenu>().enabled = true;
		canvas.enabled = true;
	}
}
