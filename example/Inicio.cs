using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for the startup scene. It builds the scene's objects with the
/// game's own classes and the values the scene holds, runs frames until the game asks for its next
/// scene, and prints that scene and the state the start set up.
/// </summary>
public static class Inicio
{
	/// <summary>The six tournaments' level files, in the order the championships use them.</summary>
	public static readonly string[] TorneosNombres = { "TorneoIvanovich", "GiraAsiatica", "GiraEuropea", "GiraAmericana", "PrimerosPilotos", "TorneoMiniDrivers" };

	/// <summary>The startup scene's objects, as the scene file holds them.</summary>
	public static void CrearEscena()
	{
		// Configuracion first: GetSetPlayerPrefs.Start sets the saved quality mode over the device's level.
		Crear<Configuracion>("Configuracion", c => c.materialsToChange = new Material[0]);
		Crear<GetSetPlayerPrefs>("GetSetPlayerPrefs", g =>
		{
			g.estrellasIniciales = 0;
			g.monedasIniciales = 500;
			g.patrociciniosIniciales = 3;
		});
		Crear<IdiomaManager>("IdiomaManager", null);
		Crear<InAppManager>("InAppManager", i =>
		{
			i.cantidadMiniPackMonedas = 1000;
			i.cantidadFavouritePackMonedas = 2500;
			i.cantidadLargePackMonedas = 6000;
			i.cantidadDeluxePackMonedas = 15000;
			i.cantidadPremiumPackMonedas = 40000;
			i.cantidadFreePackMonedas = 100;
			i.cantidadMiniPackPatrocinios = 5;
			i.cantidadFavouritePackPatrocinios = 15;
			i.cantidadFreePackPatrocinios = 1;
		});
		Crear<GameCenter>("GameCenter", null);
		CrearAudio();
		Crear<AdsManager>("AdsManager", null);
		CrearAlerta();
		Crear<StartGame>("StartGame", null);
	}

	/// <summary>The AudioManager kept across scenes, with a clip for each name the game plays.</summary>
	public static void CrearAudio()
	{
		string[] sonidos = { "Menu", "Click", "Back", "Star", "InGame", "Semaforo", "SemaforoStart", "Final_Primero", "Final_Segundo", "Final_Tercero", "Final_Peor" };
		Crear<AudioManager>("AudioManager", a => a.clips = Array.ConvertAll(sonidos, n => new AudioClip { name = n }));
	}

	/// <summary>
	/// The scene's alert window, as AlertEventos documents it: "Alertas" holds the script and its
	/// closed "Panel" with Titulo, Texto, BotonSi/Text, BotonNo/Text and BotonCerrar.
	/// </summary>
	public static AlertEventos CrearAlerta()
	{
		GameObject alertas = new GameObject("Alertas");
		GameObject panel = Hijo(alertas, "Panel");
		Hijo(panel, "Titulo").AddComponent<Text>();
		Hijo(panel, "Texto").AddComponent<Text>();
		Hijo(Hijo(panel, "BotonSi"), "Text").AddComponent<Text>();
		Hijo(Hijo(panel, "BotonNo"), "Text").AddComponent<Text>();
		Hijo(panel, "BotonCerrar");
		panel.SetActive(false);
		return alertas.AddComponent<AlertEventos>();
	}

	static GameObject Hijo(GameObject padre, string nombre)
	{
		GameObject go = new GameObject(nombre);
		go.transform.parent = padre.transform;
		return go;
	}

	static void Crear<T>(string nombre, Action<T> valores) where T : Component
	{
		GameObject go = new GameObject(nombre);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		valores?.Invoke(c);
		go.SetActive(true);
	}

	public static void Main(string[] args)
	{
		Host.ServerFolder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "server");
		string escena = Application.loadedLevelName;
		CrearEscena();
		for (int f = 0; f < 600 && Application.loadedLevelName == escena; f++)
		{
			Host.Frame(1f / 30f);
		}
		if (Application.loadedLevelName == escena)
		{
			Transform panel = AlertEventos.AlertEventosScript.transform.Find("Panel");
			Func<string, string> texto = p => panel.Find(p).GetComponent<Text>().text;
			Console.WriteLine("Start held on the alert: " + texto("Titulo") + ": " + texto("Texto") + " [" + texto("BotonSi/Text") + " / " + texto("BotonNo/Text") + "]");
		}
		else
		{
			Console.WriteLine("Next scene: " + Application.loadedLevelName + " (" + GameManager.Tipo_carrera_actual + ")");
		}
		Console.WriteLine("Coins: " + GameManager.monedas + ", sponsorships: " + GameManager.patrocinios + ", stars: " + GameManager.estrellas);
		Console.WriteLine("Coin packs: " + InAppManager._cantidadMiniPackMonedas + ", " + InAppManager._cantidadFavouritePackMonedas + ", "
			+ InAppManager._cantidadLargePackMonedas + ", " + InAppManager._cantidadDeluxePackMonedas + ", " + InAppManager._cantidadPremiumPackMonedas
			+ ", free " + InAppManager._cantidadFreePackMonedas + "; sponsorship packs: " + InAppManager._cantidadMiniPackPatrocinios + ", "
			+ InAppManager._cantidadFavouritePackPatrocinios + ", free " + InAppManager._cantidadFreePackPatrocinios);
		Console.WriteLine("Interstitials: " + string.Join(",", AdsManager.Adslist) + "; videos: " + string.Join(",", AdsManager.VAdslist)
			+ "; ads " + AdsManager.porcentajeAnuncios + "%");
		Console.WriteLine("Chapter: " + MenuEntrada.captitulo + "; tournament " + MenuEntrada.dataInicioTorneo + " to " + MenuEntrada.dataFinTorneo);
		string descargados = string.Join(",", Array.FindAll(TorneosNombres, n => PlayerPrefs.HasKey("VERSION_Niveles_JSON_" + n)));
		Console.WriteLine("Level data: " + (PlayerPrefs.HasKey("Version_niveles") ? "version " + PlayerPrefs.GetInt("Version_niveles") + ", downloaded " + descargados
			: "bundled" + (descargados == "" ? "" : "; downloaded " + descargados + ", the rest failed: no version stored")));
		Console.WriteLine("Quality: " + QualitySettings.GetQualityLevel() + " (auto " + CalidadSegunFPS.activarCalidadAutomatica + "); language: "
			+ Application.systemLanguage + " (" + IdiomaManager.Idioma.Count + " texts)");
	}
}
