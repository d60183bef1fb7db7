/*
 * Holds one championship's data, set by the constructor: its number, its name key, the stars
 * needed to enter it, and the championship level that unlocks it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Campeonato : MonoBehaviour
{
	public int numCampeonato;

	public string nombreCampeonato;

	public int estrellas;

	public int desbloqueadoConCampeonato;

	public Campeonato(int newNumCampeonato, string newNombreCampeonato, int newEstrellas, int newDesbloqueadoConCampeonato)
	{
		numCampeonato = newNumCampeonato;
		nombreCampeonato = newNombreCampeonato;
		estrellas = newEstrellas;
		desbloqueadoConCampeonato = newDesbloqueadoConCampeonato;
	}
}
