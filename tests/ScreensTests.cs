/*
 * Drives the menu screens through a scripted host and checks what they show and store. The
 * constructor resets shared state and routes scene loads to a builder, so a test can follow a fade
 * from championship selection into the rebuilt tournament screen. Each test builds objects with
 * TestHost, advances time with Host.Frame or Host.Frames, then asserts on label text, positions,
 * static GameManager and LoadCampeonatos fields and PlayerPrefs strings. The helpers read labels
 * by path, read the navigator's x, force a fade to finish and press the arrows.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Credits, championship selection, tournament stage selection and the small UI pieces, and the
/// rules they rest on: star counting, unlock checks, saved "stars,time" pairs, swipe and arrow
/// clamping, Play's checks.
/// </summary>
public class ScreensTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this reset runs before each one and static
	/// fields such as LoadCampeonatos.numChampionship or GameManager values set by one test do not
	/// reach the next.
	/// </summary>
	public ScreensTests()
	{
		TestHost.Reset();
		// Only "MainMenu_Torneos" gets built; other scene names, such as "SeleccionCoches", build
		// nothing but still appear in Application.loadedLevelName.
		Host.SceneBuilder = n =>
		{
			if (n == "MainMenu_Torneos") TestHost.Torneos();
		};
	}

	static string Texto(string path)
	{
		// A path that finds nothing gives a null from GameObject.Find, so the test fails with an
		// exception rather than reading an empty string.
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	// A label of a tournament stage, shown or not.
	static string Etapa(int i, string path)
	{
		// transform.Find also reaches inactive children, which GameObject.Find does not, so labels
		// of hidden stages can still be read.
		return CameraMainMenu.stages[i].transform.Find("Parrilla/" + path).GetComponent<Text>().text;
	}

	static float NavegadorX => GameObject.Find("Navigator").transform.position.x;

	// The fade's animation reaching full: the scene it was asked for loads at the frame's end.
	static string FundidoCompleto()
	{
		FadeScenes.FadeScenesscript.GetComponent<CanvasGroup>().alpha = 1f;
		Host.Frame();
		// Callers compare this with the scene they expect, which shows the fade asked for that
		// scene.
		return Application.loadedLevelName;
	}

	static void Flechas(bool derecha, int veces)
	{
		// Each press gets 30 frames to play out its move before the next press or assertion.
		for (int i = 0; i < veces; i++)
		{
			if (derecha) CameraMainMenu.CameraMainMenuScript.CameraMoveRight();
			else CameraMainMenu.CameraMainMenuScript.CameraMoveLeft();
			Host.Frames(30);
		}
	}

	[Theory]
	[InlineData(SystemLanguage.English, "Credits")]
	[InlineData(SystemLanguage.Spanish, "Créditos")]
	public void Creditos_TituloYAlCerrarVuelveALaConfiguracion(SystemLanguage idioma, string titulo)
	{
		Application.systemLanguage = idioma;
		TestHost.MenuComun();
		Canvas configuracion = TestHost.Make<Canvas>("Opciones");
		TestHost.Text("Opciones/Creditos/BackgroundBlack/TextTitulo");
		Creditos creditos = TestHost.Make<Creditos>("Opciones/Creditos", c => c.configuracion = configuracion);
		// Disabled here so that the later check shows CerrarVentana turning the settings canvas
		// back on.
		configuracion.enabled = false;
		Host.Frame();
		Assert.Equal(titulo, Texto("Creditos/BackgroundBlack/TextTitulo"));

		creditos.CerrarVentana();
		Assert.False(creditos.gameObject.activeSelf);
		Assert.True(configuracion.enabled);
	}

	[Fact]
	public void Campeonatos_ListadosElegidosConLasFlechasYEntrados()
	{
		LoadCampeonatos l = TestHost.Campeonatos();
		Host.Frame();
		// Championships are labelled Stage_1 to Stage_6, one label per championship.
		Assert.Equal(new[] { "Ivanovich Cup", "Asian Tour", "European Tour", "American Tour", "Top Drivers", "Grand Final" },
			Enumerable.Range(1, 6).Select(i => Texto("Stage_" + i + "/Canvas/TextNombreTorneo")));
		Assert.Equal("0}/ 9}", Texto("Stage_6/Canvas/TextEstrellas"));
		// Championships are laid out 4.5 apart in x, so Stage_3, index 2, sits at 2 × 4.5 = 9.
		Assert.Equal(9f, GameObject.Find("Stage_3").transform.position.x, 3);
		// With nothing saved, the unlock list is written as six zeros, one per championship.
		Assert.Equal("0,0,0,0,0,0", PlayerPrefs.GetString("NivelDesbloqueado"));
		Assert.True(CameraMainMenu.cups[0].GetComponent<Animator>().GetBool("moveCup"));

		// One press right selects championship 1 and moves the cup animation from cup 0 to cup 1;
		// one press left goes back.
		Flechas(true, 1);
		Assert.Equal(1, LoadCampeonatos.numChampionship);
		Assert.True(CameraMainMenu.cups[1].GetComponent<Animator>().GetBool("moveCup"));
		Assert.False(CameraMainMenu.cups[0].GetComponent<Animator>().GetBool("moveCup"));
		Flechas(false, 1);
		Assert.Equal(0, LoadCampeonatos.numChampionship);

		// GoTorneo copies this entry of the selected championship into
		// GameManager.nivelDesbloqueoTorneo, checked below as 2.
		LoadCampeonatos.numBloqueo[0] = 2; // as a race won on stage 2 leaves it
		l.StopCamera();
		l.GoTorneo();
		Assert.Equal("MainMenu_Torneos", FundidoCompleto());
		Assert.Equal(GameManager.Tipos_Carrera.Reto, GameManager.Tipo_carrera_actual);
		Assert.Equal(2, GameManager.nivelDesbloqueoTorneo);
		Host.Frame();
		// After the builder runs, one frame fills the stage labels; championship 0 opens on stage
		// "1    Volga".
		Assert.Equal("1    Volga", Etapa(0, "Canvas/TextNameLevel"));
	}

	[Fact]
	public void EstrellasDeCampeonato_CuentanLosParesGuardadosYLasListasDeDesbloqueoCortasSeLeenComoCero()
	{
		// Saved values are read as "stars,time" pairs: (3,10.5), (2,20) and (0,0) give 3 + 2 + 0 =
		// 5 stars.
		PlayerPrefs.SetString("Campeonato_1", "3,10.5,2,20,0,0");
		// An odd count leaves a lone value: only the pair (1,0) counts, giving 1 star, and the
		// trailing 9 is ignored.
		PlayerPrefs.SetString("Campeonato_3", "1,0,9");
		// A list with one entry still fills all six slots; the five missing ones read as 0.
		PlayerPrefs.SetString("NivelDesbloqueado", "2");
		TestHost.Campeonatos();
		Host.Frame();
		Assert.Equal("5}/ 9}", Texto("Stage_1/Canvas/TextEstrellas"));
		Assert.Equal("1}/ 9}", Texto("Stage_3/Canvas/TextEstrellas"));
		// The total is summed over all championships: 5 + 1 = 6.
		Assert.Equal(6, GameManager.estrellas);
		Assert.Equal("} 6", Texto("MenuSuperior/Estrellas"));
		Assert.Equal(new[] { 2, 0, 0, 0, 0, 0 }, LoadCampeonatos.numBloqueo);
	}

	[Fact]
	public void Campeonatos_DeslizarYFlechasSeDetienenEnLosExtremos()
	{
		TestHost.Campeonatos();
		Host.Frame();
		Flechas(false, 1);
		// A left press at the first championship leaves the navigator at 0.
		Assert.Equal(0f, NavegadorX);

		// A moved touch with a negative Mouse X drags toward later championships; after release
		// the navigator settles on the last one at 5 × 4.5 = 22.5.
		Input.SetTouches(new Touch { phase = TouchPhase.Moved });
		Input.SetAxis("Mouse X", -3f);
		Host.Frames(20);
		Input.SetTouches();
		Host.Frames(60);
		Assert.Equal(5f * 4.5f, NavegadorX, 3);
		Assert.Equal(5, LoadCampeonatos.numChampionship);
		Flechas(true, 1);
		Assert.Equal(5, LoadCampeonatos.numChampionship);
		// Only the selected championship's cup stays active.
		Assert.True(CameraMainMenu.cups[5].activeSelf);
		Assert.False(CameraMainMenu.cups[0].activeSelf);

		// The touch is not released here; dragging the other way still stops at 0.
		Input.SetTouches(new Touch { phase = TouchPhase.Moved });
		Input.SetAxis("Mouse X", 3f);
		Host.Frames(20);
		Assert.Equal(0f, NavegadorX);
	}

	[Theory]
	[InlineData(0, "3,0", false, "Championship locked|Reach the podium in championship 1 to unlock this one.")]
	[InlineData(1, "2,0", false, "Championship locked|You need 3 stars to enter this championship.")]
	[InlineData(1, "1,0,2,0", false, null)]
	[InlineData(0, "", true, null)]
	public void EntradaAlCampeonato_NecesitaElCampeonatoAnteriorYLasEstrellas(int desbloqueado, string pares, bool debug, string alerta)
	{
		GameManager.nivelDesbloqueoCampeonato = desbloqueado;
		GameManager.debug_todosLosRetosDesbloqueados = debug;
		// An empty string means no save is written for the row.
		if (pares != "") PlayerPrefs.SetString("Campeonato_1", pares);
		LoadCampeonatos l = TestHost.Campeonatos();
		Host.Frame();
		Flechas(true, 1);
		l.StopCamera();
		l.GoTorneo();
		if (alerta == null)
		{
			Assert.Equal("MainMenu_Torneos", FundidoCompleto());
			Host.Frame();
			Assert.Equal("1    Tokyo", Etapa(0, "Canvas/TextNameLevel"));
		}
		else
		{
			Assert.Equal(alerta, TestHost.Alerta);
			// A refusal keeps the navigator's CameraMainMenu enabled and the fade at alpha 0, so
			// no scene loads.
			Assert.True(l.navigator.GetComponent<CameraMainMenu>().enabled);
			Assert.Equal(0f, FadeScenes.FadeScenesscript.GetComponent<CanvasGroup>().alpha);
		}
	}

	[Fact]
	public void EtapasMostradas_LuegoJugarFijaLaCarreraYFundeALaSeleccionDeCoches()
	{
		TestHost.Torneos();
		Host.Frame();
		Assert.Equal("1    Volga", Etapa(0, "Canvas/TextNameLevel"));
		Assert.Equal("$300 ", Etapa(0, "Canvas/TextPremio1"));
		// Stage 2's prize carries the sponsorship suffix that stage 0's lacks; stage 0's label
		// ends with a space.
		Assert.Equal("$300 (x2Sponsorships)", Etapa(2, "Canvas/TextPremio2"));
		Assert.Equal("Play", Etapa(1, "Terrain/Frontal/Button/Canvas/Button/Text"));
		// The grid holds its canvas and terrain, three rival clones, then the player's car last.
		Assert.Equal(new[] { "Canvas", "Terrain", "Coche1(Clone)", "Coche2(Clone)", "Coche3(Clone)", "MiCoche(Clone)" },
			GameObject.Find("Stage_1/Parrilla").transform.Cast<Transform>().Select(t => t.name));
		Assert.False(GameObject.Find("Stage_1/Parrilla/Terrain/Frontal/Star_1").GetComponent<MeshRenderer>().enabled);
		// With nothing saved, the championship is written as three zero pairs.
		Assert.Equal("0,0,0,0,0,0", PlayerPrefs.GetString("Campeonato_1"));
		Assert.Equal("3", Texto("Canvas/Vueltas"));
		Assert.Equal("00:00.00", Texto("Canvas/Record"));
		Assert.True(GameObject.Find("Circuitos").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(GameObject.Find("Stage_1/Parrilla/Terrain/Frontal/Button").GetComponent<Animator>().GetBool("buttonOut"));

		LoadParameters.LoadParametersScript.SetPlay();
		// Play waits 20 frames before the fade is forced to finish.
		Host.Frames(20);
		Assert.Equal("SeleccionCoches", FundidoCompleto());
		// Championship, level and circuit are 1-based, so stage 0 of championship 0 becomes 1, 1,
		// 1; the camera position resets to 0.
		Assert.Equal(new[] { 1, 1, 1, 3, 300, 0 }, new[] { GameManager.campeonato, GameManager.nivel, GameManager.circuito, GameManager.vueltas, GameManager.premio1, GameManager.posCamaraActualTorneo });
		Assert.Equal(4, GameManager.Mi_posicion_Parrilla);
		Assert.False(GameManager.juegoConPatrocinio);
	}

	/// <summary>
	/// Three flags per stage in stage order, so star j of stage k sits at index 3k + j - 1.
	/// </summary>
	static bool[] Estrellas()
	{
		return CameraMainMenu.stages.SelectMany(e => Enumerable.Range(1, 3).Select(k => e.transform.Find("Parrilla/Terrain/Frontal/Star_" + k).GetComponent<MeshRenderer>().enabled)).ToArray();
	}

	[Theory]
	[InlineData("", 0, 0)]
	[InlineData("1,0,3,71.5", 2, 4)]
	[InlineData("1,0,0,0,3,0", 1, 4)]
	[InlineData("3,0,3,0,3,0", 0, 9)]
	public void SeleccionDeEtapa_EmpiezaTrasLaUltimaEtapaConEstrellas(string pares, int etapa, int estrellas)
	{
		Configuracion.startGame = true;
		if (pares != "") PlayerPrefs.SetString("Campeonato_1", pares);
		TestHost.Torneos();
		Host.Frames(3);
		Assert.Equal(etapa, LoadParameters.numStage);
		Assert.Equal(estrellas, GameManager.estrellas);
	}

	[Fact]
	public void ParesGuardados_MuestranEstrellasYRecords_YLasFlechasSeDetienenEnLosExtremos()
	{
		// Spanish number formatting uses a comma, yet the saved "71.5" is still read as 71.5.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
		PlayerPrefs.SetString("Campeonato_1", "1,0,3,71.5");
		TestHost.Torneos();
		Host.Frame();
		// Stage 0 has 1 star, stage 1 has 3, stage 2 none.
		Assert.Equal(new[] { true, false, false, true, true, true, false, false, false }, Estrellas());
		Assert.Equal(new[] { 0f, 71.5f, 0f }, LoadParameters.record);
		Flechas(true, 1);
		// 71.5 seconds is shown as 1 minute 11.50 seconds.
		Assert.Equal("01:11.50", Texto("Canvas/Record"));
		// Only the selected stage's circuit exists in the hierarchy.
		Assert.True(GameObject.Find("Circuitos/Circuito_2") != null && GameObject.Find("Circuitos/Circuito_1") == null);
		// Presses past the last stage leave it at 2, and stage 0's object is turned off.
		Flechas(true, 3);
		Assert.Equal(2, LoadParameters.numStage);
		Assert.False(CameraMainMenu.stages[0].activeSelf);
		Flechas(false, 4);
		Assert.Equal(0, LoadParameters.numStage);
		Assert.Equal(0f, NavegadorX);
	}

	[Theory]
	[InlineData(0, 1, 0, "", 0, false, "Race locked|Reach the podium in race 1 to unlock this race.")]
	[InlineData(0, 2, 2, "1,0", 0, false, "Race locked|You need 2 stars in this championship to play this race.")]
	[InlineData(0, 2, 2, "1,0,1,0", 0, false, "Sponsorship|A sponsorship multiplies this prize x2. Watch a video to get 1 sponsorships, or play without one?")]
	[InlineData(3, 2, 2, "1,0,1,0", 0, false, "Sponsorship|This race needs a sponsorship. Get one in the shop.")]
	[InlineData(0, 2, 2, "1,0,1,0", 1, false, null)]
	[InlineData(5, 2, 0, "", 1, true, null)]
	public void Jugar_CompruebaDesbloqueoLuegoEstrellasLuegoPatrocinio(int campeonato, int etapa, int desbloqueo, string pares, int patrocinios, bool debug, string alerta)
	{
		LoadCampeonatos.numChampionship = campeonato;
		GameManager.posCamaraActualTorneo = etapa;
		GameManager.nivelDesbloqueoTorneo = desbloqueo;
		GameManager.patrocinios = patrocinios;
		GameManager.debug_todosLosRetosDesbloqueados = debug;
		// The free pack size appears in the video offer's text as "1 sponsorships".
		InAppManager._cantidadFreePackPatrocinios = 1;
		// Save keys are 1-based, so championship index 0 writes "Campeonato_1".
		if (pares != "") PlayerPrefs.SetString("Campeonato_" + (campeonato + 1), pares);
		LoadParameters l = TestHost.Torneos();
		Host.Frame();
		l.SetPlay();
		Host.Frames(20);
		if (alerta == null)
		{
			Assert.Equal("SeleccionCoches", FundidoCompleto());
			// Values are stored 1-based, and a sponsorship doubles the prize.
			Assert.Equal(new[] { campeonato + 1, etapa + 1, 2 }, new[] { GameManager.campeonato, GameManager.nivel, GameManager.multiplicadorPatrocinio });
			Assert.True(GameManager.juegoConPatrocinio);
		}
		else
		{
			Assert.Equal(alerta, TestHost.Alerta);
			// A race-lock alert leaves the canvas and navigator on; a sponsorship alert leaves
			// them off.
			Assert.Equal(alerta.StartsWith("Race"), l.canvas.enabled);
			Assert.Equal(alerta.StartsWith("Race"), l.navigator.GetComponent<CameraMainMenu>().enabled);
		}
	}

	[Fact]
	public void TextosParpadeanSeDesvanecenYLeenElIdioma()
	{
		TestHost.MenuComun();
		Text blink = TestHost.Text("Blink");
		blink.gameObject.AddComponent<BlinkText>().linkSpeed = 1f;
		Text pausa = TestHost.Text("Pausa");
		pausa.gameObject.AddComponent<FadeTextPause>();
		FadeTextPause.activo = true;
		FadeTextPause.txt = "Tilt control";
		TestHost.Text("Trabajando/Text");
		TestHost.Make<Trabajando>("Trabajando");
		Application.systemLanguage = SystemLanguage.Spanish;
		Text descarga = TestHost.Text("Descarga");
		descarga.gameObject.AddComponent<Descargandotext>();
		// With linkSpeed 1, alpha is 0 after 0.25 s and back to 1 after 0.5 s more.
		Host.Frame(0.25f);
		Assert.Equal(0f, blink.color.a);
		Assert.Equal("Loading...", Texto("Trabajando/Text"));
		Assert.Equal("Descargando contenidos...", descarga.text);
		Host.Frame(0.5f);
		Assert.Equal(1f, blink.color.a);
		// The blink keeps changing with the time scale at 0.
		Time.timeScale = 0f;
		Host.Frame(1f);
		Assert.Equal(0f, blink.color.a);

		// After 48 frames the pause text shows FadeTextPause.txt at about half alpha; 200 more
		// frames fade it out and clear activo.
		Host.Frames(48);
		Assert.Equal("Tilt control", pausa.text);
		Assert.InRange(pausa.color.a, 0.45f, 0.55f);
		Host.Frames(200);
		Assert.False(FadeTextPause.activo);
		Assert.True(pausa.color.a <= 0f);

		Application.systemLanguage = SystemLanguage.English;
		// Created after the switch to English, this one reads English.
		TestHost.Text("Descarga2").gameObject.AddComponent<Descargandotext>();
		Host.Frame();
		Assert.Equal("Downloading contents...", Texto("Descarga2"));
	}

	[Fact]
	public void BotonesMuestranImagenesDePulsadoYDeEstado_YElClicSigueAlSonido()
	{
		Image on = TestHost.Make<Image>("Boton/On"), off = TestHost.Make<Image>("Boton/Off");
		newUI_RepeatButton b = TestHost.Make<newUI_RepeatButton>("Boton", x => { x.imagenON = on; x.imagenOFF = off; });
		Image[] imagenes = new[] { "OnP", "OnN", "OffP", "OffN" }.Select(n => TestHost.Make<Image>("Toggle/" + n)).ToArray();
		newUI_RepeatToggleButton t = TestHost.Make<newUI_RepeatToggleButton>("Toggle", x =>
		{
			x.imagenON_pressed = imagenes[0];
			x.imagenON_NOTpressed = imagenes[1];
			x.imagenOFF_pressed = imagenes[2];
			x.imagenOFF_NOTpressed = imagenes[3];
		});
		AudioSource click = TestHost.Make<AudioSource>("Click");
		TestHost.Make<sonidoON_OFF>("Click", x => x.soundClick = click);
		// Runs a frame, then reports which button image shows, which toggle images are on, and
		// whether the click is muted.
		string Visto()
		{
			Host.Frame();
			return (on.enabled ? "on" : "") + (off.enabled ? "off" : "") + "|" + string.Concat(imagenes.Where(x => x.enabled).Select(x => x.name)) + "|" + click.mute;
		}
		Assert.Equal("off|OnN|False", Visto());
		b.pressed(null);
		t.pressed(null);
		Assert.Equal("on|OnP|False", Visto());
		GameManager.Sonido_Status = false;
		// With sound off, the toggle shows its OFF images and the click is muted.
		Assert.Equal("on|OffP|True", Visto());
		b.notpressed(null);
		t.notpressed(null);
		Assert.Equal("off|OffN|True", Visto());
		t.soySonido = false;
		// With soySonido false, the toggle shows ON images even though sound is off; the click
		// stays muted.
		Assert.Equal("off|OnN|True", Visto());
	}

	[Theory]
	[InlineData(1024, 768, 0.41f)]
	[InlineData(1440, 1000, 0.28f)]
	[InlineData(1280, 720, 0f)]
	[InlineData(1500, 1000, 0f)]
	public void VistaPreviaDelCircuitoSeMueveSegunLaFormaDeLaPantalla(int ancho, int alto, float x)
	{
		Screen.width = ancho;
		Screen.height = alto;
		Circuits c = TestHost.Make<Circuits>("Circuito");
		Host.Frame();
		Assert.Equal(x, c.transform.localPosition.x, 4);
	}

	[Fact]
	public void MandosAnimacionYBloqueDeHielo()
	{
		IOSSticks pads = TestHost.Make<IOSSticks>("Pads");
		Animation anim = TestHost.Make<Animation>("Anim");
		anim.gameObject.AddComponent<playAnimation>();
		Animator hielo = TestHost.Make<Animator>("Hielo");
		hielo.gameObject.AddComponent<iceBlock>();
		// The connection flag is private, so it is read through reflection.
		FieldInfo conectado = typeof(IOSSticks).GetField("Control_Conectado", BindingFlags.NonPublic | BindingFlags.Instance);
		Host.Frame();
		Assert.False((bool)conectado.GetValue(pads));
		Assert.True(anim.IsPlaying(""));
		Assert.True(hielo.GetBool("hit"));
		Input.SetJoystickNames("Pad");
		Host.Frame();
		Assert.True((bool)conectado.GetValue(pads));
		Input.SetJoystickNames();
		// After the pad names are cleared, the flag and the ice block's hit are false once six
		// one-second frames have run.
		Host.Frames(6, 1f);
		Assert.False((bool)conectado.GetValue(pads));
		Assert.False(hielo.GetBool("hit"));
	}

	[Fact]
	public void EscudoCreceYMengua_BoomerangGiraYGolpea_CarasDelHieloSiguenALaCamara()
	{
		shieldSpawn escudo = TestHost.Make<shieldSpawn>("Escudo", x =>
		{
			x.targetScale = Vector3.one;
			x.incrementaScale = Vector3.one * 3f;
			x.animShield = true;
			x.transform.localScale = Vector3.zero;
		});
		Host.Frame(0.1f);
		// Growth of 3 per second over 0.1 s gives 0.3; three more frames would reach 1.2 but stop
		// at the target scale of 1.
		Assert.Equal(0.3f, escudo.transform.localScale.x, 4);
		Host.Frames(3, 0.1f);
		Assert.Equal(Vector3.one, escudo.transform.localScale);
		escudo.animShield = false;
		// Once animShield is off it shrinks at the same rate and stops at zero.
		Host.Frames(4, 0.1f);
		Assert.Equal(Vector3.zero, escudo.transform.localScale);

		RotaBoomerang boomerang = TestHost.Make<RotaBoomerang>("Boomerang");
		Host.Frame(0.1f);
		// The boomerang turns 80 degrees in 0.1 s.
		Assert.Equal(80f, boomerang.transform.eulerAngles.z, 2);
		// The car hit, inactive so that only what the boomerang does to it shows.
		GameObject rival = new GameObject("Rival");
		rival.SetActive(false);
		rival.AddComponent<Rigidbody>();
		carComponent car = rival.AddComponent<carComponent>();
		car.Tm_boom = 2f;
		// The collision is delivered by SendMessage, not by physics.
		boomerang.SendMessage("OnCollisionEnter", new Collision { gameObject = rival });
		Host.Frame();
		Assert.True(car.me_ha_dado_boomerang);
		Assert.Equal(0f, car.Tm_boom);
		// The boomerang destroys itself on the hit, so its reference compares equal to null.
		Assert.True(boomerang == null);

		IRDSStatistics.currentCar = TestHost.Make<IRDSCarControllerAI>("Jugador", x => x.carName = "Coche");
		// The path matches the current car's name plus "(Clone)".
		MeshFilter bloque = TestHost.Make<MeshFilter>("Coche(Clone)/Hielo/Bloque");
		Mesh normal = new Mesh(), dosCaras = new Mesh();
		TestHost.Make<iceBlock_Faces>("Coche(Clone)/Hielo", x =>
		{
			x.bloqueHielo = bloque.gameObject;
			x.meshNormal = normal;
			x.mesh2Sided = dosCaras;
		});
		GameManager.camaraGuardada = 1;
		Host.Frame();
		// Saved camera 1 gives the two-sided mesh; camera 0 gives the normal one.
		Assert.Same(dosCaras, bloque.mesh);
		GameManager.camaraGuardada = 0;
		Host.Frame();
		Assert.Same(normal, bloque.mesh);
	}
}
