using UnityEngine;

/// <summary>
/// One grid slot; coche is the numeric car code as text, where "0" is the player.
/// </summary>
public class Parrilla : MonoBehaviour {

	public string coche;

	//Constructor para el mapa
	public Parrilla(string newCoche) {
		coche = newCoche;
	}
    
}
