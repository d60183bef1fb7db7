/*
 * Holds a single car index, set by its constructor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Dificultad : MonoBehaviour
{
	public int coche;

	public Dificultad(int newCoche)
	{
		coche = newCoche;
	}
}
