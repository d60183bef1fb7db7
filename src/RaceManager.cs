/*
 * Runs one race scene from load to results. Awake sets quality-based scenery, the time scale and
 * physics layers. Start finds the HUD and pause-menu widgets and applies weather, lighting and the
 * saved control and camera choices. Update then drives, in order, an intro camera or a short wait,
 * the countdown lights, the race clock and HUD, the wrong-way warning and the finish flag. When
 * the finish screen is shown, CarreraAcabada computes record, stars and prize and saves them, and
 * llamaA_FinCarrera leaves the scene. The pause-menu buttons change shared GameManager state,
 * which pauseGame writes to PlayerPrefs when the game resumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RaceManager : MonoBehaviour {
	
		/// <summary>
		/// Game speed multiplier used in Awake, on resume from pause and when tutorial 3 starts, so
		/// every timed value driven by Time.deltaTime runs 1.75 times faster than real time.
		/// </summary>
		public static float Escala_tiempo=1.75f;
		public int numeroPowerUps;
		
		public GameObject lluviaPref,nochePref,lucesNochePref,relampagosPref,carreteraPref;
		public Material carreteraSeca;
		public Material carreteraMojada;
		
		public GameObject panel_Accelerometer;
		public GameObject panelPause;
		public GameObject panelSuperiorCanvas;
		public GameObject panelAnalogCanvas;
		public GameObject banderaCuadrosCanvas;
		public GameObject finalTorneoCanvas;
		public GameObject menuBarra;
		public Camera cameraIRDS;
		public GameObject[] star;
		public GameObject[] miniDriversIcons;
		public Sprite starImage;
		
		/// <summary>
		/// Becomes true once the finish has been handled, so BanderaCuadros runs only once and
		/// OnApplicationPause no longer forces the pause menu.
		/// </summary>
		bool carrera_state;

		public int controltype;
		public float tiempoDeJuego;
		public GameObject Car1;
	
		//------------------------

		public  GameObject bandera2;

		private carManager carMan;

		private IRDSLevelLoadVariables levelLoad;

		/// <summary>
		/// These three flags decide whether GrabarDatosFinCarrera writes anything; CarreraAcabada
		/// clears them and then sets the ones that apply.
		/// </summary>
		bool grabarRecord;
		bool grabarStars;
		bool grabarCoins;

		int starsToSave=0;
		int monedasToSave=0;

		/// <summary>
		/// Coin total to persist and to restore in llamaA_FinCarrera: the coins held when the race
		/// ended plus the prize, independent of how far the ShowStar coin animation has got.
		/// </summary>
		int gameManagerMonedasAux;
		int monedasInicialesAntesDeFinalizarCarrera;

		bool hemosGrabadoDatos=false;

		// Music
		float inGameMusicpitch;
		bool musicDone = false;
		
		public Texture[] powerUpsImg;
		public AudioClip[] powerUpsSounds;
		public Material diaSeco;
		public Material diaHumedo;
		public Material nocheSeco;
		public Material nocheHumedo;
		
		public GameObject techoMonaco;
		public GameObject columnasMonaco;
		public Material monacoDiffuse;	
		public Material monacoTransparent;
		public GameObject monacoLuzTunel;

		private IRDSStatistics statistics;
		public bool togglePause;
		private bool toggleControl;
		public int toggleCamera;
		public bool toggleMusic;
		public bool toggleSound;
		
		// Variables Tutorial:
		private Tutoriales tutoScript;

		#region TEMPORALIZADOR

		/// <summary>
		/// Static handle to the instance in the loaded scene, assigned in Awake so other scripts
		/// can reach it before Start.
		/// </summary>
		public static RaceManager RaceManagerScript;
		private IRDSLevelLoadVariables loadedStettings;
		bool Activar_camara;
		private Text Tiempo_txt;
		private Text Lap_txt;
		private Text LapCont_txt;
		private Text Pos_txt;
		private Text Poscont_txt;
		private Text Retry_txt;

		private Text Pause_Control_pos_txt;
		private Text Pause_Cam_pos_txt;
		private GameObject Sound_On;
		private GameObject Sound_Off;
		private GameObject Music_On;
		private GameObject Music_Off;
		private Text Sound_txt;
		private Text Music_txt;

		/// <summary>
		/// numStars is the star count earned in this race (1 to 3), set before NumStarsToSave reads
		/// it.
		/// </summary>
		int numStars;
		int numActualStars;
		int numTotalStars;
		int numStarsToSave;
		
		#endregion TEMPORALIZADOR

		#region CONTADOR
		/// <summary>
		/// Unscaled time at Start, used by the no-intro-camera path to count five real seconds
		/// before the race opens.
		/// </summary>
		float StartTime;

		/// <summary>
		/// Segundos and OSeg hold this frame's and last frame's whole-second counts; comparing them
		/// makes each timed step fire only on the frame the count changes.
		/// </summary>
		int Segundos;
		int Segundos_fps;
	
	
		float TimeCounter;
		int OSeg;
		int OSeg_Fps;
	
		GameObject CamaraWow;
		GameObject Semaforo;
		GameObject g;

		/// <summary>
		/// Real seconds spent driving the wrong way; the warning appears after more than 2.
		/// </summary>
		float tiempoWrongWay=0;
	
		public AudioClip Contador_in;
		public AudioClip Contador_Start;
	
		GameObject Alerta_reintentos;
	
	
		public AudioClip[] Final_Carrera;

		// varios Coches
		public Texture[] Ruedas_tipo;
		
		#endregion CONTADOR

		/// <summary>
		/// One-shot flag so DesActivar_camara_player runs only on the first frame that drivers
		/// exist.
		/// </summary>
		bool activado = false;
	
		private GameObject Tap_start;
		private bool Control_Conectado = false;
	
		public AudioSource voyAlReves;
		public GameObject voyAlRevesPanel;
	
		/// <summary>
		/// Set once the traffic light has been hidden, 2 race seconds after the start.
		/// </summary>
		bool Semaforo_off = false;
		/// <summary>
		/// Sound and music states captured when pausing, so resuming writes PlayerPrefs only for
		/// the settings that changed.
		/// </summary>
		bool sonidoTemp;
		bool musicaTemp;

		#region TIEMPOCARRERA
	
		float Init_Timer_Race;
		/// <summary>
		/// Race clock in scaled seconds; reset to 0 when the lights go out and shown as the race
		/// time.
		/// </summary>
		float Total_Carrera;
		#endregion TIEMPOCARRERA
		GameObject arboles;
		GameObject aguaProjector;
		GameObject rainPref;
		GameObject humoDerrapes;
	
		/// <summary>
		/// Registers the instance, silences the menu audio and strips scenery by quality level
		/// before any Start runs. Finding the objects by path requires the scene to contain them,
		/// or SetActive on the null result throws.
		/// </summary>
		void Awake (){
			RaceManagerScript = this;
			
			// Parar el sonido general y la escucha, se activaran al final para el fin de carrera o en el menú
			AudioManager.AudioM.StopMusic();
			AudioManager.AudioM.DisableListener();
			
			arboles = GameObject.Find("Logica_Circuito/Arboles");
			aguaProjector = GameObject.Find("Logica_Circuito/AGUA/AguaProjector");
			rainPref = GameObject.Find("Logica_Circuito/CFX2_Rain/Rain");
			humoDerrapes = GameObject.Find("Logica_Juego/Skidmarks");
			
			// Quality level 0 disables trees, water projector and skid marks; levels 0 and 1 also
			// turn off the Monaco tunnel light in that scene.
			if(QualitySettings.GetQualityLevel()==0){
				arboles.SetActive(false);
				aguaProjector.SetActive(false);
				humoDerrapes.SetActive(false);
				
				if(Application.loadedLevelName == "06_Monaco"){
					monacoLuzTunel.SetActive(false);
				}
				
			}else if(QualitySettings.GetQualityLevel()==1 && Application.loadedLevelName == "06_Monaco"){
				monacoLuzTunel.SetActive(false);
			}
			
			Application.targetFrameRate = 60;
			Time.timeScale=Escala_tiempo;
			// Cars on layer 8 ignore both layer 31 and each other.
			Physics.IgnoreLayerCollision(8, 31);
			Physics.IgnoreLayerCollision(8, 8);

			// Runs for the life of this object, as the coroutine never ends.
			StartCoroutine(CheckForControllers());
		}
	// Use this for initialization
	void  Start (){

		// Wires up the scene. The car clone, LevelLoad, CarManager and all Canvas paths must
		// already exist, because each lookup result is used without a null check.
		tutoScript = GameObject.Find("Logica_Juego/Canvas/Tutoriales").GetComponent<Tutoriales>();
		levelLoad = GameObject.Find("LevelLoad").GetComponent<IRDSLevelLoadVariables>();

		// These GameManager values are defaults; the PlayerPrefs keys read below take precedence
		// when present.
		controltype = GameManager.controlGuardado;
		toggleCamera = GameManager.camaraGuardada;

		musicDone = false;
		
		cameraIRDS.enabled = false;
			banderaCuadrosCanvas.SetActive(false);
			finalTorneoCanvas.SetActive(false);
			menuBarra.SetActive(false);
		
		statistics = FindObjectOfType(typeof(IRDSStatistics)) as IRDSStatistics;
		
		loadedStettings = FindObjectOfType(typeof(IRDSLevelLoadVariables)) as IRDSLevelLoadVariables;
		carMan = GameObject.Find("CarManager").GetComponent<carManager>();

		// Spawned cars are found by the selected car name plus Unity's "(Clone)" suffix.
		GameObject car1 = GameObject.Find(loadedStettings.selectedCar+ "(Clone)");
		car1.transform.Find("CameraViews/Camera").gameObject.SetActive(true);
	
		g = GameObject.Find ("Logica_Juego");
		   
		Tiempo_txt = g.transform.Find ("Canvas/Panel_Menu_Sup/Tiempo_txt").GetComponent<Text>();
		Lap_txt = g.transform.Find ("Canvas/Panel_Menu_Sup/Lap_txt").GetComponent<Text>();
		LapCont_txt = g.transform.Find ("Canvas/Panel_Menu_Sup/Lapcont_txt").GetComponent<Text>();
		Pos_txt = g.transform.Find ("Canvas/Panel_Menu_Sup/Pos_txt").GetComponent<Text>();
		Poscont_txt = g.transform.Find ("Canvas/Panel_Menu_Sup/PosCont_txt").GetComponent<Text>();
		Tap_start = g.transform.Find ("Tap2Start").gameObject;
		CamaraWow = GameObject.Find("Camera_Wow");
	
		// With an intro camera present, it follows the player car and the car's own camera stays
		// off until the tap that starts the countdown.
		if (CamaraWow != null) {
				GameObject car2 = GameObject.Find(loadedStettings.selectedCar+ "(Clone)");
				CamaraWow.GetComponent<CamaraWOw>().target = car2;
				car2.transform.Find("CameraViews/Camera").gameObject.SetActive(false);
			}

		Semaforo = GameObject.Find("Semaforo");
		
		// HUD starts at lap 1 and grid position; Update overwrites both once racing begins.
		LapCont_txt.text = "1/" + GameManager.vueltas;
		Poscont_txt.text = GameManager.Mi_posicion_Parrilla+"/"+GameManager.datosParrilla.Count;

		Pause_Control_pos_txt = g.transform.Find ("Canvas/Panel/Bttn_Control/ControlPos").GetComponent<Text>();
		Pause_Cam_pos_txt = g.transform.Find ("Canvas/Panel/Bttn_Camera/CamPos").GetComponent<Text>();

		Pause_Cam_pos_txt.text = (toggleCamera+1).ToString();
		Pause_Control_pos_txt.text = (controltype+1).ToString();
		

		Music_On = g.transform.Find ("Canvas/Panel/Bttn_Music/Image_ON").gameObject;
		Music_Off = g.transform.Find ("Canvas/Panel/Bttn_Music/Image_OFF").gameObject;
		Music_txt = g.transform.Find ("Canvas/Panel/Bttn_Music/Text").GetComponent<Text>();

		Sound_On = g.transform.Find ("Canvas/Panel/Bttn_Sound/Image_ON").gameObject;
		Sound_Off = g.transform.Find ("Canvas/Panel/Bttn_Sound/Image_OFF").gameObject;
		Sound_txt = g.transform.Find ("Canvas/Panel/Bttn_Sound/Text").GetComponent<Text>();

		Retry_txt = g.transform.Find ("Canvas/Panel/Reintentos/Text").GetComponent<Text>();
		Alerta_reintentos = g.transform.Find ("Canvas/Panel/AlertaReintentos").gameObject;

			// Retry counter is shown only in sponsored play while patrocinios is below 10000000;
			// otherwise the block is hidden and retry reloads freely.
			if (GameManager.juegoConPatrocinio && GameManager.patrocinios < 10000000) {
				Retry_txt.text = GameManager.Reintentos.ToString();
				g.transform.Find ("Canvas/Panel/Reintentos").gameObject.SetActive (true);

			} else {
				Retry_txt.text = string.Empty;
				g.transform.Find ("Canvas/Panel/Reintentos").gameObject.SetActive (false);
			}
		
		if (GameManager.Musica_Status){
			Music_On.SetActive(true);
			Music_Off.SetActive(false);
			Music_txt.text = "ON";
		}
		else{
			Music_On.SetActive(false);
			Music_Off.SetActive(true);
			Music_txt.text = "OFF";
		}
		
		if(GameManager.Sonido_Status) {
			Sound_On.SetActive(true);
			Sound_Off.SetActive(false);
			Sound_txt.text = "ON";
		}else{
			Sound_On.SetActive(false);
			Sound_Off.SetActive(true);
			Sound_txt.text = "OFF";
		}

		// Saved control type picks which input panel is visible: 0 shows the analog buttons, any
		// other value the accelerometer panel.
		if (UnityEngine.PlayerPrefs.HasKey("controltype")) {
			controltype = UnityEngine.PlayerPrefs.GetInt("controltype");
		} 
		
		if (controltype == 0) {
	            g.transform.Find ("Canvas/Panel_Analog").gameObject.SetActive (true);
				g.transform.Find ("Canvas/Panel_Accelerometer").gameObject.SetActive (false);

	       }  else  {
				g.transform.Find ("Canvas/Panel_Analog").gameObject.SetActive (false);
				g.transform.Find ("Canvas/Panel_Accelerometer").gameObject.SetActive (true);
	        }
		
		if (UnityEngine.PlayerPrefs.HasKey("toggleCamera")) {
			toggleCamera = UnityEngine.PlayerPrefs.GetInt("toggleCamera");
		} 
		
		
		for (int i = 0; i < loadedStettings.CarsForRace.Length; i++) {
		}

		// Rain is on when either the game flag or the debug override is 1; it sets the wet road
		// and picks the wet skybox, and night picks between the night and day variant in each
		// branch.
		if (GameManager.lluvia == 1 || GameManager.debug_lluviaForzada == 1){
			
			lluviaPref.SetActive(true);
			relampagosPref.SetActive(true);
			
			carreteraPref.renderer.material = carreteraMojada;
			

			
			// On the lowest quality level the rain systems are capped at 500 and 200 particles.
			if(QualitySettings.GetQualityLevel()==0){
					lluviaPref.particleSystem.maxParticles = 500;
					rainPref.particleSystem.maxParticles = 200;
			}
		
			if (GameManager.noche == 1 || GameManager.debug_nocheForzada == 1){
				nochePref.SetActive(false);
				lucesNochePref.SetActive(true);
				RenderSettings.skybox = nocheHumedo;
			}else{
				nochePref.SetActive(true);
				lucesNochePref.SetActive(false);	
				RenderSettings.skybox = diaHumedo;
				
	
			}
			
		} else {
			
			lluviaPref.SetActive(false);
			relampagosPref.SetActive(false);
			
			carreteraPref.renderer.material = carreteraSeca;
			
			if (GameManager.noche == 1 || GameManager.debug_nocheForzada == 1){
				nochePref.SetActive(false);
				lucesNochePref.SetActive(true);
				RenderSettings.skybox = nocheSeco;
			}else{
				nochePref.SetActive(true);
				lucesNochePref.SetActive(false);
				RenderSettings.skybox = diaSeco;
			
				
	
			}
			
			
		}

			// The HUD canvas is hidden for normal races and shown again by Update when the race
			// opens; tutorials keep it visible.
			if (GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto1 &&
			    GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto2 &&
			    GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto3 ) {
				g.transform.Find("Canvas").gameObject.SetActive (false);
			}

		// Captured last so the five-second wait in Update counts from the end of setup.
		StartTime = Time.unscaledTime;
		
		Tap_start.transform.Find("tap2Start").GetComponent<Text>().text = IdiomaManager.Idioma["Toca_Empezar"];
		voyAlRevesPanel.transform.Find("Text").GetComponent<Text>().text = IdiomaManager.Idioma["DireccionContraria"];
		
		Debug.Log("START RACEMAN");
	}

	/// <summary>
	/// Runs each frame: tutorial endings, wrong-way warning, water music pitch, and a three-way
	/// race timer. The timer branch is chosen by whether racing is allowed with a current car, else
	/// whether an intro camera exists, else the plain wait.
	/// </summary>
	void Update(){
		
		// Only once drivers are registered can their cameras and wheel textures be changed.
		if(!activado && statistics.GetAllDrivers().Length>0){
				DesActivar_camara_player();
		}
		// Tutorials 1 and 2 freeze time for their end screen; tutorial 3 restores normal speed and
		// starts its own sequence.
		if(bandera2.gameObject.GetComponent<Bandera>().heAcabado){
			if (GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Tuto1) {
				Time.timeScale = 0;				
				// Pantalla final tuto1
				tutoScript.tuto1Final = true;
			}
			else if (GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Tuto2) {
				Time.timeScale = 0;
				tutoScript.tuto2Final = true;
			}	
			else if (GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Tuto3) {
				// El tiempo de juego vuelve a la normalidad
				Time.timeScale = Escala_tiempo;
				// Se inicia el tutorial 3
				tutoScript.iniciaTuto3 = true;
			}
		}
		
		// Pausing hides and stops the warning but leaves tiempoWrongWay, so it can show again soon
		// after resuming.
		if (togglePause){
			voyAlRevesPanel.SetActive(false);
			voyAlReves.Stop();
		}else if (IRDSStatistics.GetCanRace() && IRDSStatistics.GetCurrentCar() != null){
			if(IRDSStatistics.GetCurrentCar().GetWrongWay()){
					// Unscaled delta keeps the 2-second threshold in real time despite the 1.75
					// time scale.
					tiempoWrongWay += Time.unscaledDeltaTime;
					if(tiempoWrongWay >2 && !voyAlReves.isPlaying){
						voyAlRevesPanel.SetActive(true);

						if(GameManager.Sonido_Status){
							voyAlReves.Play();
						}
					
					}
			}else{
				tiempoWrongWay = 0f;
				voyAlRevesPanel.SetActive(false);
				voyAlReves.Stop();
			}
		}
		
		// -------------- MUSICA -----------------------
		
		if(CarMain.enAgua){
			// In water the music pitch drops by 0.1 per scaled second, clamped at 0; leaving water
			// snaps it back to 1. Example: 5 scaled seconds in water gives pitch 0.5.
			inGameMusicpitch -=0.1f*Time.deltaTime;
			AudioManager.AudioM.PitchMusic(inGameMusicpitch);
			if(inGameMusicpitch<=0f){
				inGameMusicpitch = 0f;
				AudioManager.AudioM.PitchMusic(inGameMusicpitch);
			}
		}else{
			if(inGameMusicpitch!=1f){
				inGameMusicpitch = 1f;
				AudioManager.AudioM.PitchMusic(inGameMusicpitch);
			}
		}
		
		if(IRDSStatistics.GetCanRace() && !musicDone){
			musicDone = true;
		}

		#region TIEMPODECARRERA 		//Formatea el tiempo en horas y lo envía a la variale de Tiempo texto
	

		 // Race clock branch; Total_Carrera uses scaled time, so it advances 1.75 race seconds per
		 // real second.
		 if (IRDSStatistics.GetCanRace() && IRDSStatistics.GetCurrentCar() != null) {
				Total_Carrera = Total_Carrera + Time.deltaTime;

				OSeg_Fps = Segundos_fps;
				Segundos_fps = (int)(Total_Carrera);
			
				// Fires once, on the frame the clock reaches 3 seconds, to tell CalidadSegunFPS to
				// start measuring.
				if ((Segundos_fps == 3 && OSeg_Fps != Segundos_fps)) {
					CalidadSegunFPS.grabandoFPS = true;
				}

				Tiempo_txt.text = GameManager.FormatSeconds(Total_Carrera);


				LapCont_txt.text = IRDSStatistics.GetCurrentCar().GetLap () + "/" + (IRDSStatistics.GetTotalLaps()); 
				Poscont_txt.text = IRDSStatistics.GetCurrentCar().racePosition + "/" + statistics.GetAllDrivers().Length;

				if (!Semaforo_off) {
					if (Total_Carrera > 2) {
						Semaforo_off = true;
						Semaforo.transform.Find ("semaforo").gameObject.SetActive (false);
					}
				}
			
				// carrera_state guards against calling BanderaCuadros again on later frames after
				// the car has finished.
				if(carrera_state==false && IRDSStatistics.GetCurrentCar().GetEndRace()){
					BanderaCuadros();
				}
		
		}
		   else if (CamaraWow != null) {
			
				   // Intro-camera branch: the counter accumulates scaled time and drives the tap
				   // prompt and countdown by whole-second values.
				   TimeCounter = TimeCounter + Time.deltaTime;
			
				   OSeg = Segundos;
				   Segundos = (int)(TimeCounter);
			
					// Muestra el boton a los 20 segundos
					if(Segundos==20 && OSeg!=Segundos){
						// Prompt appears at 20 seconds, but a tap before then also starts the
						// countdown.
						Tap_start.SetActive(true);
					}
			
					// Para el temporizador con el tap y activa el juego
					if(Input.GetMouseButtonDown(0)) {
						// A tap jumps the counter to 10000, the start of the countdown steps; the
						// guard stops later taps from restarting it. Because Segundos is set here
						// while OSeg still holds the old value, the 10000 step runs in this same
						// frame.
						if(Segundos<10000){
							TimeCounter = 10000f;
							Segundos = (int)(TimeCounter);
						
							Tap_start.SetActive(false);
						}
			
					}

				    // apaga la camara del wow, vuelve a la del coche y lanza el semaforo
				  if(Segundos==10000 && OSeg!=Segundos){
						CamaraWow.SetActive(false);
				   		GameObject car2 = GameObject.Find(loadedStettings.selectedCar+ "(Clone)");
						car2.transform.Find("CameraViews/Camera").gameObject.SetActive(true);				   
						changeCamera();
					
						if(!Semaforo.transform.Find ("semaforo").animation.isPlaying) {
							Semaforo.transform.Find ("semaforo").animation.Play ("semaforo");
						}
			
						Semaforo.transform.Find ("semaforo/Semaforo_1").gameObject.SetActive(false);
						Semaforo.transform.Find ("semaforo/Semaforo_2").gameObject.SetActive(false);
						Semaforo.transform.Find ("semaforo/Semaforo_3").gameObject.SetActive(false);
					   
				   }
				   // Seconds 10001, 10002 and 10003 light lamps 1, 2 and 3 in turn, each with a
				   // beep when sound is on.
				   if(Segundos==10001 && OSeg!=Segundos){
						Semaforo.transform.Find ("semaforo/Semaforo_1").gameObject.SetActive(true);
					   	Semaforo.transform.Find ("semaforo/Semaforo_1Off").gameObject.SetActive(false);
					    
				   		if(GameManager.Sonido_Status){
				   			AudioManager.AudioM.PlayAudio("Semaforo",1f,1f);
				   		}
				   }
				   if(Segundos==10002 && OSeg!=Segundos){
						Semaforo.transform.Find ("semaforo/Semaforo_2").gameObject.SetActive(true);
					   	Semaforo.transform.Find ("semaforo/Semaforo_2Off").gameObject.SetActive(false);
					   
				   		if(GameManager.Sonido_Status){
				   			AudioManager.AudioM.PlayAudio("Semaforo",1f,1f);
				   		}
				   }
				   if(Segundos==10003 && OSeg!=Segundos){
						Semaforo.transform.Find ("semaforo/Semaforo_3").gameObject.SetActive(true);
					   	Semaforo.transform.Find ("semaforo/Semaforo_3Off").gameObject.SetActive(false);
					   
				   		if(GameManager.Sonido_Status){
				   			AudioManager.AudioM.PlayAudio("Semaforo",1f,1f);
				   		}
				   }
				   // At 10004 the lights go out, start sounds and in-game music play, the HUD is
				   // shown and racing is released through IRDSStatistics.GO.
				   if(Segundos==10004 && OSeg!=Segundos){
				   
				   		if(GameManager.Sonido_Status){
				   			AudioManager.AudioM.PlayAudio("SemaforoStart",1f,1f);
				   		}
				   		if(GameManager.Musica_Status){
				   			AudioManager.AudioM.PlayMusic("InGame",1f,1f);
				   		}
					   
					   	inGameMusicpitch = 1f;
						AudioManager.AudioM.PitchMusic(inGameMusicpitch);
					   
						Semaforo.transform.Find ("semaforo/Semaforo_1").gameObject.SetActive(false);
						Semaforo.transform.Find ("semaforo/Semaforo_2").gameObject.SetActive(false);
						Semaforo.transform.Find ("semaforo/Semaforo_3").gameObject.SetActive(false);
					   
					    Semaforo.transform.Find ("semaforo/Semaforo_1Off").gameObject.SetActive(true);
					    Semaforo.transform.Find ("semaforo/Semaforo_2Off").gameObject.SetActive(true);
					    Semaforo.transform.Find ("semaforo/Semaforo_3Off").gameObject.SetActive(true);
					   
					    Semaforo.transform.Find ("semaforo").animation.Play("semaforoOut");
					   

						g.transform.Find("Canvas").gameObject.SetActive (true);
	
						  if (IRDSStatistics.GetCurrentCar() != null) {
								Init_Timer_Race = IRDSStatistics.GetCurrentCar().GetCurrentLapTime();
						  }
						 
						
			   			
					 	// Clock values are zeroed so the race time and the 3-second FPS trigger
					 	// count from the light-out moment.
					 	IRDSStatistics.GO = true;
					 	Total_Carrera = 0;
					 	Segundos_fps = 0;
						OSeg_Fps = 0;
				   }
		   } else {
					   // Without an intro camera, real time since Start is used, folded into 0 to
					   // 59.
					   TimeCounter = Time.unscaledTime - StartTime;
					   OSeg = Segundos;
					   Segundos = (int)(TimeCounter % 60);
				
					   // After 5 real seconds the saved camera is applied, the HUD appears and
					   // racing is allowed, which moves Update into the race clock branch.
					   if (Segundos == 5 && OSeg != Segundos) {
							   
								changeCamera ();
								g.transform.Find ("Canvas").gameObject.SetActive (true);
	
								IRDSStatistics.SetCanRace (true);
		   				}
		   		}
		 

		#endregion TIEMPODECARRERA
		
	}
	
	
	/// <summary>
	/// Turns off every driver's camera and sets wheel textures for the weather: GameManager.lluvia
	/// 0 uses Ruedas_tipo[0], any other value Ruedas_tipo[1]. The four wheel paths must exist on
	/// every car.
	/// </summary>
	void DesActivar_camara_player(){

		activado = true;
		 foreach (IRDSCarControllerAI c in statistics.GetAllDrivers()){
			c.transform.Find("CameraViews/Camera").gameObject.SetActive(false);
			
			if(GameManager.lluvia == 0){
			c.transform.Find("Mesh/Wheels/PivotFL/WheelMeshFL/WheelFL").renderer.material.SetTexture("_MainTex", Ruedas_tipo[0]);
			c.transform.Find("Mesh/Wheels/PivotFR/WheelMeshFR/WheelFR").renderer.material.SetTexture("_MainTex", Ruedas_tipo[0]);
			c.transform.Find("Mesh/Wheels/PivotRL/WheelMeshRL/WheelBkL").renderer.material.SetTexture("_MainTex", Ruedas_tipo[0]);
			c.transform.Find("Mesh/Wheels/PivotRR/WheelMeshRR/WheelBkR").renderer.material.SetTexture("_MainTex", Ruedas_tipo[0]);
			}else{
			c.transform.Find("Mesh/Wheels/PivotFL/WheelMeshFL/WheelFL").renderer.material.SetTexture("_MainTex", Ruedas_tipo[1]);
			c.transform.Find("Mesh/Wheels/PivotFR/WheelMeshFR/WheelFR").renderer.material.SetTexture("_MainTex", Ruedas_tipo[1]);
			c.transform.Find("Mesh/Wheels/PivotRL/WheelMeshRL/WheelBkL").renderer.material.SetTexture("_MainTex", Ruedas_tipo[1]);
			c.transform.Find("Mesh/Wheels/PivotRR/WheelMeshRR/WheelBkR").renderer.material.SetTexture("_MainTex", Ruedas_tipo[1]);	
			}
		 }
	
		 
	}
	
		
	/// <summary>
	/// Finish moment: switches to the finish camera, hides HUD, controls and pause panels, and
	/// shows the checkered-flag canvas. Outside tutorials it also sets the tap-to-continue text.
	/// </summary>
	void BanderaCuadros(){
		
		carrera_state = true;
		cameraIRDS.enabled = true;
		panelAnalogCanvas.SetActive(false);
		panelSuperiorCanvas.SetActive(false);
		panel_Accelerometer.SetActive(false);
		panelPause.SetActive(false);
		banderaCuadrosCanvas.SetActive(true);

		if(GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto1 &&
			   GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto2 &&
			   GameManager.Tipo_carrera_actual != GameManager.Tipos_Carrera.Tuto3 ) {
			
				banderaCuadrosCanvas.transform.Find("Text").GetComponent<Text>().text = IdiomaManager.Idioma["Toca_la_pantalla"];
		}
		
		// Finish sound is chosen by race position: 1, 2 and 3 have their own clips, any other
		// place shares one.
		if(GameManager.Sonido_Status){
			int posFinal = IRDSStatistics.GetCurrentCar().racePosition;
			
			// MUSICA FINAL COCHE
			if(posFinal ==1){
				AudioManager.AudioM.PlayAudio("Final_Primero",1f,1f);
			}else if(posFinal ==2){
				AudioManager.AudioM.PlayAudio("Final_Segundo",1f,1f);
			}else if(posFinal ==3){
				AudioManager.AudioM.PlayAudio("Final_Tercero",1f,1f);
			}else{
				AudioManager.AudioM.PlayAudio("Final_Peor",1f,1f);
				
			}


		}
	}


	
	/// <summary>
	/// Builds the results screen and saves progress, only when the tutorial is complete; otherwise
	/// it does nothing.
	/// </summary>
	public void CarreraAcabada(){
		
		if(GameManager.tutorialAcabado){
			Configuracion.startGame = true;
			hemosGrabadoDatos = false;
			grabarRecord = false;
			grabarCoins = false;
			grabarStars = false;
			carrera_state = true;
			// Coins before the prize; the saved total is this plus monedasToSave, computed below.
			monedasInicialesAntesDeFinalizarCarrera = GameManager.monedas;
			
			GameManager.numeroDeCursasSinAcabar =0;
			GetSetPlayerPrefs.SetCarrerasSinAcabar(0);
			
			string premioConPatrocinio;
			int _posFinal = IRDSStatistics.GetCurrentCar().racePosition;
			float _tiempoCarrera = Total_Carrera;
		
			GameManager.tiempoCarrera = _tiempoCarrera;
			GameManager.posicion = _posFinal;
			
			menuBarra.SetActive(true);
			banderaCuadrosCanvas.SetActive(false);
			finalTorneoCanvas.SetActive(true);
			
			finalTorneoCanvas.transform.Find("Image/TextPosicion").GetComponent<Text>().text = IdiomaManager.Idioma["Posicion"] + ": "+ _posFinal;
			finalTorneoCanvas.transform.Find("Image/TextTiempo").GetComponent<Text>().text = IdiomaManager.Idioma["Tiempo"] + ": "+ GameManager.FormatSeconds(_tiempoCarrera);
			finalTorneoCanvas.transform.Find("Image/TextEstrellas").GetComponent<Text>().text = IdiomaManager.Idioma["Estrellas_Conseguidas"];
			finalTorneoCanvas.transform.Find("Image/Button/Text").GetComponent<Text>().text = IdiomaManager.Idioma["Continuar"];
			
			// RECORD Y ESTRELLAS
			int _numItera = GameManager.nivel-1;
			// nivel is 1-based, so level 1 reads index 0 of the record and star arrays.
			float _record = LoadParameters.record[_numItera];
			int _numStars = LoadParameters.numStars[_numItera];

			// A stored record of 0 means none yet, so any time replaces it; otherwise only a
			// faster time does.
			if(_record >_tiempoCarrera || _record==0){
				LoadParameters.record[_numItera] = _tiempoCarrera;
				grabarRecord = true;
				
				finalTorneoCanvas.transform.Find("Image/TextRecord").GetComponent<Text>().text = "NEW RECORD !!";
				finalTorneoCanvas.transform.Find("Image/TextRecord").GetComponent<Text>().color = Color.red;
				finalTorneoCanvas.transform.Find("Image/TextRecord").GetComponent<BlinkText>().enabled = true;
			}else{
				finalTorneoCanvas.transform.Find("Image/TextRecord").GetComponent<Text>().text = "Record: " + GameManager.FormatSeconds(_record);
				finalTorneoCanvas.transform.Find("Image/TextRecord").GetComponent<Text>().color = Color.black;
				finalTorneoCanvas.transform.Find("Image/TextRecord").GetComponent<BlinkText>().enabled = false;
			}
			
			
			// Positions 1 to 3 count as a win: the win streak grows, the loss streak resets, coins
			// are granted and the next championship or level can unlock.
			if(_posFinal<= 3){	
				
				GameManager.victoriasConsecutivas ++;
				GameManager.derrotasConsecutivas=0;
				

				
				// Unlock progress only moves forward: a championship or level number is stored
				// only if it is at or above the current unlock mark.
				if(GameManager.campeonato > GameManager.nivelDesbloqueoCampeonato){
						GameManager.nivelDesbloqueoCampeonato = GameManager.campeonato;
						GetSetPlayerPrefs.SetGenericPlayerPref("NivelDesbloqueoCampeonato", GameManager.campeonato);
				}	
				
				if(GameManager.nivel>=GameManager.nivelDesbloqueoTorneo){
					LoadCampeonatos.numBloqueo[GameManager.campeonato-1] = GameManager.nivel;
					GetSetPlayerPrefs.SetNivelDesbloquedo(LoadCampeonatos.numBloqueo);
					GameManager.nivelDesbloqueoTorneo = GameManager.nivel;
					
				}
				
				grabarCoins = true;
				finalTorneoCanvas.transform.Find("Image/TextReto").GetComponent<Text>().text = IdiomaManager.Idioma["Reto_Conseguido"];
				miniDriversIcons[0].SetActive(true);
				miniDriversIcons[1].SetActive(false);
				
				// EL PREMIO:
				if(_posFinal ==1){
					// Prize is the base prize, multiplied when sponsorship is on and the
					// multiplier is nonzero. Example: premio1 500 with multiplier 3 gives 1500 and
					// a breakdown text "$1500 ($500 x 3 ...)".
					if(GameManager.multiplicadorPatrocinio==0 || !GameManager.juegoConPatrocinio){
						monedasToSave = GameManager.premio1;
						premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $"+monedasToSave.ToString("0");
					}else{
						monedasToSave = GameManager.premio1 * GameManager.multiplicadorPatrocinio;
						premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $"+ monedasToSave.ToString("0") +
													" ($"+GameManager.premio1+" x "+GameManager.multiplicadorPatrocinio+" "+IdiomaManager.Idioma["Patrocinio"] +")";
					}						
					
					finalTorneoCanvas.transform.Find("Image/TextPremio").GetComponent<Text>().text =premioConPatrocinio;
					// Stars earned are 3, 2 or 1 for first, second or third; ShowStar is started
					// with how many of them are new beyond the level's previous best.
					numStars = 3;
					StartCoroutine(ShowStar(numStars, monedasToSave, NumStarsToSave(_numStars)));
				}else if(_posFinal ==2){
					if(GameManager.multiplicadorPatrocinio==0 || !GameManager.juegoConPatrocinio){
						monedasToSave = GameManager.premio2;	
						premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $"+monedasToSave.ToString("0");
					}else{
						monedasToSave = GameManager.premio2 * GameManager.multiplicadorPatrocinio;
						premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $"+ monedasToSave.ToString("0") +
													" ($"+GameManager.premio2+" x "+GameManager.multiplicadorPatrocinio+" "+IdiomaManager.Idioma["Patrocinio"] +")";
					}	
					
					finalTorneoCanvas.transform.Find("Image/TextPremio").GetComponent<Text>().text = premioConPatrocinio;
					numStars = 2;
					StartCoroutine(ShowStar(numStars,monedasToSave, NumStarsToSave(_numStars)));
				}else if(_posFinal ==3){
					if(GameManager.multiplicadorPatrocinio==0 || !GameManager.juegoConPatrocinio){
						monedasToSave = GameManager.premio3;	
						premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $"+monedasToSave.ToString("0");
					}else{
						monedasToSave = GameManager.premio3 * GameManager.multiplicadorPatrocinio;
						premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $"+ monedasToSave.ToString("0") +
													" ($"+GameManager.premio3+" x "+GameManager.multiplicadorPatrocinio+" "+IdiomaManager.Idioma["Patrocinio"] +")";
					}	
					
					finalTorneoCanvas.transform.Find("Image/TextPremio").GetComponent<Text>().text = premioConPatrocinio;
					numStars = 1;
					StartCoroutine(ShowStar(numStars,monedasToSave, NumStarsToSave(_numStars)));
				}
				
				
				// Best star count per level only increases.
				if(numStars > _numStars){
					LoadParameters.numStars[_numItera] = numStars;
					grabarStars = true;		
					
				}
				
			}else{
				GameManager.victoriasConsecutivas =0;
				GameManager.derrotasConsecutivas++;
				
				
				finalTorneoCanvas.transform.Find("Image/TextReto").GetComponent<Text>().text = IdiomaManager.Idioma["Reto_NO_Conseguido"];
				// A loss pays nothing; the text still shows the multiplier when one is set.
				monedasToSave = 0;
				if(GameManager.multiplicadorPatrocinio==0){
					premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $0";
				}else{
					premioConPatrocinio = IdiomaManager.Idioma["Premio"] +": $0 ($0 x "+GameManager.multiplicadorPatrocinio+" "+IdiomaManager.Idioma["Patrocinio"] +")";
				}						
				finalTorneoCanvas.transform.Find("Image/TextPremio").GetComponent<Text>().text = premioConPatrocinio;

				
				miniDriversIcons[0].SetActive(false);
				miniDriversIcons[1].SetActive(true);
				

			
			}
				// Difficulty is adjusted from the updated streaks and saved with them for both
				// wins and losses.
				GameManager.AjustarDificultad();
				GetSetPlayerPrefs.SetDificultadGeneral(GameManager.Dificultad_General,GameManager.victoriasConsecutivas,GameManager.derrotasConsecutivas);
				gameManagerMonedasAux = monedasInicialesAntesDeFinalizarCarrera + monedasToSave;
			
				// Runs before ShowStar's first increment, because that coroutine waits a second
				// first.
				GrabarDatosFinCarrera();
		}

	}
	
	/// <summary>
	/// Reveals one star per second with a sound, adding to GameManager.estrellas only for the first
	/// starsToSave stars, then counts the prize up over about 1.5 scaled seconds.
	/// </summary>
	IEnumerator ShowStar(int numStars, int premio, int starsToSave){
		for (int i = 0; i < numStars; i++) {
			yield return new WaitForSeconds(1f);
			star[i].GetComponent<Image>().sprite = starImage;
			
			if(GameManager.Sonido_Status){
				AudioManager.AudioM.PlayAudio("Star",1f,1f);
			}
			
			// Example: 3 stars earned, previous best 1, so starsToSave is 2; stars at i = 0 and 1
			// add to the total and the third does not.
			if(starsToSave - i>0){
					GameManager.estrellas++;
			}
			
			ActualizaMenuSuperior.ActualizaMenuSuperiorScript.Actualiza_Datos();
		}
		
		yield return new WaitForSeconds(1f);
		
		// Premio
		int nFin = GameManager.monedas + premio;
		// Step count is how many frames fit in 1.5 seconds at the current frame time. Example:
		// deltaTime 0.03 gives 50 steps, and a 1000-coin prize adds 20 per step.
		int frameRate = (int)(1.5f / Time.deltaTime);
		// Integer division drops any remainder, which the final assignment to nFin makes up.
		int intervalPremio = premio / frameRate;
		
		for (int i=0;i<frameRate;i++){
			yield return new WaitForSeconds(1.5f / frameRate);
			GameManager.monedas += intervalPremio;
			ActualizaMenuSuperior.ActualizaMenuSuperiorScript.Actualiza_Datos();
		}
		
		// Forces the exact final total whatever the rounding in the steps.
		GameManager.monedas = nFin;
		ActualizaMenuSuperior.ActualizaMenuSuperiorScript.Actualiza_Datos();
		
	}
		
	/// <summary>
	/// Returns numStars minus the previous best: estrellas cancels out of the two totals. Example:
	/// 2 earned, best 3, gives -1, which counts as no new stars in ShowStar and
	/// GrabarDatosFinCarrera.
	/// </summary>
	int NumStarsToSave(int stars){
		
		numActualStars = GameManager.estrellas;
		numTotalStars = GameManager.estrellas + numStars - stars;
		numStarsToSave =  numTotalStars - numActualStars;
		return numStarsToSave;
	}
	
	/// <summary>
	/// Persists results only when a record, new stars or a prize applies; a loss with no record
	/// writes nothing here.
	/// </summary>
	void GrabarDatosFinCarrera(){
		string particularKey = "Campeonato_"+GameManager.campeonato;
		
		if(grabarStars || grabarRecord || grabarCoins){
			// Stars and records for the whole championship are written under the key "Campeonato_"
			// plus its number.
			GetSetPlayerPrefs.WriteStringPlayerPrefs(GameManager.numCircuitosPorNivel,particularKey, LoadParameters.numStars,LoadParameters.record);
			// Adds the not-yet-counted new stars, since ShowStar has not incremented estrellas
			// yet, and saves the final coin total.
			GetSetPlayerPrefs.SetDatosPrincipales(GameManager.estrellas + (numStarsToSave >0? numStarsToSave:0), GameManager.patrocinios, gameManagerMonedasAux);
			
			GetSetPlayerPrefs.SetGenericPlayerPref("PosNavegadorTorneos", GameManager.nivel+1);
			
			// GAMECENTER: número total de estrellas
			GameManager.numeroEstrellasTotales = 0;
			// Recounts total stars across all championships into numeroEstrellasTotales before
			// reporting it to the leaderboard.
			for(int i=0; i<LoadCampeonatos.numChampionships; i++){
				MenuEntrada.MenuEntradaScript.CheckNumberOfStars(i);
			}
			
			GameCenter.GameCenterScript.Report_LeaderBoard(GameManager.numeroEstrellasTotales);
		}
		
		
	}
	
	/// <summary>
	/// Leaves the results screen: keeps control and camera choices and sets coins to the saved
	/// final total before GameManager is reset.
	/// </summary>
	public void llamaA_FinCarrera(){

		GameManager.controlGuardado = controltype;
		GameManager.camaraGuardada = toggleCamera;
		GameManager.monedas = gameManagerMonedasAux;
		
		
		Debug.Log("LLAMA A FIN CARRERA");
		GameManager.Resetear();
		// Tournament races (Reto) return to the tournament screen and season races return
		// to car selection. An interstitial ad then plays with a probability of porcentajeAnuncios
		// out of 100.
		if(GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Reto){
		FadeScenes.FadeScenesscript.fadein("TORNEO");
		}else if(GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Temporada){
			FadeScenes.FadeScenesscript.fadein ("SELECCION_COCHES");
		
		}
		

		int numAleatorio = Random.Range (0, 100);
		if (numAleatorio < AdsManager.porcentajeAnuncios) {
			AdsManager.AdsManagerScript.PlayAIntertitial ();
		}

		ActualizaMenuSuperior.ActualizaMenuSuperiorScript.Actualiza_Datos();
	}
	
	/// <summary>
	/// Clears the review prompt's remembered state and shows it at once with localized title and
	/// text.
	/// </summary>
	void Ratear(){
		EtceteraAndroid.resetAskForReview();
		EtceteraAndroid.askForReviewNow(IdiomaManager.Idioma["Review_titulo"],IdiomaManager.Idioma["Review_Desc"], false);
		
	}


	/// <summary>
	/// Pause toggle keyed on Time.timeScale: any nonzero scale pauses, zero resumes.
	/// </summary>
	public void pauseGame () {
		AudioManager.AudioM.PlayAudio("Click",1.0f,1.0f);
	
		if (Time.timeScale != 0) {

			
				// Sound and music states are captured at pause so the menu toggles can be compared
				// on resume.
				sonidoTemp = GameManager.Sonido_Status;
				musicaTemp = GameManager.Musica_Status;
				
				Time.timeScale = 0;
				
				togglePause = true;
				// Pausa musica
				AudioManager.AudioM.PauseMusic();

			
		} else if (Time.timeScale == 0) {
				
			
			// Only settings that differ from the pause-time snapshot are written to PlayerPrefs.
			if(GameManager.Sonido_Status!=sonidoTemp){
				if(GameManager.Sonido_Status){
						GetSetPlayerPrefs.SetGenericPlayerPrefString("Sound", "ON");
				}else{
						GetSetPlayerPrefs.SetGenericPlayerPrefString("Sound", "OFF");
				}
			}
			
			if(GameManager.Musica_Status!=musicaTemp){

				if(GameManager.Musica_Status){
						GetSetPlayerPrefs.SetGenericPlayerPrefString("Music", "ON");
				}else{
						GetSetPlayerPrefs.SetGenericPlayerPrefString("Music", "OFF");	
				}
			}
			
			// Resumes at the game speed, not 1.
			Time.timeScale = Escala_tiempo;
			
			togglePause = false;
			
			// Vuelve musica
			if(GameManager.Musica_Status){
				AudioManager.AudioM.PlayMusic("InGame",1.0f,1.0f);
				AudioManager.AudioM.ResumeMusic();
			}

			
			
			
			
		}
	}

	public void Cambia_Control(){
		AudioManager.AudioM.PlayAudio("Click",1.0f,1.0f);
		changeControl ();
	

	}

	/// <summary>
	/// Switches between control types 0 and 1, saves the choice and shows a fading message naming
	/// the new mode; any other value is left as is.
	/// </summary>
	public void changeControl(){

		switch(controltype){
			case 0: controltype = 1; break;
			case 1: controltype = 0;break;
		}
		GameManager.controlGuardado = controltype;
		Pause_Control_pos_txt.text = (controltype+1).ToString();
		PlayerPrefs.SetInt("controltype", controltype);


		FadeTextPause.activo = true;
		if (controltype == 1) {
			FadeTextPause.txt = IdiomaManager.Idioma["Control_acelerometro"];
		} else if(controltype == 0) {
			FadeTextPause.txt = IdiomaManager.Idioma["Control_botones"];
		}

		}

	public void Cambia_Camara(){
		AudioManager.AudioM.PlayAudio("Click",1.0f,1.0f);
		changeCamera ();
	}

	/// <summary>
	/// Applies the camera stored in toggleCamera, then advances it cyclically 0 to 1 to 2 to 0. The
	/// label and saved value reflect the view applied now. Example: toggleCamera 0 shows "1", uses
	/// camera 0 and leaves 1 for the next press.
	/// </summary>
	public void changeCamera(){
		
		Pause_Cam_pos_txt.text = (toggleCamera+1).ToString();
		GameManager.camaraGuardada = toggleCamera;
		PlayerPrefs.SetInt("toggleCamera", toggleCamera);
		switch(toggleCamera){
			case 0: carMan.cambiarCamara(0);toggleCamera = 1;break;
			case 1: carMan.cambiarCamara(1);toggleCamera = 2;break;
			case 2: carMan.cambiarCamara(2);toggleCamera = 0;break;
		}
	}

	/// <summary>
	/// Restarts the current scene, limited by the retry counter in sponsored play.
	/// </summary>
	public void retry(){
		Debug.Log("Entro en Retry __________________________>>>>> "+GameManager.Tipo_carrera_actual);
		AudioManager.AudioM.PlayAudio("Click",1.0f,1.0f);
		CalidadSegunFPS.Reset = true;
		
		// The in-memory unfinished-race count drops by one while the stored count is set to 0.
		GameManager.numeroDeCursasSinAcabar --;
		GetSetPlayerPrefs.SetCarrerasSinAcabar(0);
		
		
		if(GameManager.juegoConPatrocinio && GameManager.patrocinios < 10000000){
			GameManager.Reintentos--;
			
			// Example: with Reintentos 0, the decrement gives -1 and the renew alert shows instead
			// of reloading.
			if(GameManager.Reintentos>=0){
				int scene = Application.loadedLevel;
				Application.LoadLevel(scene);
			}else{
				Alerta_reintentos.SetActive(true);
				Alerta_reintentos.transform.Find ("Text").GetComponent<Text>().text = IdiomaManager.Idioma["Alerta_reintentos"];
				Alerta_reintentos.transform.Find ("Aceptar/Text").GetComponent<Text>().text = IdiomaManager.Idioma["Renovar"];
				Alerta_reintentos.transform.Find ("Cancelar/Text").GetComponent<Text>().text= IdiomaManager.Idioma["Cancelar"];
			}
		}else{
			// Free play stops music and the listener before reloading, matching the silent state
			// Awake expects.
			AudioManager.AudioM.StopMusic ();
			AudioManager.AudioM.DisableListener();
			AudioManager.AudioM.ResumeMusic();
			
			int scene = Application.loadedLevel;
			Application.LoadLevel(scene);	
		}
	}

	/// <summary>
	/// Asks for confirmation, passing the name of the handler to run: "ExitTutorial" during
	/// tutorials, "Abandonar" in other races.
	/// </summary>
	public void exit(){
		
		if(GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Tuto1 || 
			GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Tuto2 ||
			GameManager.Tipo_carrera_actual == GameManager.Tipos_Carrera.Tuto3){
			
			AlertEventos.Alerta ("Confirmar", IdiomaManager.Idioma ["Confirmacion_saltar_Tutorial"], false, "Aceptar", "Cancelar","ExitTutorial");
		}else{
			
			AlertEventos.Alerta ("Abandonar", IdiomaManager.Idioma ["AbandonarTexto"], false, "Aceptar", "Cancelar","Abandonar");
		}
		
	}

	/// <summary>
	/// Leaves a tutorial race. If the tutorial series is not complete it starts tutorial 3 in this
	/// scene instead of changing scene.
	/// </summary>
	public void ExitTutorial(){
		AudioManager.AudioM.PlayAudio("Back",1.0f,1.0f);
		IRDSStatistics.SetCanRace(false);
		GameManager.controlGuardado = controltype;
		GameManager.camaraGuardada = toggleCamera;
		AudioManager.AudioM.StopMusic ();
		AudioManager.AudioM.DisableListener();
		AudioManager.AudioM.ResumeMusic();
		GameManager.Resetear();
		if(!GameManager.tutorialAcabado) { tutoScript.iniciaTuto3 = true; return; }
		FadeScenes.FadeScenesscript.fadein("TORNEO");
	}

	/// <summary>
	/// Flips the music flag and its ON/OFF icons and label; pauseGame saves the change on resume.
	/// </summary>
	public void musicOnOFF (){
		
		Debug.Log("MUSICA: "+GameManager.Musica_Status);
		AudioManager.AudioM.PlayAudio("Click",1.0f,1.0f);
		
		if(GameManager.Musica_Status){

			Music_On.SetActive(false);
			Music_Off.SetActive(true);
			Music_txt.text = "OFF";

			GameManager.Musica_Status = false;
			
		}else{
			Music_On.SetActive(true);
			Music_Off.SetActive(false);
			Music_txt.text = "ON";
			GameManager.Musica_Status = true;
		}
	}
	
	/// <summary>
	/// Flips the sound-effects flag and its icons and label; Update and the finish code read it
	/// before playing clips.
	/// </summary>
	public void soundONOFF (){
		AudioManager.AudioM.PlayAudio("Click",1.0f,1.0f);
		if(GameManager.Sonido_Status){

			Sound_On.SetActive(false);
			Sound_Off.SetActive(true);
			Sound_txt.text = "OFF";
			GameManager.Sonido_Status = false;
				
		}else{

			Sound_On.SetActive(true);
			Sound_Off.SetActive(false);
			Sound_txt.text = "ON";
			GameManager.Sonido_Status = true;
		}
	}
	
	/// <summary>
	/// Handles the app being suspended or resumed, only after the tutorial is complete.
	/// </summary>
	void OnApplicationPause(bool focusStatus) {
	
		if(GameManager.tutorialAcabado){	
		
			// Lo primero es arrancar la carrera para que el juego pase a la pausa contestando
			// a la alerta de abandonarla, en lugar de pasar al juego en la camara aerea y la pausa
			if(!carrera_state && IRDSStatistics.GetCanRace()){
				// During a live race the game freezes with the pause flag set, so the player
				// returns through the pause menu.
				Time.timeScale = 0;
				togglePause = true;

			}else if (!focusStatus){
				Debug.Log("Recupero el foco ------------------->");
				// Otherwise false restores the game speed and true freezes it.
				Time.timeScale = Escala_tiempo;
			}else{
				Debug.Log("Pierdo el foco --------------------->");
				Time.timeScale = 0;
			}
		}
	}

	/// <summary>
	/// Renews retries: spends one sponsorship for 2 retries and reloads, or plays a rewarded video,
	/// or offers the store when no video is available.
	/// </summary>
	public void Btn_reintentos_aceptar(){
		AudioManager.AudioM.PlayAudio("Click",1.0f,1.0f);
		Alerta_reintentos.SetActive(false);
		
		if(GameManager.patrocinios >0 || GameManager.debug_appleDemo){
			GameManager.patrocinios --;
			GameManager.Reintentos = 2;
			
			int scene = Application.loadedLevel;
			Application.LoadLevel(scene);	
			
		}else if(AdsManager.Hay_videos()){
			AdsManager.AdsManagerScript.PlayAVideo("Reintentos");
		}else{
			AlertEventos.Alerta("No_Hay_Videos_DIsponibles",IdiomaManager.Idioma["No_Hay_Videos_DIsponibles_Desc"], false,"Tienda","Continuar","NoHayPatrociniosReintentos");	
		}
		
	}
	
	/// <summary>
	/// Closes the renew alert without using anything.
	/// </summary>
	public void Btn_reintentos_cancelar(){
		AudioManager.AudioM.PlayAudio("Back",1.0f,1.0f);
		Alerta_reintentos.SetActive(false);
	}
	
	/// <summary>
	/// Only logs; called when the checkered-flag animation ends.
	/// </summary>
	public void BanderaCuadrosFin(){
		Debug.Log("He acabado la animacion");
	}
	
	
	/// <summary>
	/// Tracks whether any joystick is connected by polling Input.GetJoystickNames.
	/// </summary>
	IEnumerator CheckForControllers() {
		while (true)
		{
			string[] controllers = Input.GetJoystickNames();

			if (!Control_Conectado && controllers.Length > 0) {
				Control_Conectado = true;
			} else if (Control_Conectado && controllers.Length == 0) {
				Control_Conectado = false;
			}

			// WaitForSeconds uses scaled time, so polling runs faster at the 1.75 scale and stops
			// while Time.timeScale is 0.
			yield return new WaitForSeconds(1);
		}
	}
		
}
