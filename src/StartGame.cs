/*
 * Runs the startup scene: it prepares cached level data, asks a server for shop, ad and version
 * settings, may refresh seven level JSON files, and loads the first scene. Start clears the cached
 * level texts when the stored level version is missing or too old, picks a language code, reloads
 * the remaining texts into static fields and starts CargarJson. CargarJson fills static settings
 * on other managers and decides whether downloads are needed; each download coroutine reports
 * through its own flag and versionNivelesNueva. Update polls these flags and other managers'
 * loaded flags, then loads a tutorial race or the Entrada scene.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using SimpleJSON;

public class StartGame : MonoBehaviour {
	/// <summary>
	/// When ticked in the inspector, Start marks the tutorial as done, so Update goes straight to
	/// the Entrada scene.
	/// </summary>
	public bool saltarTutorial;
	
	public static string VERSION = "1.0";
	
	/// <summary>
	/// Set when the server reports a higher app version; while it is true, Update loads no scene.
	/// </summary>
	public static bool New_version;
	
	#region VERSION_Niveles_JSON
	/// <summary>
	/// Level-data version bundled with the app. A stored version below it clears the cached level
	/// texts, and only server versions above it trigger downloads.
	/// </summary>
	public static int VERSION_Niveles_JSON_default = 3;
	/// <summary>
	/// Each of these holds a level file's full JSON text, mirrored in PlayerPrefs under the same
	/// key name; string.Empty until read from there or downloaded.
	/// </summary>
	public static string VERSION_Niveles_JSON_GiraAmericana = string.Empty;
	public static string VERSION_Niveles_JSON_GiraAsiatica = string.Empty;
	public static string VERSION_Niveles_JSON_GiraEuropea = string.Empty;
	public static string VERSION_Niveles_JSON_NivelesCampeonatos = string.Empty;
	public static string VERSION_Niveles_JSON_PrimerosPilotos = string.Empty;
	public static string VERSION_Niveles_JSON_TorneoIvanovich = string.Empty;
	public static string VERSION_Niveles_JSON_TorneoMiniDrivers = string.Empty;
	public static string VERSION_Niveles_JSON_Coches = string.Empty;
	#endregion
	
	/// <summary>
	/// One flag per download coroutine, set when that coroutine ends, whether or not its request
	/// failed.
	/// </summary>
	private bool Gam;
	private bool Gas;
	private bool Geu;
	private bool Nca;
	private bool Ppi;
	private bool Tiv;
	private bool Tmi;
	private bool Coc;
	
	/// <summary>
	/// The two flags start apart, true and false, and CargarJson gives them one shared value once
	/// the server answers with JSON.
	/// </summary>
	public static bool A_pasado_revision_def_TRUE = true;
	public static bool A_pasado_revision_def_FALSE;
	
	/// <summary>
	/// Language code sent to the server; set in Start from the system language.
	/// </summary>
	public static string idi = "en";
	
	
	/// <summary>
	/// Set after a failed or unparsable settings request, when no level download is needed, or once
	/// all seven downloads have ended.
	/// </summary>
	private bool Json_cargado;
	// The level-data version being downloaded; 0 once a download has failed.
	private int versionNivelesNueva;

	// Use this for initialization
	void Start () {
		
		//###################################################################################################
		//									VERSION BASE DEL JSON NIVELES PARA LA APP
		//###################################################################################################
		
		//Solo la primera vez hay que borrar la key porque si no no guarda los niveles
		//Despues de la primera vez ya no hace falta
		
		bool Borrar = false;
		
		// Example: a stored version of 2 with the default at 3 clears the cache; a stored version
		// of 3 or above keeps it.
		if ( ! PlayerPrefs.HasKey("Version_niveles") )
		{
			Debug.Log ("No hay Version_Niveles_local: " );
			Borrar = true;	
		}
		else
		{
			Debug.Log ("SI hay Version_Niveles_local: " );
			int version_guardada = PlayerPrefs.GetInt ("Version_niveles");
			if( ( version_guardada < VERSION_Niveles_JSON_default ) )
			{
				Borrar = true;
			}	
		}
		
		if (Borrar)
		{
			Debug.Log("debo Borrar playerprefs json niveles");
			
			// Deleting Version_niveles as well makes the HasKey test below fail, so the static
			// level texts stay string.Empty until fresh downloads arrive.
			PlayerPrefs.DeleteKey("Version_niveles");
			
			PlayerPrefs.DeleteKey("VERSION_Niveles_JSON_GiraAmericana");
			PlayerPrefs.DeleteKey("VERSION_Niveles_JSON_GiraAsiatica");
			PlayerPrefs.DeleteKey("VERSION_Niveles_JSON_GiraEuropea");
			
			PlayerPrefs.DeleteKey("VERSION_Niveles_JSON_PrimerosPilotos");
			PlayerPrefs.DeleteKey("VERSION_Niveles_JSON_TorneoIvanovich");
			PlayerPrefs.DeleteKey("VERSION_Niveles_JSON_TorneoMiniDrivers");
			
			PlayerPrefs.DeleteKey("VERSION_Niveles_JSON_Coches");
			
		}
		//###################################################################################################
		
		
		
		
		//Musica de fondo
		if(GameManager.Musica_Status){
			AudioManager.AudioM.PlayMusic("Menu", 1, 1);
		}
		
		//Saltar Tutorial
		
		if(saltarTutorial)
		{
			GameManager.tutorialAcabado = true;
		}
		
		
		// systemLanguage names are matched exactly; any language not listed here falls back to en.
		string myLanguage = Application.systemLanguage.ToString();
		
		if ( myLanguage == "Spanish")
		{
			idi="es";	
		}
		else if (  myLanguage == "English")
		{
			idi="en";
		}
		else if (  myLanguage == "Portuguese")
		{
			idi="pt";
		}
		else if (  myLanguage == "French")
		{
			idi="fr";
		}
		else if (  myLanguage == "German")
		{
			idi="gr";
		}
		else if (  myLanguage == "Japanese")
		{
			idi="jp";
		}
		else
		{
			idi="en";	
		}
		
		
		// Reads back whatever the last successful downloads stored; a file whose key was never set
		// reads as an empty string.
		if ( PlayerPrefs.HasKey("Version_niveles") )
		{
			Debug.Log ("<<<<<<<<<<<<<------------------------ Tengo Estoreados ");
			VERSION_Niveles_JSON_GiraAmericana = PlayerPrefs.GetString("VERSION_Niveles_JSON_GiraAmericana");
			VERSION_Niveles_JSON_GiraAsiatica = PlayerPrefs.GetString("VERSION_Niveles_JSON_GiraAsiatica");
			VERSION_Niveles_JSON_GiraEuropea = PlayerPrefs.GetString("VERSION_Niveles_JSON_GiraEuropea");
			VERSION_Niveles_JSON_PrimerosPilotos = PlayerPrefs.GetString("VERSION_Niveles_JSON_PrimerosPilotos");
			VERSION_Niveles_JSON_TorneoIvanovich = PlayerPrefs.GetString("VERSION_Niveles_JSON_TorneoIvanovich");
			VERSION_Niveles_JSON_TorneoMiniDrivers = PlayerPrefs.GetString("VERSION_Niveles_JSON_TorneoMiniDrivers");
			VERSION_Niveles_JSON_Coches = PlayerPrefs.GetString("VERSION_Niveles_JSON_Coches");
			
		}
		
		// Startup depends on this coroutine: Json_cargado, which Update waits for, is set only
		// along its paths or by the downloads it starts.
		StartCoroutine(CargarJson());
		
		
		
	}
	
	IEnumerator CargarJson()
	{
		
		// Posting the form sends the language code; the reply is expected to be one JSON object.
		string url = "https://levels-server.example/MiniDrivers/getInfoAndroid2.php";
		
		WWWForm form = new WWWForm();
		form.AddField("language", idi);
		WWW www = new WWW(url, form);
		
		// Suspends until the request finishes or fails.
		yield return www;
		
		// On a network error, or an answer that is not JSON, fixed ad provider lists and the
		// inspector-set pack amounts are used, and startup is not blocked.
		if(www.error != null || JSON.Parse(www.text) == null)
		{
			Debug.Log("Error jeison "+ www.error);
			
			//MENU ENTRADA
			AdsManager.VAdslist.Add("adcolony");
			AdsManager.VAdslist.Add("tapjoy");
			AdsManager.VAdslist.Add("chartboost");
			AdsManager.Adslist.Add ("chartboost");
			AdsManager.Adslist.Add ("admob");
			
			
			//------------------------------------COMPRA--------------------->
			InAppManager._cantidadMiniPackMonedas = InAppManager.InAppManagerScript.cantidadMiniPackMonedas;
			InAppManager._cantidadFavouritePackMonedas = InAppManager.InAppManagerScript.cantidadFavouritePackMonedas;
			InAppManager._cantidadLargePackMonedas = InAppManager.InAppManagerScript.cantidadLargePackMonedas;
			InAppManager._cantidadDeluxePackMonedas = InAppManager.InAppManagerScript.cantidadDeluxePackMonedas;
			InAppManager._cantidadPremiumPackMonedas = InAppManager.InAppManagerScript.cantidadPremiumPackMonedas;
			InAppManager._cantidadFreePackMonedas = InAppManager.InAppManagerScript.cantidadFreePackMonedas;
			
			InAppManager._cantidadMiniPackPatrocinios = InAppManager.InAppManagerScript.cantidadMiniPackPatrocinios;
			InAppManager._cantidadFavouritePackPatrocinios = InAppManager.InAppManagerScript.cantidadFavouritePackPatrocinios;
			InAppManager._cantidadFreePackPatrocinios = InAppManager.InAppManagerScript.cantidadFreePackPatrocinios;
			//------------------------------------COMPRA--------------------->

			
			Json_cargado = true;
		}
		else
		{
			// Parsed a second time here; the check above only made sure that parsing succeeds.
			JSONNode N = JSON.Parse(www.text);
	        Debug.Log(N); 
			
			//------------------------------------COMPRA--------------------->
			InAppManager._cantidadMiniPackMonedas = N["coinspack1"].AsInt;
			InAppManager._cantidadFavouritePackMonedas = N["coinspack2"].AsInt;
			InAppManager._cantidadLargePackMonedas = N["coinspack3"].AsInt;
			InAppManager._cantidadDeluxePackMonedas = N["coinspack4"].AsInt;
			InAppManager._cantidadPremiumPackMonedas = N["coinspack5"].AsInt;
			InAppManager._cantidadFreePackMonedas = N["coinsporvideo"].AsInt;
			
			InAppManager._cantidadMiniPackPatrocinios = N["coinsponsor1"].AsInt;
			InAppManager._cantidadFavouritePackPatrocinios = N["coinsponsor2"].AsInt;
			InAppManager._cantidadFreePackPatrocinios = N["patrociniosporvideo"].AsInt;
			//------------------------------------COMPRA--------------------->
			
			
			AdsManager.porcentajeAnuncios = N["porcentajeAnuncios"].AsInt;
			
			MenuEntrada.captitulo = N["capitulo"].Value;
			MenuEntrada.captituloURL = N["capituloURL"].Value;
			
			MenuEntrada.dataInicioTorneo = N["torneo_inicio"].AsInt;
			MenuEntrada.dataFinTorneo = N["torneo_fin"].AsInt;
			
			Debug.Log (MenuEntrada.captitulo);
			Debug.Log (MenuEntrada.captituloURL);

			// ","[0] is the comma character. A value of "admob,chartboost" adds two entries; an
			// empty value still adds one empty string, since Split returns a one-element array.
			string[] SA = N["sistemaAnuncios"].Value.Split(","[0]);
			
			for(int a = 0;  a < SA.Length; a++)
			{
				AdsManager.Adslist.Add(SA[a]);
			}
			
			string[] SV = N["sistemaVideos"].Value.Split(","[0]);
			
			for(int b = 0;  b < SV.Length; b++)
			{
				AdsManager.VAdslist.Add(SV[b]);
			}
			
			//-----------------------------------------------------------------------------
			//----------Version app en revision, si no: version, y poner el texto de si marcar el boton, ver app store ---------->
			//-----------------------------------------------------------------------------
			
			string Rvision = N["inReview"].Value;
			
			// An exact string comparison: when inReview differs from VERSION both flags become
			// true, and when it equals VERSION both become false.
			if ( Rvision !=  VERSION)//esta en revision
			{
				A_pasado_revision_def_FALSE = true;
				A_pasado_revision_def_TRUE = true;
				
			}
			else
			{
				A_pasado_revision_def_FALSE = false;
				A_pasado_revision_def_TRUE = false;
			}
			
			
			string JVersion = N["version"].Value;
			
			
			// Version strings are compared as floats, so "1.10" counts as lower than "1.9".
			// float.Parse throws on an empty or non-numeric value; both are read with a decimal
			// dot, whatever the device's locale.
			if ( float.Parse(JVersion, CultureInfo.InvariantCulture) > float.Parse(VERSION, CultureInfo.InvariantCulture) )
			{
				Debug.Log("Nueva versión del juego");
				New_version = true;
				// The alert appears only here; New_version, set just above, then keeps Update from
				// loading a scene.
				AlertEventos.Alerta( "Version_nueva", IdiomaManager.Idioma["Version_nueva_Desc"] , false, "Descargar", "Cancelar", "VersionNueva");
			}
			
			int Niveles_JSONVersion_Del_Servidor = N["jsonVersion"].AsInt;
			
			
			// Stays 0 when no level version has been stored, so any server version above the
			// default counts as newer.
			int iVersionGuardada = 0;
			
			if ( PlayerPrefs.HasKey("Version_niveles") )
			{
				iVersionGuardada = PlayerPrefs.GetInt ("Version_niveles");
			}
			
			
			// Example: server 5, default 3 and stored 4 start the downloads; server 3 never does,
			// whatever is stored, because it is not above the default.
			if( ( VERSION_Niveles_JSON_default < Niveles_JSONVersion_Del_Servidor ) && (iVersionGuardada < Niveles_JSONVersion_Del_Servidor))
			{
				CargarJsonNiveles(Niveles_JSONVersion_Del_Servidor);
				Debug.Log("Nueva version niveles");
				
			}
			else
			{
				// No download is needed, so startup can go on with the cached texts.
				Json_cargado = true;
			}
			
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// Starts the seven level downloads, which then run side by side; NewVersion is the server's
	/// level version, to be stored once all of them succeed.
	/// </summary>
	void CargarJsonNiveles(int NewVersion) 
	{
		StartCoroutine (CargarJsonNivel_Gira_Americana());
		StartCoroutine (CargarJsonNivel_GiraAsiatica());
		StartCoroutine (CargarJsonNivel_GiraEuropea());
		
		StartCoroutine (CargarJsonNivel_PrimerosPilotos());
		StartCoroutine (CargarJsonNivel_TorneoIvanovich());
		StartCoroutine (CargarJsonNivel_TorneoMiniDrivers());
		
		StartCoroutine (CargarJsonNivel_Coches());
		
		// The version is stored only once every download has come without error (see Update), so a
		// failed or unfinished download is tried again at the next start.
		versionNivelesNueva = NewVersion;
	}
	
	IEnumerator CargarJsonNivel_Gira_Americana()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/GiraAmericana.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		// A failed file keeps its previous cached text. Zeroing versionNivelesNueva stops the new
		// version from being stored, so the next start tries every file again.
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_Gira_Americana ");
			versionNivelesNueva = 0;
		}
		else
		{
			// Saved before the flag below is set, so the text is in PlayerPrefs by the time Update
			// sees all flags.
			PlayerPrefs.SetString("VERSION_Niveles_JSON_GiraAmericana", www.text );
			
			VERSION_Niveles_JSON_GiraAmericana = www.text;
		}
		
		// Set on both outcomes, so a failed file does not hold up Update's check.
		Gam = true;
	}
	
	IEnumerator CargarJsonNivel_GiraAsiatica()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/GiraAsiatica.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_GiraAsiatica ");
			versionNivelesNueva = 0;
		}
		else
		{
			PlayerPrefs.SetString("VERSION_Niveles_JSON_GiraAsiatica", www.text );
			
			VERSION_Niveles_JSON_GiraAsiatica = www.text;
		}
		
		Gas = true;
	}
	
	IEnumerator CargarJsonNivel_GiraEuropea()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/GiraEuropea.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_GiraEuropea ");
			versionNivelesNueva = 0;
		}
		else
		{
			PlayerPrefs.SetString("VERSION_Niveles_JSON_GiraEuropea", www.text );
			
			VERSION_Niveles_JSON_GiraEuropea = www.text;
		}
		
		Geu = true;
	}
	
	IEnumerator CargarJsonNivel_NivelesCampeonatos()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/NivelesCampeonatos.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_NivelesCampeonatos ");
		}
		else
		{
			PlayerPrefs.SetString("VERSION_Niveles_JSON_NivelesCampeonatos", www.text );
			
			VERSION_Niveles_JSON_NivelesCampeonatos = www.text;
		}
		
		Nca = true;
	}
	
	IEnumerator CargarJsonNivel_PrimerosPilotos()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/PrimerosPilotos.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_PrimerosPilotos ");
			versionNivelesNueva = 0;
		}
		else
		{
			PlayerPrefs.SetString("VERSION_Niveles_JSON_PrimerosPilotos", www.text );
			
			VERSION_Niveles_JSON_PrimerosPilotos = www.text;
		}
		
		Ppi = true;
	}
	
	IEnumerator CargarJsonNivel_TorneoIvanovich()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/TorneoIvanovich.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_TorneoIvanovich ");
			versionNivelesNueva = 0;
		}
		else
		{
			PlayerPrefs.SetString("VERSION_Niveles_JSON_TorneoIvanovich", www.text );
			
			VERSION_Niveles_JSON_TorneoIvanovich = www.text;
			Debug.Log("<<<<<<<<<<<<<------------------------ cargado:  "+www.text);
		}
		
		Tiv = true;
	}
	
	IEnumerator CargarJsonNivel_TorneoMiniDrivers()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/TorneoMiniDrivers.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_TorneoMiniDrivers ");
			versionNivelesNueva = 0;
		}
		else
		{
			PlayerPrefs.SetString("VERSION_Niveles_JSON_TorneoMiniDrivers", www.text );
			
			VERSION_Niveles_JSON_TorneoMiniDrivers = www.text;
		}
		
		Tmi = true;
	}
	
	IEnumerator CargarJsonNivel_Coches()
	{
		string url = "https://levels-server.example/MiniDrivers/json2/coches.json";
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("<<<<<<<<<<<<<------------------------ error CargarJsonNivel_Coches ");
			versionNivelesNueva = 0;
		}
		else
		{
			PlayerPrefs.SetString("VERSION_Niveles_JSON_Coches", www.text );
			
			VERSION_Niveles_JSON_Coches = www.text;
		}
		
		Coc = true;
	}
	
	void Update () 
	{
		
		//El proceso de carga del JSON de miniDrivers es asincrono, puede tardar lo que quiera
		//Habra ciertos procesos que dependan de él
		//En el escenario de entrar a traves de la App, es decir, sin venir de un escenario de publicidad
		//para evitar tener flasheos, no querremos que la carga de jugada continue hasta que sepamos el sistema
		//de anuncios a programar en este dispositivo-version del juego-idioma
		
		if ( Gam && Gas && Geu && Ppi && Tiv && Tmi && Coc )
		{
			// Files that succeeded stay stored even when another failed; only the version number
			// waits for a complete set.
			Json_cargado = true;
			// Runs every frame once all flags are up, rewriting the same value until a scene
			// loads; after a failed download the value is 0 and nothing is stored.
			if (versionNivelesNueva > 0) PlayerPrefs.SetInt("Version_niveles", versionNivelesNueva);
		}
		
		//Initial Load scene in the standard way when ready
		if(GetSetPlayerPrefs.scriptGetSetPlayerPrefsLoaded && Configuracion.scriptConfiguracionLoaded && IdiomaManager.scriptIdiomaManagerLoaded && Json_cargado && !New_version)
		{
			//Activar Tutorial
			
			if(!GameManager.tutorialAcabado)
			{
                // GetInt reads a missing Tutorial key as 0, so a first run starts the first
                // tutorial; values other than 0, 1 and 2 load no scene.
                if (PlayerPrefs.GetInt("Tutorial") == 0)
                {
                    //Camara alta
                    QualitySettings.SetQualityLevel(0);
                    GameManager.Tipo_carrera_actual = GameManager.Tipos_Carrera.Tuto1;
                    Application.LoadLevel("GameManager");
                }
                else if (PlayerPrefs.GetInt("Tutorial") == 1)
                {
                    GameManager.Tipo_carrera_actual = GameManager.Tipos_Carrera.Tuto2;
                    Application.LoadLevel("GameManager");
                }
                else if (PlayerPrefs.GetInt("Tutorial") == 2)
                {
                    GameManager.Tipo_carrera_actual = GameManager.Tipos_Carrera.Tuto3;
                    Application.LoadLevel("GameManager");
                }
			}
			else
			{
				// The tutorial is finished, or skipped through saltarTutorial, so go to the
				// Entrada scene.
				Application.LoadLevel("Entrada");
			}
		}	
	}
	
}
