using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part shared by the tests: a clean engine and game state for each test, and the objects
/// of the scenes as the scene files would hold them.
/// </summary>
public static class TestHost
{
	static readonly List<KeyValuePair<FieldInfo, object>> inicial = Snapshot();

	// The statics as the program starts: every static field of the game's classes and of the
	// plug-in stand-ins (the engine's own are cleared by Host.Reset).
	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		var campos = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GameManager).Assembly.GetTypes().Concat(typeof(CarMain).Assembly.GetTypes()))
		{
			if (t.ContainsGenericParameters || (t.Namespace ?? "").StartsWith("UnityEngine"))
			{
				continue;
			}
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsLiteral && !f.IsInitOnly)
				{
					campos.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
				}
			}
		}
		return campos;
	}

	// Arrays and collections are copied, so a test's changes never reach the starting values.
	static object Copy(object valor)
	{
		if (valor is Array a)
		{
			return a.Clone();
		}
		return valor?.GetType().Namespace == "System.Collections.Generic" ? Activator.CreateInstance(valor.GetType(), valor) : valor;
	}

	/// <summary>Clears the engine and puts every static of the game and the plug-in stand-ins back to its starting value.</summary>
	public static void Reset(string serverFolder = null)
	{
		Host.Reset();
		foreach (var campo in inicial)
		{
			campo.Key.SetValue(null, Copy(campo.Value));
		}
		Host.ServerFolder = serverFolder;
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
	}

	/// <summary>The server stand-in's folder, stubs/server, as copied next to the tests.</summary>
	public static string Server => System.IO.Path.Combine(AppContext.BaseDirectory, "server");

	/// <summary>A copy of the server stand-in with one answer changed.</summary>
	public static string Servidor(string archivo, Func<string, string> cambio)
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		foreach (string f in Directory.GetFiles(TestHost.Server))
		{
			File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
		}
		string p = Path.Combine(dir, archivo);
		File.WriteAllText(p, cambio(File.ReadAllText(p)));
		return dir;
	}

	/// <summary>
	/// Builds the object at a path ("A/B/C", parents made as needed) with a component of type T, lets
	/// <paramref name="set"/> put the scene's inspector values in, then activates it (Awake runs).
	/// </summary>
	public static T Make<T>(string path, Action<T> set = null) where T : Component
	{
		GameObject go = Obj(path);
		bool activo = go.activeSelf;
		go.SetActive(false);
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		set?.Invoke(c);
		go.SetActive(activo);
		return c;
	}

	/// <summary>The object at a path, made (active) with its parents where missing.</summary>
	public static GameObject Obj(string path)
	{
		string[] partes = path.Split('/');
		GameObject go = GameObject.Find(partes[0]) ?? new GameObject(partes[0]);
		for (int i = 1; i < partes.Length; i++)
		{
			Transform hijo = go.transform.Find(partes[i]);
			if (hijo == null)
			{
				hijo = new GameObject(partes[i]).transform;
				hijo.parent = go.transform;
			}
			go = hijo.gameObject;
		}
		return go;
	}

	/// <summary>A Text at a path, as the scene's labels.</summary>
	public static UnityEngine.UI.Text Text(string path, string texto = "")
	{
		return Make<UnityEngine.UI.Text>(path, t => t.text = texto);
	}

	/// <summary>
	/// Puts a scene object into every empty public GameObject or component field of c: an object
	/// named as the field under <paramref name="under"/>, with a component of the field's type.
	/// </summary>
	public static void Fill(Component c, string under)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			bool pieza = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
			if (pieza && f.GetValue(c) as UnityEngine.Object == null)
			{
				GameObject go = Obj(under + "/" + f.Name);
				f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
			}
		}
	}

	/// <summary>
	/// A shop window (CompraMonedas or CompraPatrocinios) as the scenes hold it, closed: title,
	/// FREE_Pack, restore label, its labels, badges, content "yo" and busy panel "working" (objects
	/// with a "Text") under root/BackgroundBlack; <paramref name="configuracion"/> is the canvas it
	/// gives back in the menu.
	/// </summary>
	public static T Shop<T>(string root, Canvas configuracion = null) where T : MonoBehaviour
	{
		string bb = root + "/BackgroundBlack";
		Text(bb + "/TextTitulo");
		Text(bb + "/Button/PurchaseText");
		Obj(bb + "/FREE_Pack");
		T c = Make<T>(root);
		typeof(T).GetField("configuracion").SetValue(c, configuracion);
		Fill(c, bb);
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(GameObject))
			{
				Text(bb + "/" + f.Name + "/Text");
			}
		}
		c.gameObject.SetActive(false);
		return c;
	}

	/// <summary>
	/// The race scene ("GameManager") as its scene file holds it, plus what the startup scene leaves
	/// running (AudioManager, GameCenter, AdsManager, the language, Configuracion) when missing. The
	/// player's car is "&lt;coche&gt;(Clone)" (IRDS current car, position 1), each rival "IA&lt;n&gt;(Clone)"
	/// (positions 2..), all with carComponent and the car's parts. Camera_Wow only with
	/// <paramref name="intro"/>. The racing system runs the race's laps (GameManager.vueltas). Call
	/// Host.Frame() to run the Starts.
	/// </summary>
	public static RaceManager BuildRaceScene(string coche = "Coche", int rivales = 1, bool intro = true)
	{
		if (Application.loadedLevelName == "") Application.loadedLevelName = "GameManager";
		if (AudioManager.AudioM == null) Inicio.CrearAudio();
		if (GameCenter.GameCenterScript == null) Make<GameCenter>("GameCenter");
		if (AdsManager.AdsManagerScript == null) Make<AdsManager>("AdsManager");
		if (IdiomaManager.Idioma.Count == 0) Make<IdiomaManager>("IdiomaManager");
		if (Configuracion.ConfiguracionScript == null) Make<Configuracion>("Configuracion", c => c.materialsToChange = new Material[0]);
		AudioClip[] sonidos = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "pw" + i }).ToArray();
		Func<string, Material> mat = n => new Material((Shader)null) { name = n };

		// Circuit: weather, trees, surfaces (PhysicMaterials pista, cesped, agua), limits, a power-up box.
		PhysicMaterial pista = new PhysicMaterial { name = "pista" }, ces = new PhysicMaterial { name = "cesped" }, agua = new PhysicMaterial { name = "agua" };
		foreach (string p in new[] { "Logica_Circuito/Arboles", "Logica_Circuito/AGUA/AguaProjector", "Logica_Circuito/Noche", "Logica_Circuito/LucesNoche", "Logica_Circuito/Relampagos" }) Obj(p);
		foreach (string p in new[] { "Logica_Circuito/CFX2_Rain", "Logica_Circuito/CFX2_Rain/Rain", "Logica_Circuito/Lluvia" }) Make<ParticleSystem>(p);
		Make<MeshRenderer>("Logica_Circuito/Carretera", r => r.sharedMaterial = mat("seca"));
		Make<Collider>("Logica_Circuito/Pista", co => co.sharedMaterial = pista);
		Make<Collider>("Logica_Circuito/Cesped", co => co.sharedMaterial = ces).gameObject.AddComponent<cesped>();
		Make<Collider>("Logica_Circuito/Agua", co => co.sharedMaterial = agua);
		Make<waterSplash>("Logica_Circuito/Agua", w => w.splashWater = w.gameObject.AddComponent<AudioSource>());
		Make<Collider>("Logica_Circuito/Limites").gameObject.AddComponent<Limits>();
		Make<Collider>("Logica_Circuito/PowUp", co => co.tag = "PowerUp");
		Make<powUpCube>("Logica_Circuito/PowUp", b =>
		{
			b.gameObject.AddComponent<AudioSource>();
			b.frame = Make<MeshRenderer>("Logica_Circuito/PowUp/Frame").transform;
			b.questionMark = Make<MeshRenderer>("Logica_Circuito/PowUp/QuestionMark").transform;
			b.shadow = Make<MeshRenderer>("Logica_Circuito/PowUp/Shadow").transform;
			b.glowFx = Make<ParticleSystem>("Logica_Circuito/PowUp/Glow");
			b.esferaPow = Obj("Logica_Circuito/PowUp/Esfera").transform;
			b.powUpCollider = b.GetComponent<Collider>();
			b.powCogido = Make<AudioSource>("Logica_Circuito/PowUp/Sonido");
			b.PwSounds = sonidos;
		});

		// The power-ups' prefabs, kept as assets are: under an inactive object, so only their copies run.
		GameObject aceite = Make<aceite>("Prefabs/Aceite").gameObject;
		GameObject hielo = Make<ice>("Prefabs/Hielo", i => { i.cubito = i.gameObject; i.gameObject.AddComponent<Rigidbody>(); i.cubohielo = Obj("Prefabs/BloqueHielo"); }).gameObject;
		GameObject rueda = Make<tire>("Prefabs/Neumatico", t => { t.neumatico = t.gameObject; t.gameObject.AddComponent<Rigidbody>(); }).gameObject;
		GameObject boomerang = Make<Boomerang>("Prefabs/Boomerang").gameObject;
		boomerang.AddComponent<RotaBoomerang>();
		GameObject api = Make<Animation>("Prefabs/Apisonadora").gameObject, apiTrans = Make<Animation>("Prefabs/ApisonadoraTrans").gameObject;
		Make<Collider>("Prefabs/Apisonadora/Rodillo").gameObject.AddComponent<PwuApisonadora>();
		Obj("Prefabs").SetActive(false);

		// The cars.
		var drivers = new List<IRDSCarControllerAI>();
		for (int n = 0; n <= rivales; n++)
		{
			string nombre = n == 0 ? coche : "IA" + n, raiz = nombre + "(Clone)";
			GameObject car = new GameObject(raiz) { layer = 31 };
			IRDSCarControllerAI ai = car.AddComponent<IRDSCarControllerAI>();
			ai.carName = nombre;
			ai.racePosition = n + 1;
			drivers.Add(ai);
			foreach (Type t in new[] { typeof(IRDSCarControllInput), typeof(IRDSCarControllInputEdys), typeof(CarControl), typeof(Rigidbody), typeof(Collider), typeof(CarSound), typeof(AudioListener) }) car.AddComponent(t);
			foreach (string w in new[] { "PivotFL/WheelMeshFL/WheelFL", "PivotFR/WheelMeshFR/WheelFR", "PivotRL/WheelMeshRL/WheelBkL", "PivotRR/WheelMeshRR/WheelBkR" })
			{
				Make<MeshRenderer>(raiz + "/Mesh/Wheels/" + w, r => r.sharedMaterial = mat("rueda"));
			}
			Obj(raiz + "/Blob");
			Make<Camera>(raiz + "/CameraViews/Camera");
			Make<SmoothFollow>(raiz + "/CameraViews/Exterior", sf => { sf.MainObj = car; sf.target = car.transform; }).gameObject.AddComponent<Camera>();
			foreach (string p in new[] { "CameraViews/Clasica", "CameraViews/Casco" }) Make<Camera>(raiz + "/" + p);
			foreach (string p in new[] { "PowerUp/Aceite", "PowerUp/Lanzador", "Turbo" }) Obj(raiz + "/" + p);
			// The launcher as the car prefab holds it: carComponent.Start turns it 270° about y to face ahead.
			Obj(raiz + "/PowerUp/Lanzador").transform.localEulerAngles = new Vector3(0f, 90f, 0f);
			Make<MeshRenderer>(raiz + "/Mesh/Casco");
			Make<Collider>(raiz + "/Body").gameObject.layer = 31;
			Make<Animator>(raiz + "/Shield").gameObject.AddComponent<shieldSpawn>();
			Make<sensor>(raiz + "/Sensor", s => { s.mainObj = car; s.pista = pista; s.cesped = ces; s.agua = agua; });
			Func<string, Transform> Hijo = p => car.transform.Find(p);
			Make<carComponent>(raiz, cc =>
			{
				CarSound sonido = car.GetComponent<CarSound>();
				cc.soyIA = n > 0;
				cc.mainObject = car;
				cc.Nivel_Turbo = cc.Nivel_Aceite = cc.Nivel_Safety = cc.Nivel_Boomerang = cc.Nivel_Rueda = cc.Nivel_Hielo = cc.Nivel_Apisonadora = 1;
				cc.engineClip = new AudioClip { name = "motor" };
				cc.skidClip = new AudioClip { name = "derrape" };
				cc.powerClips = sonidos;
				cc.reciboHielo = cc.reciboNeumatico = cc.reciboApisonadora = cc.reciboBoomerang = new AudioClip { name = "golpe" };
				cc.carBody = Hijo("Body").GetComponent<Collider>();
				cc.shieldPref = Hijo("Shield");
				cc.aceitePref = aceite;
				cc.aceiteInstancia = Hijo("PowerUp/Aceite");
				cc.Lanzador = Hijo("PowerUp/Lanzador");
				cc.cubitoHielo = hielo;
				cc.neumaticoPref = rueda;
				cc.Boomerang = boomerang;
				cc.ApisonadoraPref = api;
				cc.ApisonadoraPrefTrans = apiTrans;
				cc.turboPart = Hijo("Turbo").gameObject;
				cc.sensor = Hijo("Sensor").gameObject;
				cc.carListener = car.GetComponent<AudioListener>();
				cc.carSoundSource = car.AddComponent<AudioSource>();
				cc.carEngineSource = sonido.EngineAudio;
				cc.carSkidSource = sonido.SkidAudio;
				cc.carPowerUp = car.AddComponent<AudioSource>();
				cc.carRecibirPowerUp = car.AddComponent<AudioSource>();
				cc.camaraClasica = Hijo("CameraViews/Clasica").GetComponent<Camera>();
				cc.camaraCasco = Hijo("CameraViews/Casco").GetComponent<Camera>();
				cc.camaraExt = Hijo("CameraViews/Exterior").GetComponent<Camera>();
				cc.Casco = Hijo("Mesh/Casco");
			});
		}
		Make<IRDSLevelLoadVariables>("LevelLoad", l => l.selectedCar = coche);
		Make<IRDSStatistics>("LevelLoad", s => s.drivers = drivers.ToArray());
		IRDSStatistics.currentCar = drivers[0];
		IRDSStatistics.totalLaps = GameManager.vueltas;
		Make<carManager>("CarManager");

		// Start lights, intro camera, flag, automatic quality, scene fade.
		Make<Animation>("Semaforo/semaforo");
		for (int i = 1; i <= 3; i++)
		{
			Obj("Semaforo/semaforo/Semaforo_" + i).SetActive(false);
			Obj("Semaforo/semaforo/Semaforo_" + i + "Off");
		}
		if (intro) Make<CamaraWOw>("Camera_Wow").gameObject.AddComponent<Camera>();
		Make<Bandera>("Bandera");
		Make<CalidadSegunFPS>("CalidadSegunFPS");
		Make<FadeScenes>("FadeScenes", fs => { fs.gameObject.AddComponent<Canvas>(); fs.gameObject.AddComponent<Animator>(); fs.gameObject.AddComponent<CanvasGroup>().alpha = 0f; });

		// The race's canvases.
		const string ui = "Logica_Juego/Canvas/";
		Obj("Logica_Juego/Skidmarks");
		foreach (string t in new[] { "Panel_Menu_Sup/Tiempo_txt", "Panel_Menu_Sup/Lap_txt", "Panel_Menu_Sup/Lapcont_txt", "Panel_Menu_Sup/Pos_txt", "Panel_Menu_Sup/PosCont_txt", "Panel/Bttn_Control/ControlPos", "Panel/Bttn_Camera/CamPos", "Panel/Bttn_Music/Text", "Panel/Bttn_Sound/Text", "Panel/Reintentos/Text", "Panel/AlertaReintentos/Text", "Panel/AlertaReintentos/Aceptar/Text", "Panel/AlertaReintentos/Cancelar/Text", "VoyAlReves/Text" })
		{
			Text(ui + t);
		}
		foreach (string t in new[] { "Panel/Bttn_Music/Image_ON", "Panel/Bttn_Music/Image_OFF", "Panel/Bttn_Sound/Image_ON", "Panel/Bttn_Sound/Image_OFF", "Panel_Accelerometer" }) Obj(ui + t);
		foreach (string b in new[] { "frena", "derecha", "izquierda" }) Make<UI_button>(ui + "Panel_Analog/" + b, u => u.boton = b);
		Make<Tutoriales>(ui + "Tutoriales", t => { t.finalTuto1 = Obj(ui + "Tutoriales/FinalTuto1"); t.finalTuto2 = Obj(ui + "Tutoriales/FinalTuto2"); });
		Obj(ui + "Tutoriales/FinalTuto1").SetActive(false);
		Obj(ui + "Tutoriales/FinalTuto2").SetActive(false);
		Obj(ui + "Panel/AlertaReintentos").SetActive(false);
		Obj(ui + "VoyAlReves").SetActive(false);
		Text("Logica_Juego/Tap2Start/tap2Start");
		Obj("Logica_Juego/Tap2Start").SetActive(false);
		Text("Logica_Juego/BanderaCuadros/Text");
		const string fin = "Logica_Juego/FinalTorneo/Image/";
		foreach (string t in new[] { "TextPosicion", "TextTiempo", "TextEstrellas", "TextRecord", "TextReto", "TextPremio", "Button/Text" }) Text(fin + t);
		Make<BlinkText>(fin + "TextRecord").enabled = false;
		Make<ActualizaMenuSuperior>("Logica_Juego/MenuBarra", a => { a.textMonedas = Text("Logica_Juego/MenuBarra/Monedas"); a.textPatrocinios = Text("Logica_Juego/MenuBarra/Patrocinios"); a.textEstrellas = Text("Logica_Juego/MenuBarra/Estrellas"); });
		if (MenuEntrada.MenuEntradaScript == null)
		{
			// The main menu's script, left referenced by its static when the menu scene unloaded.
			GameObject menu = new GameObject("MenuEntrada");
			menu.SetActive(false);
			MenuEntrada.MenuEntradaScript = menu.AddComponent<MenuEntrada>();
		}
		Inicio.CrearAlerta();

		return Make<RaceManager>("Logica_Juego/RaceManager", r =>
		{
			r.lluviaPref = Obj("Logica_Circuito/Lluvia");
			r.nochePref = Obj("Logica_Circuito/Noche");
			r.lucesNochePref = Obj("Logica_Circuito/LucesNoche");
			r.relampagosPref = Obj("Logica_Circuito/Relampagos");
			r.carreteraPref = Obj("Logica_Circuito/Carretera");
			r.carreteraSeca = mat("seca");
			r.carreteraMojada = mat("mojada");
			r.diaSeco = mat("diaSeco");
			r.diaHumedo = mat("diaHumedo");
			r.nocheSeco = mat("nocheSeco");
			r.nocheHumedo = mat("nocheHumedo");
			r.panel_Accelerometer = Obj(ui + "Panel_Accelerometer");
			r.panelPause = Obj(ui + "Panel");
			r.panelSuperiorCanvas = Obj(ui + "Panel_Menu_Sup");
			r.panelAnalogCanvas = Obj(ui + "Panel_Analog");
			r.banderaCuadrosCanvas = Obj("Logica_Juego/BanderaCuadros");
			r.finalTorneoCanvas = Obj("Logica_Juego/FinalTorneo");
			r.menuBarra = Obj("Logica_Juego/MenuBarra");
			r.cameraIRDS = Make<Camera>("Logica_Juego/CameraIRDS");
			r.star = new[] { 1, 2, 3 }.Select(i => Make<UnityEngine.UI.Image>(fin + "Star" + i).gameObject).ToArray();
			r.miniDriversIcons = new[] { Obj(fin + "MiniGana"), Obj(fin + "MiniPierde") };
			r.starImage = new Sprite { name = "estrella" };
			r.bandera2 = Obj("Bandera");
			r.powerUpsSounds = sonidos;
			r.voyAlRevesPanel = Obj(ui + "VoyAlReves");
			r.voyAlReves = r.voyAlRevesPanel.AddComponent<AudioSource>();
			r.Ruedas_tipo = new Texture[] { new Texture2D(1, 1) { name = "seco" }, new Texture2D(1, 1) { name = "lluvia" } };
		});
	}

	/// <summary>
	/// The car selection scene ("SeleccionCoches"): the main camera with DragCamera (cars from x 0 to
	/// <paramref name="hasta"/>), the racing system's level settings (kept into the race, as the racing
	/// system keeps them), the fade, the cars' canvas, and each car with its touch collider "Boton".
	/// </summary>
	public static DragCamera BuildCarSelectionScene(float hasta, params string[] coches)
	{
		Application.loadedLevelName = "SeleccionCoches";
		if (AudioManager.AudioM == null) Inicio.CrearAudio();
		if (IdiomaManager.Idioma.Count == 0) Make<IdiomaManager>("IdiomaManager");
		UnityEngine.Object.DontDestroyOnLoad(Make<IRDSLevelLoadVariables>("LevelLoad").gameObject);
		Make<FadeScenes>("FadeScenes", fs => { fs.gameObject.AddComponent<Canvas>(); fs.gameObject.AddComponent<Animator>(); fs.gameObject.AddComponent<CanvasGroup>().alpha = 0f; });
		Make<Canvas>("CanvasCoches");
		foreach (string c in coches) Make<Collider>(c + "/Boton").gameObject.AddComponent<Boton>();
		return Make<DragCamera>("Main Camera", d => { d.tag = "MainCamera"; d.gameObject.AddComponent<Camera>(); d.limiteDerecha = hasta; });
	}

	/// <summary>The shown alert's title and text.</summary>
	public static string Alerta => Obj("Alertas/Panel/Titulo").GetComponent<UnityEngine.UI.Text>().text + "|" + Obj("Alertas/Panel/Texto").GetComponent<UnityEngine.UI.Text>().text;

	/// <summary>
	/// What the menu scenes share: the audio kept from the start (when missing), the words, the top
	/// bar "MenuSuperior", the fade "Fade" and the alert window.
	/// </summary>
	public static void MenuComun()
	{
		if (AudioManager.AudioM == null) Inicio.CrearAudio();
		if (IdiomaManager.Idioma.Count == 0) Make<IdiomaManager>("IdiomaManager");
		var t = new[] { Text("MenuSuperior/Monedas"), Text("MenuSuperior/Patrocinios"), Text("MenuSuperior/Estrellas") };
		Make<ActualizaMenuSuperior>("MenuSuperior", m => { m.textMonedas = t[0]; m.textPatrocinios = t[1]; m.textEstrellas = t[2]; });
		// The fade enters the scene faded out (alpha 0), as its animation leaves it.
		Make<FadeScenes>("Fade", f => { f.gameObject.AddComponent<Canvas>(); f.gameObject.AddComponent<CanvasGroup>().alpha = 0f; f.gameObject.AddComponent<Animator>(); });
		Inicio.CrearAlerta();
	}

	/// <summary>
	/// The championship scene ("MainMenu_Campeonatos"): the navigator camera (its Start runs before the
	/// loader's), the cup stage prefab (Canvas/TextNombreTorneo, Canvas/TextEstrellas, cup) and the
	/// loader with the six level files. The main menu's MenuEntrada is kept as that scene left it.
	/// </summary>
	public static LoadCampeonatos Campeonatos()
	{
		MenuComun();
		if (ReferenceEquals(MenuEntrada.MenuEntradaScript, null))
		{
			GameObject e = new GameObject("MenuEntrada");
			e.SetActive(false);
			MenuEntrada.MenuEntradaScript = e.AddComponent<MenuEntrada>();
		}
		Make<CameraMainMenu>("Navigator", c => { c.levelIsCampeonatos = true; c.stagesToShow = 1; });
		Text("Copa/Canvas/TextNombreTorneo");
		Text("Copa/Canvas/TextEstrellas");
		GameObject copa = Make<Animator>("Copa/cup").transform.parent.gameObject;
		return Make<LoadCampeonatos>("LoadCampeonatos", l => l.torneo = Inicio.TorneosNombres.Select(n => new LoadCampeonatos.Torneo { JSON_Torneos = Resources.Load(n) as TextAsset, cup = copa }).ToArray());
	}

	/// <summary>
	/// The tournament scene ("MainMenu_Torneos"): canvas with CanvasGroup, laps and record labels,
	/// navigator camera, the four stage prefabs (day/night, dry/wet) with their labels, play button,
	/// stars and four grid slots, the player's car and cars 1-3, ten circuit previews and the loader.
	/// The championship loader is kept as the championship scene left it (made when missing).
	/// </summary>
	public static LoadParameters Torneos()
	{
		MenuComun();
		if (ReferenceEquals(LoadCampeonatos.LoadCampeonatosScript, null))
		{
			GameObject c = new GameObject("LoadCampeonatos");
			c.SetActive(false);
			LoadCampeonatos.LoadCampeonatosScript = c.AddComponent<LoadCampeonatos>();
			LoadCampeonatos.LoadCampeonatosScript.torneo = Inicio.TorneosNombres.Select(n => new LoadCampeonatos.Torneo { JSON_Torneos = Resources.Load(n) as TextAsset }).ToArray();
		}
		Canvas canvas = Make<Canvas>("Canvas");
		Make<Animator>("Canvas/CanvasGroup");
		var labels = new[] { Text("Canvas/Vueltas"), Text("Canvas/Record") };
		Make<CameraMainMenu>("Navigator", c => { c.levelIsTorneos = true; c.stagesToShow = 1; });
		var prefabs = new GameObject[4];
		for (int p = 0; p < 4; p++)
		{
			string r = "Escenario" + p + "/Parrilla/";
			foreach (string t in new[] { "Canvas/TextNameLevel", "Canvas/TextPremio1", "Canvas/TextPremio2", "Canvas/TextPremio3", "Terrain/Frontal/Button/Canvas/Button/Text" }) Text(r + t);
			Make<Animator>(r + "Terrain/Frontal/Button");
			for (int i = 1; i <= 4; i++) Obj(r + "Terrain/PosCar_" + i);
			for (int i = 1; i <= 3; i++) Make<MeshRenderer>(r + "Terrain/Frontal/Star_" + i);
			prefabs[p] = Obj("Escenario" + p);
		}
		return Make<LoadParameters>("LoadParameters", l =>
		{
			l.stagePrefabDayDry = prefabs[0];
			l.stagePrefabDayWet = prefabs[1];
			l.stagePrefabNightDry = prefabs[2];
			l.stagePrefabNightWet = prefabs[3];
			l.myCar = Obj("MiCoche");
			l.cars = new[] { Obj("Coche1"), Obj("Coche2"), Obj("Coche3") };
			l.circuits = Enumerable.Range(1, 10).Select(i => Obj("Circuitos/Circuito_" + i)).ToArray();
			l.numLaps = labels[0];
			l.numRecord = labels[1];
			l.canvas = canvas;
		});
	}
}
