using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared game state: money, progress, settings and the parameters of the race being played.
/// Every member is static, so the values live across scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum Tipos_Carrera { Reto, Temporada, Tuto1, Tuto2, Tuto3 }

	/// <summary>
	/// Wins or defeats in a row needed to move the general difficulty one step.
	/// </summary>
	private const int RACHA_DIFICULTAD = 3;

	public static Tipos_Carrera Tipo_carrera_actual;

	// Dinero y progreso
	public static int monedas;
	public static int patrocinios;
	public static int estrellas;
	public static int numeroEstrellasTotales;
	public static bool No_Publicidad;

	// Ajustes
	public static bool Sonido_Status = true;
	public static bool Musica_Status = true;
	public static int controlGuardado;
	public static int camaraGuardada;

	// Tutoriales
	public static bool tutorialAcabado;
	public static bool tutoMonedasHecho;
	public static bool estoyEnTutoMonedas;

	// Dificultad
	public static int Dificultad_General;
	public static int victoriasConsecutivas;
	public static int derrotasConsecutivas;
	public static int numeroDeCursasSinAcabar;

	// Desbloqueos
	public static int nivelDesbloqueoCampeonato;
	public static int nivelDesbloqueoTorneo;
	public static int numCircuitosPorNivel;
	public static int posCamaraActualTorneo;

	// Parametros de la carrera, copiados por LoadParameters.SetParameters; los tutoriales, que no
	// pasan por el torneo, corren con los de partida (el coche del jugador solo, 3 vueltas)
	public static int campeonato;
	public static int nivel;
	public static int noche;
	public static int lluvia;
	public static int circuito;
	public static int vueltas = 3;
	public static List<Parrilla> cochesPermitidos;
	public static List<Dificultad> datosDificultad;
	public static List<Parrilla> datosParrilla = new List<Parrilla> { new Parrilla("0") };
	public static int premio1;
	public static int premio2;
	public static int premio3;
	public static int multiplicadorPatrocinio;
	public static int porcentajeRecomendado;
	public static int porcentajeExigido;
	public static bool juegoConPatrocinio;
	public static int Reintentos = 2;

	// Resultado de la carrera
	public static float tiempoCarrera;
	public static int posicion;

	// Depuracion
	public static bool debug_appleDemo;
	public static bool debug_todosLosRetosDesbloqueados;
	public static int debug_lluviaForzada;
	public static int debug_nocheForzada;
	public static int debug_powerUpTest;

	// Carrera cuyos resultados ya se han mostrado
	private static RaceManager carreraMostrada;

	/// <summary>
	/// Player's slot on the starting grid (car "0"), counted from 1.
	/// </summary>
	public static int Mi_posicion_Parrilla
	{
		get
		{
			for (int i = 0; i < datosParrilla.Count; i++)
			{
				if (datosParrilla[i].coche == "0")
				{
					return i + 1;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Minutes, seconds and hundredths: 71.5 gives "01:11.50".
	/// </summary>
	public static string FormatSeconds(float segundos)
	{
		int centesimas = Mathf.RoundToInt(segundos * 100f);
		return string.Format("{0:00}:{1:00}.{2:00}", centesimas / 6000, centesimas / 100 % 60, centesimas % 100);
	}

	/// <summary>
	/// A run of RACHA_DIFICULTAD wins raises the general difficulty one step, a run of defeats
	/// lowers it, always within -2..2; the run starts counting again.
	/// </summary>
	public static void AjustarDificultad()
	{
		if (victoriasConsecutivas >= RACHA_DIFICULTAD)
		{
			if (Dificultad_General < 2)
			{
				Dificultad_General++;
			}
			victoriasConsecutivas = 0;
		}
		else if (derrotasConsecutivas >= RACHA_DIFICULTAD)
		{
			if (Dificultad_General > -2)
			{
				Dificultad_General--;
			}
			derrotasConsecutivas = 0;
		}
	}

	/// <summary>
	/// Per-race state back to the start when a race is left.
	/// </summary>
	public static void Resetear()
	{
		Reintentos = 2;
		IRDSStatistics.SetCanRace(false);
		IRDSStatistics.GO = false;
		CarMain.enAgua = false;
		CarMain.enCesped = false;
	}

	/// <summary>
	/// The fade reached full with no scene to load: the finished race's results are shown once,
	/// and the fade goes out again over them.
	/// </summary>
	public static void Fin_carrera()
	{
		if (carreraMostrada != RaceManager.RaceManagerScript)
		{
			carreraMostrada = RaceManager.RaceManagerScript;
			RaceManager.RaceManagerScript.CarreraAcabada();
			FadeScenes.FadeScenesscript.GetComponent<Animator>().SetBool("Fade", false);
		}
	}
}
