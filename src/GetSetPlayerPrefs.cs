/*
 * Loads and saves the game's persistent progress and settings through Unity PlayerPrefs, mirroring
 * them into static fields of GameManager, Configuracion and CalidadSegunFPS. Awake can wipe chosen
 * keys according to inspector toggles, and it copies the inspector starting amounts into statics.
 * Start then calls InitDatosPrincipales, which reads each key or, when the key is missing, writes
 * a default and uses it. The remaining static methods write single values or comma-joined lists
 * back, and ResetSettings wipes everything but carries coins and sponsorships across.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class GetSetPlayerPrefs : MonoBehaviour
{

	/// <summary>
	/// Inspector toggles read only in Awake. Each one deletes its keys before loading, so
	/// InitDatosPrincipales writes that key's default again; initAllPlayerPrefs deletes every key.
	/// </summary>
	public bool initAllPlayerPrefs;
	public bool initEstrellas;
	public bool initPatrocinios;
	public bool initMonedas;
	public bool initDificultad;
    public bool resetStarsRecords;

	/// <summary>
	/// Starting amounts used only when the matching key is absent. Awake copies them into the
	/// static underscore fields because InitDatosPrincipales and ResetSettings are static and
	/// cannot read instance fields.
	/// </summary>
	public int estrellasIniciales;
	public int monedasIniciales;
	public int patrociciniosIniciales;

    public static int _estrellasIniciales;
	public static int _monedasIniciales;
	public static int _patrociciniosIniciales;
    /// <summary>
    /// Static copy of resetStarsRecords, set in Start so it can be read without an instance.
    /// </summary>
    public static bool _resetStarsRecords;
	
	/// <summary>
	/// initGame is set true by Start and ResetSettings. scriptGetSetPlayerPrefsLoaded becomes true
	/// only after InitDatosPrincipales has finished inside Start.
	/// </summary>
	public static bool initGame;
	public static bool scriptGetSetPlayerPrefsLoaded;
	
	public GetSetPlayerPrefs(){
	}
	
	/// <summary>
	/// Deleting keys here, in Awake, guarantees the deletions run before the load in Start. The
	/// static starting amounts are likewise set before InitDatosPrincipales reads them.
	/// </summary>
	void Awake () {
		if (initAllPlayerPrefs) {
			PlayerPrefs.DeleteAll ();
		}
		if (initEstrellas) {
			PlayerPrefs.DeleteKey ("Estrellas");
		}
		if (initPatrocinios) {
			PlayerPrefs.DeleteKey ("Patrocinios");
		}
		if (initMonedas) {
			PlayerPrefs.DeleteKey ("Monedas");
		}

		// Difficulty is cleared as a group: general level plus the consecutive win, loss and
		// unfinished-race counters, which InitDatosPrincipales also loads together.
		if (initDificultad) {
			PlayerPrefs.DeleteKey ("DificultadGeneral");
			PlayerPrefs.DeleteKey ("VictoriasConsecutivas");
			PlayerPrefs.DeleteKey ("DerrotasConsecutivas");
			PlayerPrefs.DeleteKey ("CarrerasSinAcabar");
		}

		_estrellasIniciales = estrellasIniciales;
		_monedasIniciales = monedasIniciales;
		_patrociciniosIniciales = patrociciniosIniciales;
	}
	
	/// <summary>
	/// Order matters: the static copy first, then the load, then the loaded flag, so other scripts
	/// see the flag only once the values are in place.
	/// </summary>
	void Start(){
        _resetStarsRecords = resetStarsRecords;
		initGame = true;
		InitDatosPrincipales ();
		scriptGetSetPlayerPrefsLoaded = true;
	}
	
	/// <summary>
	/// Captures coins and sponsorships before DeleteAll, because the reload that follows sets them
	/// to the starting amounts. It then restores them and stores them with zero stars. Example:
	/// with 500 coins and 3 sponsorships, the saved keys end as Estrellas 0, Patrocinios 3, Monedas
	/// 500.
	/// </summary>
	public static void ResetSettings(){
		int _monedasReset = GameManager.monedas;
		int _patrociciniosReset = GameManager.patrocinios;
		PlayerPrefs.DeleteAll ();
		initGame = true;
		InitDatosPrincipales ();
		GameManager.monedas = _monedasReset;
		GameManager.patrocinios = _patrociciniosReset;
		SetDatosPrincipales (0, _patrociciniosReset, _monedasReset);
	}

	// Inicializar preferencias al comenzar el juego
	public static void InitDatosPrincipales(){
		// Every block below follows one pattern: an existing key is read into a static, and a
		// missing key gets a default that is also written so later launches find it. A stored
		// Tutorial value of 3 or more marks the tutorial finished; a lower value leaves
		// tutorialAcabado untouched.
		if (PlayerPrefs.HasKey("Tutorial")) {
			if(PlayerPrefs.GetInt("Tutorial") >= 3)
			{//Indica que ha pasado todo el tutorial
				GameManager.tutorialAcabado = true; //Ha pasado el tutorial
			}
		} else
		{
			GameManager.tutorialAcabado = false;
			PlayerPrefs.SetInt("tutoPower", 0);
			PlayerPrefs.SetInt ("Tutorial", 0);
		}

		// Only exactly 1 counts as done. On first arrival the key is stored as 0 and
		// estoyEnTutoMonedas is cleared as well.
		if (PlayerPrefs.HasKey("TutoMonedas")) {
			if(PlayerPrefs.GetInt("TutoMonedas") == 1)
			{//Indica que ha pasado todo el tutorial
				GameManager.tutoMonedasHecho = true;
			} else{
				GameManager.tutoMonedasHecho = false;
			}
		}else{
			//Ha llegado por primera vez
			PlayerPrefs.SetInt("TutoMonedas",0);
			GameManager.estoyEnTutoMonedas = false;
			GameManager.tutoMonedasHecho = false;
		}

		// Stars, sponsorships and coins fall back to the starting amounts captured in Awake. If
		// this runs before any Awake has assigned those statics, they are still 0.
		if (PlayerPrefs.HasKey ("Estrellas")) 
		{
			GameManager.estrellas = PlayerPrefs.GetInt ("Estrellas");

		} else {
			GameManager.estrellas = _estrellasIniciales;
			PlayerPrefs.SetInt ("Estrellas", GameManager.estrellas);
		}
		
		if (PlayerPrefs.HasKey ("Patrocinios")) 
		{
			GameManager.patrocinios = PlayerPrefs.GetInt ("Patrocinios");
		} else {
            GameManager.patrocinios = _patrociciniosIniciales;
			PlayerPrefs.SetInt ("Patrocinios", GameManager.patrocinios);
		}
		
		if (PlayerPrefs.HasKey ("Monedas")) 
		{
			GameManager.monedas = PlayerPrefs.GetInt ("Monedas");
		} else {
			GameManager.monedas = _monedasIniciales;
			PlayerPrefs.SetInt ("Monedas", GameManager.monedas);
		}

		// Difficulty level and its counters default to 0.
		if (PlayerPrefs.HasKey ("DificultadGeneral")) 
		{
			GameManager.Dificultad_General = PlayerPrefs.GetInt ("DificultadGeneral");
		} else {
			GameManager.Dificultad_General = 0;
			PlayerPrefs.SetInt ("DificultadGeneral", GameManager.Dificultad_General);
		}

		if (PlayerPrefs.HasKey ("VictoriasConsecutivas")) 
		{
			GameManager.victoriasConsecutivas = PlayerPrefs.GetInt ("VictoriasConsecutivas");
		} else {
			GameManager.victoriasConsecutivas = 0;
			PlayerPrefs.SetInt ("VictoriasConsecutivas", GameManager.victoriasConsecutivas);
		}

		if (PlayerPrefs.HasKey ("DerrotasConsecutivas")) 
		{
			GameManager.derrotasConsecutivas = PlayerPrefs.GetInt ("DerrotasConsecutivas");
		} else {
			GameManager.derrotasConsecutivas = 0;
			PlayerPrefs.SetInt ("DerrotasConsecutivas", GameManager.derrotasConsecutivas);
		}

		if (PlayerPrefs.HasKey ("CarrerasSinAcabar")) 
		{
			GameManager.numeroDeCursasSinAcabar = PlayerPrefs.GetInt ("CarrerasSinAcabar");
		} else {
			GameManager.numeroDeCursasSinAcabar = 0;
			PlayerPrefs.SetInt ("CarrerasSinAcabar", GameManager.numeroDeCursasSinAcabar);
		}

		if (PlayerPrefs.HasKey ("NivelDesbloqueoCampeonato")) 
		{
			GameManager.nivelDesbloqueoCampeonato = PlayerPrefs.GetInt ("NivelDesbloqueoCampeonato");
		} else {
			GameManager.nivelDesbloqueoCampeonato = 0;
			PlayerPrefs.SetInt ("NivelDesbloqueoCampeonato", GameManager.nivelDesbloqueoCampeonato);
		}

		// Sound and music are stored as strings. Only exactly "ON" enables them, any other stored
		// text counts as off, and a missing key defaults to on.
		if (PlayerPrefs.HasKey ("Sound")) 
		{
			if (PlayerPrefs.GetString ("Sound") == "ON") {
				GameManager.Sonido_Status = true;
			} else {
				GameManager.Sonido_Status = false;
			}
		} else {
			PlayerPrefs.SetString ("Sound", "ON");
			GameManager.Sonido_Status = true;
		}
		Debug.Log ("Playerprefs sound: "+GameManager.Sonido_Status);
		
		if (PlayerPrefs.HasKey ("Music")) 
		{
			if (PlayerPrefs.GetString ("Music") == "ON") {
				GameManager.Musica_Status = true;
			} else {
				GameManager.Musica_Status = false;
			}
		} else {
			PlayerPrefs.SetString ("Music", "ON");
			GameManager.Musica_Status = true;
		}
		Debug.Log ("Playerprefs music: "+GameManager.Musica_Status);
		
		// The CalidadAuto block right after assigns tipoCalidad again, so the branch below tests
		// the stored CalidadAuto value, or 0 when that key is absent.
		if (PlayerPrefs.HasKey ("TipoCalidad")) 
		{
			Configuracion.tipoCalidad = PlayerPrefs.GetInt ("TipoCalidad");
		} else {
			Configuracion.tipoCalidad = 0;
			PlayerPrefs.SetInt ("TipoCalidad", 0);
			Debug.Log("TipoCalidad: " + Configuracion.tipoCalidad);
		}
		
		if (PlayerPrefs.HasKey ("CalidadAuto")) 
		{
			Configuracion.tipoCalidad = PlayerPrefs.GetInt ("CalidadAuto");
		} else {
			Configuracion.tipoCalidad = 0;
			PlayerPrefs.SetInt ("CalidadAuto", 1);
		}
		
		// Trace of a first launch: CalidadAuto has just been stored as 1 but tipoCalidad is 0, and
		// there is no Calidad_Grafica. Optimizacion picks Configuracion.quality, which is saved
		// and applied, and automatic FPS-based quality turns on. On the next launch CalidadAuto is
		// 1, so the else branch runs and quality becomes 1.
		if (Configuracion.tipoCalidad == 0) {
			if (PlayerPrefs.HasKey ("Calidad_Grafica")) {
				//Establecer la calidad en los setting según el playerprefs CalidadGrafica
				Configuracion.quality = PlayerPrefs.GetInt ("Calidad_Grafica");
				Configuracion.qualityAux = Configuracion.quality;
				Configuracion.ConfiguracionScript.SetShaders ();
				QualitySettings.SetQualityLevel (Configuracion.quality , true);
			} else {
				Configuracion.ConfiguracionScript.Optimizacion ();
				PlayerPrefs.SetInt ("Calidad_Grafica", Configuracion.quality);
				QualitySettings.SetQualityLevel (Configuracion.quality , true);
				Configuracion.tipoCalidad = 1;
				Configuracion.qualityAux = 4;
				CalidadSegunFPS.activarCalidadAutomatica = true;
				CalidadSegunFPS.grabandoFPS = false;
			}
		}else {
			Configuracion.quality = PlayerPrefs.GetInt ("CalidadAuto");
			Configuracion.qualityAux = 4;
			CalidadSegunFPS.activarCalidadAutomatica = true;
			CalidadSegunFPS.grabandoFPS = false;
		}
		
		// Calidad is deleted whenever present, so only Calidad_Grafica and CalidadAuto carry
		// quality choices.
		if (PlayerPrefs.HasKey ("Calidad"))
		{
			PlayerPrefs.DeleteKey ("Calidad");
		}

		// Four comma-separated integers, in the same format WriteQualityFlag produces.
		if (PlayerPrefs.HasKey ("CalidadAutoString")) {
			CalidadSegunFPS.qualityFlagsString = PlayerPrefs.GetString ("CalidadAutoString");
		} else {
			CalidadSegunFPS.qualityFlagsString = "0,0,0,0";
			PlayerPrefs.SetString ("CalidadAutoString", CalidadSegunFPS.qualityFlagsString);
		}

		// A value of 1 sets No_Publicidad to true. No path here ever sets it to false.
		if (PlayerPrefs.HasKey ("No_publi")) 
		{
			if(PlayerPrefs.GetInt("No_publi")==1){
				GameManager.No_Publicidad = true;
			}
		}
	}
	
	/// <summary>
	/// Writes PlayerPrefs only, without touching GameManager's fields, so callers must keep those
	/// in step themselves.
	/// </summary>
	public static void SetDatosPrincipales(int estrellas, int patrocinios, int monedas){
		PlayerPrefs.SetInt ("Estrellas", estrellas);
		PlayerPrefs.SetInt ("Patrocinios", patrocinios);
		PlayerPrefs.SetInt ("Monedas", monedas);
	}
	
	public static void SetGenericPlayerPref(string dataToSave, int value){
		PlayerPrefs.SetInt (dataToSave, value);
	}

	public static void SetGenericPlayerPrefString(string dataToSave, string value){
		PlayerPrefs.SetString (dataToSave, value);
	}
	
	public static void SetActualPositionMenu(int nivel){
		PlayerPrefs.SetInt ("PosActualTorneo", nivel);
	}
	public static void SetCarrerasSinAcabar(int carreras){
		PlayerPrefs.SetInt ("CarrerasSinAcabar", carreras);
	}
	/// <summary>
	/// Writes the three keys that InitDatosPrincipales reads back into the difficulty statics.
	/// </summary>
	public static void SetDificultadGeneral(int dificultad, int victorias, int derrotas){
		PlayerPrefs.SetInt ("DificultadGeneral", dificultad);
		PlayerPrefs.SetInt ("VictoriasConsecutivas", victorias);
		PlayerPrefs.SetInt ("DerrotasConsecutivas", derrotas);
	}
	/// <summary>
	/// Builds one string of "stars,record" pairs for indices 0 to end-1. Records are formatted with
	/// the invariant culture, so their decimal mark is always '.' and never a comma that would
	/// merge with the separators. Example: end 2, stars [3,1] and records [12.5,40] give
	/// "3,12.5,1,40". Index 0 is always written, and both lists need at least end entries.
	/// </summary>
	public static void WriteStringPlayerPrefs (int end, string name, List<int> stars, List<float> records){
		string playerPrefsString;
		int k;
		playerPrefsString = stars[0].ToString("0") + "," + records[0].ToString(CultureInfo.InvariantCulture);
		for (k = 1; k < end; k++){
			playerPrefsString += "," + stars[k].ToString("0") + "," + records[k].ToString(CultureInfo.InvariantCulture); 
		}
		PlayerPrefs.SetString (name, playerPrefsString);		
	}
	/// <summary>
	/// Always writes exactly four entries, so flags needs at least four. Example: [1,0,2,0] gives
	/// "1,0,2,0".
	/// </summary>
	public static void WriteQualityFlag(List<int> flags)		// 0,0,0,0
	{
		string flagString;
		int k;
		flagString = flags[0].ToString();
		for (k = 1; k < 4; k++){
			flagString += "," + flags[k].ToString(); 
		}
		PlayerPrefs.SetString ("CalidadAutoString", flagString);
	}
	/// <summary>
	/// Joins the first LoadCampeonatos.numChampionships entries with commas. Entry 0 is always
	/// written, so the list must hold at least that many entries.
	/// </summary>
	public static void SetNivelDesbloquedo(List<int> bloqueo){
		string cadenaBloqueo = bloqueo[0].ToString();
		for (int k = 1; k < LoadCampeonatos.numChampionships; k++) {
			cadenaBloqueo = cadenaBloqueo + "," +  bloqueo[k];
		}
		PlayerPrefs.SetString ("NivelDesbloqueado", cadenaBloqueo);
	}
}
