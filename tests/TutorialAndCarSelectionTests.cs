/*
 * Tests for car selection and the tutorials, run against a simulated Unity host that advances one
 * frame per Host.Frame call. Every test starts from TestHost.Reset, builds a scene, sets input for
 * a single frame, steps frames and then checks the camera, the loaded level, the saved "Tutorial"
 * value, Time.timeScale and static race flags. Host.SceneBuilder decides what gets built whenever
 * a level loads. Because camera, PlayerPrefs and GameManager state are static, each test depends
 * on that reset.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Car selection and the tutorials, and the rules they rest on: the camera drag, the tutorial end
/// screens, skipping the tutorial.
/// </summary>
public class TutorialAndCarSelectionTests
{
	public TutorialAndCarSelectionTests()
	{
		// xUnit builds a new instance for every test, so this reset runs before each one.
		TestHost.Reset();
	}

	static float X => Camera.main.transform.position.x;

	// One frame of a finger moving sideways (Mouse X as Unity reports it), then the finger lifts.
	static void Arrastra(float dedo, int dedos = 1, TouchPhase fase = TouchPhase.Moved)
	{
		// Builds the requested number of identical touches in one phase, holds them for one frame
		// and then clears both touches and axis, so the next frames see a lifted finger.
		Input.SetTouches(Enumerable.Repeat(new Touch { phase = fase }, dedos).ToArray());
		Input.SetAxis("Mouse X", dedo);
		Host.Frame();
		Input.SetTouches();
		Input.SetAxis("Mouse X", 0f);
	}

	static void Toca()
	{
		// The button is down for exactly one frame, so one call registers as one tap.
		Input.SetMouseButtonDown(0, true);
		Host.Frame();
		Input.SetMouseButtonDown(0, false);
	}

	static string Hud(string p) => GameObject.Find("Logica_Juego/Canvas/Panel_Menu_Sup/" + p).GetComponent<Text>().text;

	static GameObject Tuto(string p) => GameObject.Find("Logica_Juego/Canvas/Tutoriales").transform.Find(p).gameObject;

	// ---------------------------------------------------------------- car selection

	[Fact]
	public void SeleccionCoches_ElCocheTocadoCorreYLaTiendaPausaLaCamara()
	{
		TestHost.BuildCarSelectionScene(9f, "Coche_1", "Coche_2");
		Canvas coches = GameObject.Find("CanvasCoches").GetComponent<Canvas>();
		CompraPatrocinios tienda = TestHost.Shop<CompraPatrocinios>("TiendaPatrocinios");
		tienda.canvasCoches = coches;
		// The race is built with the car stored in LevelLoad's selectedCar, so the car spawned is
		// the one tapped below.
		Host.SceneBuilder = n => TestHost.BuildRaceScene(GameObject.Find("LevelLoad").GetComponent<IRDSLevelLoadVariables>().selectedCar, intro: false);
		Host.Frame();

		// A negative Mouse X moves the camera towards positive x.
		Arrastra(-1f);
		float x = X;
		Assert.True(x > 0f);

		tienda.gameObject.SetActive(true);
		// While the shop is open, a drag leaves the camera where it was and the car canvas stays
		// disabled.
		Host.Frames(5);
		x = X;
		Arrastra(-1f);
		Host.Frames(5);
		Assert.Equal(x, X);
		Assert.False(coches.enabled);

		tienda.CerrarVentana();
		Arrastra(-1f);
		Assert.True(X > x);
		Assert.True(coches.enabled);

		GameObject boton = GameObject.Find("Coche_2/Boton");
		boton.SendMessage("OnMouseDown");
		boton.SendMessage("OnMouseUp");
		// The fade overlay is made fully opaque before the frame in which the level is expected to
		// switch.
		FadeScenes.FadeScenesscript.GetComponent<CanvasGroup>().alpha = 1f;
		Host.Frame();
		Assert.Equal("GameManager", Application.loadedLevelName);
		Host.Frame();
		GameObject jugador = GameObject.Find("CarManager").GetComponent<carManager>().playerCar;
		Assert.Equal("Coche_2(Clone)", jugador.name);
		Assert.Equal("Player", jugador.tag);
	}

	/// <summary>
	/// The expected sign is camera movement from 4.5. For example, -1 with one moving finger gives
	/// +1. Two fingers, a stationary finger or a press on a car give 0.
	/// </summary>
	[Theory]
	[InlineData(-1f, 1, TouchPhase.Moved, false, 1)]
	[InlineData(1f, 1, TouchPhase.Moved, false, -1)]
	[InlineData(-1f, 2, TouchPhase.Moved, false, 0)]
	[InlineData(-1f, 1, TouchPhase.Stationary, false, 0)]
	[InlineData(-1f, 1, TouchPhase.Moved, true, 0)]
	public void Arrastre_SoloUnDedoQueSeMueveFueraDeLosCoches(float dedo, int dedos, TouchPhase fase, bool enCoche, int sentido)
	{
		TestHost.BuildCarSelectionScene(9f, "Coche_1");
		Camera.main.transform.position = new Vector3(4.5f, 1f, -10f);
		Host.Frame();
		if (enCoche)
		{
			GameObject.Find("Coche_1/Boton").SendMessage("OnMouseDown");
		}
		Arrastra(dedo, dedos, fase);
		Host.Frames(10);
		Assert.Equal(sentido, System.Math.Sign(X - 4.5f));
		Assert.Equal(new Vector3(X, 1f, -10f), Camera.main.transform.position);
	}

	[Fact]
	public void Arrastre_SigueDeslizandoTrasSoltarYSeDetieneEnLosExtremos()
	{
		TestHost.BuildCarSelectionScene(9f, "Coche_1");
		Host.Frame();
		// A small drag keeps sliding for a few frames after the finger lifts. After 600 frames the
		// slide has stopped, to three decimals.
		Arrastra(-0.2f);
		float x = X;
		Host.Frames(3);
		Assert.True(X > x);
		Host.Frames(600);
		x = X;
		Host.Frames(30);
		Assert.Equal(x, X, 3);

		// Twenty full drags reach the 9 limit exactly, and forty back reach exactly 0, so the
		// position is clamped at both ends.
		for (int i = 0; i < 20; i++)
		{
			Arrastra(-1f);
		}
		Assert.Equal(9f, X);
		for (int i = 0; i < 40; i++)
		{
			Arrastra(1f);
		}
		Assert.Equal(0f, X);
	}

	// ---------------------------------------------------------------- tutorials

	[Fact]
	public void Tutoriales_PrimeraPartida1a3YMenu_LaSiguienteVaDirectaAlMenu()
	{
		Host.SceneBuilder = n =>
		{
			// Only GameManager gets a built scene, and Entrada loads empty.
			if (n == "GameManager") TestHost.BuildRaceScene();
		};
		Inicio.CrearEscena();
		Host.Frames(3);
		for (int tuto = 1; tuto <= 3; tuto++)
		{
			Assert.Equal("GameManager", Application.loadedLevelName);
			// During tutorial n the saved value is n - 1, and the race type is Tuto1 + n - 1.
			Assert.Equal(tuto - 1, PlayerPrefs.GetInt("Tutorial"));
			Assert.Equal(GameManager.Tipos_Carrera.Tuto1 + tuto - 1, GameManager.Tipo_carrera_actual);
			// Each starts with the intro, the tap to start and the lights, on the game's own grid and laps.
			Host.Frames(24, 0.5f);
			Assert.Equal("1/3|1/1", Hud("Lapcont_txt") + "|" + Hud("PosCont_txt"));
			Assert.True(GameObject.Find("Logica_Juego/Tap2Start").activeSelf);
			Assert.False(IRDSStatistics.GO);
			Toca();
			Host.Frames(5, 0.5f);
			Assert.True(IRDSStatistics.GO);
			Host.Frames(30);
			// Setting endRace on the current car finishes the race.
			IRDSStatistics.currentCar.endRace = true;
			Host.Frames(2);
			// Only tutorials 1 and 2 have an end screen. The third goes straight to Entrada.
			if (tuto < 3)
			{
				// The end screen holds the frozen race until a tap.
				Host.Frames(10);
				Assert.Equal(0f, Time.timeScale);
				Assert.True(Tuto("FinalTuto" + tuto).activeSelf);
				Assert.Equal(tuto - 1, PlayerPrefs.GetInt("Tutorial"));
				Toca();
			}
		}
		Assert.Equal("Entrada", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("Tutorial"));
		Assert.True(GameManager.tutorialAcabado);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(IRDSStatistics.GetCanRace() || IRDSStatistics.GO);

		// The next start, with what was saved.
		TestHost.Reset();
		PlayerPrefs.SetInt("Tutorial", 3);
		Inicio.CrearEscena();
		Host.Frames(3);
		Assert.Equal("Entrada", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, true)]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void SaltarTutorial_DesdeLaPausaTrasConfirmarLoDaPorHechoYVaAlMenu(int tuto, bool confirma)
	{
		// Starts as if the earlier tutorials were done.
		PlayerPrefs.SetInt("Tutorial", tuto - 1);
		GameManager.Tipo_carrera_actual = GameManager.Tipos_Carrera.Tuto1 + tuto - 1;
		RaceManager rm = TestHost.BuildRaceScene();
		Host.Frames(30);
		// Exiting from pause brings up the skip confirmation.
		rm.pauseGame();
		rm.exit();
		AlertEventos alerta = AlertEventos.AlertEventosScript;
		Assert.Equal(IdiomaManager.Idioma["Confirmacion_saltar_Tutorial"], alerta.transform.Find("Panel/Texto").GetComponent<Text>().text);
		if (confirma) alerta.BotonSi(); else alerta.BotonNo();
		Host.Frames(2);
		Assert.Equal(confirma ? "Entrada" : "GameManager", Application.loadedLevelName);
		Assert.Equal(confirma ? 3 : tuto - 1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(confirma, GameManager.tutorialAcabado);
		// Yes marks all three tutorials done and restores time. No leaves the race paused with the
		// saved value unchanged.
		Assert.Equal(confirma ? 1f : 0f, Time.timeScale);
	}
}
