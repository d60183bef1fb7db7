using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Calidad grafica automatica en la carrera: mientras activarCalidadAutomatica y grabandoFPS estan
/// activos (RaceManager activa la grabacion a los 3 s de carrera) mide los FPS en tiempo real
/// (sin escala) por tramos de 5 s. Un tramo por debajo de 25 FPS marca el nivel actual como lento
/// en qualityFlagsString ("0,0,0,0", uno por nivel), lo guarda y baja un nivel; un tramo bueno,
/// o ya en el nivel 0, termina la grabacion. Reset (en el reintento) empieza de nuevo.
/// </summary>
public class CalidadSegunFPS : MonoBehaviour
{
	public static bool activarCalidadAutomatica;
	public static bool grabandoFPS;
	public static bool Reset;
	public static string qualityFlagsString = "0,0,0,0";

	const float tiempoMuestra = 5f;
	const float fpsMinimo = 25f;
	float tiempo;
	int frames;

	void Update ()
	{
		if (Reset)
		{
			Reset = false;
			grabandoFPS = false;
			tiempo = 0f;
			frames = 0;
		}

		if (!activarCalidadAutomatica || !grabandoFPS)
		{
			return;
		}

		tiempo += Time.unscaledDeltaTime;
		frames++;
		if (tiempo < tiempoMuestra)
		{
			return;
		}

		float fps = frames / tiempo;
		tiempo = 0f;
		frames = 0;
		int nivel = QualitySettings.GetQualityLevel();
		if (fps >= fpsMinimo)
		{
			grabandoFPS = false;
			return;
		}

		List<int> flags = new List<int>();
		foreach (string f in qualityFlagsString.Split(','))
		{
			flags.Add(int.Parse(f));
		}
		flags[nivel] = 1;
		GetSetPlayerPrefs.WriteQualityFlag(flags);
		qualityFlagsString = string.Join(",", flags);

		if (nivel > 0)
		{
			Configuracion.ConfiguracionScript.ChangeQuality(nivel - 1);
		}
		else
		{
			grabandoFPS = false;
		}
	}
}
