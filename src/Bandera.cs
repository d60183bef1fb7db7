using UnityEngine;

/// <summary>
/// Bandera de cuadros: heAcabado pasa a true cuando el coche del jugador ha terminado la carrera
/// en el sistema de carreras. RaceManager la vigila cada frame.
/// </summary>
public class Bandera : MonoBehaviour
{
	public bool heAcabado;

	void Update ()
	{
		if (IRDSStatistics.GetCurrentCar() != null && IRDSStatistics.GetCurrentCar().GetEndRace())
		{
			heAcabado = true;
		}
	}
}
