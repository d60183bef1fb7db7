/*
 * Drives the race scene through whole races and checks what the player sees and what gets saved.
 * Each test starts from a full reset and builds the scene with TestHost. It then advances frames
 * with Host.Frame or Host.Frames, sets the racing system's statics (IRDSStatistics and the
 * player's IRDSCarControllerAI), or calls button handlers and SendMessage physics callbacks
 * directly. The outcome is read back from the UI under Logica_Juego, from GameManager statics and
 * PlayerPrefs, and from the engine's recorded values (loaded level name, reported scores, ad
 * counters). Frame counts assume 30 frames a second unless a frame length is given. Timed effects
 * are measured in race time through Segundos, so they depend on RaceManager.Escala_tiempo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The race, its results, power-ups, player controls, track surfaces and automatic quality: the
/// race scene built as its scene file holds it, the racing system's state set by the host, the
/// physics messages sent as the engine would.
/// </summary>
public class RaceTests
{
	/// <summary>
	/// Set by Corriendo, or by a test that builds the scene itself. A retry that reloads the scene
	/// leaves this pointing at the old manager, so the tests compare it with
	/// RaceManager.RaceManagerScript to tell whether a reload happened.
	/// </summary>
	RaceManager rm;

	/// <summary>
	/// xUnit creates a new instance for every test, so this constructor resets all static engine
	/// and game state before each one and marks the tutorial as finished.
	/// </summary>
	public RaceTests()
	{
		TestHost.Reset();
		GameManager.tutorialAcabado = true;
	}

	/// <summary>
	/// Resolves a slash-separated path below the Logica_Juego object, for example
	/// "Canvas/Panel_Menu_Sup/Lapcont_txt".
	/// </summary>
	static GameObject J(string p) => GameObject.Find("Logica_Juego").transform.Find(p).gameObject;
	static string Txt(string p) => J(p).GetComponent<Text>().text;
	static string L(string k) => IdiomaManager.Idioma[k];
	/// <summary>
	/// Instantiated cars carry the "(Clone)" suffix. Car() is the player's "Coche(Clone)", which
	/// the controls test checks is tagged Player, and Car("IA1") is the first rival.
	/// </summary>
	static carComponent Car(string n = "Coche") => GameObject.Find(n + "(Clone)").GetComponent<carComponent>();
	/// <summary>
	/// The player's controller as the racing system reports it; the tests write its lap,
	/// racePosition, endRace and wrongWay in place of that system.
	/// </summary>
	static IRDSCarControllerAI Yo => IRDSStatistics.currentCar;
	static Collider Suelo(string n) => GameObject.Find("Logica_Circuito/" + n).GetComponent<Collider>();
	/// <summary>
	/// The music is the second AudioSource on the audio manager, and the tests check its clip,
	/// pitch and playing state; the index depends on the order in which the sources were added.
	/// </summary>
	static AudioSource Musica => AudioManager.AudioM.GetComponents<AudioSource>()[1];

	// Race time (scaled by Escala_tiempo) at 30 frames a second.
	static void Segundos(float s) => Host.Frames((int)Math.Ceiling(s * 30f / RaceManager.Escala_tiempo));

	// The fade's animation reaching full, then going out again.
	static void Fundido()
	{
		// Setting alpha by hand stands in for the fade animation. The one frame at full alpha lets
		// whatever waits for the full fade act (a scene load, or the end of the race), and alpha 0
		// then clears the fade.
		CanvasGroup fundido = FadeScenes.FadeScenesscript.GetComponent<CanvasGroup>();
		fundido.alpha = 1f;
		Host.Frame();
		fundido.alpha = 0f;
	}

	// The race started as the scene starts it without the intro camera: 5 s after Start, HUD shown.
	RaceManager Corriendo(int rivales = 1)
	{
		rm = TestHost.BuildRaceScene(rivales: rivales, intro: false);
		Host.Frame();
		// Five one-second frames cover the 5 s wait; any shorter wait fails the GetCanRace
		// assertion.
		Host.Frames(5, 1f);
		Assert.True(IRDSStatistics.GetCanRace());
		// One more frame at the normal length lets the scene react to racing being allowed, for
		// example by showing the HUD, before a test starts asserting.
		Host.Frame();
		return rm;
	}

	// What the tournament screen leaves for the race: level 1 of championship 1, prizes 500/300/100.
	static void Torneo()
	{
		// The player starts with 1000 coins, so every prize assertion reads 1000 plus the prize.
		GameManager.monedas = 1000;
		GameManager.campeonato = GameManager.nivel = GameManager.nivelDesbloqueoTorneo = 1;
		// There are two circuits per level, and each list below holds one slot per circuit; slot 0
		// is the one this race writes, as the results tests check.
		GameManager.numCircuitosPorNivel = LoadCampeonatos.numChampionships = 2;
		GameManager.premio1 = 500;
		GameManager.premio2 = 300;
		GameManager.premio3 = 100;
		LoadParameters.record = new List<float> { 0f, 0f };
		LoadParameters.numStars = new List<int> { 0, 0 };
		LoadCampeonatos.numBloqueo = new List<int> { 0, 0 };
	}

	// The race run to the flag in the given position; the results come through GameManager.Fin_carrera.
	void Meta(int puesto)
	{
		// The position is set 30 frames before the flag so that the results pick it up. endRace
		// then brings up the flag, and Fin_carrera is called as the flag screen would call it.
		Yo.racePosition = puesto;
		Host.Frames(30);
		Yo.endRace = true;
		Host.Frame();
		GameManager.Fin_carrera();
		// 150 frames (5 s at 30 fps) is the wait after which the results test finds the stars and
		// coins settled.
		Host.Frames(150);
	}

	// ---------------------------------------------------------------- race

	[Fact]
	public void Carrera_IntroToqueSemaforoMarcadorDireccionContrariaYAgua()
	{
		// The tournament screen's grid: the player and one rival.
		GameManager.datosParrilla = new List<Parrilla> { new Parrilla("0"), new Parrilla("1") };
		// A default build, intro included, with the two-car grid set above.
		rm = TestHost.BuildRaceScene();
		// From (0,10,-10), the direction to the origin is (0,-10,10), which normalizes to about
		// (0,-0.707,0.707). The next assertion expects the intro camera to face that way after one
		// frame.
		GameObject.Find("Camera_Wow").transform.position = new Vector3(0f, 10f, -10f);
		Host.Frame();
		Assert.True(new Vector3(0f, -1f, 1f).normalized == GameObject.Find("Camera_Wow").transform.rotation * Vector3.forward);
		Assert.False(J("Canvas").activeSelf);
		// The counters read current/total: lap 1 of 3, and place 1 of the 2 cars on the grid.
		Assert.Equal("1/3", Txt("Canvas/Panel_Menu_Sup/Lapcont_txt"));
		Assert.Equal("1/2", Txt("Canvas/Panel_Menu_Sup/PosCont_txt"));
		Assert.Equal(L("Toca_Empezar"), Txt("Tap2Start/tap2Start"));

		// 24 half-second frames make 12 s of intro before the tap prompt is checked.
		Host.Frames(24, 0.5f);
		Assert.True(J("Tap2Start").activeSelf);
		// The press is held for exactly one frame, as a tap. Here a held button keeps reporting
		// true, so it must be released before the next frame.
		Input.SetMouseButtonDown(0, true);
		Host.Frame(0.5f);
		Input.SetMouseButtonDown(0, false);
		Assert.False(J("Tap2Start").activeSelf);
		// The tap destroys the intro camera and switches on the camera mounted on the player's
		// car.
		Assert.Null(GameObject.Find("Camera_Wow"));
		Assert.True(Car().transform.Find("CameraViews/Camera").gameObject.activeSelf);

		// One second after the tap, only the first light is on and GO is still false. GO is
		// checked 1.5 s later, when the HUD canvas is shown, the lights play "semaforoOut" and the
		// race music is playing.
		Host.Frames(2, 0.5f);
		GameObject semaforo = GameObject.Find("Semaforo/semaforo");
		Assert.True(semaforo.transform.Find("Semaforo_1").gameObject.activeSelf);
		Assert.False(semaforo.transform.Find("Semaforo_2").gameObject.activeSelf);
		Assert.False(IRDSStatistics.GO);
		Host.Frames(3, 0.5f);
		Assert.True(IRDSStatistics.GO);
		Assert.True(J("Canvas").activeSelf);
		Assert.Equal("semaforoOut", semaforo.GetComponent<Animation>().playing);
		Assert.Equal("InGame", Musica.clip.name);
		Assert.True(Musica.isPlaying);

		// The racing system lets the cars go: clock, lap and position follow the player's car.
		IRDSStatistics.canRace = true;
		// Lap and position are set as the racing system would set them; the HUD then shows lap/3
		// and position/2, and the lights object is switched off.
		Yo.lap = 2;
		Yo.racePosition = 2;
		Host.Frames(40);
		// The clock shows the elapsed race time as mm:ss.ff.
		Assert.Equal("00:02.33", Txt("Canvas/Panel_Menu_Sup/Tiempo_txt"));
		Assert.Equal("2/3", Txt("Canvas/Panel_Menu_Sup/Lapcont_txt"));
		Assert.Equal("2/2", Txt("Canvas/Panel_Menu_Sup/PosCont_txt"));
		Assert.False(semaforo.activeSelf);

		Yo.wrongWay = true;
		// The wrong way must last before the warning appears: it is still hidden after 55 frames
		// (about 1.8 s) and shown after 62.
		Host.Frames(55);
		Assert.False(rm.voyAlRevesPanel.activeSelf);
		Host.Frames(7);
		Assert.True(rm.voyAlRevesPanel.activeSelf);
		Assert.True(rm.voyAlReves.isPlaying);
		Assert.Equal(L("DireccionContraria"), rm.voyAlRevesPanel.transform.Find("Text").GetComponent<Text>().text);
		// Driving the right way again hides the panel and stops its sound on the very next frame.
		Yo.wrongWay = false;
		Host.Frame();
		Assert.False(rm.voyAlRevesPanel.activeSelf);
		Assert.False(rm.voyAlReves.isPlaying);

		CarMain.enAgua = true;
		Host.Frames(30);
		// In water the music pitch is 1 - 0.1 × Escala_tiempo; it is back to exactly 1 one frame
		// after leaving the water.
		Assert.Equal(1f - 0.1f * RaceManager.Escala_tiempo, Musica.pitch, 3);
		CarMain.enAgua = false;
		Host.Frame();
		Assert.Equal(1f, Musica.pitch);
	}

	/// <summary>
	/// The parameters are how many times sound and music are toggled while paused; an odd count
	/// leaves that setting off.
	/// </summary>
	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 1)]
	[InlineData(0, 0)]
	public void Pausa_CongelaYGuardaSoloLosAjustesCambiados(int toquesSonido, int toquesMusica)
	{
		Corriendo();
		// Pausing sets timeScale to 0. Resuming restores Escala_tiempo rather than 1.
		rm.pauseGame();
		Assert.Equal(0f, Time.timeScale);
		Host.Frame();
		Assert.False(Car().carEngineSource.enabled);
		Assert.False(Musica.isPlaying);
		for (int i = 0; i < toquesSonido; i++) rm.soundONOFF();
		for (int i = 0; i < toquesMusica; i++) rm.musicOnOFF();
		bool sinSonido = toquesSonido % 2 == 1, sinMusica = toquesMusica % 2 == 1;
		Assert.Equal(sinSonido, J("Canvas/Panel/Bttn_Sound/Image_OFF").activeSelf);
		Assert.Equal(sinMusica, J("Canvas/Panel/Bttn_Music/Image_OFF").activeSelf);

		rm.pauseGame();
		Assert.Equal(RaceManager.Escala_tiempo, Time.timeScale);
		Assert.False(rm.togglePause);
		// A setting toggled back on (two presses) reads the same as one never touched, the empty
		// default, so "OFF" appears only after an odd number of presses.
		Assert.Equal(sinSonido ? "OFF" : "", PlayerPrefs.GetString("Sound"));
		Assert.Equal(sinMusica ? "OFF" : "", PlayerPrefs.GetString("Music"));
		Assert.Equal(!sinMusica, Musica.isPlaying);
		Host.Frame();
		// The engine sound is switched back on one frame after resuming, and only when sound is
		// on.
		Assert.Equal(!sinSonido, Car().carEngineSource.enabled);
	}

	[Fact]
	public void Control_y_Camara_CiclanYSeGuardan()
	{
		// Control type 1 is saved beforehand, and the scene shows it as the accelerometer panel.
		PlayerPrefs.SetInt("controltype", 1);
		Corriendo();
		Assert.True(J("Canvas/Panel_Accelerometer").activeSelf);
		Assert.False(J("Canvas/Panel_Analog").activeSelf);

		// Each press moves 1 → 0 → 1, saves the new type to PlayerPrefs and GameManager, and shows
		// the name of the new mode as the fading pause text. ControlPos shows the mode number plus
		// one.
		rm.Cambia_Control();
		Assert.Equal(0, PlayerPrefs.GetInt("controltype"));
		Assert.Equal(0, GameManager.controlGuardado);
		Assert.Equal("1", Txt("Canvas/Panel/Bttn_Control/ControlPos"));
		Assert.Equal(L("Control_botones"), FadeTextPause.txt);
		rm.Cambia_Control();
		Assert.Equal(1, PlayerPrefs.GetInt("controltype"));
		Assert.Equal(L("Control_acelerometro"), FadeTextPause.txt);

		// The start applied view 0 (exterior); each press applies the next view: helmet, classic, exterior.
		carComponent cc = Car();
		Assert.True(cc.camaraExt.enabled);
		rm.Cambia_Camara();
		Assert.True(cc.camaraCasco.enabled);
		// The helmet view turns off the exterior camera and also hides the helmet model.
		Assert.False(cc.camaraExt.enabled || cc.Casco.renderer.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("toggleCamera"));
		rm.Cambia_Camara();
		// The classic view shows the helmet model again.
		Assert.True(cc.camaraClasica.enabled && cc.Casco.renderer.enabled);
		Assert.False(cc.camaraCasco.enabled);
		rm.Cambia_Camara();
		Assert.True(cc.camaraExt.enabled);
		Assert.False(cc.camaraClasica.enabled);
		// After three presses the view is back to 0, and it is saved in GameManager as well as
		// PlayerPrefs.
		Assert.Equal(0, GameManager.camaraGuardada);
	}

	/// <summary>
	/// The parameters are: sponsored, sponsorships held, retries left, whether the retry reloads
	/// the scene, and retries left afterwards.
	/// </summary>
	[Theory]
	[InlineData(false, 0, 2, true, 2)]
	[InlineData(true, 5, 2, true, 1)]
	[InlineData(true, 5, 0, false, -1)]
	[InlineData(true, 10000000, 0, true, 0)]
	public void Reintentar_LimitadoSoloEnCarrerasPatrocinadas(bool patrocinada, int patrocinios, int reintentos, bool recarga, int quedan)
	{
		GameManager.juegoConPatrocinio = patrocinada;
		GameManager.patrocinios = patrocinios;
		GameManager.Reintentos = reintentos;
		// SceneBuilder rebuilds the race scene when the retry loads a level, so a reload produces
		// a new RaceManager.
		Host.SceneBuilder = n => TestHost.BuildRaceScene(intro: false);
		Corriendo();
		// 10000000 sponsorships count as unlimited. The retry counter is shown only for a
		// sponsored race with fewer than that.
		bool limitado = patrocinada && patrocinios < 10000000;
		Assert.Equal(limitado, J("Canvas/Panel/Reintentos").activeSelf);
		Assert.Equal(limitado ? reintentos.ToString() : "", Txt("Canvas/Panel/Reintentos/Text"));

		rm.retry();
		Host.Frame();
		Assert.Equal(recarga, RaceManager.RaceManagerScript != rm);
		// An unsponsored or unlimited race keeps its count (2 stays 2, 0 stays 0). A limited one
		// spends a retry (2 → 1). With none left, the count still drops to -1, and the alert
		// offering renewal appears instead of a reload.
		Assert.Equal(quedan, GameManager.Reintentos);
		if (!recarga)
		{
			Assert.True(J("Canvas/Panel/AlertaReintentos").activeSelf);
			Assert.Equal(L("Alerta_reintentos"), Txt("Canvas/Panel/AlertaReintentos/Text"));
			Assert.Equal(L("Renovar"), Txt("Canvas/Panel/AlertaReintentos/Aceptar/Text"));
		}
	}

	/// <summary>
	/// Renewing spends one sponsorship if there is any (3 → 2); with none, it uses the offered
	/// rewarded video. Either way the scene reloads with 2 retries. With neither, retries stay at
	/// -1 and the events alert reports the reason.
	/// </summary>
	[Theory]
	[InlineData(3, false, true, 2)]
	[InlineData(0, true, true, 0)]
	[InlineData(0, false, false, 0)]
	public void RenovarReintentos_ConPatrocinioOVideo(int patrocinios, bool video, bool recarga, int quedanPatrocinios)
	{
		GameManager.juegoConPatrocinio = true;
		GameManager.patrocinios = patrocinios;
		GameManager.Reintentos = 0;
		// unityads is the only video network listed; OfferVideo makes a video available from it.
		AdsManager.VAdslist = new List<string> { "unityads" };
		if (video) AdNetworks.OfferVideo("unityads");
		Host.SceneBuilder = n => TestHost.BuildRaceScene(intro: false);
		Corriendo();
		rm.retry();
		rm.Btn_reintentos_aceptar();
		Assert.False(J("Canvas/Panel/AlertaReintentos").activeSelf);
		Host.Frame();
		Assert.Equal(recarga, RaceManager.RaceManagerScript != rm);
		Assert.Equal(recarga ? 2 : -1, GameManager.Reintentos);
		Assert.Equal(quedanPatrocinios, GameManager.patrocinios);
		Assert.Equal(!recarga, AlertEventos.AlertEventosScript.transform.Find("Panel").gameObject.activeSelf);
		if (!recarga) Assert.Equal("NoHayPatrociniosReintentos", AlertEventos.AlertEventosScript.evento);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Abandonar_TrasConfirmarVuelveAlTorneo(bool confirma)
	{
		Corriendo();
		// Retries are 0 before leaving. Confirming restores them to 2, while cancelling leaves
		// them at 0.
		GameManager.Reintentos = 0;
		rm.exit();
		AlertEventos alerta = AlertEventos.AlertEventosScript;
		Assert.Equal(L("AbandonarTexto"), alerta.transform.Find("Panel/Texto").GetComponent<Text>().text);
		if (confirma) alerta.BotonSi(); else alerta.BotonNo();
		Assert.False(alerta.transform.Find("Panel").gameObject.activeSelf);
		// Only a confirmed exit fades to the tournament menu, stops racing and adds one to
		// CarrerasSinAcabar; cancelling keeps the race scene current.
		if (confirma) Fundido(); else Host.Frame();
		Assert.Equal(confirma ? "MainMenu_Torneos" : "GameManager", Application.loadedLevelName);
		Assert.Equal(!confirma, IRDSStatistics.GetCanRace());
		Assert.Equal(confirma ? 1 : 0, PlayerPrefs.GetInt("CarrerasSinAcabar"));
		Assert.Equal(confirma ? 2 : 0, GameManager.Reintentos);
	}

	// ---------------------------------------------------------------- race results

	[Fact]
	public void Resultados_BanderaPremioGuardadoMarcadorYVueltaAlTorneo()
	{
		// Spanish culture makes the current decimal separator a comma. The Campeonato_1 assertion
		// still expects the record written with the invariant point.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
		Torneo();
		PlayerPrefs.SetString("Campeonato_2", "2,30.5,1,40");
		// A 100 percent ad chance plus an offered admob interstitial make the ad certain once the
		// player leaves the results.
		AdsManager.porcentajeAnuncios = 100;
		AdsManager.Adslist = new List<string> { "admob" };
		AdNetworks.OfferInterstitial("admob");
		Corriendo();
		Host.Frames(30);
		Yo.endRace = true;
		Host.Frame();
		// The flag is raised one frame after endRace: the chequered canvas replaces the upper HUD
		// panel.
		Assert.True(rm.bandera2.GetComponent<Bandera>().heAcabado);
		Assert.True(rm.banderaCuadrosCanvas.activeSelf);
		Assert.Equal(L("Toca_la_pantalla"), Txt("BanderaCuadros/Text"));
		Assert.False(rm.panelSuperiorCanvas.activeSelf);

		// The flag screen's tap fades out; with no scene named, the full fade ends the race.
		FadeScenes.FadeScenesscript.fadein("");
		Fundido();
		Assert.True(rm.finalTorneoCanvas.activeSelf);
		Assert.False(rm.banderaCuadrosCanvas.activeSelf);
		Assert.Equal(L("Posicion") + ": 1", Txt("FinalTorneo/Image/TextPosicion"));
		Assert.InRange(GameManager.tiempoCarrera, 1.8f, 2f);
		Assert.Equal(L("Tiempo") + ": " + GameManager.FormatSeconds(GameManager.tiempoCarrera), Txt("FinalTorneo/Image/TextTiempo"));
		// The saved record was 0, which counts as no record, so any time is new.
		Assert.Equal("NEW RECORD !!", Txt("FinalTorneo/Image/TextRecord"));
		Assert.Equal(L("Premio") + ": $500", Txt("FinalTorneo/Image/TextPremio"));
		Assert.Equal(L("Reto_Conseguido"), Txt("FinalTorneo/Image/TextReto"));
		// The saved coins already hold 1000 + 500 when the results appear; GameManager.monedas and
		// the coin bar are checked after the 150 frames below.
		Assert.Equal(1500, PlayerPrefs.GetInt("Monedas"));
		Assert.Equal(GameManager.tiempoCarrera, LoadParameters.record[0]);
		// The saved line is stars, record, then two zero fields. The record is written with the
		// invariant culture.
		Assert.Equal("3," + LoadParameters.record[0].ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0,0", PlayerPrefs.GetString("Campeonato_1"));
		Assert.Equal(2, PlayerPrefs.GetInt("PosNavegadorTorneos"));
		Assert.Equal(1, PlayerPrefs.GetInt("VictoriasConsecutivas"));
		Assert.Equal(6, Social.ReportedScores.Last().Value);

		Host.Frames(150);
		// After 150 frames every star shows the filled sprite, and 3 stars are counted.
		Assert.All(rm.star, s => Assert.Equal(rm.starImage, s.GetComponent<Image>().sprite));
		Assert.Equal(3, GameManager.estrellas);
		Assert.Equal(1500, GameManager.monedas);
		Assert.Equal("$ 1500", Txt("MenuBarra/Monedas"));

		// The results button fades to the tournament menu, where the one interstitial is shown;
		// the coins stay 1500.
		rm.llamaA_FinCarrera();
		Fundido();
		Assert.Equal("MainMenu_Torneos", Application.loadedLevelName);
		Assert.Equal(1, AdNetworks.InterstitialsShown);
		Assert.Equal(1500, GameManager.monedas);
	}

	/// <summary>
	/// Places 1 to 3 earn the Torneo prizes 500/300/100, and lower places earn 0. A sponsored race
	/// multiplies the prize by multiplicadorPatrocinio and shows "$base x multiplier" beside the
	/// total, for example 3rd × 2 = $200. A multiplier of 0 gives the plain prize, and an
	/// unsponsored race ignores the multiplier.
	/// </summary>
	[Theory]
	[InlineData(1, false, 3, 500, "{0}: $500")]
	[InlineData(1, true, 3, 1500, "{0}: $1500 ($500 x 3 {1})")]
	[InlineData(2, true, 0, 300, "{0}: $300")]
	[InlineData(2, false, 2, 300, "{0}: $300")]
	[InlineData(3, true, 2, 200, "{0}: $200 ($100 x 2 {1})")]
	[InlineData(4, true, 2, 0, "{0}: $0 ($0 x 2 {1})")]
	[InlineData(5, false, 0, 0, "{0}: $0")]
	public void Premio_SegunPuestoYMultiplicadorDePatrocinio(int puesto, bool patrocinada, int multiplicador, int premio, string texto)
	{
		Torneo();
		GameManager.juegoConPatrocinio = patrocinada;
		GameManager.multiplicadorPatrocinio = multiplicador;
		// Four rivals make five cars, so places up to 5 exist.
		Corriendo(rivales: 4);
		Meta(puesto);
		Assert.Equal(string.Format(texto, L("Premio"), L("Patrocinio")), Txt("FinalTorneo/Image/TextPremio"));
		Assert.Equal(1000 + premio, GameManager.monedas);
		Assert.Equal(1000 + premio, PlayerPrefs.GetInt("Monedas"));
		Assert.Equal(L(puesto <= 3 ? "Reto_Conseguido" : "Reto_NO_Conseguido"), Txt("FinalTorneo/Image/TextReto"));
		// The first mini driver icon is shown only for a podium place.
		Assert.Equal(puesto <= 3, rm.miniDriversIcons[0].activeSelf);
	}

	/// <summary>
	/// A record of 0 counts as none. A race slower than a 1 s record keeps that record, shown as
	/// "Record: 00:01.00" with no red and not blinking. Stars only go up: the saved count is the
	/// larger of the old count and this race's, and the total grows by the difference (1 saved, 3
	/// earned in 1st → +2). In 3rd place, 1 saved star stays 1.
	/// </summary>
	[Theory]
	[InlineData(0f, 0, 1, true, 3, 3)]
	[InlineData(1f, 1, 1, false, 3, 2)]
	[InlineData(99f, 3, 2, true, 3, 0)]
	[InlineData(99f, 1, 3, true, 1, 0)]
	public void RecordYEstrellas_SoloMejoran(float record, int estrellas, int puesto, bool nuevoRecord, int guardadas, int ganadas)
	{
		Torneo();
		LoadParameters.record[0] = record;
		LoadParameters.numStars[0] = estrellas;
		GameManager.estrellas = estrellas;
		Corriendo(rivales: 3);
		Meta(puesto);
		Text t = J("FinalTorneo/Image/TextRecord").GetComponent<Text>();
		Assert.Equal(nuevoRecord ? "NEW RECORD !!" : "Record: 00:01.00", t.text);
		Assert.Equal(nuevoRecord ? 1f : 0f, t.color.r);
		Assert.Equal(nuevoRecord, t.GetComponent<BlinkText>().enabled);
		Assert.Equal(guardadas, LoadParameters.numStars[0]);
		Assert.StartsWith(guardadas + ",", PlayerPrefs.GetString("Campeonato_1"));
		Assert.Equal(estrellas + ganadas, GameManager.estrellas);
		Assert.Equal(estrellas + ganadas, PlayerPrefs.GetInt("Estrellas"));
	}

	/// <summary>
	/// A podium after 1 straight win sets the general difficulty to 1. Fourth place after 2
	/// straight losses sets it to -1. Both streaks then read 0. Only the podium raises the
	/// championship unlock from 1 to 2 and saves the unlocked levels as "0,1".
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2, 0)]
	[InlineData(4, -1, 0, 2)]
	public void Podio_DesbloqueaYRachaAjustaLaDificultad(int puesto, int dificultad, int victorias, int derrotas)
	{
		Torneo();
		GameManager.campeonato = 2;
		GameManager.nivelDesbloqueoCampeonato = 1;
		GameManager.victoriasConsecutivas = victorias;
		GameManager.derrotasConsecutivas = derrotas;
		Corriendo(rivales: 3);
		Meta(puesto);
		bool podio = puesto <= 3;
		Assert.Equal(dificultad, GameManager.Dificultad_General);
		Assert.Equal(dificultad, PlayerPrefs.GetInt("DificultadGeneral"));
		Assert.Equal(0, GameManager.victoriasConsecutivas + GameManager.derrotasConsecutivas);
		Assert.Equal(podio ? 2 : 1, GameManager.nivelDesbloqueoCampeonato);
		Assert.Equal(podio ? 2 : 0, PlayerPrefs.GetInt("NivelDesbloqueoCampeonato"));
		Assert.Equal(podio ? "0,1" : "", PlayerPrefs.GetString("NivelDesbloqueado"));
	}

	/// <summary>
	/// A challenge race returns to the tournament menu and a season race to car selection. The
	/// interstitial follows the ad percentage: 100 always shows it, 0 never does.
	/// </summary>
	[Theory]
	[InlineData(GameManager.Tipos_Carrera.Reto, "MainMenu_Torneos", 100, 1)]
	[InlineData(GameManager.Tipos_Carrera.Reto, "MainMenu_Torneos", 0, 0)]
	[InlineData(GameManager.Tipos_Carrera.Temporada, "SeleccionCoches", 100, 1)]
	public void TrasLosResultados_VuelveYAnuncioPorPorcentaje(GameManager.Tipos_Carrera tipo, string escena, int porcentaje, int anuncios)
	{
		Torneo();
		GameManager.Tipo_carrera_actual = tipo;
		AdsManager.porcentajeAnuncios = porcentaje;
		AdsManager.Adslist = new List<string> { "admob" };
		AdNetworks.OfferInterstitial("admob");
		Corriendo();
		// One control change (1 → 0 → … here to 1) before the race, which must still be saved
		// after leaving; retries are back to 2 as well.
		rm.Cambia_Control();
		Meta(1);
		rm.llamaA_FinCarrera();
		Fundido();
		Assert.Equal(escena, Application.loadedLevelName);
		Assert.Equal(anuncios, AdNetworks.InterstitialsShown);
		Assert.Equal(1, GameManager.controlGuardado);
		Assert.Equal(2, GameManager.Reintentos);
	}

	// ---------------------------------------------------------------- power-ups

	[Fact]
	public void PowerUp_CajaDaUnoQueSeDisparaConElBotonYTermina()
	{
		// With debug_powerUpTest at 1, the box gives index 0, the turbo, as asserted below.
		GameManager.debug_powerUpTest = 1;
		Corriendo();
		carComponent cc = Car();
		CarControl control = cc.GetComponent<CarControl>();
		powUpCube caja = GameObject.Find("Logica_Circuito/PowUp").GetComponent<powUpCube>();
		// Both sides of the trigger are sent, as the engine calls OnTriggerEnter on the car and on
		// the box.
		cc.SendMessage("OnTriggerEnter", caja.GetComponent<Collider>());
		caja.SendMessage("OnTriggerEnter", cc.GetComponent<Collider>());
		Assert.True(cc.powUp);
		Assert.Equal(0, cc.powUpindex);
		Assert.Equal("pw0", cc.carPowerUp.lastOneShot.name);
		Assert.Equal("pw0", caja.audio.clip.name);
		Assert.True(caja.audio.isPlaying);
		Assert.False(caja.powUpCollider.enabled || caja.frame.renderer.enabled || caja.esferaPow.gameObject.activeSelf);
		// The box stays hidden with its collider off, and after 3.1 s of race time it is back and
		// glowing.
		Segundos(3.1f);
		Assert.True(caja.powUpCollider.enabled && caja.frame.renderer.enabled && caja.glowFx.isPlaying);

		carManager cm = GameObject.Find("CarManager").GetComponent<carManager>();
		Assert.True(cm.powerUpCogido);
		// Activating through the car manager uses up the power-up and raises the top speed from 60
		// to 60 × 1.18 = 70.8 with turbo particles. About 3 s later the speed is 60 again.
		cm.activarPowerUp();
		Assert.False(cc.powUp);
		Assert.Equal(60f * 1.18f, control.maxSpeed, 3);
		Assert.True(cc.turboPart.activeSelf);
		Segundos(3.1f);
		Assert.Equal(60f, control.maxSpeed);
		Assert.False(cc.turboPart.activeSelf);
	}

	// Turbo (3 s), shield (8 s) and steamroller (4 s) at level 1; a second one taken before the first
	// ends lasts its full time.
	[Theory]
	[InlineData(0, 3f)]
	[InlineData(1, 8f)]
	[InlineData(6, 4f)]
	public void PowerUpConTiempo_ActuaYTerminaAunqueSeRepita(int indice, float segundos)
	{
		Corriendo();
		carComponent cc = Car();
		CarControl control = cc.GetComponent<CarControl>();
		// The shield check is layer 8 on the car and its body plus the animator flag. The others
		// check a top speed above 60 and turbo particles, and index 6 also needs the steamroller
		// model under the launcher.
		Func<bool> activo = () => indice == 1
			? cc.gameObject.layer == 8 && cc.carBody.gameObject.layer == 8 && cc.shieldPref.GetComponent<Animator>().GetBool("hasShield")
			: control.maxSpeed > 60f && cc.turboPart.activeSelf && (indice == 0 || cc.Lanzador.Find("Apisonadora(Clone)") != null);
		cc.ActivatePowUp(indice);
		Assert.True(activo());
		if (indice == 6) Assert.Equal(60f * 1.08f, control.maxSpeed, 3);
		// The second activation comes 1 s before the first would end. For the 3 s turbo: activated
		// at 0 and 2 s, still on at 4.5 s and off at 5.5 s, so the second runs its full 3 s.
		Segundos(segundos - 1f);
		cc.ActivatePowUp(indice);
		Segundos(segundos - 0.5f);
		Assert.True(activo());
		Segundos(1f);
		Assert.False(activo());
		// Afterwards the car is on layer 31, at speed 60, with no steamroller left.
		Assert.Equal(31, cc.gameObject.layer);
		Assert.Equal(60f, control.maxSpeed);
		Assert.True(cc.Lanzador.Find("Apisonadora(Clone)") == null);
	}

	/// <summary>
	/// The oil patch grows and lasts longer with level: level 1 gives scale 1 for 15 s, level 4
	/// gives 1.25 for 19 s, level 14 gives 2 for 39 s. It appears at the car's aceiteInstancia
	/// point.
	/// </summary>
	[Theory]
	[InlineData(1, 1f, 15f)]
	[InlineData(4, 1.25f, 19f)]
	[InlineData(14, 2f, 39f)]
	public void Aceite_CreceYDesapareceSegunNivel(int nivel, float tamanyo, float segundos)
	{
		Corriendo();
		carComponent cc = Car();
		cc.Nivel_Aceite = nivel;
		// nivelAceite applies the level set on the line before.
		cc.nivelAceite();
		cc.ActivatePowUp(2);
		GameObject mancha = GameObject.Find("Aceite(Clone)");
		Assert.Equal(cc.aceiteInstancia.position, mancha.transform.position);
		Assert.Equal(new Vector3(tamanyo, tamanyo, tamanyo), mancha.transform.localScale);
		// The patch is checked 0.5 s before and 0.5 s after its lifetime; a destroyed object tests
		// false.
		Segundos(segundos - 0.5f);
		Assert.True(mancha);
		Segundos(1f);
		Assert.False(mancha);
	}

	/// <summary>
	/// The number of ice cubes launched grows with level: 1 → 1, 3 → 2, 8 → 4, 13 → 7.
	/// </summary>
	[Theory]
	[InlineData(1, 1)]
	[InlineData(3, 2)]
	[InlineData(8, 4)]
	[InlineData(13, 7)]
	public void Hielo_LanzaCubitosSegunNivel(int nivel, int cubitos)
	{
		Corriendo();
		carComponent cc = Car();
		cc.Nivel_Hielo = nivel;
		cc.nivelHielo();
		cc.ActivatePowUp(3);
		Assert.Equal(cubitos, UnityEngine.Object.FindObjectsOfType<ice>().Count(i => i.name == "Hielo(Clone)"));
	}

	[Fact]
	public void Neumatico_SaleConTamanyoYRebotesYGolpeaAlRival()
	{
		Corriendo();
		carComponent cc = Car();
		cc.ActivatePowUp(4);
		tire rueda = GameObject.Find("Neumatico(Clone)").GetComponent<tire>();
		// A tyre starts at scale 1.8 with 3 bounces allowed, and one frame later moves at speed
		// 35.
		Assert.Equal(new Vector3(1.8f, 1.8f, 1.8f), rueda.transform.localScale);
		Assert.Equal(3, rueda.rebotesMax);
		Host.Frame();
		Assert.Equal(35f, rueda.GetComponent<Rigidbody>().velocity.magnitude, 3);

		GameObject rival = Car("IA1").gameObject;
		// Hitting a rival destroys the tyre within a frame, pushes the rival sideways at 1000, and
		// plays "golpe" on it.
		rueda.SendMessage("OnCollisionEnter", new Collision { gameObject = rival });
		Host.Frame();
		Assert.False(rueda);
		Assert.Equal(1000f, Math.Abs(rival.GetComponent<Rigidbody>().velocity.x), 3);
		Assert.Equal("golpe", rival.GetComponent<carComponent>().carRecibirPowerUp.lastOneShot.name);
	}

	/// <summary>
	/// In 2nd place the boomerang targets the rival ahead, placed at z 100. In 1st there is no
	/// target. The car faces +x (yaw 90), so a straight flight gains x while a homing one gains z.
	/// It flies at 20 and is gone after 1.1 s.
	/// </summary>
	[Theory]
	[InlineData(2, true)]
	[InlineData(1, false)]
	public void Boomerang_VuelaHaciaElDeDelanteORecto(int puesto, bool conObjetivo)
	{
		Corriendo();
		carComponent cc = Car();
		GameObject rival = Car("IA1").gameObject;
		Yo.racePosition = puesto;
		Car("IA1").GetComponent<IRDSCarControllerAI>().racePosition = 3 - puesto;
		rival.transform.position = new Vector3(0f, 0f, 100f);
		cc.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		cc.GetComponent<CarControl>().velocidad = 5f;
		cc.ActivatePowUp(5);
		Boomerang b = GameObject.Find("Boomerang(Clone)").GetComponent<Boomerang>();
		Assert.Equal(conObjetivo ? rival : null, b.Target);
		Assert.Equal(20f, b.vel_pos);
		Segundos(0.5f);
		Vector3 p = b.transform.position;
		Assert.True(conObjetivo ? p.z > 5f && Math.Abs(p.x) < 0.01f : p.x > 5f && Math.Abs(p.z) < 0.01f, p.ToString());
		Segundos(0.6f);
		Assert.False(b);
	}

	// Being hit: ice and boomerang take the grip away, the steamroller flattens; each wears off.
	[Theory]
	[InlineData("hielo", 5f)]
	[InlineData("boomerang", 4f)]
	[InlineData("apisonadora", 6f)]
	public void Golpe_AfectaYSeRecupera(string golpe, float segundos)
	{
		// The rival is hit by ice or a boomerang through a projectile's collision, which destroys
		// the projectile, or by the player's steamroller through its roller trigger. Ice also
		// leaves a BloqueHielo on the car. Each effect holds until 0.5 s before the given time and
		// is gone 0.5 s after it, with grip 1000, drift 500, scale 1 and drag 0 restored.
		Corriendo();
		carComponent cc = Car("IA1");
		CarControl control = cc.GetComponent<CarControl>();
		Rigidbody rb = cc.GetComponent<Rigidbody>();
		var choque = new Collision { gameObject = cc.gameObject };
		if (golpe == "apisonadora")
		{
			Car().ActivatePowUp(6);
			Car().Lanzador.Find("Apisonadora(Clone)/Rodillo").SendMessage("OnTriggerEnter", cc.GetComponent<Collider>());
		}
		else
		{
			GameObject proyectil = (GameObject)UnityEngine.Object.Instantiate(golpe == "hielo" ? Car().cubitoHielo : Car().Boomerang);
			proyectil.SendMessage("OnCollisionEnter", choque);
			Host.Frame();
			Assert.False(proyectil);
		}
		Func<bool> afectado = () => golpe == "apisonadora"
			? cc.transform.localScale.y == 0.1f && rb.drag == 2f && cc.GetComponent<IRDSCarControllInput>().brakeInput == 1f
			: control.SidewaysWheelFriction.grip == 0f && control.ForwardWheelFriction.drift == 0f;
		Host.Frame();
		Assert.True(afectado());
		if (golpe == "hielo") Assert.NotNull(cc.transform.Find("BloqueHielo(Clone)"));
		Segundos(segundos - 0.5f);
		Assert.True(afectado());
		Segundos(1f);
		Assert.False(afectado());
		Assert.Equal(1000f, control.SidewaysWheelFriction.grip);
		Assert.Equal(500f, control.ForwardWheelFriction.drift);
		Assert.Equal(1f, cc.transform.localScale.y);
		Assert.Equal(0f, rb.drag);
	}

	/// <summary>
	/// 600 pickups sample the random choice, and the share landing in the group must fall within
	/// [min, max]. In 1st place, the group 3,4,5 takes 88–100 % at difficulty 2 but only 50–70 % at
	/// -2. In 2nd place, the group 0,3,4,5,6 is more likely at -2. In every case 4 to 7 different
	/// kinds must appear.
	/// </summary>
	[Theory]
	[InlineData(1, 2, new[] { 3, 4, 5 }, 0.88, 1.0)]
	[InlineData(1, -2, new[] { 3, 4, 5 }, 0.5, 0.7)]
	[InlineData(2, -2, new[] { 0, 3, 4, 5, 6 }, 0.87, 1.0)]
	[InlineData(2, 2, new[] { 0, 3, 4, 5, 6 }, 0.47, 0.67)]
	public void Caja_ElegidoPorPuestoYDificultad(int puesto, int dificultad, int[] grupo, double min, double max)
	{
		Corriendo();
		GameManager.Dificultad_General = dificultad;
		Yo.racePosition = puesto;
		carComponent cc = Car();
		Collider caja = Suelo("PowUp");
		var vistos = new List<int>();
		for (int i = 0; i < 600; i++)
		{
			// Cleared before every trigger so that each pass hands out a new index.
			cc.powUp = false;
			cc.SendMessage("OnTriggerEnter", caja);
			vistos.Add(cc.powUpindex);
		}
		Assert.InRange(vistos.Count(grupo.Contains) / 600.0, min, max);
		Assert.InRange(vistos.Distinct().Count(), 4, 7);
	}

	// Nothing in the ray: the cars and the circuit all hold the launcher's position.
	[Fact]
	public void IA_DisparaAceiteSinObjetivoYGuardaLoDemas()
	{
		// With nothing ahead, a rival holding ice (3) keeps it for 3 frames, while oil (2) is
		// dropped on the next frame.
		Corriendo();
		carComponent ia = Car("IA1");
		ia.powUp = true;
		ia.powUpindex = 3;
		Host.Frames(3);
		Assert.True(ia.powUp);
		Assert.Null(GameObject.Find("Hielo(Clone)"));
		ia.powUpindex = 2;
		Host.Frame();
		Assert.False(ia.powUp);
		Assert.NotNull(GameObject.Find("Aceite(Clone)"));

		// An AI car never reverses.
		ia.GetComponent<CarControl>().velocidad = -1f;
		Host.Frame();
		IRDSCarControllInput inp = ia.GetComponent<IRDSCarControllInput>();
		// The expected inputs are zero throttle, full brake and full handbrake.
		Assert.Equal(new[] { 0f, 1f, 1f }, new[] { inp.throttleInput, inp.brakeInput, inp.handBrakeInput });
	}

	[Theory]
	[InlineData(3, "Hielo")]
	[InlineData(4, "Neumatico")]
	[InlineData(5, "Boomerang")]
	public void IA_DisparaAlCocheQueTieneDelante(int indice, string proyectil)
	{
		// Three frames give the rival time to see the player's car ahead and fire.
		Corriendo();
		carComponent ia = Car("IA1");
		ia.powUp = true;
		ia.powUpindex = indice;
		// The player's car straight ahead of the rival.
		Car().transform.position = ia.transform.position + ia.transform.forward * 10f;
		Host.Frames(3);
		Assert.False(ia.powUp);
		Assert.NotNull(GameObject.Find(proyectil + "(Clone)"));
		// The rival is second: its boomerang flies at the car in first place.
		if (indice == 5) Assert.Equal(Car().gameObject, GameObject.Find("Boomerang(Clone)").GetComponent<Boomerang>().Target);
	}

	/// <summary>
	/// SonidoPw plays only with sound on. A sonidoON_OFF made afterwards mutes its click when sound
	/// is off, and after one frame the box's pickup sound is enabled only with sound on.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SonidoDeRecogida_SoloConSonido(bool sonido)
	{
		GameManager.Sonido_Status = sonido;
		Corriendo();
		powUpCube caja = Suelo("PowUp").GetComponent<powUpCube>();
		caja.SonidoPw(3);
		Assert.Equal(sonido, caja.audio.isPlaying);
		sonidoON_OFF click = TestHost.Make<sonidoON_OFF>("Logica_Juego/Click", s => s.soundClick = s.gameObject.AddComponent<AudioSource>());
		Host.Frame();
		Assert.Equal(!sonido, click.soundClick.mute);
		Assert.Equal(sonido, caja.powCogido.enabled);
	}

	// ---------------------------------------------------------------- player controls

	[Fact]
	public void Controles_BotonesEnPantallaMuevenLasEntradasDelCoche()
	{
		// Pressing the brake button sets virtual_up to 1, and releasing it sets it to 0 on the
		// next frame.
		Corriendo();
		Func<string, UI_button> boton = b => J("Canvas/Panel_Analog/" + b).GetComponent<UI_button>();
		var toque = new PointerEventData();
		boton("frena").pressed(toque);
		Host.Frame();
		Assert.Equal(1f, CarMain.virtual_up);
		boton("frena").notpressed(toque);
		Host.Frame();
		Assert.Equal(0f, CarMain.virtual_up);

		boton("derecha").pressed(toque);
		Host.Frames(10);
		// Steering ramps up: holding right gives 0.5 after 10 frames and 1 after 25. Once
		// released, it is between 0.1 and 0.9 after a frame and back to 0 about 60 frames later.
		Assert.Equal(0.5f, CarMain.virtual_left, 3);
		Host.Frames(15);
		Assert.Equal(1f, CarMain.virtual_left);
		boton("derecha").notpressed(toque);
		Host.Frame();
		Assert.InRange(CarMain.virtual_left, 0.1f, 0.9f);
		Host.Frames(60);
		Assert.Equal(0f, CarMain.virtual_left, 3);

		boton("izquierda").pressed(toque);
		Host.Frames(25);
		// Holding left brings virtual_right to -1 after 25 frames.
		Assert.Equal(-1f, CarMain.virtual_right);

		carComponent cc = Car();
		carManager cm = GameObject.Find("CarManager").GetComponent<carManager>();
		Assert.Equal("Player", cc.tag);
		cc.powUp = true;
		cc.powUpindex = 1;
		Host.Frame();
		// Index 1 fired through the car manager puts the player's car on the shield layer 8.
		// Camera 2 then leaves only the classic camera on.
		cm.activarPowerUp();
		Assert.Equal(8, cc.gameObject.layer);
		cm.cambiarCamara(2);
		Assert.True(cc.camaraClasica.enabled);
		Assert.False(cc.camaraExt.enabled || cc.camaraCasco.enabled);
	}

	// ---------------------------------------------------------------- track surfaces

	[Fact]
	public void Superficies_SensorCespedLimitesAgua()
	{
		Corriendo();
		GameObject coche = Car().gameObject;
		GameObject sensorJugador = coche.transform.Find("Sensor").gameObject;
		// The sensor keeps one surface at a time: grass, water and track each clear the others.
		sensorJugador.SendMessage("OnTriggerStay", Suelo("Cesped"));
		Assert.True(CarMain.enCesped && !CarMain.enAgua);
		sensorJugador.SendMessage("OnTriggerStay", Suelo("Agua"));
		Assert.True(CarMain.enAgua && !CarMain.enCesped);
		sensorJugador.SendMessage("OnTriggerStay", Suelo("Pista"));
		Assert.False(CarMain.enAgua || CarMain.enCesped);

		// The rivals' sensor drives them: full throttle on the track, brakes in the water.
		GameObject sensorIA = Car("IA1").transform.Find("Sensor").gameObject;
		IRDSCarControllInput ia = Car("IA1").GetComponent<IRDSCarControllInput>();
		sensorIA.SendMessage("OnTriggerStay", Suelo("Agua"));
		Assert.Equal(new[] { 0f, 1f, 1f }, new[] { ia.throttleInput, ia.brakeInput, ia.handBrakeInput });
		sensorIA.SendMessage("OnTriggerStay", Suelo("Pista"));
		Assert.Equal(new[] { 1f, 0f, 0f }, new[] { ia.throttleInput, ia.brakeInput, ia.handBrakeInput });
		Assert.False(CarMain.enAgua);

		// The grass collider tracks the player's car only, so a rival leaving it does not clear
		// enCesped.
		Suelo("Cesped").SendMessage("OnCollisionEnter", new Collision { gameObject = coche });
		Assert.True(CarMain.enCesped);
		// A rival leaving the grass leaves the player's car on it.
		Suelo("Cesped").SendMessage("OnCollisionExit", new Collision { gameObject = Car("IA1").gameObject });
		Assert.True(CarMain.enCesped);
		Suelo("Cesped").SendMessage("OnCollisionExit", new Collision { gameObject = coche });
		Assert.False(CarMain.enCesped);

		Collider cuerpo = coche.GetComponent<Collider>();
		// Entering the limits sets the respawn timer to 4 s, and leaving them sets it to 0.1.
		Suelo("Limites").SendMessage("OnTriggerEnter", cuerpo);
		Assert.Equal(4f, Yo.respawnTimer);
		Suelo("Limites").SendMessage("OnTriggerExit", cuerpo);
		Assert.Equal(0.1f, Yo.respawnTimer);

		Suelo("Agua").SendMessage("OnTriggerEnter", cuerpo);
		Assert.True(Suelo("Agua").GetComponent<waterSplash>().splashWater.isPlaying);
	}

	/// <summary>
	/// The start is never run here; racing is set directly. Outside a race the limits leave
	/// respawnTimer at 0, and during one they set it to 4. The water splash plays only with sound
	/// on.
	/// </summary>
	[Theory]
	[InlineData(true, true, 4f)]
	[InlineData(false, true, 0f)]
	[InlineData(true, false, 4f)]
	public void LimitesSoloEnCarrera_ChapoteoSoloConSonido(bool carrera, bool sonido, float respawn)
	{
		GameManager.Sonido_Status = sonido;
		rm = TestHost.BuildRaceScene(intro: false);
		IRDSStatistics.canRace = carrera;
		Host.Frames(2);
		Collider cuerpo = Car().GetComponent<Collider>();
		Suelo("Limites").SendMessage("OnTriggerStay", cuerpo);
		Suelo("Agua").SendMessage("OnTriggerEnter", cuerpo);
		Assert.Equal(respawn, Car().GetComponent<IRDSCarControllerAI>().respawnTimer);
		Assert.Equal(sonido, Suelo("Agua").GetComponent<waterSplash>().splashWater.isPlaying);
	}

	// ---------------------------------------------------------------- automatic graphics quality

	[Fact]
	public void CalidadAuto_EnCarreraBajaUnNivelSiVaLenta()
	{
		CalidadSegunFPS.activarCalidadAutomatica = true;
		Corriendo();
		// 16 frames of 0.1 s (1.6 s) are not enough for recording to start; 2 s are.
		Host.Frames(16, 0.1f);
		Assert.False(CalidadSegunFPS.grabandoFPS);
		Host.Frames(4, 0.1f);
		Assert.True(CalidadSegunFPS.grabandoFPS);
		// After 5 s more at 10 fps the level drops from 3 to 2. It is saved, and the flag string
		// marks slot 3, the level that was too slow.
		Host.Frames(50, 0.1f);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(2, Configuracion.quality);
		Assert.Equal(2, PlayerPrefs.GetInt("Calidad_Grafica"));
		Assert.Equal("0,0,0,1", CalidadSegunFPS.qualityFlagsString);
		Assert.Equal("0,0,0,1", PlayerPrefs.GetString("CalidadAutoString"));

		// 330 frames at 60 fps (5.5 s) do not change the level, and recording is off again.
		Host.Frames(330, 1f / 60f);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.False(CalidadSegunFPS.grabandoFPS);
	}

	/// <summary>
	/// Recording runs for 4 s and then 2 s more of real time at the given fps. At 10 fps the level
	/// drops one step and marks the old level in the flags. At 60 fps nothing changes. Level 0
	/// cannot drop, but its flag is set. With auto off nothing changes, yet recording continues.
	/// Setting Reset midway stops recording and leaves the flags clear.
	/// </summary>
	[Theory]
	[InlineData(3, true, 10, false, 2, "0,0,0,1", true)]
	[InlineData(2, true, 10, false, 1, "0,0,1,0", true)]
	[InlineData(3, true, 60, false, 3, "0,0,0,0", false)]
	[InlineData(0, true, 10, false, 0, "1,0,0,0", false)]
	[InlineData(3, false, 10, false, 3, "0,0,0,0", true)]
	[InlineData(3, true, 10, true, 3, "0,0,0,0", false)]
	public void CalidadAuto_MideCincoSegundosReales(int nivel, bool auto, int fps, bool reset, int nivelFinal, string flags, bool sigue)
	{
		QualitySettings.SetQualityLevel(nivel);
		// The race time scale makes scaled time differ from real time; the expected drops come
		// from frame length × count, for example 60 frames at 10 fps = 6 s.
		Time.timeScale = RaceManager.Escala_tiempo;
		TestHost.Make<Configuracion>("Configuracion", c => c.materialsToChange = new Material[0]);
		TestHost.Make<CalidadSegunFPS>("Calidad");
		CalidadSegunFPS.activarCalidadAutomatica = auto;
		CalidadSegunFPS.grabandoFPS = true;
		Host.Frames(4 * fps, 1f / fps);
		CalidadSegunFPS.Reset = reset;
		Host.Frames(2 * fps, 1f / fps);
		Assert.Equal(nivelFinal, QualitySettings.GetQualityLevel());
		Assert.Equal(flags, CalidadSegunFPS.qualityFlagsString);
		// CalidadAutoString is saved only when the level changed, or at level 0.
		Assert.Equal(nivelFinal != nivel || nivel == 0 ? flags : "", PlayerPrefs.GetString("CalidadAutoString"));
		Assert.Equal(sigue, CalidadSegunFPS.grabandoFPS);
		Assert.False(CalidadSegunFPS.Reset);
	}
}
