/*
 * Runs the startup scene, the main menu, scene fades, the leaderboard and audio through the host's
 * frame loop, and calls game rules directly: quality by device, difficulty moves and the race
 * clock format. The constructor resets against the default server, and a test that needs other
 * server contents calls Reset again with a directory built by Servidor, or with null for no
 * network. Arrancar runs the start until it asks for a scene, and FundidoLleno completes a fade by
 * forcing its alpha to full for one frame, which is when a fade loads its scene. Most tests set
 * Tutorial to 3 so the start goes to the menu instead of a tutorial.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start, the level data update, the main menu, scene fades and the leaderboard, and the rules
/// they rest on: quality by device, difficulty moves, race clock format, saved prefs, audio.
/// </summary>
public class StartTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each one starts from the default server.
	/// </summary>
	public StartTests()
	{
		TestHost.Reset(TestHost.Server);
	}

	/// <summary>
	/// The text for a key in the current language's table.
	/// </summary>
	static string L(string k) => IdiomaManager.Idioma[k];
	/// <summary>
	/// The second AudioSource plays music; the audio test takes the first as the effects source.
	/// </summary>
	static AudioSource Musica => AudioManager.AudioM.GetComponents<AudioSource>()[1];

	// The startup scene run until the game asks for its next scene.
	static string Arrancar()
	{
		Inicio.CrearEscena();
		// The scene name is empty after a reset, so the loop stops at the first scene asked for,
		// or after 60 frames with "" if none was.
		for (int f = 0; f < 60 && Application.loadedLevelName == ""; f++)
		{
			Host.Frame();
		}
		return Application.loadedLevelName;
	}

	// The fade's animation reaching full.
	static void FundidoLleno()
	{
		FadeScenes.FadeScenesscript.GetComponent<CanvasGroup>().alpha = 1f;
		Host.Frame();
	}

	// ---------------------------------------------------------------- start

	[Fact]
	public void Inicio_PrimeraVez_PrefsIdiomaCalidadServidorYTutorial1()
	{
		// A debug text for CanvasDebug, so the device details it writes can be checked.
		Text debug = TestHost.Text("CanvasDebug/Text");
		TestHost.Make<CanvasDebug>("CanvasDebug", d => d.texto = debug);

		// A first start has no Tutorial pref, so it goes to the first tutorial with 500 coins and
		// 3 sponsorships saved.
		Assert.Equal("GameManager", Arrancar());
		Assert.Equal(GameManager.Tipos_Carrera.Tuto1, GameManager.Tipo_carrera_actual);
		Assert.False(GameManager.tutorialAcabado);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(500, PlayerPrefs.GetInt("Monedas"));
		Assert.Equal(3, GameManager.patrocinios);
		Assert.Equal("ON", PlayerPrefs.GetString("Music"));
		Assert.Equal("Championships", L("Torneos"));
		// The stand-in device (shader level 30, 4 cores, 256 MB) is GREAT; the first tutorial runs at 0.
		Assert.Equal(3, PlayerPrefs.GetInt("Calidad_Grafica"));
		// The device's level, 3, is saved, but the first tutorial runs at level 0.
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.True(CalidadSegunFPS.activarCalidadAutomatica);
		Assert.Contains("Model: Stand-in Device\n", debug.text);
		Assert.True(Social.localUser.authenticated);
		// The server's settings.
		Assert.Equal(5000, InAppManager._cantidadMiniPackMonedas);
		Assert.Equal(15, InAppManager._cantidadFavouritePackPatrocinios);
		Assert.Equal(new[] { "admob", "chartboost" }, AdsManager.Adslist);
		Assert.Equal(new[] { "unityads", "adcolony", "chartboost" }, AdsManager.VAdslist);
		Assert.Equal(30, AdsManager.porcentajeAnuncios);
		Assert.Equal("https://video.example/capitulo1", MenuEntrada.captituloURL);
		Assert.Equal(-172800, MenuEntrada.dataInicioTorneo);
		// The menu music goes on playing into the next scene.
		Assert.Equal("Menu", Musica.clip.name);
		Assert.True(Musica.isPlaying);
	}

	/// <summary>
	/// Tutorial 1 and 2 lead to the second and third tutorial, and 3 to the menu; the saved coins
	/// are loaded in every case.
	/// </summary>
	[Theory]
	[InlineData(1, "GameManager", GameManager.Tipos_Carrera.Tuto2)]
	[InlineData(2, "GameManager", GameManager.Tipos_Carrera.Tuto3)]
	[InlineData(3, "Entrada", GameManager.Tipos_Carrera.Reto)]
	public void Inicio_LuegoElTutorialQueQuedaOElMenu(int tutorial, string escena, GameManager.Tipos_Carrera tipo)
	{
		PlayerPrefs.SetInt("Tutorial", tutorial);
		PlayerPrefs.SetInt("Monedas", 1234);
		Assert.Equal(escena, Arrancar());
		Assert.Equal(tipo, GameManager.Tipo_carrera_actual);
		Assert.Equal(1234, GameManager.monedas);
	}

	[Fact]
	public void Inicio_SinRed_ValoresPorDefectoYSigue()
	{
		// With no server the built-in defaults hold, the ad lists come in another order, and no
		// level version is stored.
		TestHost.Reset(null);
		PlayerPrefs.SetInt("Tutorial", 3);
		Assert.Equal("Entrada", Arrancar());
		Assert.Equal(1000, InAppManager._cantidadMiniPackMonedas);
		Assert.Equal(40000, InAppManager._cantidadPremiumPackMonedas);
		Assert.Equal(1, InAppManager._cantidadFreePackPatrocinios);
		Assert.Equal(new[] { "chartboost", "admob" }, AdsManager.Adslist);
		Assert.Equal(new[] { "adcolony", "tapjoy", "chartboost" }, AdsManager.VAdslist);
		Assert.Equal("", MenuEntrada.captitulo);
		Assert.False(PlayerPrefs.HasKey("Version_niveles"));
	}

	// ---------------------------------------------------------------- level data update

	[Fact]
	public void Niveles_DescargadosSeGuardanYLosLeeElTorneo_ObsoletosSeBorran()
	{
		// The server advertises level data version 4 instead of 3, and only TorneoIvanovich is
		// served.
		string dir = TestHost.Servidor("getInfoAndroid2.php", t => t.Replace("\"jsonVersion\": 3", "\"jsonVersion\": 4"));
		string nuevo = "[{\"nivel\":1,\"nombreNivel\":\"Nuevo\",\"torneo\":1,\"circuito\":1,\"vueltas\":7,\"parrilla\":[{\"car\":\"2\"},{\"car\":\"0\"}],\"dificultad\":[{\"car\":1},{\"car\":1}],\"premio1\":900}]";
		File.WriteAllText(Path.Combine(dir, "TorneoIvanovich.json"), nuevo);
		TestHost.Reset(dir);
		PlayerPrefs.SetInt("Tutorial", 3);

		Assert.Equal("Entrada", Arrancar());
		Assert.Equal(nuevo, PlayerPrefs.GetString("VERSION_Niveles_JSON_TorneoIvanovich"));
		// The files the server lacks failed: no version is stored, so the next start tries again.
		Assert.False(PlayerPrefs.HasKey("VERSION_Niveles_JSON_GiraAsiatica"));
		Assert.False(PlayerPrefs.HasKey("Version_niveles"));

		// A start that finds every file stores the version, and the screens read the files.
		foreach (string n in Inicio.TorneosNombres.Append("coches")) File.WriteAllText(Path.Combine(dir, n + ".json"), nuevo);
		TestHost.Reset(dir);
		PlayerPrefs.SetInt("Tutorial", 3);
		Arrancar();
		Assert.Equal(4, PlayerPrefs.GetInt("Version_niveles"));
		// The server directory is deleted, so the screens have to read what the start saved.
		Directory.Delete(dir, true);
		LoadParameters lp = TestHost.Torneos();
		Host.Frame();
		// The downloaded file has a single stage, so the tournament shows one.
		Assert.Equal(1, LoadParameters.numStages);
		Assert.Equal("1    Nuevo", GameObject.Find("Stage_1/Parrilla/Canvas/TextNameLevel").GetComponent<Text>().text);
		Assert.Equal("$900 ", GameObject.Find("Stage_1/Parrilla/Canvas/TextPremio1").GetComponent<Text>().text);
		Assert.Equal("7", lp.numLaps.text);
		// Reading the tournament creates its championship pref as "0,0".
		Assert.Equal("0,0", PlayerPrefs.GetString("Campeonato_1"));

		// A later app bundles level version 5: the downloaded files are stale and go.
		string guardado = PlayerPrefs.GetString("VERSION_Niveles_JSON_TorneoIvanovich");
		TestHost.Reset(null);
		PlayerPrefs.SetInt("Tutorial", 3);
		PlayerPrefs.SetInt("Version_niveles", 4);
		PlayerPrefs.SetString("VERSION_Niveles_JSON_TorneoIvanovich", guardado);
		// The app's bundled version, 5, is above the stored 4, so the start deletes the downloaded
		// data and the tournament falls back to the bundled three stages.
		StartGame.VERSION_Niveles_JSON_default = 5;
		Arrancar();
		Assert.False(PlayerPrefs.HasKey("Version_niveles"));
		Assert.False(PlayerPrefs.HasKey("VERSION_Niveles_JSON_TorneoIvanovich"));
		TestHost.Torneos();
		Host.Frame();
		Assert.Equal(3, LoadParameters.numStages);
	}

	// ---------------------------------------------------------------- main menu

	[Fact]
	public void MenuEntrada_TextosEstrellasCuentaAtrasYBotones()
	{
		Application.loadedLevelName = "Entrada";
		TestHost.MenuComun();
		// Prefs hold stars and record in pairs: "3,71.5,2,80.25,0,0" gives 3 + 2 + 0 = 5 stars and
		// "1,90" gives 1, so 6 in all out of 54.
		PlayerPrefs.SetString("Campeonato_1", "3,71.5,2,80.25,0,0");
		PlayerPrefs.SetString("Campeonato_3", "1,90");
		// A one-second frame leaves 90062 - 1 = 90061 seconds = 86400 + 3600 + 60 + 1, which shows
		// as 1D : 1H : 1M : 1S.
		MenuEntrada.dataInicioTorneo = -90062;
		MenuEntrada.captitulo = "Capitulo 2";
		MenuEntrada.captituloURL = "https://video.example/capitulo2";
		MenuEntrada m = TestHost.Make<MenuEntrada>("Entrada", e =>
		{
			TestHost.Fill(e, "EntradaUI");
			e.JSONText = Inicio.TorneosNombres.Select(n => Resources.Load(n) as TextAsset).ToArray();
		});
		Host.Frame();
		Host.Frame(1f);

		Assert.Equal(L("Torneos"), m.textTorneo.text);
		Assert.Equal(L("Serie"), m.textSerie.text);
		Assert.Equal("Capitulo 2", m.textCapitulo.text);
		Assert.Equal(L("Empieza"), m.textEmpieza.text);
		Assert.Equal("6/54", m.textStars.text);
		Assert.Equal(6, GameManager.numeroEstrellasTotales);
		Assert.Equal("1D : 1H : 1M : 1S", m.textCountdown.text);

		// TEMPORADA shows a coming-soon alert, and SERIE opens the chapter link.
		m.BotonesEntrada("TEMPORADA");
		Transform alerta = AlertEventos.AlertEventosScript.transform.Find("Panel");
		Assert.True(alerta.gameObject.activeSelf);
		Assert.Equal(L("Proximamente"), alerta.Find("Titulo").GetComponent<Text>().text);
		Assert.Equal(L("AlertaTemporada"), alerta.Find("Texto").GetComponent<Text>().text);
		m.BotonesEntrada("SERIE");
		Assert.Equal("https://video.example/capitulo2", Application.openedURL);
		m.Salir();
		Assert.True(Application.quitCalled);
		m.ShowConfiguracion();
		Assert.True(m.configuracion.activeSelf);
		Assert.False(m.gameObject.activeSelf);

		// CAMPEONATOS sets the race type and starts a fade; the scene changes only once the fade
		// is full.
		m.BotonesEntrada("CAMPEONATOS");
		Assert.Equal(GameManager.Tipos_Carrera.Reto, GameManager.Tipo_carrera_actual);
		Host.Frame();
		Assert.Equal("Entrada", Application.loadedLevelName);
		FundidoLleno();
		Assert.Equal("MainMenu_Campeonatos", Application.loadedLevelName);
	}

	// ---------------------------------------------------------------- scene fades

	[Theory]
	[InlineData("ENTRADA", "Entrada")]
	[InlineData("TORNEO", "MainMenu_Torneos")]
	[InlineData("CAMPEONATO", "MainMenu_Campeonatos")]
	[InlineData("SELECCION_COCHES", "SeleccionCoches")]
	[InlineData("GAME_MANAGER", "GameManager")]
	public void Fundido_CadaNombreCargaSuEscenaAlLlenarse(string nombre, string escena)
	{
		TestHost.MenuComun();
		FadeScenes f = FadeScenes.FadeScenesscript;
		Host.Frame();
		Assert.False(f.GetComponent<Canvas>().enabled);

		f.fadein(nombre);
		Assert.True(f.GetComponent<Canvas>().enabled);
		Assert.True(f.GetComponent<Animator>().GetBool("Fade"));
		Host.Frame();
		Assert.Equal("", Application.loadedLevelName);
		FundidoLleno();
		Assert.Equal(escena, Application.loadedLevelName);
	}

	/// <summary>
	/// An unknown name such as "FIN" keeps the scene and shows the finished-race panel; fourth
	/// place counts as a saved defeat, and the Fade flag is cleared so the panel shows once.
	/// </summary>
	[Fact]
	public void Fundido_OtroNombreMuestraLaCarreraAcabadaUnaVezYSeVa()
	{
		GameManager.tutorialAcabado = true;
		GameManager.campeonato = GameManager.nivel = 1;
		GameManager.numCircuitosPorNivel = LoadCampeonatos.numChampionships = 1;
		LoadParameters.record = new List<float> { 0f };
		LoadParameters.numStars = new List<int> { 0 };
		RaceManager rm = TestHost.BuildRaceScene(intro: false);
		Host.Frame();
		// Sets the car's final position after the scene is built, before the fade reads it.
		IRDSStatistics.currentCar.racePosition = 4;

		FadeScenes.FadeScenesscript.fadein("FIN");
		FundidoLleno();
		Host.Frame();
		Assert.Equal("GameManager", Application.loadedLevelName);
		Assert.True(rm.finalTorneoCanvas.activeSelf);
		Assert.Equal(L("Posicion") + ": 4", rm.finalTorneoCanvas.transform.Find("Image/TextPosicion").GetComponent<Text>().text);
		Assert.Equal(1, GameManager.derrotasConsecutivas);
		Assert.Equal(1, PlayerPrefs.GetInt("DerrotasConsecutivas"));
		Assert.False(FadeScenes.FadeScenesscript.GetComponent<Animator>().GetBool("Fade"));
	}

	// ---------------------------------------------------------------- leaderboard

	[Fact]
	public void Clasificacion_SoloConSesionIniciada()
	{
		GameCenter gc = TestHost.Make<GameCenter>("GameCenter");
		gc.Report_LeaderBoard(7);
		gc.Ver_leaderBoard();
		Assert.Empty(Social.ReportedScores);
		Assert.Equal(0, Social.leaderboardShown);

		Host.Frame();
		Assert.True(Social.localUser.authenticated);
		gc.Report_LeaderBoard(12);
		gc.Ver_leaderBoard();
		Assert.Equal(new KeyValuePair<string, long>("LEADERBOARD_ID_PLACEHOLDER", 12), Social.ReportedScores.Single());
		Assert.Equal(1, Social.leaderboardShown);

		Application.LoadLevel("Entrada");
		Host.Frame();
		Assert.True(GameCenter.GameCenterScript == gc && gc != null);
	}

	// ---------------------------------------------------------------- rules

	[Theory]
	[InlineData("Amazon Kindle Fire", 30, 4, 512, 0)]
	[InlineData("Sony C6603", 30, 4, 512, 1)]
	[InlineData("LGE Nexus 4", 30, 4, 512, 2)]
	[InlineData("HTC HTC One mini", 20, 1, 64, 3)]
	[InlineData("Otro", 30, 4, 128, 3)]
	[InlineData("Otro", 30, 4, 100, 1)]
	[InlineData("Otro", 30, 2, 256, 1)]
	[InlineData("Otro", 30, 2, 128, 1)]
	[InlineData("Otro", 20, 8, 1024, 1)]
	public void Calidad_SegunElDispositivo(string modelo, int shader, int nucleos, int memoria, int calidad)
	{
		SystemInfo.deviceModel = modelo;
		SystemInfo.graphicsShaderLevel = shader;
		SystemInfo.processorCount = nucleos;
		SystemInfo.graphicsMemorySize = memoria;
		PlayerPrefs.SetInt("Tutorial", 3);
		Arrancar();
		Assert.Equal(calidad, PlayerPrefs.GetInt("Calidad_Grafica"));
		Assert.Equal(calidad, QualitySettings.GetQualityLevel());
		// The options show the Auto mode a first start saves.
		Assert.Equal(4, Configuracion.qualityAux);
	}

	/// <summary>
	/// A saved manual choice is kept over the device's level.
	/// </summary>
	[Fact]
	public void Inicio_CalidadManualGuardadaSeConserva()
	{
		PlayerPrefs.SetInt("Tutorial", 3);
		PlayerPrefs.SetInt("CalidadAuto", 0);
		PlayerPrefs.SetInt("Calidad_Grafica", 0);
		Arrancar();
		Assert.Equal(0, Configuracion.qualityAux);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	/// <summary>
	/// Three wins raise difficulty by one and reset the wins, three losses lower it and reset the
	/// losses, and fewer change nothing; 2 stays at 2 and -2 stays at -2, so the range is -2 to 2.
	/// </summary>
	[Theory]
	[InlineData(0, 3, 0, 1, 0, 0)]
	[InlineData(2, 4, 0, 2, 0, 0)]
	[InlineData(1, 2, 0, 1, 2, 0)]
	[InlineData(0, 0, 3, -1, 0, 0)]
	[InlineData(-2, 0, 5, -2, 0, 0)]
	[InlineData(-1, 0, 2, -1, 0, 2)]
	public void Dificultad_SubeTrasTresVictoriasYBajaTrasTresDerrotas(int antes, int victorias, int derrotas, int despues, int quedanV, int quedanD)
	{
		GameManager.Dificultad_General = antes;
		GameManager.victoriasConsecutivas = victorias;
		GameManager.derrotasConsecutivas = derrotas;
		GameManager.AjustarDificultad();
		Assert.Equal(despues, GameManager.Dificultad_General);
		Assert.Equal(quedanV, GameManager.victoriasConsecutivas);
		Assert.Equal(quedanD, GameManager.derrotasConsecutivas);
	}

	[Fact]
	public void Dificultad_GuardadaSeLeeAlArrancar()
	{
		// Saves difficulty -1, 0 wins and 2 losses for the start to read back.
		GetSetPlayerPrefs.SetDificultadGeneral(-1, 0, 2);
		PlayerPrefs.SetInt("Tutorial", 3);
		Arrancar();
		Assert.Equal(-1, GameManager.Dificultad_General);
		Assert.Equal(2, GameManager.derrotasConsecutivas);
		Assert.Equal(-1, PlayerPrefs.GetInt("DificultadGeneral"));
	}

	/// <summary>
	/// Minutes, seconds and hundredths with two digits each; 59.999 rounds up to 01:00.00, carrying
	/// into the minutes.
	/// </summary>
	[Theory]
	[InlineData(71.5f, "01:11.50")]
	[InlineData(0f, "00:00.00")]
	[InlineData(9.07f, "00:09.07")]
	[InlineData(605.25f, "10:05.25")]
	[InlineData(59.999f, "01:00.00")]
	public void Reloj_MinutosSegundosCentesimas(float segundos, string texto)
	{
		Assert.Equal(texto, GameManager.FormatSeconds(segundos));
	}

	[Fact]
	public void Audio_UnoEnTodoElJuego_MusicaYEfectosSegunAjustes()
	{
		Inicio.CrearAudio();
		AudioManager a = AudioManager.AudioM;
		AudioSource efectos = a.GetComponents<AudioSource>()[0];
		// A second AudioManager should be gone after a scene load, leaving the first as the only
		// one.
		AudioManager otro = TestHost.Make<AudioManager>("OtroAudio");
		Host.Frame();
		Application.LoadLevel("Entrada");
		Host.Frame();
		Assert.True(otro == null);
		Assert.True(AudioManager.AudioM == a && a != null);

		a.PlayMusic("Menu", 1f, 1f);
		a.PauseMusic();
		// PlayMusic while paused does not restart the music; only ResumeMusic does.
		a.PlayMusic("Menu", 1f, 1f);
		Assert.False(Musica.isPlaying);
		a.ResumeMusic();
		Assert.True(Musica.isPlaying);
		a.PlayMusic("InGame", 0.5f, 1.2f);
		a.PitchMusic(0.8f);
		Assert.Equal("InGame", Musica.clip.name);
		Assert.Equal(0.5f, Musica.volume);
		Assert.Equal(0.8f, Musica.pitch);
		a.PlayAudio("Click", 0.7f, 1f);
		Assert.Equal("Click", efectos.lastOneShot.name);

		GameManager.Sonido_Status = false;
		GameManager.Musica_Status = false;
		efectos.lastOneShot = null;
		// With sound off no one-shot is played.
		a.PlayAudio("Click", 1f, 1f);
		Assert.Null(efectos.lastOneShot);
		// Music turned off pauses it, and nothing starts it again until it is back on.
		a.PauseMusic();
		a.ResumeMusic();
		a.PlayMusic("Menu", 1f, 1f);
		Assert.False(Musica.isPlaying);
		GameManager.Musica_Status = true;
		a.ResumeMusic();
		Assert.True(Musica.isPlaying);

		a.DisableListener();
		Assert.False(a.GetComponent<AudioListener>().enabled);
	}
}
