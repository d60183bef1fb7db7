/*
 * Drives the main entry menu. It sets localized labels, ticks a tournament countdown once per real
 * second, and routes button presses to scenes, alerts or a URL. WriteNumberOfStars shows collected
 * stars out of the total available. For each TextAsset in JSONText, the total counts the levels
 * (using the same stored-override choice as LoadParameters, matched by asset name) times 3. The
 * collected count sums the saved stars under "Campeonato_<index+1>". It also rebuilds
 * GameManager.numeroEstrellasTotales from zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJSON;

public class MenuEntrada : MonoBehaviour {

	public GameObject configuracion;
	public Text textTorneo;
    public Text textTemporada;
    public Text textStars;
	public Text textCarrera;
	public Text textTorneoOnline;
	public int inicioTorneo;
	public Text textEmpieza;
	public Text textCountdown;
	public Text textSerie;
	public Text textCapitulo;
	public static MenuEntrada MenuEntradaScript;
	/// <summary>
	/// A negative dataInicioTorneo holds the seconds remaining until the start. Once it is not
	/// negative, Update advances dataFinTorneo instead.
	/// </summary>
	public static int dataInicioTorneo;
	public static int dataFinTorneo;

	public TextAsset[] JSONText;

	private bool activeScript;
	private int numChampionships;
	private int totalStarsToPlay;
	private int totalStarsCollected;

	public static string captitulo = string.Empty;
	public static string captituloURL = string.Empty;

	private TimeSpan daysLeft;
	private double todayInSeconds;
	private float counter;

	public GameObject Btn_config_IOS;
	public GameObject Btn_config_AND;
	public GameObject Btn_Quit;

	void Awake () {
		MenuEntradaScript = this;
	}

	// Use this for initialization
	void Start () {

		Btn_config_IOS.SetActive (false);
		Btn_config_AND.SetActive (true);
		Btn_Quit.SetActive (true);

		textTorneo.text = IdiomaManager.Idioma["Torneos"];
        textTemporada.text = IdiomaManager.Idioma["Temporada"];
		textTorneoOnline.text = IdiomaManager.Idioma["Torneo_Online"];
		textEmpieza.text = IdiomaManager.Idioma["Empieza"];
		textSerie.text = IdiomaManager.Idioma["Serie"];
		textCapitulo.text = captitulo;
		
		if(dataInicioTorneo < 0) {
			textEmpieza.text = IdiomaManager.Idioma["Empieza"];
		} else {
			textEmpieza.text = IdiomaManager.Idioma["Acaba"];
		}

		WriteNumberOfStars ();

		CanvasDebug.Write (" ");

	}

	public void Salir() {
		Application.Quit();
	}
	
	// Update is called once per frame
	void Update () {
		// Unscaled time keeps the countdown running even when timeScale is 0. Resetting counter to
		// 0 drops any remainder beyond one second.
		counter += Time.unscaledDeltaTime;

		if (counter >= 1.0f) {
			counter = 0;
			// For example, -90061 becomes -90060, whose TimeSpan parts are all negative; after Abs
			// the text reads "1D : 1H : 1M : 0S". On reaching 0, the next tick switches to the
			// dataFinTorneo branch, which likewise counts negative values toward zero.
			if (dataInicioTorneo < 0) {
				dataInicioTorneo++;
				daysLeft = System.TimeSpan.FromSeconds(dataInicioTorneo);
				
				textCountdown.text = string.Format("{0}D : {1}H : {2}M : {3}S", Mathf.Abs(daysLeft.Days), Mathf.Abs(daysLeft.Hours), Mathf.Abs(daysLeft.Minutes), Mathf.Abs(daysLeft.Seconds));
			} else {
				dataFinTorneo++;
				daysLeft = System.TimeSpan.FromSeconds(dataFinTorneo);
				
				textCountdown.text = string.Format("{0}D : {1}H : {2}M : {3}S", Mathf.Abs(daysLeft.Days), Mathf.Abs(daysLeft.Hours), Mathf.Abs(daysLeft.Minutes), Mathf.Abs(daysLeft.Seconds));
			}
		}
	}
    
    /// <summary>
    /// Only the even-indexed entries (the stars) are summed, and the times are skipped. For
    /// example, "2,61.5,3,58.2" gives 5. A missing key returns 0 and adds nothing. The result is
    /// also added to GameManager.numeroEstrellasTotales, which is why WriteNumberOfStars zeroes it
    /// first.
    /// </summary>
    public int CheckNumberOfStars(int numTorneo) {
        string nombreCampeonato = "Campeonato_" + (numTorneo+1);
        int starsPerCampeonato = 0;
        
        if (PlayerPrefs.HasKey (nombreCampeonato)) 
        {
	        string lote = PlayerPrefs.GetString(nombreCampeonato);
	        
	        string[] starsAndRecords = lote.Split(',');
	        
	        for (int i = 0; i < starsAndRecords.Length/2; i++)
	        {
		        starsPerCampeonato += int.Parse(starsAndRecords[i*2]);
	        }
	        
	        GameManager.numeroEstrellasTotales += starsPerCampeonato;
        }
        
        return starsPerCampeonato;
    }
    
    /// <summary>
    /// Returns the number of top-level entries in the chosen JSON, using the same override rules as
    /// LoadParameters but keyed on the asset's name.
    /// </summary>
    public int NumCircuits (TextAsset textAsset) {
		string jsonText = string.Empty;

		if(PlayerPrefs.HasKey ("Version_niveles"))
		{
			if(textAsset.name == "TorneoIvanovich" && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_TorneoIvanovich"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_TorneoIvanovich;
			}
			else if(textAsset.name == "GiraAsiatica" && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_GiraAsiatica"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_GiraAsiatica;
			}
			else if(textAsset.name == "GiraEuropea" && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_GiraEuropea"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_GiraEuropea;
			}
			else if(textAsset.name == "GiraAmericana" && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_GiraAmericana"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_GiraAmericana;
			}
			else if(textAsset.name == "PrimerosPilotos" && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_PrimerosPilotos"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_PrimerosPilotos;
			}
			else if(textAsset.name == "TorneoMiniDrivers" && PlayerPrefs.HasKey ("VERSION_Niveles_JSON_TorneoMiniDrivers"))
			{
				jsonText = StartGame.VERSION_Niveles_JSON_TorneoMiniDrivers;
			}
			else
			{
				jsonText = textAsset.ToString ();
			}
		}
		else
		{
			jsonText = textAsset.ToString ();
		}

		JSONNode N = JSON.Parse (jsonText);
		int numLevels = N.Count;
		
		return numLevels;
	}

	public void WriteNumberOfStars ()
	{
		GameManager.numeroEstrellasTotales = 0;
		totalStarsToPlay = 0;
		totalStarsCollected = 0;
		
		for (int i = 0; i < JSONText.Length; i++) {
			// Each level is worth 3 stars. For example, assets with 5 and 8 levels give 39. Index
			// i selects both JSONText[i] and the save key i + 1, so the array order must match the
			// championship numbering.
			totalStarsToPlay += NumCircuits(JSONText[i])*3;
			totalStarsCollected += CheckNumberOfStars(i);
		}
		
        textStars.text = totalStarsCollected.ToString() +"/"+ totalStarsToPlay.ToString();
	}

	public void ShowConfiguracion () {
		AudioManager.AudioM.PlayAudio("Click",1f,1f);
		
		gameObject.SetActive(false);
		configuracion.SetActive(true);
	}
    
	/// <summary>
	/// The action string must match a case exactly; unknown strings do nothing beyond the click
	/// sound. TEMPORADA sets the race type but only shows an alert.
	/// </summary>
	public void BotonesEntrada (string buttonAction) {
		AudioManager.AudioM.PlayAudio("Click",1f,1f);

		
		switch (buttonAction) {
			case "CAMPEONATOS":
				GameManager.Tipo_carrera_actual = GameManager.Tipos_Carrera.Reto;
				FadeScenes.FadeScenesscript.fadein("CAMPEONATO");
			break;
			case "TEMPORADA":
				GameManager.Tipo_carrera_actual = GameManager.Tipos_Carrera.Temporada;
				AlertEventos.Alerta("Proximamente", IdiomaManager.Idioma["AlertaTemporada"], false, "", "Aceptar", "CerrarVentana");
			break;
			case "ONLINE":
				AlertEventos.Alerta("Proximamente", IdiomaManager.Idioma["AlertaOnline"], false, "", "Aceptar", "CerrarVentana");
				break;
			case "SERIE":
				Application.OpenURL(captituloURL);
				break;
		}
	}
}
