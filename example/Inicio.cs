using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the startup scene. It builds the scene's objects with the
/// game's own classes and the values the scene holds, runs frames until the game asks for its next
/// scene, and prints that scene and the state the start set up.
/// </summary>
public static class Inicio
{
	/// <summary>The startup scene's objects, as the scene file holds them.</summary>
	public static void CrearEscena()
	{
		Crear<GetSetPlayerPrefs>("GetSetPlayerPrefs", g =>
		{
			g.estrellasIniciales = 0;
			g.monedasIniciales = 500;
			g.patrociciniosIniciales = 3;
		});
		Crear<Configuracion>("Configuracion", c => c.materialsToChange = new Material[0]);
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
		Crear<AudioManager>("AudioManager", a => a.clips = new[] { new AudioClip { name = "Menu" }, new AudioClip { name = "Click" } });
		Crear<AdsManager>("AdsManager", null);
		Crear<StartGame>("StartGame", null);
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
		Console.WriteLine("Next scene: " + Application.loadedLevelName + " (" + GameManager.Tipo_carrera_actual + ")");
		Console.WriteLine("Coins: " + GameManager.monedas + ", sponsorships: " + GameManager.patrocinios + ", stars: " + GameManager.estrellas);
		Console.WriteLine("Coin packs: " + InAppManager._cantidadMiniPackMonedas + ", " + InAppManager._cantidadFavouritePackMonedas + ", "
			+ InAppManager._cantidadLargePackMonedas + ", " + InAppManager._cantidadDeluxePackMonedas + ", " + InAppManager._cantidadPremiumPackMonedas
			+ ", free " + InAppManager._cantidadFreePackMonedas + "; sponsorship packs: " + InAppManager._cantidadMiniPackPatrocinios + ", "
			+ InAppManager._cantidadFavouritePackPatrocinios + ", free " + InAppManager._cantidadFreePackPatrocinios);
		Console.WriteLine("Interstitials: " + string.Join(",", AdsManager.Adslist) + "; videos: " + string.Join(",", AdsManager.VAdslist)
			+ "; ads " + AdsManager.porcentajeAnuncios + "%");
		Console.WriteLine("Chapter: " + MenuEntrada.captitulo + "; tournament " + MenuEntrada.dataInicioTorneo + " to " + MenuEntrada.dataFinTorneo);
		Console.WriteLine("Quality: " + QualitySettings.GetQualityLevel() + " (auto " + CalidadSegunFPS.activarCalidadAutomatica + "); language: "
			+ Application.systemLanguage + " (" + IdiomaManager.Idioma.Count + " texts)");
	}
}
